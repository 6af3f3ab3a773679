/*
 * Loads protection-cost rows, each tying a player kind and a closed card-price range to a money
 * cost and a cash cost, and answers the cash cost for a card.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnchantProtectData
{
    public int playerKind;
    public long priceMin;
    public long priceMax;
    public int protectMoney;
    public int protectCash;
}

public class ManageEnchantProtectTBL : Singleton<ManageEnchantProtectTBL>, ITable
{
    List<EnchantProtectData> lstData;

    public ManageEnchantProtectTBL()
    {
        lstData = new List<EnchantProtectData>();
    }

    public override string ToString()
    {
        return string.Format("ManageEnchantProtectTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ManageEnchantProtectTBL");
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

            EnchantProtectData data = new EnchantProtectData();
            int idx = 0;
            data.playerKind = int.Parse(cols[idx++]);
            // long.Parse lets the price bounds exceed int.MaxValue.
            data.priceMin = long.Parse(cols[idx++]);
            data.priceMax = long.Parse(cols[idx++]);
            data.protectMoney = int.Parse(cols[idx++]);
            data.protectCash = int.Parse(cols[idx++]);

            lstData.Add(data);
        }

        tblReader.Close();

        return true;
    }

    public static int GetCashCost(int playerKind, long cardPrice)
    {
        foreach (EnchantProtectData pivot in Singleton<ManageEnchantProtectTBL>.Inst.lstData)
        {
            // Both ends are inclusive, so a range of 1000 to 2000 matches prices 1000 and 2000.
            // Rows are checked in file order and the first hit wins.
            if (playerKind == pivot.playerKind && pivot.priceMin <= cardPrice && cardPrice <= pivot.priceMax)
                return pivot.protectCash;
        }
        // When no row matches, including a call made before Initialize, the cost is 0 rather than
        // an error.
        return 0;
    }
}
