/*
 * Loads bounty reward bands grouped by versus mode. Each band carries a winning type, a win-count
 * range, an item, a cost range, a colour string, a multiple and a unit. LoadData passes each
 * parsed row to AddData, which keeps the list for the last mode seen so consecutive rows of one
 * mode skip the dictionary lookup. GetData returns the first band, in file order, whose winning
 * type matches and whose inclusive win range contains the count.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class VersusBountyRewardData
{
	public Versus.eModeType	versusType;
	public WinningType		winningType;
	public int				winMin;
	public int				winMax;
	public int				itemID;
	public long				costMin;
	public long				costMax;
	public string			colorString;
	public int				multiple;
	public int				unit;
}

public class VersusBountyRewardTBL : Singleton<VersusBountyRewardTBL>, ITable
{
	Dictionary<int, List<VersusBountyRewardData>> dicData;

	public VersusBountyRewardTBL()
	{
		dicData = new Dictionary<int, List<VersusBountyRewardData>>();
	}
	public string ToString() { return string.Format("VersusBountyRewardTBL({0})", dicData.Count); }
	public bool Initialize() { return LoadData("TBL", "VersusBountyRewardTBL"); }
	public void Destroy() { dicData.Clear(); }

	bool LoadData( string path, string file )
	{
		TableReader reader = new TableReader();
		if( reader.Open( path, file ) == false )
			return false;
		
		byte		prevType = 0;
		List<VersusBountyRewardData> lstData = null;
		string[] split;
		while( reader.ReadLine( out split ) == true )
		{
			VersusBountyRewardData newData = new VersusBountyRewardData();
			int idIdx = 0;

			// The mode column is 1-based: a stored 1 becomes the enum's 0 value. Text outside
			// 0–255 makes byte.Parse throw.
			newData.versusType	= (Versus.eModeType)(byte.Parse(split[idIdx++]) - 1);
			newData.winningType = (WinningType)byte.Parse( split[ idIdx++ ] );
			newData.winMin		= int.Parse( split[ idIdx++ ] );
			newData.winMax		= int.Parse( split[ idIdx++ ] );
			newData.itemID		= int.Parse( split[ idIdx++ ] );
			newData.costMin		= long.Parse( split[ idIdx++ ] );
			newData.costMax		= long.Parse( split[ idIdx++ ] );
			newData.colorString = split[ idIdx++ ];
			newData.multiple	= int.Parse( split[ idIdx++ ] );
			newData.unit        = int.Parse( split[ idIdx++ ] );

			AddData(newData, ref prevType, ref lstData);
		}

		reader.Close();

		return true;
	}

	void AddData( VersusBountyRewardData data, ref byte versusType, ref List<VersusBountyRewardData> lstData )
	{
		// The cached list is reused only while the mode stays the same. On a change the existing
		// list is fetched again, so rows of one mode need not be contiguous.
		if( lstData == null || versusType != (byte)data.versusType )
		{
			versusType = (byte)data.versusType;
			// On a miss, TryGetValue sets lstData to null, and it is replaced by a new list just
			// below.
			if( dicData.TryGetValue( versusType , out lstData ) == false )
			{
				lstData = new List<VersusBountyRewardData>();
				dicData.Add( versusType , lstData );
			}
		}

		lstData.Add( data );
	}

	public static VersusBountyRewardData GetData( Versus.eModeType versusType , byte winningType, int winNum )
	{
		List<VersusBountyRewardData> lstData = null;
		// The mode is cast to byte and widened to int, matching the key AddData stored.
		if( Inst.dicData.TryGetValue( (byte)versusType , out lstData ) == false )
		{
			Debug.LogErrorFormat( "[TBL] {0} : data({1},{2}) is not exists!", Inst.ToString(), versusType , winNum );
			return null;
		}
			
		for( int idx = 0; idx < lstData.Count; ++idx )
		{
			// Both bounds are inclusive: with winMin 3 and winMax 5, win counts 3, 4 and 5 all
			// match. Overlapping bands resolve to the earliest row.
			if((int)lstData[ idx ].winningType == winningType && lstData[ idx ].winMin <= winNum && winNum <= lstData[ idx ].winMax )
				return lstData[ idx ];
		}

		Debug.LogErrorFormat( "[TBL] {0} : data({1},{2}) is not exists!", Inst.ToString(), versusType , winNum );
		return null;
	}
}
