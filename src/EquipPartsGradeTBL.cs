/*
 * Loads the equipment parts grade table and groups its rows by equipGrade, keeping one list object
 * per grade in a dictionary. The static lookups then find a row by grade, or by grade and
 * equipType. Each row's columns come in a fixed order: grade, type, add exp, max exp, three
 * material id/count pairs, gold, cash, probability, fail exp, restore cost type, restore cost,
 * restore exp. The lookups read the singleton's dictionary, so Initialize must run before them.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipPartsTranscendData
{
    public int		equipGrade;
    public int		equipType;
    public int		itemID;
	public int		itemCount;
}

public class EquipPartsGradeData
{
    public int					equipGrade;
    public int					equipType;
    public int					addExpPoint;		// 재료 장비 합성시 증가하는 경험치
    public int					maxExpPoint;		// 강화될수 있는 경험치 (최대)
    public List<EquipPartsTranscendData>	lstTranscends;	// 초월 재료 리스트

    public int					needCostGold;		// 초월 비용 코스트 (골드)
    public int					needCostCash;		// 초월 비용 코스트 (캐쉬)
    public int					probability;		// 최대일때 강화 성공 확률
    public int					failExpPoint;		// 최대일때 강화 실패시 깍이는 경험치

	public int					restoreExpPoint;	// 초월단계 초기화시 FailExp에서 추가로 회복되는 경험치
	public int					restoreCostType;	// 초월단계 초기화를 위해 필요한 재화
	public int					restoreCost;		// 초월단계 초기화를 위해 필요한 재화량

	public EquipPartsGradeData()
    {
        this.lstTranscends			= new List<EquipPartsTranscendData>();
    }

    /// <summary>
    /// Probability is scaled so that 100000000 means 100 percent, and the int cast truncates the
    /// result: 25000000 gives 25, and 12345678 gives 12.345678, which becomes 12.
    /// </summary>
    public int					percent
    {
        get { return (int)(this.probability / 100000000.0d * 100.0d);}
    }
}

public class EquipPartsGradeListData
{
    public int				equipGrade;
    public List<EquipPartsGradeData>	lstData;
    public EquipPartsGradeListData(int _equipGrade)
    {
        this.equipGrade = _equipGrade;
        this.lstData = new List<EquipPartsGradeData>();
    }

    public void Add(EquipPartsGradeData data) { this.lstData.Add(data); }
}

public class EquipPartsGradeTBL : Singleton<EquipPartsGradeTBL>, ITable 
{
    Dictionary<int, EquipPartsGradeListData>	dicData = null;

    public EquipPartsGradeTBL()
    {
        this.dicData = new Dictionary<int, EquipPartsGradeListData>();
    }

	public	override string ToString()
    {
        return string.Format("EquipPartsGradeTBL({0})", this.dicData.Count);
    }

    public virtual bool Initialize()
    {
        string		path	= "TBL";
		string		file	= "EquipPartsGradeTBL";
        return this.LoadData(path, file);
    }

    /// <summary>
    /// LoadData adds to the dictionary without clearing it, so calling this is what empties the
    /// table before a reload.
    /// </summary>
    public virtual void Destroy()
    {
        this.dicData.Clear();
    }

    virtual protected bool LoadData(string path, string file)
    {
        TableReader tb = new TableReader();
        if (!tb.Open(path, file, false))
            return false;

        // lstKey and lstData carry the current grade group from one row to the next, and AddData
        // updates them through ref.
        int lstKey				= 0;
        EquipPartsGradeListData lstData		= null;
        string[] field;
        while (tb.ReadLine(out field))
        {
            EquipPartsGradeData data	= new EquipPartsGradeData();
            int n						= 0;

			// int.Parse throws on a malformed column, and any rows already added stay in the
			// dictionary.
			data.equipGrade			= int.Parse(field[n++]);
			data.equipType			= int.Parse(field[n++]);
			data.addExpPoint		= int.Parse(field[n++]);
			data.maxExpPoint		= int.Parse(field[n++]);

            // All three material slots are always read, six columns in all, but only pairs with a
            // positive itemID are kept, so lstTranscends holds between zero and three entries.
            // itemCount is not checked.
            for (int i = 0; i < 3; i++)
            {
				int itemID			= int.Parse(field[n++]);
				int itemCount		= int.Parse(field[n++]);
				if (0 < itemID)
                {
					EquipPartsTranscendData transcend = new EquipPartsTranscendData();
					transcend.equipGrade	= data.equipGrade;
					transcend.equipType		= data.equipType;
					transcend.itemID		= itemID;
					transcend.itemCount		= itemCount;
					data.lstTranscends.Add(transcend);
                }
            }

            data.needCostGold		= int.Parse(field[n++]);
            data.needCostCash		= int.Parse(field[n++]);
            data.probability		= int.Parse(field[n++]);
            data.failExpPoint		= int.Parse(field[n++]);
            // The column order here is cost type, cost, then exp, which differs from the order of
            // the field declarations.
            data.restoreCostType	= int.Parse(field[n++]);
            data.restoreCost		= int.Parse(field[n++]);
            data.restoreExpPoint	= int.Parse(field[n++]);

            AddData(data, ref lstKey, ref lstData);
        }
        tb.Close();
        return true;
    }

    void AddData(EquipPartsGradeData data, ref int lstKey, ref EquipPartsGradeListData lstData)
    {
        // The cached list is reused while consecutive rows share a grade. When the grade changes,
        // the dictionary is checked first, so rows of one grade that are not next to each other
        // still join the same list.
        if (lstData == null || lstKey != data.equipGrade)
        {
            lstKey = data.equipGrade;
            if (!this.dicData.TryGetValue(lstKey, out lstData))
            {
                lstData = new EquipPartsGradeListData(lstKey);
                this.dicData.Add(lstKey, lstData);
            }
        }
        lstData.Add(data);
    }

    static public EquipPartsGradeListData GetDataList(int equipGrade)
    {
        EquipPartsGradeListData data = null;
        // A missing grade logs an error and returns null.
        if (!Singleton<EquipPartsGradeTBL>.Inst.dicData.TryGetValue(equipGrade, out data))
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Singleton<EquipPartsGradeTBL>.Inst.ToString(), equipGrade);
        return data;
    }

    static public EquipPartsGradeData GetData(int equipGrade, int equipType)
    {
        EquipPartsGradeListData lstData = GetDataList(equipGrade);
        if (lstData != null)
        {
            // A linear scan where the first matching equipType wins, so a duplicate (grade, type)
            // row is never returned.
            foreach (EquipPartsGradeData data in lstData.lstData)
            {
                if (data.equipType == equipType)
                    return data;
            }
        }

        // This is also reached when the grade is missing, so in that case two errors are logged.
        Debug.LogErrorFormat("[TBL] {0} : data({1},{2}) is not exists!", Singleton<EquipPartsGradeTBL>.Inst.ToString(), equipGrade, equipType);
        return null;
    }
}
