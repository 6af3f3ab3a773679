/*
 * Loads nomination rows from the "DraftNominationTBL" table and groups them by draft type. Each
 * row becomes one DraftNominationKindData with two item entries. AddData appends it to its draft
 * type's list, reusing the previous row's list while the type repeats. Lookups go from draft type
 * to player kind to item effect value, and each step logs and returns null on a miss.
 */
using UnityEngine;
using System.Collections.Generic;

public class DraftNominationTBL : Singleton<DraftNominationTBL>, ITable
{
	Dictionary<int, DraftNominationDataList>	dicData = null;

	List<int>									lstItemCategory = null;


	public						DraftNominationTBL()
    {
        this.dicData	= new Dictionary<int, DraftNominationDataList>();
    }

	public	override string		ToString()
    {
        return string.Format("DraftNominationTBL({0})", this.dicData.Count);
    }

	public	virtual bool		Initialize()
    {
        string		path		= "TBL";
        string		file		= "DraftNominationTBL";
        return this.LoadData(path, file);
    }

	public	virtual void		Destroy()
	{
        this.dicData.Clear();
    }

	virtual protected bool		LoadData(string path, string file)
    {
        TableReader tb = new TableReader();
        if (!tb.Open(path, file, false))
            return false;

        int lstKey							= 0;
        DraftNominationDataList lstData		= null;
        string[] field;
        while (tb.ReadLine(out field))
        {
            DraftNominationKindData data = new DraftNominationKindData();
            int n = 0;
			data.draftType			= int.Parse(field[n++]);
			data.playerKind			= int.Parse(field[n++]);
			data.limitMaxCount		= int.Parse(field[n++]);

			// After the three leading columns, each row carries exactly two (effect value, pick
			// count) pairs, eight tokens in all. Two equal effect values in one row make the
			// dictionary add throw.
			for(int i=0; i<2; ++i)
			{
				// C# evaluates arguments left to right, so the first token of each pair becomes
				// effectValue and the second becomes pickCount.
				DraftNominationItemData item	= new DraftNominationItemData(int.Parse(field[n++]), int.Parse(field[n++]));
				data.Add(item);
			}

			AddData(data, ref lstKey, ref lstData);
        }
        tb.Close();
        return true;
    }

    void		AddData(DraftNominationKindData data, ref int lstKey, ref DraftNominationDataList lstData)
    {
		// A null lstData forces the lookup on the first row, even when its draft type is 0.
		if (lstData == null || lstKey != data.draftType)
        {
			lstKey	= data.draftType;
            if (!this.dicData.TryGetValue(lstKey, out lstData))
            {
				lstData			= new DraftNominationDataList(lstKey);
                this.dicData.Add(lstKey, lstData);
            }
        }
        lstData.Add(data);
    }

    static public DraftNominationDataList   GetDataList(int typeID)
    {
        DraftNominationDataList data = null;
		if (!Singleton<DraftNominationTBL>.Inst.dicData.TryGetValue(typeID, out data))
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Singleton<DraftNominationTBL>.Inst.ToString(), typeID);
        return data;
    }

    /// <summary>
    /// Returns the first kind in file order with the given player kind. When the draft type is
    /// unknown, GetDataList has already logged, and this method logs again.
    /// </summary>
    static public DraftNominationKindData	GetData(int draftType, int playerKind)
    {
        DraftNominationDataList lstData = GetDataList(draftType);
        if (lstData != null)
        {
            foreach (DraftNominationKindData data in lstData.lstKindDatas)
            {
                if (data.playerKind == playerKind)
                    return data;
            }
        }

		Debug.LogErrorFormat("[TBL] {0} : data({1},{2}) is not exists!", Singleton<DraftNominationTBL>.Inst.ToString(), draftType, playerKind);
        return null;
    }

	/// <summary>
	/// Null when the draft type or player kind is missing. Otherwise the kind's own lookup logs a
	/// missing effect value and returns null.
	/// </summary>
	static public DraftNominationItemData	GetData(int draftType, int playerKind, int itemEffectValue)
	{
		DraftNominationKindData data = GetData(draftType, playerKind);
		if (data != null)
			return data.GetData(itemEffectValue);

		return null;
	}
}
