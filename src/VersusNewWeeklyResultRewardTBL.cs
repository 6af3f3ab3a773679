/*
 * Loads per-rank reward rows into a singleton, grouped into lists under each row's uniqueKey.
 * GetDataList rebuilds that key with VersusNewResultRewardData.MakeKey from a mode and a rank
 * kind. GetData then picks the row whose rank range contains a given rank.
 */
using System.Collections.Generic;

public class VersusNewWeeklyResultRewardTBL : Singleton<VersusNewWeeklyResultRewardTBL>, ITable
{
	Dictionary<int, List<VersusNewResultRewardData>> dicData;

	public VersusNewWeeklyResultRewardTBL()
	{
		dicData = new Dictionary<int, List<VersusNewResultRewardData>>();
	}


	public string ToString()
	{
		return System.String.Format("{0}({1})", GetType(), dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "VersusNewWeeklyResultRewardTBL");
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

		int lstKey = -1;
		List<VersusNewResultRewardData> lstData = null;
		string[] str;
		while (tr.ReadLine(out str))
		{
			VersusNewResultRewardData data = new VersusNewResultRewardData();

			int i = 0;
			// The table stores mode and rank kind one-based, so column value 1 maps to enum value
			// 0.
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

	void AddData(VersusNewResultRewardData data, ref int lstKey, ref List<VersusNewResultRewardData> lstData)
	{
		// Consecutive rows with the same key reuse the current list. A key change looks up the
		// matching list, or creates one if none exists.
		if (lstData == null || lstKey != data.uniqueKey)
		{
			lstKey = data.uniqueKey;

			if (dicData.TryGetValue(lstKey, out lstData) == false)
			{
				lstData = new List<VersusNewResultRewardData>();
				dicData.Add(lstKey, lstData);
			}
		}

		lstData.Add(data);
	}

	public static List<VersusNewResultRewardData> GetDataList(Versus.eModeType mode, Versus.eRankKind kind)
	{
		int uniqueKey = VersusNewResultRewardData.MakeKey(mode, kind);
		List<VersusNewResultRewardData> data = null;
		if (Singleton<VersusNewWeeklyResultRewardTBL>.Inst.dicData.TryGetValue(uniqueKey, out data) == false)
		{
			UnityEngine.Debug.LogErrorFormat("[TBL] {0} : vs reward({1},{2}) is not exists!", Singleton<VersusNewWeeklyResultRewardTBL>.Inst.ToString(), mode, kind);
		}
		return data;
	}

	/// <summary>
	/// Returns the first row, in file order, whose inclusive rankMin..rankMax range holds rank, so
	/// the earlier row wins where ranges overlap. An uncovered rank gives null without logging
	/// here; only a missing key is logged, by GetDataList.
	/// </summary>
	public static VersusNewResultRewardData GetData(Versus.eModeType mode, Versus.eRankKind kind, int rank)
	{
		List<VersusNewResultRewardData> dataList = GetDataList(mode, kind);
		if (dataList != null)
		{
			foreach (VersusNewResultRewardData data in dataList)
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
