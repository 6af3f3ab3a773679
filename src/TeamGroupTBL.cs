/*
 * Loads the team group table into three views: a dictionary by teamGroupNo, a list in file order
 * and a list of distinct league numbers. Initialize reads the file through TableReader, and the
 * static getters query the lazily created singleton. Destroy empties all three views so Initialize
 * can load again. Calling Initialize twice without Destroy throws on the first repeated key.
 */
using System;
using System.Collections.Generic;

public class TeamGroupTBL : Singleton< TeamGroupTBL >, ITable
{
	Dictionary< int, TeamGroupData >	dicData;
	List< TeamGroupData >				lstData;
	List< int >							lstLeagueIDs;

	public TeamGroupTBL()
	{
		dicData				= new Dictionary< int, TeamGroupData >( 36 );
		lstData				= new List< TeamGroupData >( 36 );
		lstLeagueIDs		= new List< int >( 2 );
	}
	
	public string ToString()
	{
		return string.Format("TeamGroupTBL({0},{1})", dicData.Count, lstLeagueIDs.Count);
	}

	public bool Initialize()
	{
		return LoadData( "TBL", "TeamGroupTBL" );
	}

	public void Destroy()
	{
		dicData.Clear();
		lstData.Clear();
		lstLeagueIDs.Clear();
	}

	bool LoadData( string path, string file )
	{
		TableReader reader	= new TableReader();
		if( !reader.Open( path, file, false ) )
		{
			return false;
		}

		string[] token;
		while( reader.ReadLine( out token ) )
		{
			TeamGroupData data			= new TeamGroupData();
			int i						= 0;
			// Each row must supply 14 columns in this order. int.Parse throws FormatException on
			// any non-integer token, and a short row throws IndexOutOfRangeException.
			data.teamGroupNo			= int.Parse( token[ i++ ] );
			data.teamNameFullNo			= int.Parse( token[ i++ ] );
			data.teamNameShortNo		= int.Parse( token[ i++ ] );
			data.commonNameFullNo		= int.Parse( token[ i++ ] );
			data.commonNameShortNo		= int.Parse( token[ i++ ] );
			data.teamMainColorId		= int.Parse( token[ i++ ] );
			data.teamSubColorId			= int.Parse( token[ i++ ] );
			data.teamSymbolColorId		= int.Parse( token[ i++ ] );
			// Only a column value of 1 counts as true; any other integer is false.
			data.teamChageable			= ( int.Parse( token[ i++ ] ) == 1 ) ? true : false;
			data.teamIsWithDH			= ( int.Parse( token[ i++ ] ) == 1 ) ? true : false;
			data.teamLeague				= int.Parse( token[ i++ ] );
			data.teamDivision			= int.Parse( token[ i++ ] );
			data.teamStadium			= int.Parse( token[ i++ ] );
			data.teamYear				= int.Parse( token[ i++ ] );
			AddData( data );
		}
		reader.Close();
		return true;
	}

	void AddData( TeamGroupData data )
	{
		// Throws ArgumentException on a repeated teamGroupNo.
		dicData.Add( data.teamGroupNo, data );
		lstData.Add( data );
		// Adds each positive league number once, in the order first seen. Leagues of 0 or below
		// are left out.
		if( 0 < data.teamLeague )
		{
			for( int i=0; i<lstLeagueIDs.Count; i++ )
			{
				if( lstLeagueIDs[ i ] == data.teamLeague )
				{
					return;
				}
			}
			lstLeagueIDs.Add( data.teamLeague );
		}
	}

	public static TeamGroupData GetData( int teamNo )
	{
		// Accepts only 1 to 97 and returns null outside that range without logging. A number in
		// range that is missing from the table logs an error and returns null.
		if( teamNo <= 0 || 98 <= teamNo )
		{
			return null;
		}
		TeamGroupData data	= null;
		if( !Inst.dicData.TryGetValue( teamNo, out data ) )
		{
			Debug.LogErrorFormat("[TBL] {0} : team({1}) is not exists!", Inst.ToString(), teamNo);
		}
		return data;
	}

	public static List< TeamGroupData > GetTeamListByLeague( int league )
	{
		// Accepts only league 1 or 2. The result is a new list, which is empty when no team
		// matches.
		if( league < 1 || 3 <= league )
		{
			return null;
		}
		List< TeamGroupData > data	= new List< TeamGroupData >();
		foreach(TeamGroupData teamGroupData in Inst.lstData)
		{
			if(teamGroupData.teamLeague == league)
			{
				data.Add(teamGroupData);
			}
		}
		if( null == data )
		{
			Debug.LogErrorFormat("[TBL] {0} : league({1}) is not exists!", Inst.ToString(), league);
			return null;
		}
		return data;
	}

	public static TeamGroupData GetTeamGroupByStadiumID( int stadiumID )
	{
		TeamGroupData data	= null;
		// Returns the first row in file order whose stadium matches, or null if there is none.
		foreach(TeamGroupData teamGroupData in Inst.lstData)
		{
			if(teamGroupData.teamStadium == stadiumID)
			{
				data = teamGroupData;
				break;
			}
		}
		return data;
	}

	public static Dictionary< int, TeamGroupData > GetData()
	{
		// Returns the live collection, so changes made by callers alter the table itself.
		return Inst.dicData;
	}

	public static List< TeamGroupData > GetListData()
	{
		return Inst.lstData;
	}

	public static List< int > GetLeagueIDs()
	{
		return Inst.lstLeagueIDs;
	}
}
