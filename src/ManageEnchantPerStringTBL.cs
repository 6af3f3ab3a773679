/*
 * Loads rows of a min/max range plus a string ID, scaling each bound as it is read, and maps an
 * enchant value to the row whose range contains it. Initialize fills the list from the table
 * reader and Destroy empties it. The static GetData reads the loaded instance through Singleton,
 * so it finds nothing until Initialize has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class ManageEnchantPerStringTBL : Singleton<ManageEnchantPerStringTBL>, ITable
{
    List<ManageEnchantPerStringData> lstData;

    public ManageEnchantPerStringTBL()
    {
        lstData = new List<ManageEnchantPerStringData>();
    }

    public override string ToString()
    {
        return string.Format("ManageEnchantPerStringTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ManageEnchantPerStringTBL");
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

            ManageEnchantPerStringData data = new ManageEnchantPerStringData();
            int idx = 0;
            // Each bound is divided by 100000000 and multiplied by 100, so a raw 50000000 becomes
            // 50.0. Invariant culture keeps "." as the decimal separator whatever the device
            // locale.
            data.min = double.Parse(cols[idx++], System.Globalization.CultureInfo.InvariantCulture) / 100000000.0 * 100.0;
            data.max = double.Parse(cols[idx++], System.Globalization.CultureInfo.InvariantCulture) / 100000000.0 * 100.0;
            data.stringID = int.Parse(cols[idx++]);

            lstData.Add(data);
        }

        tblReader.Close();

        return true;
    }

    bool TryGetData(double enchantPer, out ManageEnchantPerStringData data)
    {
        for (var i=0; i<lstData.Count; i++)
        {
            // Ranges are open at min and closed at max: with min 0 and max 10, a value of 10
            // matches but 0 does not. The first matching row in file order wins.
            if(lstData[i].min < enchantPer && enchantPer <= lstData[i].max)
            {
                data = lstData[i];
                return true;
            }
        }
        data = null;
        return false;
    }

    public static ManageEnchantPerStringData GetData(double enchantPer)
    {
        ManageEnchantPerStringData data = null;
        // A miss returns null without logging, unlike the GetData of the other tables.
        if (Singleton<ManageEnchantPerStringTBL>.Inst.TryGetData(enchantPer, out data) == false)
        {
            return null;
        }
        return data;
    }

}
