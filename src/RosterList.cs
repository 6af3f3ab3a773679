using System.Collections.Generic;

/// <summary>The user's rosters (lineups) by roster number, built on first use.</summary>
public class RosterList
{
	private readonly List<Roster> rosters;

	public RosterList(int capacity) { rosters = new List<Roster>(capacity); }

	public int rosterCount { get { return rosters.Count; } }
	public Roster this[int index] { get { return (0 <= index && index < rosters.Count) ? rosters[index] : null; } }

	public void Cleanup()
	{
		foreach (Roster r in rosters) r.Cleanup();
		rosters.Clear();
	}

	public bool IsValidRoster(int rosterNo) { return null != FindRoster(rosterNo); }
	public Roster FindRoster(int rosterNo) { return rosters.Find(r => r.rosterNo == rosterNo); }

	public Roster BuildRoster(int rosterNo)
	{
		Roster roster = FindRoster(rosterNo);
		if (null != roster) return roster;
		roster = new Roster(rosterNo);
		rosters.Add(roster);
		rosters.Sort((l, r) => l.rosterNo.CompareTo(r.rosterNo));
		return roster;
	}

	/// <summary>The roster after rosterNo; past the last one, the first one when isRotation, else null.</summary>
	public Roster NextRoster(int rosterNo, bool isRotation)
	{
		foreach (Roster r in rosters) if (rosterNo < r.rosterNo) return r;
		return (isRotation && 0 < rosters.Count) ? rosters[0] : null;
	}
}
