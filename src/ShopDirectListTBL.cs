/*
 * Loads mission steps for packages and, while reading, gives each row a running total of clear
 * conditions within its package. GetMissionListByUID collects one package's rows sorted by step,
 * and GetMissionListData fetches a single step.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopDirectListData
{
	public int			packageUID;
	public byte			missionStep;
	public int			missionType;
	public byte			missionTypeValue;
	public int			missionNameStringID;
	public int			missionClearCondition;
	public int			missionRewardItemID;
	public int			missionRewardItemCount;
	public int			missionAddClearCondition;
}

public class ShopDirectListTBL : Singleton<ShopDirectListTBL>, ITable
{
	private List<ShopDirectListData>		lstData;

	public ShopDirectListTBL()
	{
		lstData	= new List<ShopDirectListData>();
	}
	
	public override string ToString()
	{
		return string.Format("ShopDirectListTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ShopDirectListTBL");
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

		int						packageUIDCur	= 0;
		int						addClearCondition = 0;
		string[]				split;
		ShopDirectListData		data;

		while ( reader.ReadLine(out split) )
		{
			data = new ShopDirectListData();

			int		i = 0;
			data.packageUID						= int.Parse(split[i++]);
			data.missionStep					= byte.Parse(split[i++]);
			data.missionType					= int.Parse(split[i++]);
			data.missionTypeValue				= byte.Parse(split[i++]);
			data.missionNameStringID			= int.Parse(split[i++]);
			data.missionClearCondition			= int.Parse(split[i++]);
			data.missionRewardItemID			= int.Parse(split[i++]);
			data.missionRewardItemCount			= int.Parse(split[i++]);

			// The total resets whenever packageUID differs from the previous row. A package's rows
			// must therefore be contiguous and in step order in the file for the sums to be
			// cumulative per step.
			if ( packageUIDCur != data.packageUID )
			{
				packageUIDCur	= data.packageUID;
				addClearCondition	= 0;
			}
				
			// For example, conditions 3, 4 and 2 for one package give totals 3, 7 and 9.
			addClearCondition		+= data.missionClearCondition;
			data.missionAddClearCondition	= addClearCondition;

			lstData.Add(data);
		}
		
		reader.Close();

		return true;
	}

	public List<ShopDirectListData> GetMissionListByUID(int uid)
	{
		List<ShopDirectListData> lstRet = new List<ShopDirectListData>();

		foreach ( ShopDirectListData data in lstData )
		{
			if ( data.packageUID == uid )
			{
				lstRet.Add(data);
			}
		}

		// Sorting by step does not recompute the totals; they still follow file order.
		lstRet.Sort(CompareStep);
		return lstRet;
	}

	public ShopDirectListData GetMissionListData(int uid, byte step)
	{
		// Returns the first row where both uid and step match, or null.
		foreach ( ShopDirectListData data in lstData )
		{
			if ( data.packageUID == uid && data.missionStep == step )
			{
				return data;
			}
		}

		return null;
	}

	int CompareStep(ShopDirectListData left, ShopDirectListData right)
	{
		// Sorts ascending by missionStep; equal steps compare as 0 and have no defined order after
		// the unstable sort.
		if ( left.missionStep < right.missionStep )
			return -1;
		if ( left.missionStep > right.missionStep )
			return 1;
		return 0;
	}

	
}
