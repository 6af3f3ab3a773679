/*
 * Singleton front for a roster collection. Every lineup query first resolves a roster number
 * through FindRoster, and when no roster has that number it returns null instead of calling into
 * it. Initialize and Destroy both clear the collection, so rosters have to be built again with
 * BuildRoster after either one. The indexer passes straight through without that null guard.
 */
using UnityEngine;
using System.Collections.Generic;

public class RosterManager : Singleton<RosterManager>
{
	/// <summary>
	/// Created with the field and never reassigned; Initialize and Destroy only call Cleanup on it.
	/// </summary>
	RosterList rosters = new RosterList(2);

	//-------------------------------------------------------------------------
	public int rosterCount { get { return rosters.rosterCount; } }
	public bool isValid { get { return (0 < rosterCount)? true : false; } }
	public Roster this[int index] { get { return rosters [index]; } }
	//-------------------------------------------------------------------------
	public bool Initialize()
	{
		// Always reports success, whatever Cleanup does.
		rosters.Cleanup();
		return true;
	}

	//-------------------------------------------------------------------------
	public void Destroy()
	{
		rosters.Cleanup();
	}

	//-------------------------------------------------------------------------
	public bool IsValidRoster(int rosterNo) { return rosters.IsValidRoster(rosterNo); }

	public Roster BuildRoster(int rosterNo) { return rosters.BuildRoster(rosterNo); }
	public Roster FindRoster(int rosterNo) { return rosters.FindRoster(rosterNo); }
	/// <summary>
	/// isRotation is passed straight to the collection, which decides what follows the last roster.
	/// </summary>
	public Roster NextRoster(int rosterNo, bool isRotation = true) { return rosters.NextRoster(rosterNo, isRotation); }

	//-------------------------------------------------------------------------
	public PlayerBase GetLineupPitcher(int rosterNo, int uID)
	{
		Roster roster = FindRoster(rosterNo);
		return (null != roster)? roster.GetLineupPitcher(uID) : null;
	}

	public PlayerBase GetLineupBatter(int rosterNo, int uID)
	{
		Roster roster = FindRoster(rosterNo);
		return (null != roster)? roster.GetLineupBatter(uID) : null;
	}

	/// <summary>
	/// The starter overloads forward the extra argument unchanged to the matching Roster method.
	/// </summary>
	public PlayerBase GetLineupBatter(int rosterNo, int uID, int starter)
	{
		Roster roster = FindRoster(rosterNo);
		return (null != roster)? roster.GetLineupBatter(uID, starter) : null;
	}

	public PlayerBase GetLineupPitcherByIndex(int rosterNo, int index)
	{
		Roster roster = FindRoster(rosterNo);
		return (null != roster)? roster.GetLineupPitcherByIndex(index) : null;
	}

	public PlayerBase GetLineupBatterByIndex(int rosterNo, int index)
	{
		Roster roster = FindRoster(rosterNo);
		return (null != roster)? roster.GetLineupBatterByIndex(index) : null;
	}

	public PlayerBase GetLineupBatterByIndex(int rosterNo, int index, int starter)
	{
		Roster roster = FindRoster(rosterNo);
		return (null != roster)? roster.GetLineupBatterByIndex(index, starter) : null;
	}

	public List<PlayerBase> GetLineupPitchers(int rosterNo)
	{
		Roster roster = FindRoster(rosterNo);
		return (null != roster)? roster.GetLineupPitchers() : null;
	}

	public List<PlayerBase> GetLineupBatters(int rosterNo)
	{
		Roster roster = FindRoster(rosterNo);
		return (null != roster)? roster.GetLineupBatters() : null;
	}

	public List<PlayerBase> GetLineupBatters(int rosterNo, int starter)
	{
		Roster roster = FindRoster(rosterNo);
		return (null != roster)? roster.GetLineupBatters(starter) : null;
	}

	/// <summary>
	/// Forwards to GetLineupPlayers and returns the whole player list, or null for an unknown
	/// roster number.
	/// </summary>
	public List<PlayerBase> GetLineupPlayer(int rosterNo)
	{
		Roster roster = FindRoster(rosterNo);
		return (null != roster)? roster.GetLineupPlayers() : null;
	}
}
