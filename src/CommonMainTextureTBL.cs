/*
 * Groups texture rows from the "CommonMainTextureTBL" table by team number, so a caller can fetch
 * a team's list and pick one entry at random. LoadData reads the rows and drops those without an
 * image name. AddData files each remaining row into a per-team CommonMainTextureList held in
 * dicDatas. It reuses the previous row's list while the team number stays the same. GetDatas
 * returns the stored list object itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommonMainTextureData
{
    public int teamNo;
    public string imageName;
    public string imageNameBG;
	#region Property

	/// <summary>
	/// Only imageName is checked; imageNameBG may be empty.
	/// </summary>
	public bool isValid
	{
		get { return !string.IsNullOrEmpty( imageName ); }
	}

	#endregion
}

public class CommonMainTextureList
{
	#region Constructor

	public CommonMainTextureList( int _teamNo )
	{
		teamNo = _teamNo;
		lstData = new List<CommonMainTextureData>();
	}

	#endregion

	#region Public Property

	public int teamNo				{ get; private set; }
	public List<CommonMainTextureData> lstData	{ get; private set; }

	public bool isValid
	{
		get { return ( null != lstData && 0 < lstData.Count ) ? true : false; }
	}

	#endregion

	#region Public Method

	public void Add( CommonMainTextureData data )
	{
		lstData.Add( data );
	}
    /// <summary>
    /// The int overload of Random.Range excludes its upper bound, so for three entries nRand is 0
    /// to 2. For an empty list it returns 0, the check fails and null comes back.
    /// </summary>
    public CommonMainTextureData GetRandomData()
    {

        int nRand = Random.Range(0, lstData.Count);
        if (nRand < lstData.Count)
            return lstData[nRand];
        return null;
    }

	#endregion
}

public class CommonMainTextureTBL : Singleton<CommonMainTextureTBL>, ITable
{
	private Dictionary<int, CommonMainTextureList>	dicDatas;

	#region Constructor

	public CommonMainTextureTBL() 
	{
		dicDatas = new Dictionary<int, CommonMainTextureList>();
	}

	public new string ToString()
	{
		return string.Format( "CommonMainTextureTBL({0})", dicDatas.Count );
	}

	#endregion

	#region Public Method

	public bool Initialize()
	{
		return LoadData( "TBL", "CommonMainTextureTBL" );
	}

	public void Destroy()
	{
		dicDatas.Clear();
	}

	#endregion

	#region Private Method

	private bool LoadData( string path, string file )
	{
		TableReader reader = new TableReader();
		if( false == reader.Open( path, file ) )
			return false;

		int			key = 0;
		CommonMainTextureList lstData = null;
		string[]	tokens;
		while( reader.ReadLine( out tokens ) )
		{
			var data = new CommonMainTextureData();
			int i = 0;
			data.teamNo			= int.Parse( tokens[i++] );
			data.imageName		= tokens[i++];
            data.imageNameBG    = tokens[i++];

			if( true == data.isValid )
				AddData( data, ref key, ref lstData );
		}
		reader.Close();

		return true;
	}

	/// <summary>
	/// lstKey and lstData carry the last group between calls. The null test forces a lookup on the
	/// first row even when its team is 0, which equals lstKey's start value. Rows for one team need
	/// not be contiguous, because TryGetValue finds the earlier list.
	/// </summary>
	private void AddData( CommonMainTextureData data, ref int lstKey, ref CommonMainTextureList lstData )
	{
		if( null == lstData || lstKey != data.teamNo )
		{
			lstKey = data.teamNo;
			if( false == dicDatas.TryGetValue( lstKey, out lstData ) )
			{
				lstData = new CommonMainTextureList( lstKey );
				dicDatas.Add( lstKey, lstData );
			}
		}
		lstData.Add( data );
	}

	#endregion

	#region Public Static Method

	/// <summary>
	/// Logs and returns null when the team has no valid rows.
	/// </summary>
	public static CommonMainTextureList GetDatas( int teamNo )
	{
		CommonMainTextureList textureList = null;
		if( false == Inst.dicDatas.TryGetValue( teamNo, out textureList ) )
		{
			Debug.LogErrorFormat( "[TBL] {0} : data({1}) is not exists!", Inst.ToString(), teamNo );
			return null;
		}
		return textureList;
	}

	#endregion
}
