/*
 * Loads image file names keyed by user type and language type from the "CommonShopImageTBL" table
 * and returns the name for a given pair.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommonShopImageData
{
	public int						userType;
	public string					imageFileName;
	public int						languageType;
}

public class CommonShopImageTBL : Singleton<CommonShopImageTBL>, ITable
{
	private List<CommonShopImageData>		lst;

	#region Constructor

	public CommonShopImageTBL() 
	{
		lst = new List<CommonShopImageData>();
	}

	public new string ToString()
	{
		return string.Format( "CommonShopImageTBL({0})", lst.Count );
	}

	#endregion

	#region Public Method

	public bool Initialize()
	{
		return LoadData( "TBL", "CommonShopImageTBL" );
	}

	public void Destroy()
	{
		lst.Clear();
	}

	#endregion
	
	#region Private Method

	/// <summary>
	/// Each line has three columns: userType, imageFileName, languageType. Rows keep their file
	/// order.
	/// </summary>
	private bool LoadData( string path, string file )
	{
		TableReader reader = new TableReader();
		if( false == reader.Open( path, file ) )
			return false;

		string[] tokens;
		while( reader.ReadLine( out tokens ) )
		{
			var data = new CommonShopImageData();
			int i = 0;
			data.userType			= int.Parse( tokens[i++] );
			data.imageFileName		= tokens[i++];
			data.languageType		= int.Parse( tokens[i++] );
			lst.Add( data );
		}
		reader.Close();

		return true;
	}
	#endregion

	/// <summary>
	/// Both fields must match exactly; there is no wildcard language value here. The first matching
	/// row wins. With no match the result is string.Empty rather than null.
	/// </summary>
	public static string GetImageName( int userType, int languageType )
	{
		foreach( var curData in Inst.lst )
		{
			if( userType == curData.userType && languageType == curData.languageType )
				return curData.imageFileName;
		}

		return string.Empty;
	}
}
