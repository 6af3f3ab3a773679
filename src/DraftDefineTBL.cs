/*
 * Reads one line of integer settings from the "DraftDefineTBL" table into a fixed array indexed by
 * DraftDefineDataType.
 */
using UnityEngine;

public class DraftDefineTBL : Singleton<DraftDefineTBL>, ITable
{
	private int[] arrData;

	#region Constructor

	public DraftDefineTBL() 
	{
		arrData = new int[12]; // 갯수 증감 시 DraftDefineDataType 갯수 확인 필요
	}

	public new string ToString()
	{
		return string.Format( "DraftDefineTBL({0})", arrData.Length );
	}

	#endregion

	#region Public Method

	public bool Initialize()
	{
		return LoadData( "TBL", "DraftDefineTBL" );
	}

	/// <summary>
	/// The array is left untouched, so its values stay readable after Destroy.
	/// </summary>
	public void Destroy()
	{
	}

	#endregion
	
	#region Private Method

	/// <summary>
	/// Only the first line is read, and its i-th token goes to slot i. An empty file leaves every
	/// slot at 0 and still counts as success. A line with 14 tokens fills slots 0 to 11 and logs a
	/// failure for indexes 12 and 13.
	/// </summary>
	private bool LoadData( string path, string file )
	{
		TableReader reader = new TableReader();
		if( false == reader.Open( path, file ) )
			return false;

		string[] tokens;
		if( false == reader.ReadLine( out tokens ) )
		{
			reader.Close();
			return true;
		}

		for( int i = 0; i < tokens.Length; ++i )
		{
			if( false == AddData( i, int.Parse( tokens[i] ) ) )
				Debug.LogErrorFormat( "[TBL] {0} : data({1}) add failed!", ToString(), (DraftDefineDataType)i );
		}

		reader.Close();

		return true;
	}

	private bool AddData( int index, int value )
	{
		if( 0 <= index && index < arrData.Length )
		{
			arrData[index] = value;
			return true;
		}
		return false;
	}

	#endregion
	
	#region Public Static Method

	/// <summary>
	/// An enum value at or past the array length logs and returns 0 instead of throwing.
	/// </summary>
	public static int GetData( DraftDefineDataType type )
	{
		if( Inst.arrData.Length <= (int)type )
		{
			Debug.LogErrorFormat( "[TBL] {0} : rule({1}) find failed!", Inst.ToString(), type );
			return 0;
		}
		return Inst.arrData[(int)type];
	}

	#endregion
}
