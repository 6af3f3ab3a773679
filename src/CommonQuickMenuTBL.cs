/*
 * Loads quick-menu entries from the "CommonQuickMenuTBL" table into a list in file order and looks
 * them up by link type. The type column is parsed as an int and cast straight to QuickType, so a
 * number not declared in the enum is kept as is.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommonQuickMenuData
{
	public int						uID;
	public QuickType				type;
	public int						stringID;
	public int						excHandling;
	public int						link_Type;
	public int						link_Sub_Type;
	public int						move_Type;
	public string					sprite_Name;

	#region Property

	/// <summary>
	/// Integer division keeps the hundreds and above: link_Type 305 gives 3, and 99 gives 0.
	/// </summary>
	public int mainScene			{ get { return link_Type / 100; } }

	#endregion
}

public class CommonQuickMenuTBL : Singleton<CommonQuickMenuTBL>, ITable
{
	private List<CommonQuickMenuData>		lstData;

	#region Constructor

	public CommonQuickMenuTBL() 
	{
		lstData = new List<CommonQuickMenuData>();
	}

	public new string ToString()
	{
		return string.Format( "CommonQuickMenuTBL({0})", lstData.Count );
	}

	#endregion
	
	#region Public Method

	public bool Initialize()
	{
		return LoadData( "TBL", "CommonQuickMenuTBL" );
	}

	public void Destroy()
	{
		lstData.Clear();
	}
	
	#endregion

	#region Private Method

	/// <summary>
	/// Each line has eight tokens in fixed order; sprite_Name is kept as raw text.
	/// </summary>
	private bool LoadData( string path, string file )
	{
		TableReader reader = new TableReader();
		if( false == reader.Open( path, file ) )
			return false;

		string[] tokens;
		while( reader.ReadLine( out tokens ) )
		{
			CommonQuickMenuData data = new CommonQuickMenuData();
			int i = 0;
			data.uID			= int.Parse( tokens[i++] );
			int type			= int.Parse( tokens[i++] );
			data.type			= (QuickType)type;
			data.stringID		= int.Parse( tokens[i++] );
			data.excHandling	= int.Parse( tokens[i++] );
			data.link_Type		= int.Parse( tokens[i++] );
			data.link_Sub_Type	= int.Parse( tokens[i++] );
			data.move_Type		= int.Parse( tokens[i++] );
			data.sprite_Name	= tokens[i++];
			lstData.Add( data );
		}
		reader.Close();

		return true;
	}

	#endregion

	#region Public Static Method

	/// <summary>
	/// Returns the first entry in file order whose link_Type matches, so a later row with the same
	/// link type is never found. An empty table gives null.
	/// </summary>
	public static CommonQuickMenuData GetData( int link_Type )
	{
		if( 0 == Inst.lstData.Count || 0 >= Inst.lstData.Count )
			return null;

		foreach( var curData in Inst.lstData )
		{
			if( curData.link_Type == link_Type )
				return curData;
		}

		return null;
	}

	/// <summary>
	/// Hands out the live list, so a caller's changes alter the table.
	/// </summary>
	public static List<CommonQuickMenuData> GetList()
	{
		return Inst.lstData;
	}

	public static List<CommonQuickMenuData> GetListByMainScene( int mainScene )
	{
		return null;
	}

	#endregion
}
