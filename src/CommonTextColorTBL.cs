/*
 * Defines CommonShopColorData and CommonShopColorTBL. They load RGB rows keyed by uid from the
 * "CommonShopColorTBL" table into a list and turn a matching row into a UIColor on request.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommonShopColorData
{
	public int						uid;
	public int						r;
	public int						g;
	public int						b;
}

public class CommonShopColorTBL : Singleton<CommonShopColorTBL>, ITable
{
	private List<CommonShopColorData>		lstData;

	#region Constructor

	public CommonShopColorTBL() 
	{
		lstData = new List<CommonShopColorData>();
	}

	public new string ToString()
	{
		return string.Format( "CommonShopColorTBL({0})", lstData.Count );
	}

	#endregion

	#region Public Method

	public bool Initialize()
	{
		return LoadData( "TBL", "CommonShopColorTBL" );
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	#endregion
	
	#region Private Method

	/// <summary>
	/// Each line has four integer columns: uid, r, g, b. The channel values are stored without any
	/// range check.
	/// </summary>
	private bool LoadData( string path, string file )
	{
		TableReader reader = new TableReader();
		if( false == reader.Open( path, file ) )
			return false;

		string[] tokens;
		while( reader.ReadLine( out tokens ) )
		{
			var data = new CommonShopColorData();
			int i = 0;
			data.uid				= int.Parse( tokens[i++] );
			data.r					= int.Parse( tokens[i++] );
			data.g					= int.Parse( tokens[i++] );
			data.b					= int.Parse( tokens[i++] );
			lstData.Add( data );
		}
		reader.Close();

		return true;
	}
	#endregion

	/// <summary>
	/// Scans linearly in file order, and the first row with the uid wins. A new UIColor is built on
	/// each call. No match returns null, so callers must check before use.
	/// </summary>
	public static UIColor GetColor( int uid )
	{
		foreach( var curData in Inst.lstData )
		{
			if( uid == curData.uid )
				return new UIColor( curData.r, curData.g, curData.b );
		}
		
		return null;
	}
}
