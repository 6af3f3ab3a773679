/*
 * Maps an enchant level to display settings. Rows load into a list in file order, and each covers
 * the inclusive range enchant_min to enchant_max. Both GetData overloads scan the list and return
 * the first row whose range holds the level; the second also requires breakBase to equal the break
 * limit. Neither logs a miss; both return null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class PlayerDefineEnchantData
{    
    public int uID;
    public int enchant_min;
    public int enchant_max;
    public int breakBase;

    public string enchantBorder_L;
    public string effectEnchantBorder_L;
    public string enchantBorder_S;
    public string effectEnchantBorder_S;
    public string enchantIcon_L;
    public string effectEnchantIcon_L;
    public string enchantIcon_S;
    public string effectEnchantIcon_S;

    public string breakIcon_L;
    public string breakIcon_S;
    public string breakFrontBorder;
    public string breakSmallBorder;

    public int labelColorID;
    public int labelOptionID;
    public int abilityDescID;

    /// <summary>
    /// True when abilityDescID is above zero. Zero or a negative value means no ability
    /// description.
    /// </summary>
    public bool isAbility
    {
        get { return 0 < abilityDescID; }
    }
}

public class PlayerDefineEnchantTBL : Singleton<PlayerDefineEnchantTBL>, ITable
{
	List<PlayerDefineEnchantData> lstData = new List<PlayerDefineEnchantData>();
	
    public override string ToString()
    {
        return  string.Format("PlayerDefineEnchantTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData ("TBL", "PlayerDefineEnchantTBL");
    }

    public void Destroy()
    {
		lstData.Clear ();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();		
        if(false == reader.Open(path, file)) return false;

        string[] result = null;
        while(reader.ReadLine(out result))
        {
            PlayerDefineEnchantData data = new PlayerDefineEnchantData();
            int i = 0;

            // Each row has nineteen columns: four ints, twelve asset-name strings, then three int
            // IDs.
            data.uID = int.Parse(result[i++]);
            data.enchant_min = int.Parse(result[i++]);
            data.enchant_max = int.Parse(result[i++]);
            data.breakBase = int.Parse(result[i++]);

            data.enchantBorder_L = result[i++];
            data.effectEnchantBorder_L = result[i++];
            data.enchantBorder_S = result[i++];
            data.effectEnchantBorder_S = result[i++];
            data.enchantIcon_L = result[i++];
            data.effectEnchantIcon_L = result[i++];
            data.enchantIcon_S = result[i++];
            data.effectEnchantIcon_S = result[i++];

            data.breakIcon_L = result[i++];
            data.breakIcon_S = result[i++];
            data.breakFrontBorder = result[i++];
            data.breakSmallBorder = result[i++];

            data.labelColorID = int.Parse(result[i++]);
            data.labelOptionID = int.Parse(result[i++]);
            data.abilityDescID = int.Parse(result[i++]);

			lstData.Add(data);
        }

        reader.Close();
        return true;
    }

    /// <summary>
    /// Both bounds are inclusive: a row with min 1 and max 5 matches 1 and 5 but not 6. Overlapping
    /// ranges resolve to the earlier row. breakBase is ignored here, so this overload may return a
    /// different row than the two-argument one.
    /// </summary>
    public static PlayerDefineEnchantData GetData(int enchant)
    {
        foreach (PlayerDefineEnchantData data in Singleton<PlayerDefineEnchantTBL>.Inst.lstData)
        {
            if (data.enchant_min <= enchant && data.enchant_max >= enchant)
                return data;
        }            

        return null;
    }

    /// <summary>
    /// All three conditions must hold. If no row has the requested breakBase for this level, the
    /// result is null even when the level's range exists.
    /// </summary>
    public static PlayerDefineEnchantData GetData(int enchant, int breakLimit)
    {
        foreach (PlayerDefineEnchantData data in Singleton<PlayerDefineEnchantTBL>.Inst.lstData)
        {
            if (data.enchant_min <= enchant && data.enchant_max >= enchant && data.breakBase == breakLimit)
                return data;
        }

        return null;
    }
}
