/*
 * Holds post-season series definitions and the game schedule for each series type, loaded from two
 * tables into flat lists. Each lookup scans the whole list and copies every matching row into a
 * new list. Callers may reorder that list without touching the table, but the row objects
 * themselves are shared. Initialize must run before the static getters.
 */
using UnityEngine;
using System.Collections.Generic;

public class PostSeasonMatchData
{
	public int		seriesCase;
	public int		seriesType;
	public int		seriesStringID;
	public int		seriesMatchNo;
	public int		firstSeedNo;
	public int		secondSeedNo;
	public int		victoryPoint;
	public int		bonusPoint;
	public int		nextSeriesMatchNo;
	public int		nextSeriesSeedNo;
	public string	emblemName;
}

public class PostSeasonScheduleData
{
	public int		seriesType;
	public int		round;
	public int		homeTeam;
	public int		awayTeam;
}

public class SeasonPostSeasonTBL : Singleton<SeasonPostSeasonTBL>, ITable
{
	private List<PostSeasonMatchData>		lstMatchData;
	private List<PostSeasonScheduleData>	lstScheduleData;

	public SeasonPostSeasonTBL()
	{
		lstMatchData	= new List<PostSeasonMatchData>();
		lstScheduleData = new List<PostSeasonScheduleData>();
	}
	
	public override string ToString()
	{
		return string.Format("SeasonPostSeasonTBL({0},{1})", lstMatchData.Count, lstScheduleData.Count);
	}

	public bool	Initialize()
	{
		bool	ret = true;

		// The non-short-circuit &= runs the schedule load even when the match load fails, and
		// returns false if either load failed.
		ret &= LoadMatchData("TBL", "SeasonPostSeasonTBL");
		ret &= LoadScheduleData("TBL", "SeasonPostSeasonScheduleTBL");

		return ret;
	}

	public void Destroy()
	{
		lstMatchData.Clear();
		lstScheduleData.Clear();
	}

	private bool	LoadMatchData(string path, string file)
	{
		TableReader		reader	= new TableReader();
		if ( !reader.Open(path, file, false) )
			return false;

		string[]			split;
		PostSeasonMatchData	data;

		while ( reader.ReadLine(out split) )
		{
			data = new PostSeasonMatchData();

			// A match row has twelve columns: the skipped first one, ten integers, and then the
			// emblem name kept as raw text.
			int		i = 0;
			i++;	// ignore seriesCaseType
			data.seriesCase			= int.Parse(split[i++]);
			data.seriesType			= int.Parse(split[i++]);
			data.seriesStringID		= int.Parse(split[i++]);
			data.seriesMatchNo		= int.Parse(split[i++]);
			data.firstSeedNo		= int.Parse(split[i++]);
			data.secondSeedNo		= int.Parse(split[i++]);
			data.victoryPoint		= int.Parse(split[i++]);
			data.bonusPoint			= int.Parse(split[i++]);
			data.nextSeriesMatchNo	= int.Parse(split[i++]);
			data.nextSeriesSeedNo	= int.Parse(split[i++]);
			data.emblemName			= split[i++];

			// Rows keep file order, and the filtered lists come back in that same order.
			lstMatchData.Add(data);
		}
		
		reader.Close();
		return true;
	}

	private bool	TryGetMatchData(int seriesCase, out List<PostSeasonMatchData> outData)
	{
		// Capacity is set to the full table size so the filter never reallocates, at the cost of
		// spare memory when few rows match.
		outData = new List<PostSeasonMatchData>(lstMatchData.Count);

		foreach ( PostSeasonMatchData data in lstMatchData )
		{
			if ( data.seriesCase == seriesCase )
				outData.Add(data);
		}

		return (0 < outData.Count);
	}

	private bool	LoadScheduleData(string path, string file)
	{
		TableReader		reader	= new TableReader();
		if ( !reader.Open(path, file, false) )
			return false;
		
		string[]				split;
		PostSeasonScheduleData	data;
		
		while ( reader.ReadLine(out split) )
		{
			data = new PostSeasonScheduleData();

			int		i = 0;
			// A schedule row has four integer columns and is kept in file order.
			data.seriesType	= int.Parse(split[i++]);
			data.round		= int.Parse(split[i++]);
			data.homeTeam	= int.Parse(split[i++]);
			data.awayTeam	= int.Parse(split[i++]);

			lstScheduleData.Add(data);
		}
		
		reader.Close();
		return true;
	}
	
	private bool	TryGetScheduleData(int seriesType, out List<PostSeasonScheduleData> outData)
	{
		outData = new List<PostSeasonScheduleData>(lstScheduleData.Count);
		
		foreach ( PostSeasonScheduleData data in lstScheduleData )
		{
			if ( data.seriesType == seriesType )
				outData.Add(data);
		}
		
		return (0 < outData.Count);
	}

	static public List<PostSeasonMatchData> GetMatchDataList(int seriesCase)
	{
		List<PostSeasonMatchData>	lstData	= null;
		if ( !Inst.TryGetMatchData(seriesCase, out lstData) )
		{
			// An unknown seriesCase logs an error and returns null rather than an empty list, so
			// callers must check for null.
			Debug.LogErrorFormat("[TBL] {0} : series.case({1}) is not exists!", Inst.ToString(), seriesCase);
			return null;
		}
		return lstData;
	}

	static public List<PostSeasonScheduleData> GetScheduleDataList(int seriesType)
	{
		List<PostSeasonScheduleData>	lstData	= null;
		if ( !Inst.TryGetScheduleData(seriesType, out lstData) )
		{
			// Uses the same null-on-miss rule as GetMatchDataList, keyed by seriesType.
			Debug.LogErrorFormat("[TBL] {0} : series.type({1}) is not exists!", Inst.ToString(), seriesType);
			return null;
		}
		return lstData;
	}
}
