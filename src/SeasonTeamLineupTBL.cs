/*
 * Loads per-team lineups into two dictionaries keyed by team id, one filled from the DH table and
 * one from the none-DH table. GetData and GetDataList pick between them with the isWithDH flag.
 * The none-DH dictionary is filled only when Config.isWithoutDH is true. Otherwise it stays empty,
 * so GetData(…, false) logs an error and returns null, and GetDataList(false) returns an empty
 * list.
 */
using UnityEngine;
using System.Collections.Generic;

public class SeasonTeamLineupData
{
	public int[]	startingBatterLineUp	= new int[9];
	public int[]	startingBatterPosition	= new int[9];
	public int[]	subBatter				= new int[6];
	public int[]	startingPitcher			= new int[5];
	public int[]	subPitcher				= new int[6];
	public int		teamID;
	public int		teamNo;
	public string	teamName;
}

public class SeasonTeamLineupTBL : Singleton<SeasonTeamLineupTBL>, ITable
{
	// key : teamUID
	private Dictionary<int, SeasonTeamLineupData>	dicDataDHo;
	private Dictionary<int, SeasonTeamLineupData>	dicDataDHx;
	
	public SeasonTeamLineupTBL()
	{
		dicDataDHo	= new Dictionary<int, SeasonTeamLineupData>();
		dicDataDHx	= new Dictionary<int, SeasonTeamLineupData>();
	}
	
	public override string ToString()
	{
		return string.Format("SeasonTeamLineupTBL({0},{1})", dicDataDHo.Count, dicDataDHx.Count);
	}

	public bool	Initialize()
	{
		bool	ret	= true;

		if ( false == Config.isWithoutDH )
		{
			ret &= LoadData("TBL", "SeasonTeamLineupTBL", true);
		}
		else
		{
			// Both branches load the DH table, and the only difference is the extra none-DH load
			// here.
			ret &= LoadData("TBL", "SeasonTeamLineupTBL", true);
			ret &= LoadData("TBL", "SeasonTeamLineupNoneDhTBL", false);
		}

		return ret;
	}

	public void Destroy()
	{
		dicDataDHo.Clear();
		dicDataDHx.Clear();
	}

	private Dictionary<int, SeasonTeamLineupData> GetDicData(bool isWithDH)
	{
		return (isWithDH) ? dicDataDHo : dicDataDHx;
	}

	private bool	LoadData(string path, string file, bool isWithDH)
	{
		TableReader		reader	= new TableReader();
		if ( !reader.Open(path, file, false) )
			return false;

		Dictionary<int, SeasonTeamLineupData>	dic	= GetDicData(isWithDH);

		string[]				split;
		SeasonTeamLineupData	data;

		while ( reader.ReadLine(out split) )
		{
			data = new SeasonTeamLineupData();

			// A row has thirty-eight columns: team id, number and name, then nine interleaved
			// batter/position pairs, then six, five and six further ids.
			int		i = 0;
			data.teamID		= int.Parse(split[i++]);
			data.teamNo		= int.Parse(split[i++]);
			data.teamName	= split[i++];

			for ( int j=0 ; j<9 ; j++ )
			{
				data.startingBatterLineUp[j]	= int.Parse(split[i++]);
				data.startingBatterPosition[j]	= int.Parse(split[i++]);
			}

			for ( int j=0 ; j<6 ; j++ )
				data.subBatter[j]	= int.Parse(split[i++]);

			for ( int j=0 ; j<5 ; j++ )
				data.startingPitcher[j]	= int.Parse(split[i++]);

			for ( int j=0 ; j<6 ; j++ )
				data.subPitcher[j]	= int.Parse(split[i++]);
			
			// Add throws if two rows in one file share a team id.
			dic.Add(data.teamID, data);
		}
		
		reader.Close();
		return true;
	}

	static public SeasonTeamLineupData GetData(int nTeamUID, bool isWithDH=true)
	{
		SeasonTeamLineupData	data	= null;
		if ( !Inst.GetDicData(isWithDH).TryGetValue(nTeamUID, out data) )
		{
			// A missing team logs an error and leaves the result null.
			Debug.LogErrorFormat("[TBL] {0} : team({1}) is not exists!", Inst.ToString(), nTeamUID);
		}
		return data;
	}

	static public List<SeasonTeamLineupData> GetDataList(bool isWithDH=true)
	{
		List<SeasonTeamLineupData>				lstData	= new List<SeasonTeamLineupData>();
		Dictionary<int, SeasonTeamLineupData>	dic		= Inst.GetDicData(isWithDH);

		// Builds a new list in dictionary enumeration order, which is not defined, so callers that
		// need an order must sort it.
		foreach ( KeyValuePair<int, SeasonTeamLineupData> pair in dic )
		{
			lstData.Add(pair.Value);
		}

		return lstData;
	}
}
