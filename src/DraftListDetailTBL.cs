/*
 * Builds a two-level index of draft detail rows from the "DraftListDetailTBL" table. The draft
 * number leads to a DraftDetailNoList, and the draft type leads to a DraftDetailDataList holding
 * rows in file order. LoadData keeps the last draft list and type list in locals and passes them
 * by reference to the two AddData overloads. Runs of rows with the same keys therefore skip the
 * dictionary lookups. Queries follow the same path: GetDataList resolves draft number and type,
 * and GetData scans that list for a slot number.
 */
using UnityEngine;
using System.Collections.Generic;

public class DraftDetailData
{
	public int						draftNo;
	public int						draftTypeID;
	public int						slotNo;
	public int						costType;
	public int						costValue;
}

public class DraftDetailDataList
{
	#region Constructor

	public DraftDetailDataList(  int _typeID )
	{
		typeID = _typeID;
		lstData = new List<DraftDetailData>();
	}

	#endregion

	#region Public Property

	public int draftNo				{ get; private set; }
	public int typeID				{ get; private set; }
	public List<DraftDetailData> lstData
									{ get; private set; }
	public int count				{ get { return ( null != lstData ) ? lstData.Count : 0; } }

	#endregion

	public void Add( DraftDetailData data )
	{
		lstData.Add( data );
	}
}

/// <summary>
/// Holds every type list of one draft number, keyed by draft type.
/// </summary>
public class DraftDetailNoList
{
	public int	draftNo;
	public Dictionary<int, DraftDetailDataList> lstData;

	public DraftDetailNoList( int _draftNo )
	{
		draftNo = _draftNo;
		lstData = new Dictionary<int, DraftDetailDataList>();
	}

	public int Count { get { return ( null != lstData ) ? lstData.Count : 0; } }

	/// <summary>
	/// An empty dictionary returns false at once, with lstDetail null.
	/// </summary>
	public bool TryGetValue( int draftType, out DraftDetailDataList lstDetail )
	{
		lstDetail = null;
		if( null != lstData && 0 < lstData.Count )
			return lstData.TryGetValue( draftType, out lstDetail );
		return false;
	}
}

public class DraftListDetailTBL : Singleton<DraftListDetailTBL>, ITable
{
	private Dictionary<int, DraftDetailNoList>		noData;

	#region Constructor

	public DraftListDetailTBL() 
	{
		noData = new Dictionary<int, DraftDetailNoList>();
	}

	public new string ToString()
	{
		return string.Format( "DraftListDetailTBL({0})", noData.Count );
	}

	#endregion

	#region Public Method

	public bool Initialize()
	{
		return LoadData( "TBL", "DraftListDetailTBL" );
	}

	public void Destroy()
	{
		noData.Clear();
	}

	#endregion
	
	#region Private Method

	private bool LoadData( string path, string file )
	{
		TableReader reader = new TableReader();
		if( false == reader.Open( path, file ) )
			return false;

		int						keyD = 0;
		int						keyT = 0;
		DraftDetailNoList		noList = null;
		DraftDetailDataList		typeList = null;
		string[]				tokens;
		
		while( reader.ReadLine( out tokens ) )
		{
			var data = new DraftDetailData();
			int i = 0;
			// Each line has five integer columns: draft number, type, slot, cost type, cost value.
			data.draftNo				= int.Parse( tokens[i++] );
			data.draftTypeID			= int.Parse( tokens[i++] );
			data.slotNo					= int.Parse( tokens[i++] );
			data.costType				= int.Parse( tokens[i++] );
			data.costValue				= int.Parse( tokens[i++] );
			AddData( data, ref keyD, ref keyT, ref noList, ref typeList );
		}
		reader.Close();

		return true;
	}

	private void AddData( DraftDetailData data, ref int lstKeyNo, ref int lstKeyType, ref DraftDetailNoList lstNoData, ref DraftDetailDataList lstTypeData )
	{
		// When the draft number changes, the type cache is cleared; the type key check below
		// then finds or creates the list inside the new draft.
		if( null == lstNoData || lstKeyNo != data.draftNo )
		{
			lstKeyNo = data.draftNo;
			// Example: rows (draft 1, type 10) then (draft 2, type 10) share a type key. Only this
			// reset sends the second row to draft 2's own type 10 list instead of draft 1's.
			lstTypeData = null;
			if( false == noData.TryGetValue( lstKeyNo, out lstNoData ) )
			{
				lstNoData = new DraftDetailNoList( lstKeyNo );
				noData.Add( lstKeyNo, lstNoData );
			}
		}

		AddData( data, ref lstKeyType, ref lstNoData, ref lstTypeData );
	}

	/// <summary>
	/// Creates the type list the first time it is seen within the current draft. Rows for one draft
	/// and type may be split across the file and still land in one list.
	/// </summary>
	private void AddData( DraftDetailData data, ref int lstKey, ref DraftDetailNoList lstNoData, ref DraftDetailDataList lstData )
	{
		if( null == lstData || lstKey != data.draftTypeID )
		{
			lstKey = data.draftTypeID;
			if( false == lstNoData.lstData.TryGetValue( lstKey, out lstData ) )
			{
				lstData = new DraftDetailDataList( lstKey );
				lstNoData.lstData.Add( lstKey, lstData );
			}
		}
		lstData.Add( data );
	}

	#endregion
	
	#region Public Static Method

	/// <summary>
	/// Resolves the draft first, then the type. A missing draft logs and returns null; a missing
	/// type is logged by the private overload.
	/// </summary>
	public static DraftDetailDataList GetDataList( int draftNo, int typeID )
	{
		DraftDetailNoList noList = null;
		// With an empty table noList stays null, and the private overload then returns null.
		if( null != Inst.noData && 0 < Inst.noData.Count )
		{
			if( false == Inst.noData.TryGetValue( draftNo, out noList ) )
			{
				Debug.LogErrorFormat( "[TBL] {0} : data({1}) is not exists!", Inst.ToString(), typeID );
				return null;
			}
		}
		return GetDataList( ref noList, typeID );
	}

	private static DraftDetailDataList GetDataList( ref DraftDetailNoList noList, int draftType )
	{
		DraftDetailDataList detailList = null;
		if( null == noList || false == noList.TryGetValue( draftType, out detailList ) )
		{
			Debug.LogErrorFormat( "[TBL] {0} : data({1}) is not exists!", Inst.ToString(), draftType );
		}
		return detailList;
	}

	/// <summary>
	/// Returns the first row whose slotNo matches. Any miss, including an unknown draft or type,
	/// also logs the type and slot here, so one failed call can log more than once.
	/// </summary>
	public static DraftDetailData GetData( int draftNo, int draftType, int slotNo )
	{
		var dataList = GetDataList( draftNo, draftType );
		if( null != dataList )
		{
			foreach( var curData in dataList.lstData )
			{
				if( curData.slotNo == slotNo )
					return curData;
			}
		}

		Debug.LogErrorFormat( "[TBL] {0} : data({1},{2}) is not exists!", Inst.ToString(), draftType, slotNo );
		return null;
	}
	#endregion
}
