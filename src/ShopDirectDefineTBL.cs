/*
 * Loads package definitions from the "ShopDirectDefineTBL" table into a list kept in file order.
 * Unlike the season tables, the list property and GetData are instance members, reached through
 * the singleton instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopDirectDefineData
{
	public int			packageUID;
	public int			packageNameStringID;
	public int			missionTextStringID;
	public int			packageValidDay;
	public int			packageValidDayStringID;
	public string		packageImageName;
	public string		packageEmblemName;
	public byte			packageRepurchaseState;
	public byte			directRewardsStepCount;
}

public class ShopDirectDefineTBL : Singleton<ShopDirectDefineTBL>, ITable
{
	private List<ShopDirectDefineData>		lstData;

	public ShopDirectDefineTBL()
	{
		lstData	= new List<ShopDirectDefineData>();
	}

	/// <summary>
	/// Exposes the live list, so changes made by callers alter the table itself.
	/// </summary>
	public List<ShopDirectDefineData> tblList { get { return lstData; } }

	public override string ToString()
	{
		return string.Format("ShopDirectDefineTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ShopDirectDefineTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader		reader	= new TableReader();
		if ( !reader.Open(path, file, false) )
			return false;

		string[]				split;
		ShopDirectDefineData	data;

		while ( reader.ReadLine(out split) )
		{
			data = new ShopDirectDefineData();

			int		i = 0;
			// Each row has nine columns, and the last two are bytes, so values above 255 throw
			// OverflowException.
			data.packageUID						= int.Parse(split[i++]);
			data.packageNameStringID			= int.Parse(split[i++]);
			data.missionTextStringID			= int.Parse(split[i++]);
			data.packageValidDay				= int.Parse(split[i++]);
			data.packageValidDayStringID		= int.Parse(split[i++]);
			data.packageImageName				= split[i++];
			data.packageEmblemName				= split[i++];
			data.packageRepurchaseState			= byte.Parse(split[i++]);
			data.directRewardsStepCount			= byte.Parse(split[i++]);

			lstData.Add(data);
		}
		
		reader.Close();
		return true;
	}

	public ShopDirectDefineData GetData(int uid)
	{
		if ( null == lstData )
			return null;

		// A linear scan in which the earlier of two rows sharing a packageUID wins; no match
		// returns null.
		foreach ( ShopDirectDefineData data in lstData )
		{
			if ( data.packageUID == uid )
				return data;
		}

		return null;
	}
}
