/*
 * Loads the team list table into TeamListData rows and indexes them twice: by teamID for every
 * row, and by teamNo with one row kept per number. Initialize parses each row's columns in a fixed
 * order through TableReader. GetData and GetDataFromTeamNO look rows up on the lazily created
 * singleton, and both log an error and return null for an unknown key. Destroy empties both
 * dictionaries so Initialize can load again.
 */
using System;
using System.Collections.Generic;

public class TeamListData
{
	public int		teamID;														///< 팀 ID					id
	public int		teamNo;														///< 팀 넘버				nteamNo
	public string	teamName;													///< 팀명					szTeamName
	public string	gallery;
	/// <summary>
	/// Index 1 holds the home value and index 0 the away value. The write-only setters below fill
	/// these slots, and teamUniform uses the same layout.
	/// </summary>
	public string[]	teamFlag				= new string[ 2 ];
	public int[]	teamUniform				= new int[ 2 ];
	public string	teamUniformIcon;											///< 유니폼 아이콘			ShirtIcon
	public int		teamGround;
	/// <summary>
	/// Filled from ten consecutive columns; the loop in LoadData reads exactly as many entries as
	/// this array holds.
	/// </summary>
	public string[]	teamCheer				= new string[ 10 ];					///< 응원가				Cheer
	public string	teamSymbol;													///< 상징					Symbol
	public string	teamEmblem;
	public string	teamLogo_Temp01;
	public string	teamLogo_Temp02;
	public string	teamLogo_Temp03;
	public string	teamLogo_Temp04;
	public int		teamRival1;													///< 라이벌1				Rival1
	public int		teamRival2;													///< 라이벌2				Rival2
	public int		teamRival3;													///< 라이벌3				Rival3
	public int		teamCoach;													///< 코치					Coach

	public string homeFlag
	{
		set { teamFlag[ 1 ] = value; }
	}
	public string awayFlag
	{
		set { teamFlag[ 0 ] = value; }
	}
	public int homeUniform
	{
		set { teamUniform[ 1 ] = value; }
	}
	public int awayUniform
	{
		set { teamUniform[ 0 ] = value; }
	}
}


public class TeamListTBL : Singleton< TeamListTBL >, ITable
{
	Dictionary< int, TeamListData >		dicData;		///< 전체 팀		<teamID,	TeamData>
	Dictionary< int, TeamListData >		dicTeamNo;		///< 메인 팀		<teamNo,	TeamData>

	public TeamListTBL()
	{
		dicData				= new Dictionary< int, TeamListData >();
		dicTeamNo			= new Dictionary< int, TeamListData >();
	}
	
	public string ToString()
	{
		return string.Format("TeamListTBL({0},{1})", dicData.Count, dicTeamNo.Count);
	}

	public bool Initialize()
	{
		return LoadData( "TBL", "TeamListTBL" );
	}

	public void Destroy()
	{
		dicData.Clear();
		dicTeamNo.Clear();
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
			TeamListData data		= new TeamListData();
			int i					= 0;
			// A row takes 30 columns: ten single fields, ten cheer entries, six strings and four
			// integers. Too few tokens throws IndexOutOfRangeException, and a non-integer where a
			// number is parsed throws FormatException.
			data.teamID				= int.Parse( token[ i++ ] );
			data.teamNo				= int.Parse( token[ i++ ] );
			data.teamName			= token[ i++ ];
			data.gallery			= token[ i++ ];
			data.homeFlag			= token[ i++ ];
			data.awayFlag			= token[ i++ ];
			data.homeUniform		= int.Parse( token[ i++ ] );
			data.awayUniform		= int.Parse( token[ i++ ] );
			data.teamUniformIcon	= token[ i++ ];
			data.teamGround			= int.Parse( token[ i++ ] );
			for( int j=0; j<data.teamCheer.Length; j++ )
			{
				data.teamCheer[ j ]	= token[ i++ ];
			}
			data.teamSymbol			= token[ i++ ];
			data.teamEmblem			= token[ i++ ];
			data.teamLogo_Temp01	= token[ i++ ];
			data.teamLogo_Temp02	= token[ i++ ];
			data.teamLogo_Temp03	= token[ i++ ];
			data.teamLogo_Temp04	= token[ i++ ];
			data.teamRival1			= int.Parse( token[ i++ ] );
			data.teamRival2			= int.Parse( token[ i++ ] );
			data.teamRival3			= int.Parse( token[ i++ ] );
			data.teamCoach			= int.Parse( token[ i++ ] );
			AddData( data );
		}
		reader.Close();
		return true;
	}

	void AddData( TeamListData data )
	{
		// teamID must be unique across the file, or Add throws ArgumentException.
		dicData.Add( data.teamID, data );
		// 중복 등록 방지
		if( dicTeamNo.ContainsKey( data.teamNo ) )
		{
			// The higher teamID wins whatever the file order. For example, teamIDs 5 and 9 that
			// share teamNo 1 leave teamID 9 in dicTeamNo either way.
			if( dicTeamNo[ data.teamNo ].teamID < data.teamID )	// 우선순위가 더 낮다면 삭제후 재등록 한다.
			{
				dicTeamNo.Remove(data.teamNo);
			}
			else	// 기존 것을 유지한다.
			{
				return;
			}
		}
		dicTeamNo.Add( data.teamNo, data );
	}

	public static TeamListData GetData( int teamID )
	{
		TeamListData data	= null;
		if( !Inst.dicData.TryGetValue( teamID, out data ) )
		{
			Debug.LogErrorFormat("[TBL] {0} : team.id({1}) is not exists!", Inst.ToString(), teamID);
		}
		return data;
	}
	
	public static TeamListData GetDataFromTeamNO( int teamNO )
	{
		TeamListData data	= null;
		if( !Inst.dicTeamNo.TryGetValue( teamNO, out data ) )
		{
			Debug.LogErrorFormat("[TBL] {0} : team.no({1}) is not exists!", Inst.ToString(), teamNO);
		}
		return data;
	}
}
