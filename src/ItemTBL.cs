/*
 * Loads item definitions into a dictionary keyed by uID and serves lookups by uID, by effect
 * category for one item (cached), and by effect category for all items. Each row carries numeric
 * fields, an icon name, two option triples of image, type and value strings, a grade and an
 * expGrade. A second dictionary fills lazily as category lookups succeed, and Destroy clears it
 * along with the main one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemOptionData
{
    public string image = string.Empty;
    public string type = string.Empty;
    public string value = string.Empty;

    public ItemOptionData(string image, string type, string value)
    {
        this.image = image;
        this.type = type;
        this.value = value;
    }
}

public class ItemTBLData
{
    public int uID;
    public int itemName;
    public int itemFilter;
    public int itemUseMethod;
    public int itemEffectCategory;
    public int itemEffectValue;
    public int itemProperty;
    public int itemDesc;
    public string itemIcon = string.Empty;
    public int grade;
    public byte expGrade;

    /// <summary>
    /// Set only through SetOptionTop and SetOptionBottom, which LoadData calls for every row, so
    /// both are non-null on loaded items.
    /// </summary>
    public ItemOptionData optionTop { get; private set; }
    public ItemOptionData optionBottom { get; private set; }

    /// <summary>
    /// Typed views over the raw integer columns; the cast does not check that the value is a
    /// defined enum member.
    /// </summary>
    public ITEM_FILTER filter { get { return (ITEM_FILTER)itemFilter; } }
    public ITEM_EFFECT_CATEGORY effectCategory { get { return (ITEM_EFFECT_CATEGORY)itemEffectCategory; } }

    /// <summary>
    /// itemName holds a numeric ID, resolved to text through Manage.Utility.GetString.
    /// </summary>
    public string GetItemName() { return Manage.Utility.GetString(itemName); }

    public void SetOptionTop(string image, string type, string value)
    {
        this.optionTop = new ItemOptionData(image, type, value);
    }
    public void SetOptionBottom(string image, string type, string value)
    {
        this.optionBottom = new ItemOptionData(image, type, value);
    }

    /// <summary> 선수 카드팩 </summary>
    public bool IsStaffOptionSelect()
    {
        // True only for the three StaffPack categories: year, team and all.
        switch (effectCategory)
        {
            case ITEM_EFFECT_CATEGORY.StaffPack_Year:
            case ITEM_EFFECT_CATEGORY.StaffPack_Team:
            case ITEM_EFFECT_CATEGORY.StaffPack_All:
                return true;
        }
        return false;
    }

    /// <summary> 선수 팀 선택권 </summary>
    public bool IsSelectTeamCardPack()
    {
        return (effectCategory == ITEM_EFFECT_CATEGORY.CardPack_TeamSelect);
    }
}


public class ItemTBL : Singleton<ItemTBL>, ITable
{
	Dictionary<int, ItemTBLData>		dicData;
    /// <summary>
    /// Cache from an effect category to the first item found with it; TryGetData fills it and
    /// Destroy empties it.
    /// </summary>
    Dictionary<ITEM_EFFECT_CATEGORY, ItemTBLData> dicUnit;

	public ItemTBL() {
        dicData = new Dictionary<int, ItemTBLData>();
        dicUnit = new Dictionary<ITEM_EFFECT_CATEGORY, ItemTBLData>();
	}

    public string ToString() { return string.Format("ItemTBL({0})", dicData.Count); }

    public bool Initialize() {
		return LoadData("TBL", "ItemTBL");
	}

	public void Destroy() {
		dicData.Clear();
        dicUnit.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader= new TableReader();
		if (!reader.Open(path, file, false))
			return false;
		
		string[] lines;
		while (reader.ReadLine(out lines))
		{
			ItemTBLData data= new ItemTBLData();
			int index= 0;

			data.uID = int.Parse(lines[index++]);
			data.itemName = int.Parse(lines[index++]);
			data.itemFilter = int.Parse(lines[index++]);
            data.itemUseMethod = int.Parse(lines[index++]);
			data.itemEffectCategory = int.Parse(lines[index++]);
			data.itemEffectValue = int.Parse(lines[index++]);
			data.itemProperty = int.Parse(lines[index++]);
			data.itemDesc = int.Parse(lines[index++]);
            // The icon and the six option columns are kept as raw strings, unparsed.
            data.itemIcon = lines[index++];

            string optionIconTop = lines[index++];
            string optionTypeTop = lines[index++];
            string optionValueTop = lines[index++];
            data.SetOptionTop(optionIconTop, optionTypeTop, optionValueTop);

            string optionIconBottom = lines[index++];
            string optionTypeBottom = lines[index++];
            string optionValueBottom = lines[index++];
            data.SetOptionBottom(optionIconBottom, optionTypeBottom, optionValueBottom);

            data.grade = int.Parse(lines[index++]);
            // expGrade must fit in 0 to 255 or byte.Parse throws.
            data.expGrade = byte.Parse(lines[index++]);

            // A repeated uID makes Dictionary.Add throw and ends the load.
            dicData.Add(data.uID, data);
		}
		reader.Close();

		return true;
	}

    bool TryGetData(ITEM_EFFECT_CATEGORY category,out ItemTBLData data)
    {
        // A cached hit returns at once. Otherwise every item is scanned and the first match in
        // enumeration order is cached, so later calls for that category return the same item until
        // Destroy. Misses are not cached, so each failed call rescans the whole dictionary.
        if (dicUnit.TryGetValue(category, out data)) return true;

        foreach (var pair in dicData)
        {
            if (pair.Value.effectCategory == category)
            {
                data = pair.Value;
                dicUnit.Add(category, data);
                return true;
            }
        }
        data = null;
        return false;
    }

    public static ItemTBLData GetData(int uID)
    {
		ItemTBLData	data= null;
		// A missing uID logs an error and returns null.
		if (!Singleton<ItemTBL>.Inst.dicData.TryGetValue(uID, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Singleton<ItemTBL>.Inst.ToString(), uID);
		}
		return data;
	}

    /// <summary> 아이템 타입에 따른  ItemTBLData</summary>
    public static ItemTBLData GetDataByCategory(ITEM_EFFECT_CATEGORY category)
    {
        ItemTBLData data = null;
        if (!Singleton<ItemTBL>.Inst.TryGetData(category, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Singleton<ItemTBL>.Inst.ToString(), category);
        }
        return data;
    }

    /// <summary> 아이템 타입에 따른 ItemTBLData 리스트</summary>
    public static List<ItemTBLData> GetDataListByCategory(ITEM_EFFECT_CATEGORY category)
    {
        // Builds a new list on every call, empty when no item matches, so callers can change it
        // without touching the table.
        List<ItemTBLData> data = new List<ItemTBLData>();
        foreach (var pair in Singleton<ItemTBL>.Inst.dicData)
        {
            if (category == pair.Value.effectCategory)
            {
                data.Add(pair.Value);
            }
        }
        return data;
    }
}
