/*
 * Loads class point bands per mode into a singleton, with one VersusUserGroupPointList for each
 * mode. LoadData parses each row and derives the demotion and promotion thresholds, and AddData
 * groups rows by mode. Once every row is read, each list is sorted by classID, highest first. Both
 * lookups scan a mode's list in that sorted order, one by point and one by class ID, and both log
 * before returning null when nothing matches.
 */
using System.Collections.Generic;

public class VersusUserGroupPointData
{
	public Versus.eModeType modeType;
	public int classID;
	public int classNameStringID;
	public int pointMin;
	public int pointMax;
	public int DegradePoint;
	public int UpgradePoint;
	public string classIcon;
	public string classMark_S;
	public bool isTopRank;
	public int topCutRank;

	/// <summary>
	/// Sorts in descending order, higher classID first; for example, 5, 2, 7 becomes 7, 5, 2.
	/// </summary>
	public static int Compare(VersusUserGroupPointData left, VersusUserGroupPointData right)
	{
		if (left.classID > right.classID)
		{
			return -1;
		}
		else if (left.classID < right.classID)
		{
			return 1;
		}

		return 0;
	}
}

public class VersusUserGroupPointList
{
	public VersusUserGroupPointList(Versus.eModeType mode)
	{
		modeType = mode;
		lstData = new List<VersusUserGroupPointData>();
	}
	public Versus.eModeType modeType { get; private set; }
	public List<VersusUserGroupPointData> lstData { get; private set; }
	/// <summary>
	/// Reports 0 rather than throwing if lstData is null.
	/// </summary>
	public int lstCount{ get { return (lstData != null) ? lstData.Count : 0;  } }

	public void Add(VersusUserGroupPointData data)
	{
		lstData.Add(data);
	}

	public void SortByClassNo()
	{
		lstData.Sort(VersusUserGroupPointData.Compare);
	}
}

public class VersusUserGroupPointTBL : Singleton<VersusUserGroupPointTBL>, ITable
{
	Dictionary<Versus.eModeType, VersusUserGroupPointList> dicData;

	public VersusUserGroupPointTBL()
	{
		dicData = new Dictionary<Versus.eModeType, VersusUserGroupPointList>();
	}


	public string ToString()
	{
		return System.String.Format("{0}({1})", GetType(), dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "VersusUserGroupPointTBL");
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
		Versus.eModeType lstKey = Versus.eModeType.Action;
		VersusUserGroupPointList lstData = null;
		string[] str;
		while (tr.ReadLine(out str))
		{
			VersusUserGroupPointData data = new VersusUserGroupPointData();

			int i = 0;
			// The mode is stored one-based in the table, so column value 1 maps to enum value 0.
			data.modeType  = (Versus.eModeType)(System.Int32.Parse(str[i++]) - 1);
			data.classID = System.Int32.Parse(str[i++]);
			data.classNameStringID = System.Int32.Parse(str[i++]);
			data.pointMin = System.Int32.Parse(str[i++]);
			data.pointMax = System.Int32.Parse(str[i++]);
			int cutPointMin = System.Int32.Parse(str[i++]);
			int cutPointMax = System.Int32.Parse(str[i++]);
			// Thresholds sit inside the band. For example, a band of 1000..1999 with cuts of 100
			// and 200 gives a DegradePoint of 1100 and an UpgradePoint of 1799.
			data.DegradePoint = data.pointMin + cutPointMin;
			data.UpgradePoint = data.pointMax - cutPointMax;
			data.classIcon = str[i++];
			data.classMark_S = str[i++];
			// Skipping these five columns keeps the later column indices aligned.
			i++; //classMark_A
			i++; //classMark_B
			i++; //classMark_C
			i++; //classMark_D
			i++; //classMark_E
			// Any positive value sets isTopRank.
			data.isTopRank = (0 < System.Int32.Parse(str[i++])) ? true : false;
			data.topCutRank = System.Int32.Parse(str[i++]);

			AddData(data, ref lstKey, ref lstData);
		}
		// Sorting runs after all rows are read, so lookups see each list in descending classID
		// order.
		SortByClassNo();

		tr.Close();
		return true;
	}
	
	void AddData(VersusUserGroupPointData data, ref Versus.eModeType lstKey, ref VersusUserGroupPointList lstData)
	{
		if (lstData == null || lstKey != data.modeType)
		{
			lstKey = data.modeType;

			if (dicData.TryGetValue(lstKey, out lstData) == false)
			{
				lstData = new VersusUserGroupPointList(lstKey);
				dicData.Add(lstKey, lstData);
			}
		}

		lstData.Add(data);
	}

	void SortByClassNo()
	{
		foreach (KeyValuePair<Versus.eModeType, VersusUserGroupPointList> pair in dicData)
		{
			pair.Value.SortByClassNo();
		}
	}

	public static VersusUserGroupPointList GetDataList(Versus.eModeType mode)
	{
		VersusUserGroupPointList data = null;
		if (Singleton<VersusUserGroupPointTBL>.Inst.dicData.TryGetValue(mode, out data) == false)
		{
			UnityEngine.Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Singleton<VersusUserGroupPointTBL>.Inst.ToString(), mode);
		}
		return data;
	}

	/// <summary>
	/// Returns the first band, in descending classID order, whose inclusive pointMin..pointMax
	/// holds point, so the higher class wins where bands overlap.
	/// </summary>
	public static VersusUserGroupPointData GetData(Versus.eModeType mode, int point)
	{
		VersusUserGroupPointList lstData = GetDataList(mode);
		if (lstData != null)
		{
			foreach (VersusUserGroupPointData data in lstData.lstData)
			{
				if (data.pointMin <= point && point <= data.pointMax)
				{
					return data;
				}
			}
		}

		UnityEngine.Debug.LogErrorFormat("[TBL] {0} : data({1},{2}) is not exists!", Singleton<VersusUserGroupPointTBL>.Inst.ToString(), mode, point);
		return null;
	}

	/// <summary>
	/// Scans the mode's list linearly for an exact classID match.
	/// </summary>
	public static VersusUserGroupPointData GetDataByClassID(Versus.eModeType mode, int classID)
	{
		VersusUserGroupPointList lstData = GetDataList(mode);
		if (lstData != null)
		{
			foreach (VersusUserGroupPointData data in lstData.lstData)
			{
				if (data.classID == classID)
				{
					return data;
				}
			}
		}

		UnityEngine.Debug.LogErrorFormat("[TBL] {0} : data({1},{2}) is not exists!", Singleton<VersusUserGroupPointTBL>.Inst.ToString(), mode, classID);
		return null;
	}
}
