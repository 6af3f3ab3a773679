/*
 * Holds a user's team lineups and rosters for matches and roster screens. UserLineupInfo keeps a
 * list of ILineupInfo entries keyed by roster number. Those entries are either MatchLineup
 * wrappers over a Match.TeamInfo or TeamLineupInfo objects. GetMyLineupInfo builds the
 * TeamLineupInfo objects from a RosterManager by copying each roster's deck, uniform and cloned
 * lineup players into fixed slot arrays. UserRosterList stores Roster objects in insertion order
 * and finds them by roster number. UserRosterInfo wraps one such list plus a staff roster list
 * behind per-user fields, forwards lineup queries to the matching Roster, and returns null when
 * none matches.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A read-only ILineupInfo view of a Match.TeamInfo. Only the roster number is held here; every
/// other property reads through to teamInfo when it is accessed, so each read of a lineup array
/// makes a new GetLineupBatters or GetLineupPitchers call.
/// </summary>
public class MatchLineup : ILineupInfo
{
	//===============================================================
	#region // CONSTRUCTOR
	//===============================================================
	public MatchLineup(int _roster, Match.TeamInfo _teamInfo)
	{
		this.roster = _roster;
		this.teamInfo = _teamInfo;
	}

	//---------------------------------------------------------------
	#endregion // CONSTRUCTOR
	//===============================================================


	//===============================================================
	#region // PROPERTY
	//===============================================================
	public int roster { get; private set; }
	public Match.TeamInfo teamInfo { get; private set; }
	
	//---------------------------------------------------------------

	public int teamNo { get { return teamInfo.teamNo; }}
	public string teamName { get { return teamInfo.teamName; }}
	public TeamDeck.IDs teamDeckIDs { get { return teamInfo.teamDeckIDs; }}
	public int teamUniformID { get { return teamInfo.teamUniformID; }}
	public PlayerBase[] batterLineup { get { return teamInfo.GetLineupBatters(); }}
	public PlayerBase[] pitcherLineup { get { return teamInfo.GetLineupPitchers(); }}

	//---------------------------------------------------------------
	#endregion // PROPERTY
	//===============================================================
}

// 라인업 정보
public class TeamLineupInfo : ILineupInfo
{
	//===============================================================
	#region // CONSTRUCTOR
	//===============================================================
	public TeamLineupInfo(int _roster, int _teamNo)
	{
		// Only the roster and team number are set here. The name, deck IDs and uniform stay null
		// or zero until the Set methods are called, as GetMyLineupInfo does right after
		// construction.
		this.roster = _roster;
		this.teamNo = _teamNo;
		// The slot arrays are sized once: SetPlayer accepts batter indexes 0 to 14 and pitcher
		// indexes 0 to 10, and slots never filled stay null.
		this.batterLineup = new PlayerBase[15];
		this.pitcherLineup = new PlayerBase[11];
	}

	//---------------------------------------------------------------
	#endregion // CONSTRUCTOR
	//===============================================================


	//===============================================================
	#region // PROPERTY
	//===============================================================
	public int roster { get; private set; }
	public int teamNo { get; private set; }
	public string teamName { get; private set; }
	public TeamDeck.IDs teamDeckIDs { get; private set; }
	public int teamUniformID { get; private set; }
	public PlayerBase[] batterLineup { get; private set; }
	public PlayerBase[] pitcherLineup { get; private set; }

	//===============================================================
	#endregion // PROPERTY
	//===============================================================


	//===============================================================
	#region // METHODs
	//===============================================================

	//---------------------------------------------------------------
	// 팀이름값을 설정한다.
	//---------------------------------------------------------------
	public void SetTeamName(string _teamName)
	{
		this.teamName = _teamName;
	}

	//---------------------------------------------------------------
	// 덱값을 설정한다.
	//---------------------------------------------------------------
	public void SetTeamDecks(TeamDeck.IDs _tDeckIDs)
	{
		this.teamDeckIDs = _tDeckIDs;
	}

	//---------------------------------------------------------------
	// 유니폼값을 설정한다.
	//---------------------------------------------------------------
	public void SetTeamUniform(int _tUniformID)
	{
		this.teamUniformID = _tUniformID;
	}

	//---------------------------------------------------------------
	// 라인업의 선수를 지정한다.
	//---------------------------------------------------------------
	public void SetPlayer(PlayerBase player)
	{
		// The pitcher flag picks both the array and the index field, so a pitcher goes to
		// pitcherLineup at its pitcherIndex and never into the batter array.
		PlayerBase[] lineup = player.IsPitcher() ? this.pitcherLineup : this.batterLineup;
		int index = player.IsPitcher() ? player.pitcherIndex : player.batterIndex;

		// 선수의 위치에 설정한다
		if (0 <= index && index < lineup.Length)
		{
			// A later player with the same index replaces the earlier one in that slot. Example: a
			// batter with batterIndex 3 lands in batterLineup[3].
			lineup[index] = player;
		}
		else
		{
			// An out-of-range index (negative, or 15 and up for batters, 11 and up for pitchers)
			// is logged, Debug.Break pauses the editor, and the player is not stored.
			Debug.LogErrorFormat("player({0}) lineup({1}) error", player.playerID, index);
			Debug.Break();
		}
	}
	//---------------------------------------------------------------
	#endregion // METHODs
	//===============================================================
}

// 유저의 라인업 정보
public class UserLineupInfo
{
	//===============================================================
	#region // CONSTRUCTOR
	//===============================================================
	public UserLineupInfo(int _userIndex, string _userName)
	{
		// userIndex is fixed at construction; GetMyLineupInfo passes 0.
		this.userIndex = _userIndex;
		this.userName = _userName;
		this.lineupList = new List<ILineupInfo>();
	}

	//---------------------------------------------------------------
	#endregion // CONSTRUCTOR
	//===============================================================


	//===============================================================
	#region // PROPERTY
	//===============================================================
	public int userIndex { get; private set; }
	public string userName { get; private set; }
	public List<ILineupInfo> lineupList { get; private set; }

	public int lineupCount { get { return lineupList.Count; } }

	//---------------------------------------------------------------
	#endregion // PROPERTY
	//===============================================================


	//===============================================================
	#region // METHODs
	//===============================================================

	//-------------------------------------------------------
	// 라인업을 추가한다.
	//-------------------------------------------------------
	public bool AddTeamLineup(ILineupInfo lineup, bool isOverwrite)
	{
		// Null is rejected with false and the list stays unchanged.
		if (lineup == null) return false;
		// Roster numbers act as keys, so one entry per roster is kept as long as every addition
		// goes through here. With isOverwrite false a duplicate returns false. With true the old
		// entry is removed and the new one is appended at the end, so list order can change.
		if (GetTeamLineup(lineup.roster) != null)
		{
			if (isOverwrite == false) return false;
			RemoveLineup(lineup.roster);
		}
		lineupList.Add(lineup);
		return true;
	}

	//-------------------------------------------------------
	// 라인업를 제거한다.
	//-------------------------------------------------------
	public bool RemoveLineup(int roster)
	{
		// Removes only the first entry with this roster number. Returning right after Remove stops
		// the foreach from moving on over the changed list, which would throw.
		foreach (ILineupInfo info in lineupList)
		{
			if (info.roster != roster) continue;
			lineupList.Remove(info);
			return true;
		}
		return false;
	}

	//-------------------------------------------------------
	// 팀 라인업을 찾는다.
	//-------------------------------------------------------
	public ILineupInfo GetTeamLineup(int roster)
	{
		// A linear search that returns the first entry whose roster matches, or null when none
		// does. AddTeamLineup relies on that null to detect a free roster number.
		foreach (ILineupInfo info in lineupList)
		{
			if (info.roster == roster) return info;
		}
		return null;
	}

	//---------------------------------------------------------------
	#endregion // METHODs
	//===============================================================


	//===============================================================
	#region // BUILD
	//===============================================================
	public static UserLineupInfo GetMyLineupInfo(string name, int teamNo, RosterManager rosterMgr)
	{
		// Builds a lineup set for the local user. Its userIndex is 0, and name serves both as the
		// user name and as each lineup's team name.
		UserLineupInfo lineupInfo = new UserLineupInfo(0, name);

		// 로스터별 라인업정보를 만든다
		for (int i = 0; i < rosterMgr.rosterCount; ++i)
		{
			Roster roster = rosterMgr[i];
			// Null roster slots in the manager are skipped, so the result may hold fewer lineups
			// than rosterCount.
			if (roster == null)
			{
				continue;
			}

			// 라인업
			TeamLineupInfo lInfo = new TeamLineupInfo(roster.rosterNo, teamNo);
			// The uniform item is looked up by roster number, then turned into a spec ID by
			// Manage.Utility before it is stored as teamUniformID.
			int itemID = Singleton<ItemManager>.Inst.GetUnifomItemIDByRosterNo(roster.rosterNo);
			lInfo.SetTeamName(name);
			lInfo.SetTeamDecks(roster.teamDeckIDs);
			lInfo.SetTeamUniform(Manage.Utility.GetUniformSpecID(itemID));

			// 타자
			List<PlayerBase> batterLineupList = roster.GetLineupBatters();
			for (int j = 0; j < batterLineupList.Count; ++j)
			{
				// Each player goes through Clone() before it is placed. SetPlayer then picks the
				// slot from the clone's own pitcher flag and index.
				lInfo.SetPlayer(batterLineupList[j].Clone());
			}
			// 투수
			List<PlayerBase> pitcherLineupList = roster.GetLineupPitchers();
			for (int j = 0; j < pitcherLineupList.Count; ++j)
			{
				lInfo.SetPlayer(pitcherLineupList[j].Clone());
			}

			// 라인업을 추가한다
			lineupInfo.AddTeamLineup(lInfo, false);
		}
		return lineupInfo;
	}
	//---------------------------------------------------------------
	#endregion // BUILD
	//===============================================================
}

// 유저의 로스터 정보
public class UserRosterList
{
	//===============================================================
	#region // CONSTRUCTOR
	//===============================================================
	public UserRosterList(int capacity = 2)
	{
		// Mathf.Max keeps the starting capacity at 1 or more, so 0 or a negative value still gives
		// a working list. Capacity is only a starting size, not a limit.
		this.rosters = new List<Roster>(Mathf.Max(1, capacity));
	}

	//---------------------------------------------------------------
	#endregion // CONSTRUCTOR
	//===============================================================


	//===============================================================
	#region // PROPERTY
	//===============================================================
	public List<Roster> rosters { get; private set; }
	public int rosterCount { get { return this.rosters.Count; } }

	public Roster this[int index]
	{
		// There is no bounds check here: an index outside 0 to rosterCount-1 throws from List.
		get { return this.rosters[index]; }
	}

	//---------------------------------------------------------------
	#endregion // PROPERTY
	//===============================================================

	//---------------------------------------------------------------
	// 데이터를 초기화한다.
	//---------------------------------------------------------------
	public void Cleanup()
	{
		this.rosters.Clear();
	}

	//---------------------------------------------------------------
	// 로스터 유효성
	//---------------------------------------------------------------
	public bool IsValidRoster(int rosterNo)
	{
		return (FindRoster(rosterNo) != null);
	}

	//---------------------------------------------------------------
	// 로스터를 생성하여 추가한다.
	//---------------------------------------------------------------
	public Roster BuildRoster(int rosterNo)
	{
		// Roster numbers stay unique. If one already exists, the call logs an error, calls
		// Debug.DebugBreak and returns the existing roster without adding anything.
		Roster roster = FindRoster(rosterNo);
		if (roster != null)
		{
			Debug.LogErrorFormat("[ROSTER] roster({0}) is exists!", rosterNo);
			Debug.DebugBreak();
			return (roster);
		}
		// New rosters are appended, so the list keeps insertion order, and NextRoster cycles in
		// that order.
		this.rosters.Add(roster = new Roster(rosterNo));
		Debug.LogFormat("[ROSTER] roster({0}) build is success!", rosterNo);
		return (roster);
	}

	//---------------------------------------------------------------
	// 로스터를 추가한다.
	//---------------------------------------------------------------
	public Roster BuildRoster(Roster _roster)
	{
		// A null argument skips all the work and returns null.
		Roster roster = null;
		if (_roster != null)
		{
			roster = FindRoster(_roster.rosterNo);
			// When the number is already taken, the existing roster is returned and the one passed
			// in is not added.
			if (roster != null)
			{
				Debug.LogErrorFormat("[ROSTER] roster({0}) is exists!", _roster.rosterNo);
				Debug.DebugBreak();
				return (roster);
			}
			rosters.Add(_roster);
			Debug.LogFormat("[ROSTER] roster({0}) build is success!", _roster.rosterNo);
		}
		return (roster);
	}

	//---------------------------------------------------------------
	// 로스터를 찾는다.
	//---------------------------------------------------------------
	public Roster FindRoster(int rosterNo)
	{
		// A linear scan in insertion order. It returns null when no roster has this number, which
		// IsValidRoster turns into false.
		for (int i=0;i<this.rosters.Count;++i)
		{
			if (this.rosters[i].rosterNo == rosterNo) 
				return (this.rosters[i]);
		}
		return (null);
	}

	//---------------------------------------------------------------
	// 다음 로스터를 찾는다.
	//---------------------------------------------------------------
	public Roster NextRoster(int rosterNo, bool isRotation = true)
	{
		// curr pos
		int pos = 0;
		// On a match, pos moves one past it; with no match, the loop ends with pos equal to Count.
		for (pos=0; pos<this.rosters.Count; ++pos)
		{
			if (this.rosters[pos].rosterNo == rosterNo)
			{
				pos += 1;
				break;
			}
		}

		// next pos
		if (isRotation && this.rosters.Count > 0)
			pos %= this.rosters.Count;

		// Without rotation, the last roster or an unknown number leaves pos at Count, so null is
		// returned. An empty list returns null in both modes.
		return (pos < this.rosters.Count) ? this.rosters[pos] : null;
	}
}

// 유저의 로스터 정보
public class UserRosterInfo
{
	//===============================================================
	#region // CONSTRUCTOR
	//===============================================================
	public UserRosterInfo(int _userIndex, int _userDivision, string _userName, int _userTeamNo, int _userNation)
	{
		// Only the identity fields are set here; both roster lists start empty from their field
		// initializers.
		this.userIndex = _userIndex;
		this.userDivision = _userDivision;
		this.userName = _userName;
		this.userTeamNo = _userTeamNo;
		this.userNation = _userNation;
	}

	//---------------------------------------------------------------
	#endregion // CONSTRUCTOR
	//===============================================================


	//===============================================================
	#region // PROPERTY & DATAs
	//===============================================================
	public int userIndex { get; private set; }
	public string userName { get; private set; }
	public int userTeamNo { get; private set; }
	public int userNation { get; private set; }

	// 유저 디비젼 정보
	public int userDivision { get; private set; }

	// 로스터 리스트
	private UserRosterList rosters = new UserRosterList(2);
	private StaffRosterList staffRosters = new StaffRosterList();

	// 로스터 갯수
	public int rosterCount { get { return this.rosters.rosterCount; } }
	// 유효함
	public bool isValid { get { return (0 < this.rosterCount ? true : false); } }

	// 로스터 인덱스
	public Roster this[int index]
	{
		get { return this.rosters[index]; }
	}

	//---------------------------------------------------------------
	#endregion // PROPERTY & DATAs
	//===============================================================


	//===============================================================
	#region // METHODs
	//===============================================================

	//---------------------------------------------------------------
	// 데이터를 설정한다.
	//---------------------------------------------------------------
	public bool Initialize()
	{
		// Clears the roster list so the object can be reused, and always returns true.
		this.rosters.Cleanup();
		return (true);
	}

	//---------------------------------------------------------------
	// 데이터를 해제한다.
	//---------------------------------------------------------------
	public void Destroy()
	{
		this.rosters.Cleanup();
	}

	//---------------------------------------------------------------
	// 로스터 유효성
	//---------------------------------------------------------------
	public bool IsValidRoster(int rosterNo)
	{
		return (this.rosters.IsValidRoster(rosterNo));
	}

	//---------------------------------------------------------------
	// 로스터를 생성하여 추가한다.
	//---------------------------------------------------------------
	public Roster BuildRoster(int rosterNo)
	{
		// A duplicate roster number is not added again; the existing roster comes back instead, as
		// UserRosterList.BuildRoster decides.
		return this.rosters.BuildRoster(rosterNo);
	}

	//---------------------------------------------------------------
	// 로스터를 추가한다.
	//---------------------------------------------------------------
	public Roster BuildRoster(Roster _roster)
	{
		return this.rosters.BuildRoster(_roster);
	}

	//---------------------------------------------------------------
	// 로스터를 찾는다.
	//---------------------------------------------------------------
	public Roster FindRoster(int rosterNo)
	{
		return this.rosters.FindRoster(rosterNo);
	}

	//---------------------------------------------------------------
	// 다음 로스터를 찾는다.
	//---------------------------------------------------------------
	public Roster NextRoster(int rosterNo, bool isRotation = true)
	{
		return this.rosters.NextRoster(rosterNo, isRotation);
	}

	//---------------------------------------------------------------
	// 스탭 로스터 생성
	//---------------------------------------------------------------
	public StaffRoster BuildStaffRoster(int rosterNo)
	{
		return staffRosters.BuildRoster(rosterNo);
	}

	// 스탭 로스터 검색
	public StaffRoster FindStaffRoster(int rosterNo)
	{
		// The lookup goes through the StaffRosterList indexer, with the roster number as its
		// argument.
		return staffRosters[rosterNo];
	}

	//---------------------------------------------------------------
	// 로스터의 선수카드를 찾는다. (우선적으로 유인값으로 검색한다)
	//---------------------------------------------------------------
	public PlayerBase GetLineupPitcher(int rosterNo, int uID)
	{
		// Each lookup in this group first finds the roster by number and returns null when it does
		// not exist. Otherwise the query is passed on to that Roster unchanged.
		Roster roster = FindRoster(rosterNo);
		return (roster != null) ? roster.GetLineupPitcher(uID) : null;
	}
	public PlayerBase GetLineupBatter(int rosterNo, int uID)
	{
		Roster roster = FindRoster(rosterNo);
		return (roster != null) ? roster.GetLineupBatter(uID) : null;
	}
	public PlayerBase GetLineupBatter(int rosterNo, int uID, int starter)
	{
		Roster roster = FindRoster(rosterNo);
		return (roster != null) ? roster.GetLineupBatter(uID, starter) : null;
	}
	//---------------------------------------------------------------
	// 로스터의 선수카드를 찾는다. (유인번호로 검색한다.)
	//---------------------------------------------------------------
	public PlayerBase GetLineupPitcherByIndex(int rosterNo, int index)
	{
		Roster roster = FindRoster(rosterNo);
		return (roster != null) ? roster.GetLineupPitcherByIndex(index) : null;
	}
	public PlayerBase GetLineupBatterByIndex(int rosterNo, int index)
	{
		Roster roster = FindRoster(rosterNo);
		return (roster != null) ? roster.GetLineupBatterByIndex(index) : null;
	}
	public PlayerBase GetLineupBatterByIndex(int rosterNo, int index, int starter)
	{
		Roster roster = FindRoster(rosterNo);
		return (roster != null) ? roster.GetLineupBatterByIndex(index, starter) : null;
	}
	//---------------------------------------------------------------
	// 로스터에 등록된 선수 카드를 모두 찾는다.
	//---------------------------------------------------------------
	public List<PlayerBase> GetLineupPitchers(int rosterNo)
	{
		Roster roster = FindRoster(rosterNo);
		return (roster != null) ? roster.GetLineupPitchers() : null;
	}
	public List<PlayerBase> GetLineupBatters(int rosterNo)
	{
		Roster roster = FindRoster(rosterNo);
		return (roster != null) ? roster.GetLineupBatters() : null;
	}
	public List<PlayerBase> GetLineupBatters(int rosterNo, int starter)
	{
		Roster roster = FindRoster(rosterNo);
		return (roster != null) ? roster.GetLineupBatters(starter) : null;
	}
	//---------------------------------------------------------------
	public List<PlayerBase> GetLineupPlayer(int rosterNo)
	{
		// Pitchers are added first and batters after them. rosterNo must name an existing roster,
		// because the lists from both lookups are used without a null check.
		List<PlayerBase> lstLineupPlayer = new List<PlayerBase>();

		List<PlayerBase> lstPitcher = GetLineupPitchers(rosterNo);
		List<PlayerBase> lstBatter = GetLineupBatters(rosterNo);

		for (int i = 0; i < lstPitcher.Count; i++)
		{
			lstLineupPlayer.Add(lstPitcher[i]);
		}

		for (int i = 0; i < lstBatter.Count; i++)
		{
			lstLineupPlayer.Add(lstBatter[i]);
		}

		return lstLineupPlayer;
	}
	//---------------------------------------------------------------
	#endregion // METHODs
	//===============================================================
}
