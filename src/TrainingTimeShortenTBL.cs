/*
 * Loads a two-column table and keeps only each row's second column as an integer, in file order,
 * so list index n matches row n. GetDataList returns that live list. Destroy clears it, while
 * Initialize appends, so loading twice without Destroy doubles the entries.
 */
using System;
using System.Collections.Generic;

public class TrainingTimeShortenTBL : Singleton< TrainingTimeShortenTBL >, ITable
{
	List< int >		lstData;

	public TrainingTimeShortenTBL()
	{
		lstData				= new List< int >();
	}
	
	public string ToString()
	{
		return string.Format("TrainingTimeShortenTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData( "TBL", "TrainingTimeShortenTBL" );
	}

	public void Destroy()
	{
		lstData.Clear();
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
			int i						= 0;
			int countExp				= int.Parse( token[ i++ ] );
			int countCost				= int.Parse( token[ i++ ] );
			lstData.Add(countCost);
		}
		reader.Close();
		return true;
	}

	public static List< int > GetDataList()
	{
		return Inst.lstData;
	}
}
