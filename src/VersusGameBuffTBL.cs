/*
 * Loads buff definitions keyed by BuffID. Each row holds an ID, a group, a name and seventeen
 * further integer columns, among them money, cash and per-stat values. GetData returns the
 * definition for an ID, or logs an error and returns null.
 */
using UnityEngine;
using System.Collections.Generic;

public class VersusGameBuffData
{
	public int						BuffID;
	public int						BuffGroup;
	public string					BuffName				= string.Empty;

	public int						Covered;
	public int						BuffMoney;
	public int						BuffCash;
	public int						Stamina;
	public int						Recovery;
	public int						Spirits;
	public int						Control;
	public int						P_Speed;
	public int						Movement;
	public int						P_Power;
	public int						Lcontact;
	public int						Rcontact;
	public int						Power;
	public int						Throw;
	public int						Speed;
	public int						Defense;
	public int						Eye;
}

public class VersusGameBuffTBL : Singleton<VersusGameBuffTBL>, ITable
{
	Dictionary<int, VersusGameBuffData> dicData;

	public VersusGameBuffTBL()
	{
		dicData = new Dictionary<int, VersusGameBuffData>();
	}
	public string ToString() { return string.Format("VersusGameBuffTBL({0})", dicData.Count); }
	public bool Initialize() { return LoadData("TBL", "VersusGameBuffTBL"); }
	public void Destroy() { dicData.Clear(); }

	bool LoadData( string path, string file )
	{
		TableReader reader = new TableReader();
		if( reader.Open( path, file ) == false )
			return false;

		string[] split;
		while( reader.ReadLine( out split ) == true )
		{
			VersusGameBuffData newData = new VersusGameBuffData();
			int idIdx = 0;

			newData.BuffID						= int.Parse( split[ idIdx++ ] );
			newData.BuffGroup					= int.Parse( split[ idIdx++ ] );
			// The name is stored exactly as read, with no newline replacement, unlike the emoticon
			// table's text fields.
			newData.BuffName					= split[ idIdx++ ];
			// The remaining columns are all integers in this fixed order. Any column that is not
			// an integer, including an empty one, makes int.Parse throw and stops loading.
			newData.Covered						= int.Parse( split[ idIdx++ ] );
			newData.BuffMoney					= int.Parse( split[ idIdx++ ] );
			newData.BuffCash					= int.Parse( split[ idIdx++ ] );
			newData.Stamina						= int.Parse( split[ idIdx++ ] );
			newData.Recovery					= int.Parse( split[ idIdx++ ] );
			newData.Spirits						= int.Parse( split[ idIdx++ ] );
			newData.Control						= int.Parse( split[ idIdx++ ] );
			newData.P_Speed						= int.Parse( split[ idIdx++ ] );
			newData.Movement					= int.Parse( split[ idIdx++ ] );
			newData.P_Power						= int.Parse( split[ idIdx++ ] );
			newData.Lcontact					= int.Parse( split[ idIdx++ ] );
			newData.Rcontact					= int.Parse( split[ idIdx++ ] );
			newData.Power						= int.Parse( split[ idIdx++ ] );
			newData.Throw						= int.Parse( split[ idIdx++ ] );
			newData.Speed						= int.Parse( split[ idIdx++ ] );
			newData.Defense						= int.Parse( split[ idIdx++ ] );
			newData.Eye							= int.Parse( split[ idIdx++ ] );

			// A repeated BuffID makes Dictionary.Add throw, which stops loading.
			dicData.Add( newData.BuffID , newData );
		}

		reader.Close();

		return true;
	}


	/// <summary>
	/// A miss is logged and returns null, so callers must check the result before reading stats.
	/// </summary>
	public static VersusGameBuffData GetData( int uID )
	{
		VersusGameBuffData pData = null;
		if( Inst.dicData.TryGetValue( uID , out pData ) == false )
		{
			Debug.LogErrorFormat( "[TBL] {0} : buff({1}) is not exists!", Inst.ToString(), uID );
		}

		return pData;
	}
}
