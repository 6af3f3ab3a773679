/*
 * Loads banner rows from the "CommonMainBannerTBL" table into one flat list when Initialize runs.
 * Lookups by banner type and language scan that list. Destroy empties the list. GetDataList
 * reaches the list through the singleton Inst, so Initialize must run first or every query finds
 * nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommonMainBannerTBL : Singleton<CommonMainBannerTBL>, ITable
{
	private List<CommonMainBannerData> lstData;

	#region Constructor

	public CommonMainBannerTBL() 
	{
		lstData = new List<CommonMainBannerData>();
	}

	public new string ToString()
	{
		return string.Format( "CommonMainBannerTBL({0})", lstData.Count );
	}

	#endregion

	#region Public Method

	public bool Initialize()
	{
		return LoadData( "TBL", "CommonMainBannerTBL" );
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	#endregion

	#region Private Method

	/// <summary>
	/// Each line needs at least eight tokens in this fixed column order. A token that fails
	/// int.Parse throws out of the loop before Close runs. Rows keep their file order.
	/// </summary>
	private bool LoadData( string path, string file )
	{
		TableReader reader = new TableReader();
		if( false == reader.Open( path, file ) )
			return false;

		string[] tokens;
		while( reader.ReadLine( out tokens ) )
		{
			CommonMainBannerData data = new CommonMainBannerData();
			int i = 0;
			data.type		= int.Parse( tokens[i++] );
			data.index		= int.Parse( tokens[i++] );
			data.imageName	= tokens[i++];
			data.aliveTime	= int.Parse( tokens[i++] );
			data.linkCode	= int.Parse( tokens[i++] );
			data.linkSubCode= int.Parse( tokens[i++] );
			data.linkURL	= tokens[i++];
			data.language	= int.Parse( tokens[i++] );
			lstData.Add( data );
		}
		reader.Close();

		return true;
	}

	/// <summary>
	/// A row matches when its type equals the request and its language is -1 or equal to the
	/// request. For example, rows (type 1, lang -1) and (type 1, lang 2) queried with (1, 3) give
	/// only the first. The out parameter shadows the field, so the source is reached as
	/// this.lstData.
	/// </summary>
	private bool TryGetDataList( int type, int language, out List<CommonMainBannerData> lstData )
	{
		lstData = new List<CommonMainBannerData>();
		foreach( var curData in this.lstData )
		{
			if( curData.type == type )
			{
				if( curData.language == -1 || curData.language == language )
					lstData.Add( curData );
			}
		}

		return ( 0 < lstData.Count ) ? true : false;
	}
	#endregion

	/// <summary>
	/// When nothing matches, the error is logged but the new empty list is still returned, never
	/// null.
	/// </summary>
	public static List<CommonMainBannerData> GetDataList( int type, int language )
	{
		List<CommonMainBannerData> data;
		if( false == Inst.TryGetDataList( type, language, out data ) )
		{
			Debug.LogErrorFormat( "[TBL] {0} : type({1},{2}) is not exists!", Inst.ToString(), type, language );
		}
		return data;
	}
}
