/*
 * Holds a monthly calendar of daily gifts from the "DailyGiftTBL" table, with one DailyGiftList
 * per month. LoadData reads each row, and AddData files it under its month. AddData reuses the
 * previous row's list while consecutive rows share a month. A caller gets a month with
 * GetDataList, then calls Adjust with the current day to sort the days and mark which are checked.
 * Entries are then read by position with At or by day number with GetData.
 */
using UnityEngine;
using System.Collections.Generic;
using Manage;

public class DailyGiftData
{
	public int					nMonth;
	public int					nDay;
	public int					nItemUID;
	public int					nItemValue;
	public int					nCost;
	public string				szBorderName	= string.Empty;
	public int					nColorID;
	public bool					isCheck;
	#region Property

	/// <summary>
	/// False for an empty name or the text "0".
	/// </summary>
	public bool isBorderValid
	{
		get { return string.Empty != szBorderName && false == szBorderName.Equals( "0" ); }
	}

	#endregion
	#region Static Method
	/// <summary>
	/// Orders by month, then day. Rows equal in both compare as 0, so their relative order after
	/// List.Sort is not defined.
	/// </summary>
	public static int Compare( DailyGiftData left, DailyGiftData right )
	{
		if( left.nMonth > right.nMonth )
			return 1;
		else if( left.nMonth < right.nMonth )
			return -1;
		else
		{
			if( left.nDay > right.nDay )
				return 1;
			else if( left.nDay < right.nDay )
				return -1;
		}
		return 0;
	}

	#endregion
}

public class DailyGiftList
{
	public DailyGiftList( int month, int capacity = 31 )
	{
		nMonth							= month;
		lstData							= new List<DailyGiftData>( capacity );
	}

	#region Public Property

	public int							nMonth			{ get; private set; }
	public List<DailyGiftData>			lstData			{ get; private set; }
	/// <summary>
	/// Counts entries, not the highest day: a month with rows for days 1, 2 and 5 reports 3.
	/// </summary>
	public int maxDay													{ get { return lstData.Count; } }

	#endregion

	#region Public Method

	public void Add( DailyGiftData data )
	{
		lstData.Add( data );
	}

	public void Clear()
	{
		lstData.Clear();
	}

	/// <summary>
	/// Sorting first makes At(index) follow calendar order. With checkDay 3, days 1 to 3 get
	/// isCheck true and later days get false; checkDay 0 clears every flag. The flags are written
	/// on the shared row objects, so later callers see them.
	/// </summary>
	public void Adjust( int checkDay )
	{
		lstData.Sort( DailyGiftData.Compare );
		for( int i = 0; i < lstData.Count; ++i )
			lstData[i].isCheck = lstData[i].nDay <= checkDay ? true : false;
	}

	public DailyGiftData At( int index )
	{
		if( 0 <= index && index < lstData.Count )
			return lstData[index];
		return null;
	}

	public DailyGiftData GetData( int day )
	{
		for( int i = 0; i < lstData.Count; ++i )
		{
			if( lstData[i].nDay == day )
				return lstData[i];
		}
		return null;
	}

	#endregion
}

public class DailyGiftTBL : Singleton<DailyGiftTBL>, ITable
{
	private Dictionary<int, DailyGiftList>	dicData;

	#region Constructor

	public DailyGiftTBL() 
	{
		dicData = new Dictionary<int, DailyGiftList>();
	}

	public new string ToString()
	{
		return string.Format( "DailyGiftTBL({0})", dicData.Count );
	}

	#endregion

	#region Public Method

	public bool Initialize()
	{
		return LoadData( "TBL", "DailyGiftTBL" );
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	#endregion
	
	#region Private Method

	private bool LoadData( string path, string file )
	{
		TableReader reader = new TableReader();
		if( false == reader.Open( path, file ) )
			return false;

		// -1 and null force a dictionary lookup for the first row.
		int				lstKey 	= -1;
		DailyGiftList	lstData	= null;
		string[]		tokens;
		while( reader.ReadLine( out tokens ) )
		{
			var data = new DailyGiftData();
			int i = 0;
			data.nMonth				= int.Parse( tokens[i++] );
			data.nDay				= int.Parse( tokens[i++] );
			data.nItemUID			= int.Parse( tokens[i++] );
			data.nItemValue			= int.Parse( tokens[i++] );
			data.nCost				= int.Parse( tokens[i++] );
			data.szBorderName		= tokens[i++];
			data.nColorID           = int.Parse( tokens[i++] );
			AddData( data, ref lstKey, ref lstData );
		}
		reader.Close();

		return true;
	}

	private void AddData( DailyGiftData data, ref int lstKey, ref DailyGiftList lstData )
	{
		if( null == lstData || lstKey != data.nMonth )
		{
			lstKey = data.nMonth;
			// The assignment inside the Add call creates the month list and also leaves it in
			// lstData for the append below.
			if( false == dicData.TryGetValue( lstKey, out lstData ) )
				dicData.Add( lstKey, lstData = new DailyGiftList( lstKey, 31 ) );
		}
		lstData.Add( data );
	}
	#endregion
	
	/// <summary>
	/// An unknown month logs an error and returns null.
	/// </summary>
	public static DailyGiftList GetDataList( int nMonth )
	{
		DailyGiftList data = null;
		if( false == Inst.dicData.TryGetValue( nMonth, out data ) )
		{
			Debug.LogErrorFormat( "[TBL] {0} : data({1}) is not exists!", Inst.ToString(), nMonth );
		}
		return data;
	}
}
