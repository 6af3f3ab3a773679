/*
 * Loads enchant rows for each player kind and enchant base, each with a money amount and ten
 * scaled values, and returns the row for an exact kind/base pair. Initialize fills the list in
 * file order and Destroy clears it. GetData searches the loaded instance linearly and logs an
 * error when nothing matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnchantPerData
{
    public int playerKind;
    public int enchantBase;
    public int enchantMoney;

    /// <summary>
    /// Fixed at ten entries. LoadData reads exactly this many columns after the first three, so the
    /// row layout depends on this length.
    /// </summary>
    public double[] enchantPerValue = new double[10];
}

public class ManageEnchantPerTBL : Singleton<ManageEnchantPerTBL>, ITable
{
    List<EnchantPerData> lstData;

    public ManageEnchantPerTBL()
    {
        lstData = new List<EnchantPerData>();
    }

    public override string ToString()
    {
        return string.Format("ManageEnchantPerTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ManageEnchantPerTBL");
    }
    public void Destroy()
    {
        lstData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader tblReader = new TableReader();
        if (tblReader.Open(path, file) == false) return false;

        string[] cols = null;
        while (true)
        {
            if (tblReader.ReadLine(out cols) == false) break;

            EnchantPerData data = new EnchantPerData();
            int idx = 0;
            data.playerKind = int.Parse(cols[idx++]);
            data.enchantBase = int.Parse(cols[idx++]);
            data.enchantMoney = int.Parse(cols[idx++]);
            // Columns 3 through 12 fill the array. A row with fewer columns makes the cols index
            // throw IndexOutOfRangeException.
            for (int i = 0; i < data.enchantPerValue.Length; i++)
            {
                // Uses the same scaling as the string table, so a raw 25000000 becomes 25.0.
                data.enchantPerValue[i] = double.Parse(cols[idx++], System.Globalization.CultureInfo.InvariantCulture) / 100000000.0 * 100.0;
            }

            lstData.Add(data);
        }

        tblReader.Close();

        return true;
    }

    bool TryGetData(int playerKind, int enchantValue, out EnchantPerData data)
    {
        for (var i = 0; i < lstData.Count; i++)
        {
            EnchantPerData temp = lstData[i];
            // Both keys must match exactly. If a pair repeats, the first row in file order wins.
            if (temp.playerKind == playerKind && temp.enchantBase == enchantValue)
            {
                data = temp;
                return true;
            }
        }
        data = null;
        return false;
    }

    public static EnchantPerData GetData(int playerKind, int enchantValue)
    {
        EnchantPerData data = null;
        if (Singleton<ManageEnchantPerTBL>.Inst.TryGetData(playerKind, enchantValue, out data) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1},{2}) is not exists!", Singleton<ManageEnchantPerTBL>.Inst.ToString(), playerKind, enchantValue);
            return null;
        }
        return data;
    }
}
