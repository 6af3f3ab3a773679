/*
 * Loads the uniform table into one TeamUniformData per row, keyed by the row's first column.
 * Initialize opens the file through TableReader and parses each row positionally. GetData looks
 * entries up on the lazily created singleton and logs an error for an unknown key. Destroy empties
 * the dictionary, and it must run before a second Initialize, because a reload would meet every
 * key again and throw.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// One row of the uniform table. LoadData fills these fields from 37 columns in the same order as
/// they are declared here.
/// </summary>
public class TeamUniformData
{
	/// <summary>
	/// Read from the first column and used as the dictionary key, so it must be unique within the
	/// file.
	/// </summary>
	public int		nTeamID;
	public string	szTeamName;
	public int		nYear;
	public int		nTeamType;
	public string	szDugOut;
	public int		nUnderShirtLongL;
	public int		nUnderShirtLongR;
	public int		nUnderShirtHalf;
	public int		nCap1;
	public int		nCap2;
	public int		nHelmetR;
	public int		nHelmetL;
	public int		gladiatorHelmetR;		// 검투사 헬멧
	public int		gladiatorHelmetL;		// 검투사 헬멧
	public int		nBody;
	public int		nBodyFat;
	public int		nPants;
	public int		nPantsFat;
	public int		nPantsShort;
	public int		nPantsShortFat;
	public int		nShoes;
	public int		nCBody;
	public int		nCFoot;
	public int		nCHelmet;
	public int		nCGlove;
	public string	fontType;
	/// <summary>
	/// True only when its column reads 1.
	/// </summary>
	public bool	useFrontFont;
	public int		nStrokeColorBack;
	public int		nStroke2ColorBack;
	public int		nNumColorBack;
	public int		nStrokeColorFront;
	public int		nStroke2ColorFront;
	public int		nNumColorFront;
	// 이름 표시방식 변경 옵션 ( 선수 통일 유니폼 아이디와 WH는 다른 구현 규칙을 사용하므로 유니폼 DB의 선수 이름 정보를 변경합니다. )
	public bool	useNameTexture;
	public int		nNameColor;				// 이름 텍스처의 폰트 컬러를 지정합니다.
	public int		nameStrokeColor;			// 이름 텍스처의 그림자 컬러를 지정합니다.
	public string	szPreview;
}


public class TeamUniformTBL : Singleton< TeamUniformTBL >, ITable
{
	Dictionary< int, TeamUniformData >	dicData;	///< 전체 팀		<teamID,	TeamData>

	public TeamUniformTBL()
	{
		dicData				= new Dictionary< int, TeamUniformData >();
	}
	
	public string ToString()
	{
		return string.Format("TeamUniformTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData( "TBL", "TeamUniformTBL" );
	}

	public void Destroy()
	{
		dicData.Clear();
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
			TeamUniformData data			= new TeamUniformData();
			int i							= 0;
			// Columns are read by position, so inserting or dropping one shifts every later field.
			// A non-integer where int.Parse expects a number throws FormatException, and a short
			// row throws IndexOutOfRangeException.
			data.nTeamID					= int.Parse( token[ i++ ] );
			data.szTeamName					= token[ i++ ];
			data.nYear						= int.Parse( token[ i++ ] );
			data.nTeamType					= int.Parse( token[ i++ ] );
			data.szDugOut					= token[ i++ ];
			data.nUnderShirtLongL			= int.Parse( token[ i++ ] );
			data.nUnderShirtLongR			= int.Parse( token[ i++ ] );
			data.nUnderShirtHalf			= int.Parse( token[ i++ ] );
			data.nCap1						= int.Parse( token[ i++ ] );
			data.nCap2						= int.Parse( token[ i++ ] );
			data.nHelmetR					= int.Parse( token[ i++ ] );
			data.nHelmetL					= int.Parse( token[ i++ ] );
			data.gladiatorHelmetR			= int.Parse( token[ i++ ] );
			data.gladiatorHelmetL			= int.Parse( token[ i++ ] );
			data.nBody						= int.Parse( token[ i++ ] );
			data.nBodyFat					= int.Parse( token[ i++ ] );
			data.nPants						= int.Parse( token[ i++ ] );
			data.nPantsFat					= int.Parse( token[ i++ ] );
			data.nPantsShort				= int.Parse( token[ i++ ] );
			data.nPantsShortFat				= int.Parse( token[ i++ ] );
			data.nShoes						= int.Parse( token[ i++ ] );
			data.nCBody						= int.Parse( token[ i++ ] );
			data.nCFoot						= int.Parse( token[ i++ ] );
			data.nCHelmet					= int.Parse( token[ i++ ] );
			data.nCGlove					= int.Parse( token[ i++ ] );
			data.fontType					= token[ i++ ];
			// Only 1 maps to true; 0 or any other integer gives false. useNameTexture below
			// follows the same rule.
			data.useFrontFont				= ( int.Parse( token[ i++ ] ) == 1 ) ? true : false;
			data.nStrokeColorBack			= int.Parse( token[ i++ ] );
			data.nStroke2ColorBack			= int.Parse( token[ i++ ] );
			data.nNumColorBack				= int.Parse( token[ i++ ] );
			data.nStrokeColorFront			= int.Parse( token[ i++ ] );
			data.nStroke2ColorFront			= int.Parse( token[ i++ ] );
			data.nNumColorFront				= int.Parse( token[ i++ ] );
			data.useNameTexture				= ( int.Parse( token[ i++ ] ) == 1 ) ? true : false;
			data.nNameColor					= int.Parse( token[ i++ ] );
			data.nameStrokeColor			= int.Parse( token[ i++ ] );
			data.szPreview					= token[ i++ ];
			// A repeated nTeamID throws ArgumentException, which stops the load partway through.
			dicData.Add( data.nTeamID, data );
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Looks up by the value of the first column. An unknown key logs an error and returns null.
	/// </summary>
	public static TeamUniformData GetData( int nUniformUID )
	{
		TeamUniformData data	= null;
		if( !Inst.dicData.TryGetValue( nUniformUID, out data ) )
		{
			Debug.LogErrorFormat("[TBL] {0} : uniform({1}) is not exists!", Inst.ToString(), nUniformUID);
		}
		return data;
	}

	/// <summary>
	/// Hands out the live dictionary, so edits made by callers change the table.
	/// </summary>
	public static Dictionary< int, TeamUniformData > GetDicData()
	{
		return Inst.dicData;
	}
}
