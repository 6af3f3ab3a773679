/*
 * Keeps the observers attached to a session. Watcher stores one observer's user key, link type and
 * team, and WatcherInfo holds a flag byte plus the list of valid observers. Both Add and Remove
 * ignore observers whose user key is not positive.
 */
using System.Collections.Generic;
using UnityEngine;

public class Watcher : IUser
{
	private int teamNo;
	private int teamID;
	public int observerNo { get; private set; }
	public int userKey { get; private set; }
	/// <summary>
	/// Setting the team number also updates the team ID, so the two cannot drift apart.
	/// </summary>
	public int TeamNo { get { return teamNo; } set { teamNo = value; teamID = Manage.Utility.GetTeamIDFromTeamNO(value); } }
	public int TeamID { get { return teamID; } }
	public string TeamName { get; private set; }
	public byte linkType { get; private set; }

	public Watcher(int userKey, byte linkType)
	{
		this.userKey = userKey;
		this.linkType = linkType;
	}

	public bool isValid { get { return (0 < userKey) ? true : false; } }
}


public class WatcherInfo
{
	public byte btWatch { get; private set; }
	public bool isWatcher { get { return (0 < btWatch) ? true : false; } }

	public List<Watcher> lstObservers { get; private set; }

	public WatcherInfo()
	{
		lstObservers = new List<Watcher>();
	}

	public void Clear()
	{
		btWatch = 0;
		lstObservers.Clear();
	}

	public void SetObserver(byte btObser)
	{
		btWatch = btObser;
	}

	public void Add(int userKey, byte linkType)
	{
		if (0 < userKey)
			lstObservers.Add(new Watcher(userKey, linkType));
	}

	public void Add(IUser obUser)
	{
		// An IUser that is not a Watcher becomes null after the cast and is ignored by the Watcher
		// overload.
		if (obUser != null)
			Add(obUser as Watcher);
	}

	public void Add(Watcher obUser)
	{
		if (obUser != null && obUser.isValid)
			lstObservers.Add(obUser);
	}

	public void Remove(int userKey)
	{
		if(lstObservers != null && 0 < lstObservers.Count)
		{
			foreach(Watcher w in lstObservers)
			{
				if(w.userKey.Equals(userKey))
				{
					lstObservers.Remove(w);
					// Only the first match is removed. Leaving the loop right after Remove avoids
					// touching the enumerator of a list that has just changed.
					break;
				}
			}
		}
	}

	public void Remove(IUser obUser)
	{
		if (obUser != null && obUser.isValid)
			Remove(obUser.userKey);
	}

	public void Remove(Watcher obUser)
	{
		if (obUser != null && obUser.isValid)
			Remove(obUser.userKey);
	}
}
