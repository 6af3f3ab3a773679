/*
 * Loads versus match reward items grouped under a key packed from mode, inning and result.
 * LoadData builds each row's key with the integer MakeKey, and AddRewardItem appends the item to
 * that key's list, caching the last list used. GetRewardItems turns a mode type, inning type, play
 * type and win flag into the same key. Its second overload shuffles the list and picks up to count
 * items, skipping one given item.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class VersusGameResultItemTBL : Singleton<VersusGameResultItemTBL>, ITable
{
	Dictionary<int, List<ItemUnit>> dicData;

	public VersusGameResultItemTBL()
	{
		dicData = new Dictionary<int, List<ItemUnit>>();
	}
	public string ToString() { return string.Format("VersusGameResultItemTBL({0})", dicData.Count); }
	public bool Initialize() { return LoadData("TBL", "VersusGameResultItemTBL"); }
	public void Destroy() { dicData.Clear(); }

	bool LoadData( string path, string file )
	{
		TableReader reader = new TableReader();
		if( reader.Open( path, file ) == false )
			return false;

		int Key = 0;
		List<ItemUnit> lstItem = null;

		string[] split;
		while( reader.ReadLine( out split ) == true )
		{
			int idIdx = 0;

			int mode		= int.Parse( split[ idIdx++ ] );
			int inning		= int.Parse( split[ idIdx++ ] );
			int percent		= int.Parse( split[ idIdx++ ] );
			int result		= int.Parse( split[ idIdx++ ] );
			int item		= int.Parse( split[ idIdx++ ] );
			// Two columns between the item and its value are stepped over unread.
			idIdx++;
			idIdx++;
			int value		= int.Parse( split[ idIdx++ ] );

			// Only mode, inning and result form the key; all rows sharing them fall into one list.
			AddRewardItem( MakeKey(mode, inning, result) , new ItemUnit( item, value ), ref Key, ref lstItem);
		}

		reader.Close();

		return true;
	}

	void AddRewardItem( int key, ItemUnit reward, ref int lstKey, ref List<ItemUnit> lstItem )
	{
		// The cached list is reused only while the key is unchanged. On a change the existing list
		// is fetched again, so rows need not be grouped in the file.
		if( lstItem == null || key != lstKey )
		{
			lstKey = key;
			if( dicData.TryGetValue( lstKey, out lstItem ) == false )
			{
				lstItem = new List<ItemUnit>();
				dicData.Add( lstKey , lstItem );
			}
		}

		lstItem.Add( reward );
	}

	/// <summary>
	/// Each part gets its own byte: mode 2, inning 3, result 1 gives 131072 + 768 + 1 = 131841. A
	/// part of 256 or more spills into the next part's bits.
	/// </summary>
	static int MakeKey( int mode, int inning, int result)
	{
		return (mode << 16) + (inning << 8) + result;
	}
	static int MakeKey( Versus.eModeType modeType, Versus.eInningType inningType, Match.PlayType playType, bool isWinGame )
	{
		// 1 : 액션
		// 2 : 시뮬
		// 3 : 친선 액션
		// 4 : 친선 시뮬
		int mode = 0;
		// A Friendly game with a play type other than Play or Simul, or any unlisted mode, leaves
		// mode at 0, which matches only rows whose mode column is 0.
		switch (modeType)
		{
			case Versus.eModeType.Action :
				mode = 1;
				break;
			case Versus.eModeType.Simulation :
				mode = 2;
				break;
			case Versus.eModeType.Friendly :
				if(playType == Match.PlayType.Play)
					mode = 3;
				else if(playType == Match.PlayType.Simul)
					mode = 4;
				break;
		}
		// 1 : 승리
		// 2 : 패배
		int result = isWinGame ? 1 : 2;

		// The inning enum's integer value is used directly, so it must equal the file's inning
		// column.
		return MakeKey(mode, (int)inningType, result);
	}

	public static List<ItemUnit> GetRewardItems( Versus.eModeType modeType, Versus.eInningType inningType, Match.PlayType playType, bool isWinGame )
	{
		int key = MakeKey(modeType, inningType, playType, isWinGame);
		List<ItemUnit> pData = null;
		if(Inst.dicData.TryGetValue(key, out pData) == false)
		{
			Debug.LogErrorFormat( "[TBL] {0} : reward({1},{2},{3},{4}) is not exists!", Inst.ToString(), modeType, inningType, playType, isWinGame ? "win" : "lose" );
		}

		return pData;
	}
	public static List<ItemUnit> GetRewardItems( Versus.eModeType modeType, Versus.eInningType inningType, Match.PlayType playType, bool isWinGame, int count, ItemUnit skipItem )
	{
		List<ItemUnit> pData = GetRewardItems( modeType, inningType, playType, isWinGame );
		
		if(pData == null)
			return null;

		List<ItemUnit> pResultItemList = new List<ItemUnit>(count);
		// Ordering by a fresh Guid per item shuffles the list. One item beyond count is drawn so
		// that dropping a single skipItem can still leave count items. Only one spare is drawn, so
		// a short source list or several matches of skipItem can give fewer.
		List<ItemUnit> lst = pData.OrderBy(arg => Guid.NewGuid()).Take(count + 1).ToList();
		foreach (var item in lst)
		{
			if(skipItem.IsEqual(item) == false)
				pResultItemList.Add(item);

			if(pResultItemList.Count >= count)
				break;
		}

		return pResultItemList;
	}
}
