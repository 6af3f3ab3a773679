/*
 * Loads invite reward rows, each with an id, the number of invites needed, a reward item and a
 * reward value, into a list in file order. Lookups scan that list linearly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FriendInviteTBLData
{
	public	int		id;
	public	int		needInviteCnt;
	public	int		rewardItemID;
	public	int		rewardValue;
}

public class FriendInviteTBL : Singleton<FriendInviteTBL>, ITable 
{
	List<FriendInviteTBLData> lstData	= null;

	public						FriendInviteTBL()
	{
		this.lstData	= new List<FriendInviteTBLData>();
	}

	public	override string		ToString()
	{
		return string.Format("FriendInviteTBL({0})", this.lstData.Count);
	}

	public	virtual bool		Initialize()
	{
		string		path		= "TBL";
		string		file		= "FriendInviteTBL";
		return this.LoadData(path, file);
	}

	public	virtual void		Destroy()
	{
		this.lstData.Clear();
	}

	virtual protected bool		LoadData(string path, string file)
	{
		TableReader tb = new TableReader();
		if (!tb.Open(path, file, false))
			return false;

		// The list is cleared first so that a reload replaces the rows instead of appending to
		// them.
		this.lstData.Clear();

		string[] field;
		while (tb.ReadLine(out field))
		{
			FriendInviteTBLData data	= new FriendInviteTBLData();
			int n						= 0;

			data.id						= int.Parse(field[n++]);
			data.needInviteCnt			= int.Parse(field[n++]);
			data.rewardItemID			= int.Parse(field[n++]);
			data.rewardValue			= int.Parse(field[n++]);
			this.lstData.Add(data);
		}
		tb.Close();
		return true;
	}

	static public FriendInviteTBLData		GetData(int id)
	{
		// The first row with a matching id is returned. When nothing matches the result is null
		// and nothing is logged.
		foreach (FriendInviteTBLData data in Singleton<FriendInviteTBL>.Inst.lstData)
		{
			if (data.id == id)
				return data;
		}

		return null;
	}

	static public int		GetCount()
	{
		// The constructor always creates the list, so this returns 0 before loading rather than
		// taking the fallback.
		if (Singleton<FriendInviteTBL>.Inst.lstData != null)
			return Singleton<FriendInviteTBL>.Inst.lstData.Count;

		return 0;
	}
}
