/*
 * Loads streak record rows and looks them up either by streak type or by priority and pitcher
 * flag. Each lookup is a linear scan that returns the first match in file order, or null.
 */
using UnityEngine;
using System.Collections.Generic;

public class SeasonStreakRecordData
{
	public	bool				isPitcher;
	public	StreakRecord.Type	type;
	public	int					streakRecordCount;
	public	int					priority;
}

public class SeasonStreakRecordTBL : Singleton<SeasonStreakRecordTBL>, ITable
{
	private	List<SeasonStreakRecordData>		lstData;
	
	public SeasonStreakRecordTBL()
	{
		lstData	= new List<SeasonStreakRecordData>();
	}
	
	public override string ToString()
	{
		return string.Format("SeasonStreakRecordTBL({0})", lstData.Count);
	}

	public bool	Initialize()
	{
		return LoadData("TBL", "SeasonStreakRecordTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	private bool	LoadData(string path, string file)
	{
		TableReader		reader	= new TableReader();
		if ( !reader.Open(path, file, false) )
			return false;

		string[]				split;
		SeasonStreakRecordData	data;
		
		while ( reader.ReadLine(out split) )
		{
			data = new SeasonStreakRecordData();

			int		i = 0;
			
			int		nValue	= int.Parse(split[i++]);
			// Only the value 2 marks a pitcher row, and every other value means not a pitcher.
			data.isPitcher			= (nValue == 2) ? true : false;

			int		iType	= int.Parse(split[i++]);
			// For example, a file value of 1 becomes enum value 0.
			data.type				= (StreakRecord.Type)(iType - 1);	// index 관계로 -1 처리
			data.streakRecordCount	= int.Parse(split[i++]);
			data.priority			= int.Parse(split[i++]);

			lstData.Add(data);
		}
		
		reader.Close();
		return true;
	}

	static public SeasonStreakRecordData GetData(StreakRecord.Type type)
	{
		// An empty table returns null before any scan.
		if ( null == Inst.lstData || 0 >= Inst.lstData.Count )
			return null;

		foreach ( SeasonStreakRecordData data in Inst.lstData )
		{
			if ( data.type == type )
				return data;
		}

		return null;
	}

	static public SeasonStreakRecordData GetData(int priority, bool isPiticher)
	{
		if ( null == Inst.lstData || 0 >= Inst.lstData.Count )
			return null;

		foreach ( SeasonStreakRecordData data in Inst.lstData )
		{
			// Callers pass a zero-based priority, so priority 0 matches a row whose file priority
			// is 1.
			if ( data.priority == (priority + 1) && data.isPitcher == isPiticher )
				return data;
		}
		
		return null;
	}
}
