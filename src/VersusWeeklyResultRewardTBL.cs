/*
 * Loads per-rank reward rows into a singleton, grouped into lists keyed by a number packed from
 * mode and rank kind. LoadData parses the fixed columns, and AddData carries the last key and list
 * between calls so that consecutive rows of one group skip the dictionary lookup. GetDataList
 * rebuilds the key with MakeKey. GetData then picks the row whose rank range holds a given rank.
 */
using System.Collections.Generic;

public class VersusResultRewardData
{
	public Versus.eModeType modeType;
	public Versus.eRankKind rankKind;
	public int rankMin;
	public int rankMax;
	public string rankIcon;
	public long rewardMoney;
	public int rewardItemId1;
	public int rewardItemValue1;
	public int rewardItemId2;
	public int rewardItemValue2;

	public int uniqueKey{ get { return MakeKey(modeType, rankKind); } }
	public static int MakeKey(Versus.eModeType type, Versus.eRankKind kind)
	{
		// Mode goes in the upper 16 bits and kind in the lower bits; for example, mode 1 and kind
		// 2 give 65538.
		return ((int)type << 16) | (int)kind;
	}
}

public class VersusWeeklyResultRewardTBL : Singleton<VersusWeeklyResultRewardTBL>, ITable
{
	Dictionary<int, List<VersusResultRewardData>> dicData;

	public VersusWeeklyResultRewardTBL()
	{
		dicData = new Dictionary<int, List<VersusResultRewardData>>();
	}


	public string ToString()
	{
		return System.String.Format("{0}({1})", GetType(), dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "VersusWeeklyResultRewardTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	//===============================================
	bool LoadData(string path, string file)
	{
		TableReader tr = new TableReader();
		if (tr.Open(path, file) == false) return false;

		// The first row always does a lookup because lstData starts null, whatever lstKey holds.
		int lstKey = -1;
		List<VersusResultRewardData> lstData = null;
		string[] str;
		while (tr.ReadLine(out str))
		{
			VersusResultRewardData data = new VersusResultRewardData();

			int i = 0;
			// Mode and rank kind are stored one-based in the table, so column value 1 maps to enum
			// value 0.
			data.modeType = (Versus.eModeType)(System.Int32.Parse(str[i++]) - 1);
			data.rankKind = (Versus.eRankKind)(System.Int32.Parse(str[i++]) - 1);
			data.rankMin = System.Int32.Parse(str[i++]);
			data.rankMax = System.Int32.Parse(str[i++]);
			data.rankIcon = str[i++];	
			data.rewardMoney = System.Int64.Parse(str[i++]);
			data.rewardItemId1 = System.Int32.Parse(str[i++]);
			data.rewardItemValue1 = System.Int32.Parse(str[i++]);
			data.rewardItemId2 = System.Int32.Parse(str[i++]);
			data.rewardItemValue2 = System.Int32.Parse(str[i++]);

			AddData(data, ref lstKey, ref lstData);
		}

		tr.Close();
		return true;
	}

	void AddData(VersusResultRewardData data, ref int lstKey, ref List<VersusResultRewardData> lstData)
	{
		// Only a key change from the previous row triggers a lookup. A key that comes back later
		// still joins its existing list.
		if (lstData == null || lstKey != data.uniqueKey)
		{
			lstKey = data.uniqueKey;

			if (dicData.TryGetValue(lstKey, out lstData) == false)
			{
				lstData = new List<VersusResultRewardData>();
				dicData.Add(lstKey, lstData);
			}
		}

		lstData.Add(data);
	}

	public static List<VersusResultRewardData> GetDataList(Versus.eModeType mode, Versus.eRankKind kind)
	{
		int uniqueKey = VersusResultRewardData.MakeKey(mode, kind);
		List<VersusResultRewardData> data = null;
		if (Singleton<VersusWeeklyResultRewardTBL>.Inst.dicData.TryGetValue(uniqueKey, out data) == false)
		{
			UnityEngine.Debug.LogErrorFormat("[TBL] {0} : vs reward({1},{2}) is not exists!", Singleton<VersusWeeklyResultRewardTBL>.Inst.ToString(), mode, kind);
		}
		return data;
	}

	/// <summary>
	/// Returns the first row, in file order, whose inclusive rankMin..rankMax holds rank. An
	/// uncovered rank gives null without logging here; only a missing key is logged, by
	/// GetDataList.
	/// </summary>
	public static VersusResultRewardData GetData(Versus.eModeType mode, Versus.eRankKind kind, int rank)
	{
		List<VersusResultRewardData> dataList = GetDataList(mode, kind);
		if (dataList != null)
		{
			foreach (VersusResultRewardData data in dataList)
			{
				if (data.rankMin <= rank && rank <= data.rankMax)
				{
					return data;
				}
			}
		}

		return null;
	}
}
