/*
 * Loads per-category inventory settings into a dictionary keyed by ITEM_EFFECT_CATEGORY and
 * returns the entry for a given category. The settings are visibility, usability, movability, a
 * use-count cap, a target scene and sub-scene, and two string IDs.
 */
using UnityEngine;
using System.Collections.Generic;

public class InvenItemConfig
{
    public ITEM_EFFECT_CATEGORY category;
    public bool isDisplay;
    public bool isUsable;
    public bool isMovable;
    public byte maxUseCount;
    public int moveScene;
    public int moveSubScene;
    public int titleStringID;
    public int sceneStringID;
}

public class InvenItemConfigTBL : Singleton<InvenItemConfigTBL>, ITable
{
    Dictionary<ITEM_EFFECT_CATEGORY, InvenItemConfig> dicData;

    public InvenItemConfigTBL()
    {
        dicData = new Dictionary<ITEM_EFFECT_CATEGORY, InvenItemConfig>();
    }

    public string ToString() { return string.Format("InvenItemConfigTBL({0})", dicData.Count); }

    public bool Initialize()
    {
        return LoadData("TBL", "InvenItemConfigTBL");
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
            InvenItemConfig data = new InvenItemConfig();
            int index = 0;

            // The first column of each row is skipped; the category starts in the second column.
            ++index;
            data.category = (ITEM_EFFECT_CATEGORY)int.Parse(lines[index++]);
            // Any value above zero counts as true, so 0 and negative numbers both give false.
            data.isDisplay = 0 < int.Parse(lines[index++]) ? true : false;
            data.isUsable = 0 < int.Parse(lines[index++]) ? true : false;
            data.isMovable = 0 < int.Parse(lines[index++]) ? true : false;
            // byte.Parse accepts only 0 to 255 and throws for anything outside that range.
            data.maxUseCount = byte.Parse(lines[index++]);
            data.moveScene = int.Parse(lines[index++]);
            data.moveSubScene = int.Parse(lines[index++]);
            data.titleStringID = int.Parse(lines[index++]);
            data.sceneStringID = int.Parse(lines[index++]);

            // Each category may appear once; a repeated one makes Dictionary.Add throw and ends
            // the load.
            dicData.Add(data.category, data);
        }
        reader.Close();

        return true;
    }

    public static InvenItemConfig GetData(ITEM_EFFECT_CATEGORY type)
    {
        InvenItemConfig data = null;
        // When the category is missing the error is logged and null is returned.
        if (!Singleton<InvenItemConfigTBL>.Inst.dicData.TryGetValue(type, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : InvenItemConfigTBL : ({1}) is not exists!", Singleton<InvenItemConfigTBL>.Inst.ToString(), type);
        }
        return data;
    }
}
