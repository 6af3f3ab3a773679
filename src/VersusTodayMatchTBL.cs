/*
 * Loads daily match rows into a singleton, grouped by season and own team. Season numbers are
 * wrapped on lookup so that any requested season maps onto one of the loaded seasons. AddData
 * raises the static maxSeasonNumber as rows arrive, and GetSeasonUnitNumber divides by it. The
 * table must therefore be loaded before any lookup; Destroy resets it to zero.
 */
using System.Collections.Generic;

public class VersusTodayMatchData
{
	public int seasonNumber;
	public int dayNumber;
	public int myTeamNo;
	public int awayTeamNo;
	public int homeTeamNo;

	public int uniqueKey{ get { return MakeKey(seasonNumber, myTeamNo); } }
	public static int MakeKey(
        int noSeason, int teamNo)
	{
		// Season goes in the upper 16 bits and team in the lower bits; for example, season 2 and
		// team 5 give 0x20005. Keys stay distinct only while teamNo is non-negative and below
		// 65536.
		return (noSeason << 16) | (teamNo);
	}
}

public class VersusTodayMatchTBL : Singleton<VersusTodayMatchTBL>, ITable
{
	Dictionary<int, List<VersusTodayMatchData>> dicData;
    /// <summary>
    /// Static, so it is shared by every instance. It holds the highest season number loaded.
    /// </summary>
    static int maxSeasonNumber = 0;

	public VersusTodayMatchTBL()
	{
		dicData = new Dictionary<int, List<VersusTodayMatchData>>();
	}

	public string ToString()
	{
		return System.String.Format("{0}({1})", GetType(), dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "VersusTodayMatchTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
        maxSeasonNumber = 0;
	}

	//===============================================
	bool LoadData(string path, string file)
	{
		TableReader tr = new TableReader();
		if (tr.Open(path, file) == false) return false;

		int lstKey = -1;
		List<VersusTodayMatchData> lstData = null;
		string[] str;
		while (tr.ReadLine(out str))
		{
			VersusTodayMatchData data = new VersusTodayMatchData();

			int i = 0;
			data.seasonNumber = System.Int32.Parse(str[i++]);
			data.dayNumber = System.Int32.Parse(str[i++]);
			data.myTeamNo = System.Int32.Parse(str[i++]);
            data.awayTeamNo = System.Int32.Parse(str[i++]);
            data.homeTeamNo = System.Int32.Parse(str[i++]);

			AddData(data, ref lstKey, ref lstData);
		}

		tr.Close();
		return true;
	}

	void AddData(VersusTodayMatchData data, ref int lstKey, ref List<VersusTodayMatchData> lstData)
	{
		if (lstData == null || lstKey != data.uniqueKey)
		{
			lstKey = data.uniqueKey;

			if (dicData.TryGetValue(lstKey, out lstData) == false)
			{
				lstData = new List<VersusTodayMatchData>();
				dicData.Add(lstKey, lstData);
			}
		}

		lstData.Add(data);
        // Runs after every row, so once loading ends it holds the largest seasonNumber in the
        // file.
        SetMaxSeasonNumber(data.seasonNumber);
	}

    static int SetMaxSeasonNumber(int number)
    {
        if (maxSeasonNumber < number)
        {
            maxSeasonNumber = number;
        }
        return maxSeasonNumber;
    }

    static int GetSeasonUnitNumber(int number)
    {
        // Maps a season number into 1..maxSeasonNumber. For example, with max 3, season 1 gives 2,
        // season 3 gives 1 and season 5 gives 3. With no rows loaded, maxSeasonNumber is 0 and the
        // modulo throws DivideByZeroException.
        return ((number % maxSeasonNumber) + 1);
    }

    public static List<VersusTodayMatchData> GetDataList(int seasonNumber, int myTeamNo)
	{
        int seasonUnitNumber = GetSeasonUnitNumber(seasonNumber);
        int uniqueKey = VersusTodayMatchData.MakeKey(seasonUnitNumber, myTeamNo);
		List<VersusTodayMatchData> data = null;
		if (Singleton<VersusTodayMatchTBL>.Inst.dicData.TryGetValue(uniqueKey, out data) == false)
		{
			// The log shows the requested season, not the wrapped season used in the key.
			UnityEngine.Debug.LogErrorFormat("[TBL] {0} : data list({1},{2}) is not exists!", Singleton<VersusTodayMatchTBL>.Inst.ToString(), seasonNumber, myTeamNo);
		}
		return data;
	}

	/// <summary>
	/// Returns the first row for the wrapped season and team whose dayNumber matches. When the list
	/// itself is missing, both GetDataList and this method log an error.
	/// </summary>
	public static VersusTodayMatchData GetData(int seasonNumber, int dayNumber, int myTeamNo)
	{
		List<VersusTodayMatchData> dataList = GetDataList(seasonNumber, myTeamNo);
		if (dataList != null)
		{
			foreach (VersusTodayMatchData data in dataList)
			{
                if (data.dayNumber == dayNumber)
				{
					return data;
				}
			}
		}

		UnityEngine.Debug.LogErrorFormat("[TBL] {0} : data({1},{2},{3}) is not exists!", Singleton<VersusTodayMatchTBL>.Inst.ToString(), seasonNumber, dayNumber, myTeamNo);
		return null;
	}
}
