/*
 * Caches the regular-season schedule for one difficulty at a time. GetSchedule asks SeasonSpecTBL
 * for that difficulty's schedule file name and reloads the rows only when the file name changes.
 * It hands back the cached list itself, which the next reload clears and refills in place.
 * Initialize loads nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class SeasonScheduleData
{
	public byte		round;
	public byte		match;
	public int		homeTeamID;
	public int		awayTeamID;
	public byte		hrDerby;
	public byte		allStar;
	public int		stadiumID;

	static public int Compare(SeasonScheduleData left, SeasonScheduleData right)
	{
		// Orders by round and then by match, both ascending, so round 3 match 1 sorts before round
		// 3 match 2.
		if ( left.round > right.round )
			return 1;
		if ( left.round < right.round )
			return -1;
		if ( left.match > right.match )
			return 1;
		if ( left.match < right.match )
			return -1;

		return 0;
	}
}

public class SeasonScheduleTBL : Singleton<SeasonScheduleTBL>, ITable
{
	private SeasonSchedule	schedule				= new SeasonSchedule();
	
	public SeasonScheduleTBL()
	{
	}

	public override string ToString()
	{
		return string.Format("SeasonScheduleTBL({0},{1},{2})", schedule.diff, schedule.file, schedule.lstData.Count);
	}

	public bool	Initialize()
	{
		return true;
	}
	
	public void Destroy()
	{
		schedule.Clear();
	}

	private bool	LoadData(string path, string file)
	{
		TableReader		reader	= new TableReader();
		if ( !reader.Open(path, file, false) )
			return false;

		string[]			split;
		int					idx;
		SeasonScheduleData	data;

		while ( reader.ReadLine(out split) )
		{
			idx		= 0;
			// The first column's value is thrown away, but a non-integer there still throws.
			int.Parse(split[idx]);

			data = new SeasonScheduleData();
			data.round		= byte.Parse(split[++idx]);
			data.match		= byte.Parse(split[++idx]);
			data.homeTeamID	= int.Parse(split[++idx]);
			data.awayTeamID	= int.Parse(split[++idx]);
			data.hrDerby	= byte.Parse(split[++idx]);
			data.allStar	= byte.Parse(split[++idx]);
			// The stadium column is optional, and a seven-column row gets stadium 0.
			data.stadiumID	= (++idx < split.Length)
							? int.Parse(split[idx])
							: 0;

			schedule.lstData.Add(data);
		}

		// List.Sort is unstable, so rows that share both round and match end up in no defined
		// order.
		schedule.lstData.Sort(SeasonScheduleData.Compare);

		reader.Close();
		return true;
	}

	private bool	LoadSchedule(int diff)
	{
		// The schedule's diff starts at 0, so asking for difficulty 0 before any load returns true
		// with the empty list.
		if ( schedule.diff == diff )
			return true;

		SeasonSpecData		data	= SeasonSpecTBL.GetData(diff);
		if ( data == null )
			return false;

		if ( schedule.file != data.schedule )
		{
			// Clearing before the load means a failed load leaves diff 0, no file name and no
			// rows.
			schedule.Clear();

			if ( !LoadData("TBL", data.schedule) )
				return false;

			schedule.file	= data.schedule;
		}

		schedule.diff	= diff;
		return true;
	}




	private class SeasonSchedule
	{
		public int						diff;
		public string					file;
		public List<SeasonScheduleData>	lstData;

		public SeasonSchedule()
		{
			diff	= 0;
			file	= string.Empty;
			lstData	= new List<SeasonScheduleData>(2520);	// 144 * 35 * 0.5
		}

		public void Clear()
		{
			diff	= 0;
			file	= string.Empty;
			lstData.Clear();
		}

		public override string ToString()
		{
			return string.Format("{0},{1},{2}", diff, file, lstData.Count);
		}
	}

	static public List<SeasonScheduleData> GetSchedule(int difficult)
	{
		if ( !Inst.LoadSchedule(difficult) )
		{
			Debug.LogErrorFormat("[TBL] {0} : season({1}) schedule load filed!", Inst.ToString(), difficult);
			return null;
		}

		return Inst.schedule.lstData;
	}
}
