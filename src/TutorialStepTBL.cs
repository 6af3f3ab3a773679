/*
 * Groups active tutorial step rows by their TutorialInfoTBL.TYPE, keeping file order within each
 * group. LoadData parses every row in full, drops rows whose Active column is not 1, and appends
 * the rest to their kind's list, creating that list the first time none is found. GetData returns
 * null for a kind that had no active rows.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TutorialStepTBL : Singleton< TutorialStepTBL >, ITable
{
	Dictionary< TutorialInfoTBL.TYPE, List< TutorialStepData > > dicData = new Dictionary< TutorialInfoTBL.TYPE, List< TutorialStepData > >();

	public string ToString() { return string.Format( "TutorialStepTBL({0})", dicData.Count ); }
	public bool Initialize() { return LoadData( "TBL", "TutorialStepTBL" ); }
	public void Destroy() { dicData.Clear(); }

	bool LoadData( string path, string file )
	{
		TableReader reader = new TableReader();
		if( reader.Open( path, file ) == false )
			return false;

		string[] split;
		while( reader.ReadLine( out split ) == true )
		{
			TutorialStepData newData = new TutorialStepData();
			int idIdx = 0;

			newData.kind = (TutorialInfoTBL.TYPE)int.Parse( split[ idIdx++ ] );
			newData.Number = int.Parse( split[ idIdx++ ] );
			newData.Active = int.Parse( split[ idIdx++ ] );
			newData.nString = int.Parse( split[ idIdx++ ] );
			newData.type = int.Parse( split[ idIdx++ ] );
			newData.typePosX = int.Parse( split[ idIdx++ ] );
			newData.typePosY = int.Parse( split[ idIdx++ ] );
			// The column order interleaves the two image slots: slot 0's type and position come
			// before width and height, and slot 1's come after.
			newData.imageType[0] = int.Parse( split[ idIdx++ ] );
			newData.imagePosX[0] = int.Parse( split[ idIdx++ ] );
			newData.imagePosY[0] = int.Parse( split[ idIdx++ ] );
			newData.imagewidth = int.Parse( split[ idIdx++ ] ); 
			newData.imageHeight = int.Parse( split[ idIdx++ ] );
			newData.imageType[1] = int.Parse( split[ idIdx++ ] );
			newData.imagePosX[1] = int.Parse( split[ idIdx++ ] );
			newData.imagePosY[1] = int.Parse( split[ idIdx++ ] );
			newData.action = int.Parse( split[ idIdx++ ] );
			newData.anchor = int.Parse( split[ idIdx++ ] );
			newData.spriteName = split[ idIdx++ ];
			// One trailing column is stepped over unread; the index is not used again for this
			// row.
			idIdx++;

			// Rows are parsed before this check, so a malformed row throws even when it is
			// inactive.
			if( newData.Active != 1 )
				continue;

			// The lookup goes through the static GetData and so reads Inst's dictionary, while new
			// lists are added to this instance's dicData. The two agree when Initialize runs on
			// Inst.
			List<TutorialStepData> stepData = GetData( newData.kind );
			if( stepData == null )
			{
				stepData = new List<TutorialStepData>();
				dicData.Add( newData.kind, stepData );
			}
			
			stepData.Add( newData );
		}

		reader.Close();

		return true;
	}

	/// <summary>
	/// The stored list itself is returned, so a caller that edits it changes the table for
	/// everyone.
	/// </summary>
	public static List<TutorialStepData> GetData( TutorialInfoTBL.TYPE kind )
	{
		List<TutorialStepData> pData = null;
		if( Inst.dicData.TryGetValue( kind, out pData ) == false )
		{
			return null;
		}
		
		return pData;
	}
}
