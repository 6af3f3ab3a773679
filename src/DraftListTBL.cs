/*
 * Loads draft definitions from the "DraftListTBL" table into a dictionary keyed by uID and returns
 * one by ID. Each row carries name and description string IDs, pick and reset days, an item cost,
 * and a money cost with an optional event price.
 */
using UnityEngine;
using System.Collections.Generic;

public class DraftCreateData
{
	public int						uID;
	public int						strNameID;
	public int						strDescID;
	public int						pickDay;
	public int						resetDay;
	public int						useItemID;
	public int						useItemCount;
	public byte						btCostType;
	public long						costValue;
	public long						eventCostValue;
	public int						bonusNo;

	#region Property

	/// <summary>
	/// Converts the raw byte through Manage.Utility.GetMoneyCostType on every read.
	/// </summary>
	public E_GAME_MONEY costType	{ get { return Manage.Utility.GetMoneyCostType( btCostType ); } }
	/// <summary>
	/// True only for a positive amount; 0 or a negative value means no money cost. isEvent follows
	/// the same rule for eventCostValue.
	/// </summary>
	public bool isCost				{ get { return ( 0 < costValue ); } }
	public bool isEvent				{ get { return ( 0 < eventCostValue ); } }

	#endregion
}

public class DraftListTBL : Singleton<DraftListTBL>, ITable
{
	private Dictionary<int, DraftCreateData>		dicData;

	#region Constructor

	public DraftListTBL() 
	{
		dicData = new Dictionary<int, DraftCreateData>();
	}

	public new string ToString()
	{
		return string.Format( "DraftListTBL({0})", dicData.Count );
	}

	#endregion
	
	#region Public Method

	public bool Initialize()
	{
		return LoadData( "TBL", "DraftListTBL" );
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
			var data = new DraftCreateData();
			int i = 0;
			data.uID					= int.Parse( tokens[i++] );
			data.strNameID				= int.Parse( tokens[i++] );
			data.strDescID				= int.Parse( tokens[i++] );
			data.pickDay				= int.Parse( tokens[i++] );
			data.resetDay				= int.Parse( tokens[i++] );
			data.useItemID				= int.Parse( tokens[i++] );
			data.useItemCount			= int.Parse( tokens[i++] );
			// The cost type must fit in a byte, and both cost columns are parsed as long, which
			// allows amounts beyond the int range.
			data.btCostType				= byte.Parse( tokens[i++] );
			data.costValue				= long.Parse( tokens[i++] );
			data.eventCostValue			= long.Parse( tokens[i++] );
			data.bonusNo				= int.Parse( tokens[i++] );
			
			// A repeated uID makes Dictionary.Add throw, which stops the load.
			dicData.Add( data.uID, data );
		}
		reader.Close();

		return true;
	}
	
	#endregion
	
	#region Public Static Method

	/// <summary>
	/// An unknown ID logs an error and returns null.
	/// </summary>
	public static DraftCreateData GetData( int _uID )
	{
		DraftCreateData data = null;
		if( false == Inst.dicData.TryGetValue( _uID, out data ) )
		{
			Debug.LogErrorFormat( "[TBL] {0} : data({1}) is not exists!", Inst.ToString(), _uID );
		}
		return data;
	}

	#endregion
}
