/*
 * Loads equipment tuning cost rows and groups them by uID into EquipTuningListData objects held in
 * a dictionary. Each entry has up to three material units and a normal and an event cost. While
 * loading, the table also tracks the smallest and largest positive uID in static properties. A
 * lookup goes from uID to the list, then scans that list for equipType.
 */
using UnityEngine;
using System.Collections.Generic;
using Manage;

public class EquipTuningData
{
	public	int				uID;
	public	int				equipType;
	public	int				stringID;
	public	byte			btCostType;
	public	long			costValue;
	public	long			eventCostValue;

    // 재료 리스트
    public	ItemUnits		itemUnits					{ get; private set; }
	public	int				Count						{ get { return this.itemUnits.count; } }

	/// <summary>
	/// The stored byte is converted through Manage.Utility every time this is read.
	/// </summary>
	public	E_GAME_MONEY	costType					{ get { return Manage.Utility.GetMoneyCostType(this.btCostType); } }
	/// <summary>
	/// The event cost wins whenever it is positive. With cost 1000 and event 500 the result is 500,
	/// and with event 0 it is 1000.
	/// </summary>
	public	long			needCostValue				{ get { return this.isEvent ? this.eventCostValue : this.costValue; } }
	public	bool			isEvent						{ get { return 0 < this.eventCostValue; } }

	public EquipTuningData()
    {
        this.itemUnits = new ItemUnits(3);
    }
}

public class EquipTuningListData
{
	public	List<EquipTuningData>	lstData;
    public	int						uID;

    public	EquipTuningListData(int uID)
    {
        this.uID	= uID;
        this.lstData	= new List<EquipTuningData>();
    }

    public	void		Add(EquipTuningData data)
    {
		// A null entry is ignored. Otherwise the list takes its uID from the added entry.
		if (data != null)
		{
            this.uID	= data.uID;
            this.lstData.Add(data);
		}
    }

    public	EquipTuningData	GetData(int equipType)
    {
        if (this.lstData != null && 0 < this.lstData.Count)
        {
            foreach (EquipTuningData data in this.lstData)
            {
				if (data.equipType == equipType)
					return data;
            }
        }

        // The error reports the list's uID together with the missing equipType.
        Debug.LogErrorFormat("[TBL] {0} : data({1},{2}) is not exists!", Singleton<EquipTuningTBL>.Inst.ToString(), this.uID, equipType);
        return null;
    }
}


public class EquipTuningTBL : Singleton<EquipTuningTBL>, ITable 
{
	Dictionary<int, EquipTuningListData>	dicDatas = null;

	/// <summary>
	/// These are static, so Destroy does not reset them and they keep their values across reloads.
	/// </summary>
	static public	int						minNo		{ get; private set; }
	static public	int						maxNo		{ get; private set; }

    public							EquipTuningTBL()
    {
		this.dicDatas	= new Dictionary<int, EquipTuningListData>();
    }

	public	override string			ToString()
    {
        return string.Format("EquipTuningTBL({0})", this.dicDatas.Count);
    }

	public	virtual bool			Initialize()
	{
		string		path		= "TBL";
		string		file		= "EquipTuningTBL";
		return LoadData(path, file);
	}

	public	virtual void			Destroy()
	{
		this.dicDatas.Clear();
	}

	virtual protected bool			LoadData(string path, string file)
	{
		TableReader tb = new TableReader();
		if (!tb.Open(path, file, false))
			return false;

		int lstKey						= 0;
        EquipTuningListData lstData		= null;
		string[] field;
		while (tb.ReadLine(out field))
		{
			EquipTuningData data	= new EquipTuningData();
			int n					= 0;

			// The file order is uID, stringID, equipType, which differs from the order of the
			// field declarations.
			data.uID				= int.Parse(field[n++]);
			data.stringID			= int.Parse(field[n++]);
			data.equipType			= int.Parse(field[n++]);

			for (int i = 0; i < 3; ++i)
			{
				ItemUnit itemUnit	= new ItemUnit();
				itemUnit.itemID		= int.Parse(field[n++]);
				itemUnit.itemCount	= int.Parse(field[n++]);
				// Only units whose isValid is true are stored, so the units collection can hold
				// fewer than three.
				if (itemUnit.isValid)
					data.itemUnits.Add(itemUnit);
			}

			data.btCostType		= byte.Parse(field[n++]);
			data.costValue		= long.Parse(field[n++]);
			data.eventCostValue	= long.Parse(field[n++]);

			AddData(data, ref lstKey, ref lstData);
			Set(data.uID);
		}
		tb.Close();
		return true;
	}

	void							AddData(EquipTuningData data, ref int lstKey, ref EquipTuningListData lstData)
    {
        if (lstData == null || lstKey != data.uID)
        {
			lstKey	= data.uID;
            if (!this.dicDatas.TryGetValue(lstKey, out lstData))
            {
                lstData = new EquipTuningListData(lstKey);
                this.dicDatas.Add(lstKey, lstData);
            }
        }
        lstData.Add(data);
    }

	void							Set(int value)
	{
		if (0 < value)
		{
			// Zero means unset, and non-positive values are ignored. For uIDs 5, 3 and 9 the
			// result is minNo 3 and maxNo 9.
			minNo	= minNo == 0 || value < minNo ? value : minNo;
			maxNo	= maxNo == 0 || maxNo < value ? value : maxNo;
		}
	}

    static public EquipTuningData GetData(int _uID, int equipType)
    {
        // If the uID is missing, GetDataList has already logged, and the line below logs a second
        // time. A missing equipType is logged inside the list's own GetData.
        EquipTuningListData lstData = GetDataList(_uID);
        if (lstData != null)
            return lstData.GetData(equipType);

		Debug.LogErrorFormat("[TBL] {0} : data({1},{2}) is not exists!", Singleton<EquipTuningTBL>.Inst.ToString(), _uID, equipType);
        return null;
    }

    static public EquipTuningListData GetDataList(int _uID)
    {
        EquipTuningListData data = null;
        if (!Singleton<EquipTuningTBL>.Inst.dicDatas.TryGetValue(_uID, out data))
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Singleton<EquipTuningTBL>.Inst.ToString(), _uID);
        return data;
    }
}
