/*
 * Groups continuous-attendance gift rows from the "DailyContGiftTBL" table by term, keeping each
 * term's rows in file order. A lookup by term returns the stored list itself, and dicData is
 * publicly readable.
 */
using UnityEngine;
using System.Collections.Generic;
using Manage;

public class DailyContGiftData
{
	public byte					term;
	public byte					attendCount;
	public int					itemUID;
	public int					itemValue;

	#region Property

	/// <summary>
	/// An item UID of zero or below marks an empty reward slot.
	/// </summary>
	public bool isValid
	{
		get { return 0 < itemUID; }
	}

	#endregion
}

public class DailyContGiftTBL : Singleton<DailyContGiftTBL>, ITable
{
	public DailyContGiftTBL() 
	{
		dicData = new Dictionary<int, List<DailyContGiftData>>();
	}

	#region Public Property

	public Dictionary<int, List<DailyContGiftData>> dicData		{ get; private set; }

	#endregion

	#region Public Method

	public new string ToString()
	{
		return string.Format( "DailyContGiftTBL({0})", dicData.Count );
	}

	public bool Initialize()
	{
		return LoadData( "TBL", "DailyContGiftTBL" );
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

		string[] tokens;
		while( reader.ReadLine( out tokens ) )
		{
			var data = new DailyContGiftData();
			int i = 0;
			// term and attendCount are bytes, so a value above 255 throws OverflowException during
			// the load.
			data.term				= byte.Parse( tokens[i++] );
			data.attendCount		= byte.Parse( tokens[i++] );
			data.itemUID			= int.Parse( tokens[i++] );
			data.itemValue			= int.Parse( tokens[i++] );

			AddData( data.term, data );
		}

		reader.Close();
		return true;
	}

	/// <summary>
	/// Creates the list on a term's first row and appends to it afterwards, so rows of one term may
	/// be scattered through the file.
	/// </summary>
	private void AddData( int key, DailyContGiftData data )
	{
		List<DailyContGiftData> lstData = null;
		if( false == dicData.TryGetValue( key, out lstData ) )
		{
			lstData = new List<DailyContGiftData>();
			lstData.Add( data );
			dicData.Add( key, lstData );
		}
		else
			lstData.Add( data );
	}

	#endregion

	/// <summary>
	/// An unknown term logs an error and gives null.
	/// </summary>
	public static List<DailyContGiftData> GetDataList( int term )
	{
		List<DailyContGiftData> dataList = null;
		if( false == Inst.dicData.TryGetValue( term, out dataList ) )
		{
			Debug.LogErrorFormat( "[TBL] {0} : data({1}) is not exists!", Inst.ToString(), term );
			return null;
		}
		return dataList;
	}
}
