/*
 * Loads emoticon rows, each an ID plus four text fields, into a list in file order. GetData finds
 * an entry by scanning for its ID. GetDataList exposes the whole list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EmoticonData
{
	public int					ID;
	public string				name					= string.Empty;
	public string				spriteThumbNailName		= string.Empty;
	public string				atlasEmoticonName		= string.Empty;
	public string				spriteEmoticonBG		= string.Empty;
}

public class VersusEmoticonTBL : Singleton<VersusEmoticonTBL>, ITable
{
	private List<EmoticonData>	lstData;

	public VersusEmoticonTBL()
	{
		lstData		= new List<EmoticonData>();
	}
	public string ToString() { return string.Format("VersusEmoticonTBL({0})", lstData.Count); }
	public bool Initialize() { return LoadData("TBL", "VersusEmoticonTBL"); }
	public void Destroy() { lstData.Clear(); }

	bool LoadData( string path, string file )
	{
		string[]	split;
		TableReader reader = new TableReader();
		
		if( reader.Open( path, file ) == false ) 
			return false;

		while( reader.ReadLine( out split ) == true )
		{
			EmoticonData newData		= new EmoticonData();

			int idIdx = 0;
			newData.ID						= int.Parse( split[ idIdx++ ] );
			// Each text column turns the two-character sequence backslash-n into the platform
			// newline, so "a\nb" in the file becomes two lines.
			newData.name					= split[ idIdx++ ].Replace( "\\n", System.Environment.NewLine );
			newData.spriteThumbNailName		= split[ idIdx++ ].Replace( "\\n", System.Environment.NewLine );
			newData.atlasEmoticonName		= split[ idIdx++ ].Replace( "\\n", System.Environment.NewLine );
			newData.spriteEmoticonBG		= split[ idIdx++ ].Replace( "\\n", System.Environment.NewLine );
			
			lstData.Add( newData );
		}

		reader.Close();
		
		return true;
	}

	/// <summary>
	/// This is a linear scan, so on duplicate IDs the first row wins. The out value is set to null
	/// on a miss.
	/// </summary>
	bool TryGetData( int Id, out EmoticonData data )
	{
		for(int idx = 0; idx < lstData.Count; ++idx)
		{
			if(lstData[ idx ].ID != Id)
				continue;

			data = lstData[ idx ];
			return true;
		}
		
		data = null;
		return false;
	}

	public static List< EmoticonData > GetDataList()
	{
		return Inst.lstData;
	} 

	public static EmoticonData GetData( int Id )
	{
		EmoticonData pData = null;
		if( Inst.TryGetData( Id, out pData ) == false )
		{
			// A missing ID is logged and null is returned, so callers must null-check.
			Debug.LogErrorFormat( "[TBL] {0} : data({1}) is not exists!", Inst.ToString(), Id );
		}

		return pData;
	}
}
