/*
 * Maps an item grade to a mix value loaded from two-column rows of the "ItemCostsTBL" table, keyed
 * by grade.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Data row: grade is the lookup key and value is the number returned for it.
/// </summary>
public class itemMixValue
{
    public int grade;
    public int value;
}
public class ItemCostsTBL : Singleton<ItemCostsTBL>, ITable
{
    Dictionary<int, itemMixValue> dicData;

    public ItemCostsTBL()
    {
        dicData = new Dictionary<int, itemMixValue>();
    }

    public string ToString() { return string.Format("ItemCostsTBL({0})", dicData.Count); }

    public bool Initialize()
    {
        return LoadData("TBL", "ItemCostsTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file, false))
            return false;

        string[] lines;
        while (reader.ReadLine(out lines))
        {
            itemMixValue data = new itemMixValue();
            int index = 0;

        
            data.grade = int.Parse(lines[index++]);
            data.value = int.Parse(lines[index++]);

            // A grade listed twice makes Dictionary.Add throw, which stops the load.
            dicData.Add(data.grade, data);
        }
        reader.Close();

        return true;
    }

    public static int GetItemMixValue(int itemgrade)
    {
        itemMixValue data = null;
        // For example, a row "3,1500" makes GetItemMixValue(3) return 1500. An unlisted grade logs
        // an error and yields 0, which callers cannot tell apart from a stored 0.
        if (!Singleton<ItemCostsTBL>.Inst.dicData.TryGetValue(itemgrade, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : ItemCostsTBL : GRADE ({1}) is not exists!", Singleton<ItemCostsTBL>.Inst.ToString(), itemgrade);
            return 0;
        }
        return data.value;
    }
}
