/*
 * Loads tutorial pitching-guide rows (page, tutorial type, string ID) from a table into a
 * singleton list, and answers page lookups by scanning it. Initialize must run before GetData or
 * GetMaxCount return anything other than null or 0, and Destroy empties the list again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class TutorialPitchingGuideData
{
	public int				page;
	public TutorialType		tutorialType;
	public int				stringID;
}

public class TutorialPitchingGuideTBL : Singleton< TutorialPitchingGuideTBL >, ITable
{
	private List<TutorialPitchingGuideData>		lstData;

	public TutorialPitchingGuideTBL()
	{
		lstData		= new List<TutorialPitchingGuideData>();
	}
	public string ToString() { return string.Format( "TutorialPitchingGuideTBL({0})", lstData.Count ); }
	public bool Initialize() { return LoadData( "TBL", "TutorialPitchingGuideTBL" ); }
	public void Destroy() { lstData.Clear(); }

	bool LoadData( string path, string file )
	{
		string[]	split;
		TableReader reader = new TableReader();
		
		if( reader.Open( path, file ) == false ) 
			return false;

		while( reader.ReadLine( out split ) == true )
		{
			TutorialPitchingGuideData newData = new TutorialPitchingGuideData();
			int idx = 0;

			// Columns are read in the fixed order page, type, string ID. A row with fewer than
			// three fields, or with a non-integer field, throws and stops loading.
			newData.page		= int.Parse( split[ idx++ ] );
			int nType			= int.Parse( split[ idx++ ] );
			newData.tutorialType= ( TutorialType )( nType );
			newData.stringID	= int.Parse( split[ idx++ ] );
			
			lstData.Add( newData );
		}

		reader.Close();
		
		return true;
	}

	public static TutorialPitchingGuideData GetData( int page )
	{
		if( ( Inst.lstData == null ) || ( 0 >= Inst.lstData.Count ) )
			return null;


		// The first row whose page matches is returned, so a later row with the same page is never
		// reached. No match gives null.
		foreach( TutorialPitchingGuideData data in Inst.lstData )
		{
			if( data.page == page )
				return data;
		}

		return null;
	}

	/// <summary>
	/// This is the number of loaded rows, not the highest page number, and it is 0 before loading.
	/// </summary>
	public static int GetMaxCount()
	{
		if( ( Inst.lstData != null ) && ( 0 < Inst.lstData.Count ) )
			return Inst.lstData.Count;

		return 0;
	}
}
