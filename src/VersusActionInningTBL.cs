/*
 * Loads rows of index, inning and isShow into a dictionary keyed by index. GetData returns the
 * matching row, or logs an error and returns null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class VersusActionInningData
{
	public int	index;
	public int	inning;
	public int	isShow;
}

public class VersusActionInningTBL : Singleton<VersusActionInningTBL>, ITable
{
	Dictionary< int, VersusActionInningData > dicData;

	public VersusActionInningTBL()
	{
		dicData		= new Dictionary<int, VersusActionInningData>();
	}
	public string ToString() { return string.Format( "VersusActionInningTBL({0})", dicData.Count ); }
	public bool Initialize() { return LoadData( "TBL", "VersusActionInningTBL" ); }
	public void Destroy() { dicData.Clear(); }

	bool LoadData( string path, string file )
	{
		string[]	split;
		TableReader	reader = new TableReader();
		
		if( reader.Open( path, file ) == false ) 
			return false;

		while( reader.ReadLine( out split ) == true )
		{
			VersusActionInningData newData = new VersusActionInningData();		
			int idx = 0;

			newData.index		= int.Parse( split[ idx++ ] );
			newData.inning		= int.Parse( split[ idx++ ] );
			newData.isShow		= int.Parse( split[ idx++ ] );
		
			// A repeated index makes Dictionary.Add throw, which stops loading.
			dicData.Add( newData.index , newData );
		}

		reader.Close();
		
		return true;
	}

	public static VersusActionInningData GetData( int idx )
	{
		VersusActionInningData pData = null;
		// Every missing index is logged, so callers probing for optional rows will produce error
		// output.
		if( Inst.dicData.TryGetValue( idx , out pData ) == false )
		{
			Debug.LogErrorFormat( "[TBL] {0} : data({1}) is not exists!", Inst.ToString(), idx );
		}

		return pData;
	}
}
