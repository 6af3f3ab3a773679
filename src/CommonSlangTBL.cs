/*
 * Holds a list of words from the "CommonSlangTBL" table and reports whether a given text contains
 * any of them.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommonSlangData
{
	public int						uID;
	public string					value;
}

public class CommonSlangTBL : Singleton<CommonSlangTBL>, ITable
{
	private List<CommonSlangData> lst;

	#region Constructor

	public CommonSlangTBL() 
	{
		lst = new List<CommonSlangData>();
	}

	public new string ToString()
	{
		return string.Format( "CommonSlangTBL({0})", lst.Count );
	}

	#endregion

	#region Public Method

	public bool Initialize()
	{
		return LoadData( "TBL", "CommonSlangTBL" );
	}

	public void Destroy()
	{
		lst.Clear();
	}

	#endregion
	
	#region Private Method

	private bool LoadData( string path, string file )
	{
		TableReader reader = new TableReader();
		if( false == reader.Open( path, file ) )
			return false;

		string[] tokens;
		while( reader.ReadLine( out tokens ) )
		{
			var data = new CommonSlangData();
			int i = 0;
			data.uID				= int.Parse( tokens[i++] );
			data.value				= tokens[i++];
			lst.Add( data );
		}
		reader.Close();

		return true;
	}

	#endregion

	#region Public Static Method

	/// <summary>
	/// Uses a case-sensitive String.Contains search and stops at the first listed word found in the
	/// text. For example, with words "ab" and "cd", "xcdx" returns true at the second word. An
	/// empty list gives false, and a null text throws NullReferenceException.
	/// </summary>
	public static bool IsContain( string text )
	{
		for( int i = 0; i < Inst.lst.Count; ++i )
		{
			if( true == text.Contains( Inst.lst[i].value ) )
				return true;
		}
		return false;
	}

	#endregion
}
