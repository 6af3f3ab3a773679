/*
 * Holds two independent tutorial tables, each loaded by LoadData into a plain list in file order
 * and handed out whole by GetData. TutorialTrainingItemTBL reads an item UID and a count per row.
 * TutorialTrainingTBL reads eight integer columns per row describing a player entry. Neither table
 * indexes or deduplicates rows, and both lists are empty before Initialize.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class TutorialTrainingItemData
{
	public int ItemUID;
	public int count;
}

public class TutorialTrainingItemTBL : Singleton< TutorialTrainingItemTBL >, ITable
{
	List<TutorialTrainingItemData> list = new List<TutorialTrainingItemData >();
	public string ToString() { return string.Format( "TutorialTrainingItemTBL({0})", list.Count ); }
	public bool Initialize() { return LoadData( "TBL", "TutorialTrainingItemTBL" ); }
	public void Destroy() { list.Clear(); }

	bool LoadData( string path, string file )
	{
		TableReader reader = new TableReader();
		if( reader.Open( path, file ) == false )
			return false;

		string[] split;
		while( reader.ReadLine( out split ) == true )
		{
			TutorialTrainingItemData data = new TutorialTrainingItemData();

			int idx = 0;

			data.ItemUID = int.Parse( split[ idx++ ] );
			data.count = int.Parse( split[ idx++ ] );
			// A third column is stepped over unread. The index restarts at 0 for each row, so this
			// has no effect on later rows.
			idx++;

			list.Add( data );
		}

		reader.Close();

		return true;
	}

	/// <summary>
	/// The table's own list is returned, not a copy, so caller edits are shared and Destroy empties
	/// it in place.
	/// </summary>
	public static List<TutorialTrainingItemData> GetData()
	{
		return Inst.list;
	}
}
public class TutorialTrainingData
{
	public int	PlayerID;
	public int	DHBattingOrder;
	public int	DHPosition;
	public int	BattingOrder;
	public int	Position;
	public int	EnchantMaterial;
	public int	EnchantPoint;
	public int	SelectPlayer;
}

public class TutorialTrainingTBL : Singleton< TutorialTrainingTBL >, ITable
{
	List<TutorialTrainingData> list = new List<TutorialTrainingData >();
	public string ToString() { return string.Format( "TutorialTrainingTBL({0})", list.Count ); }
	public bool Initialize() { return LoadData( "TBL", "TutorialTrainingTBL" ); }
	public void Destroy() { list.Clear(); }

	bool LoadData( string path, string file )
	{
		TableReader reader = new TableReader();
		if( reader.Open( path, file ) == false )
			return false;

		string[] split;
		while( reader.ReadLine( out split ) == true )
		{
			TutorialTrainingData data = new TutorialTrainingData();

			int idx = 0;

			// The eight columns are read in this fixed order. Extra columns after SelectPlayer are
			// ignored, and too few throw.
			data.PlayerID = int.Parse( split[ idx++ ] );
			data.DHBattingOrder = int.Parse( split[ idx++ ] );
			data.DHPosition = int.Parse( split[ idx++ ] );
			data.BattingOrder = int.Parse( split[ idx++ ] );
			data.Position = int.Parse( split[ idx++ ] );
			data.EnchantMaterial = int.Parse( split[ idx++ ] );
			data.EnchantPoint = int.Parse( split[ idx++ ] );
			data.SelectPlayer = int.Parse( split[ idx++ ] );

			list.Add( data );
		}

		reader.Close();

		return true;
	}

	/// <summary>
	/// Like the item table, this exposes the live list in file order.
	/// </summary>
	public static List<TutorialTrainingData> GetData()
	{
		return Inst.list;
	}
}
