/*
 * Holds per-user team data and caches it by user index. UserClubInfo keeps a club key, a name and
 * an emblem. UserTeamInfo bundles rank info, club info and either lineup info or roster info,
 * never both. It can only be created through Make, which checks its inputs and stores the result
 * in a static cache constructed with 20, which Find reads.
 */
using UnityEngine;

// 유저의 클럽 정보
public class UserClubInfo
{
	// 클럽 정보
	public int clubKey { get; private set; }
	public string clubName { get; private set; }
	public Club.Emblem emblem { get; private set; }

	//===============================================================
	#region // CONSTRUCTOR
	//===============================================================
	public UserClubInfo()
	{
		this.clubKey = 0;
		this.clubName = null;
		// The emblem object is created once, and SetClubEmblem writes into it instead of replacing
		// it, so references taken from emblem see later changes.
		this.emblem = new Club.Emblem();
	}
	//---------------------------------------------------------------
	#endregion // CONSTRUCTOR
	//===============================================================


	//===============================================================
	#region // METHODs
	//===============================================================
	public void SetClubInfo(int uID, string name)
	{
		this.clubKey = uID;
		this.clubName = name;
	}
	public void SetClubEmblem(int emblemKey, int stadiumID, int winCount)
	{
		this.emblem.emblemKey = emblemKey;
		this.emblem.stadiumID = stadiumID;
		this.emblem.winCount = winCount;
	}
	//---------------------------------------------------------------
	#endregion // METHODs
	//===============================================================
}

//######################################################################
// 유저의 팀 정보
//######################################################################
public class UserTeamInfo
{
	public UserLineupInfo lineupInfo { get; private set; }
	public UserVsRankInfo vsRankInfo { get; private set; }
	public UserRosterInfo rosterInfo { get; private set; }
	public UserClubInfo clubInfo { get; private set; }

	/// <summary>
	/// Only one of rosterInfo and lineupInfo is set. Name and index come from rosterInfo when it is
	/// present, otherwise from lineupInfo.
	/// </summary>
	public string userName { get { return (rosterInfo != null) ? rosterInfo.userName : lineupInfo.userName; } }

	public int userIndex { get { return (rosterInfo != null) ? rosterInfo.userIndex : lineupInfo.userIndex; } }
	/// <summary>
	/// Requires an instance built from roster info; one built from lineup info has a null
	/// rosterInfo, and this would throw.
	/// </summary>
	public int userDivision { get { return rosterInfo.userDivision; } }

	private UserTeamInfo(UserLineupInfo _lineupInfo, UserVsRankInfo _vsRankInfo, UserClubInfo _clubInfo)
	{
		this.lineupInfo = _lineupInfo;
		this.vsRankInfo = _vsRankInfo;
		this.clubInfo = _clubInfo;
	}

	private UserTeamInfo(UserRosterInfo _rosterInfo, UserVsRankInfo _vsRankInfo, UserClubInfo _clubInfo)
	{
		this.rosterInfo = _rosterInfo;
		this.vsRankInfo = _vsRankInfo;
		this.clubInfo = _clubInfo;
	}

	public static void Clear()
	{
		userCache.Clear();
	}

	public static UserTeamInfo Find(int userIndex)
	{
		return userCache.Find(userIndex);
	}

	// UserLineupInfo 를 이용해서 TeamInfo 를 만든다.
	public static UserTeamInfo Make(UserLineupInfo _lineupInfo, UserVsRankInfo _vsRankInfo, UserClubInfo _clubInfo)
	{
		// A missing part logs an error and pauses with Debug.Break. A user-index mismatch between
		// lineup and rank info only logs. Both cases return null without touching the cache.
		if (_lineupInfo == null || _vsRankInfo == null || _clubInfo == null)
		{
			Debug.LogError("!!!--ERROR--!!!");
			Debug.Break();
			return null;
		}
		if (_lineupInfo.userIndex != _vsRankInfo.userIndex)
		{
			Debug.LogError("!!!--ERROR--!!!");
			return null;
		}
		UserTeamInfo body = new UserTeamInfo(_lineupInfo, _vsRankInfo, _clubInfo);
		// Only a body that passed both checks reaches the cache. The log pads the cache count to
		// three digits, so 7 becomes 007.
		userCache.Add(body.userIndex, body);
		Debug.LogFormat("[CACHE.({0})] UserTeamInfo Make : ({1}).{2}", userCache.Count.ToString("000"), body.userIndex, body.userName);

		return body;
	}

	public static UserTeamInfo Make(UserRosterInfo _rosterInfo, UserVsRankInfo _vsRankInfo, UserClubInfo _clubInfo)
	{
		if (_rosterInfo == null || _vsRankInfo == null || _clubInfo == null)
		{
			Debug.LogError("!!!--ERROR--!!!");
			Debug.Break();
			return null;
		}
		// The same checks as the lineup overload, comparing the roster info's user index with the
		// rank info's.
		if (_rosterInfo.userIndex != _vsRankInfo.userIndex)
		{
			Debug.LogError("!!!--ERROR--!!!");
			return null;
		}
		UserTeamInfo body = new UserTeamInfo(_rosterInfo, _vsRankInfo, _clubInfo);
		userCache.Add(body.userIndex, body);
		Debug.LogFormat("[CACHE.({0})] UserTeamInfo Make : ({1}).{2}", userCache.Count.ToString("000"), body.userIndex, body.userName);

		return body;
	}

	//---------------------------------------------------------------
	/// 유저 팀정보 캐슁
	private static Cache<int, UserTeamInfo> userCache = new Cache<int, UserTeamInfo>(20);
}
