/*
 * Tracks an incoming practice-match invitation and holds the versus singleton that owns the
 * per-mode VersusInfo objects, season and ticket info, match connection data and the match data
 * manager. Initialize must run before the other members are used, and Destroy sets those
 * references back to null. curModeType starts at eModeType.Max, so vsCurrent logs an error and
 * returns null until SetModeType picks a real mode. status, matchID, matchStatus and similar
 * fields only store what callers pass in.
 */
using System;
using UnityEngine;

/// <summary>
/// 초대/거절 정보
/// </summary>
public class VersusInvitation
{
	public uint		exerciseID	{get; private set;}	// 상대가 나에게 요청했을때의 대결ID, 상대가 연습대전중이라면 0 이다
	/// <summary>
	/// An invitation is active only while exerciseID is non-zero.
	/// </summary>
	public bool		isActive	{get{return 0 < exerciseID? true : false;}}
	public string	userName	{get; private set;}
	public int		TeamNo		;

	public void Active(uint eID, string uName, int teamno)
	{
		// A zero ID or an empty name is ignored and leaves any earlier invitation in place;
		// otherwise the new invitation overwrites the old one.
		if(0 >= eID || string.IsNullOrEmpty(uName))
		{
			return;
		}

		exerciseID 	= eID;
		userName 	= uName;
		TeamNo		= teamno;
	}

	public void Break()
	{
		exerciseID	= 0;
		userName	= null;
		// Setting exerciseID to 0 is what makes isActive false; TeamNo gets -1 at the same time.
		TeamNo		= -1;
	}
}



/// <summary>
/// 개인 대결관련 상태정보
/// </summary>
public class VersusManager : Singleton<VersusManager>
{
	public VersusManager() { }

	// 대결관련 갱신정보
	public Versus.eStatus	status			{get; private set;}		// 시즌 갱신시점 정보
	


	/// <summary>
	/// 선택 중인 대결정보
	/// </summary>
	public Versus.eModeType	curModeType		{get; private set;}		// 선택된 MODE
	
	// 각 대결모드 정보
	public VersusDescInfo		vsDescInfo		{get; private set;}		// 액션 대결의 시즌 정보
	public int					seasonNo		{get {return vsDescInfo.seasonNo;}}
	public byte					dayCount		{get {return vsDescInfo.dayCount;}}

	// 현재로선 1인1팀이므로 의미가 없음
	public int					userTeamNo		{get{ return Singleton<UserBase>.Inst.TeamNo ;}}

	public VersusInfo[]			vsModeInfo		{get; private set;}		// 현재팀의 대전정보(라이브)

	public VersusInfo			vsCurrent
	{
		get{ return GetVersusInfo(curModeType); }
	}
	public VersusInfo			vsAction
	{
		get{return vsModeInfo[0];}
	}
	public VersusInfo			vsSimulation
	{
		get{return vsModeInfo[1];}
	}
	public VersusInfo			vsFriendly
	{
		get{return vsModeInfo[2];}
	}
	public VersusInfo			vsSurvival
	{
		get{return vsModeInfo[3];}
	}
	public VersusInvitation		vsInvitation	{get; private set;}		// 상대가 나에게 연습대전을 요청했을시 대결ID

	/// <summary>
	/// 대결 경기관련 정보
	/// </summary>
	public VersusGameBuffInfo	vsGameBuffInfo	{get; private set;}		// 대결에서만 사용되는 버프정보
	public uint					matchID			{get; private set;}
	public string				matchNetIP		{get; private set;}
	public ushort				matchNetPort	{get; private set;}
	public Match.MatchStatus	matchStatus		{get; private set;}
	public Match.DataManager	matchDataMgr	{get; private set;}


	/// <summary>
	/// 대결UI용 임시정보
	/// </summary>
	public byte					tempRankTypeIdx	{get;set;}				// 랭킹정보 타입 임시저장
	public bool					tempVsReward	{get;set;}				// 최초 대결진입 후 바로 보상 UI가 있을지 확인하기 위한 임시 변수


	public void Initialize()
	{
		matchDataMgr= new Match.DataManager(Match.GameMode.Versus);
		vsDescInfo	= new VersusDescInfo();

		// The array length comes from eModeType.Max; slots 0 to 3 are filled in the same order
		// that the vsAction, vsSimulation, vsFriendly and vsSurvival getters read them.
		vsModeInfo		= new VersusInfo[(int)Versus.eModeType.Max];
		vsModeInfo[0]	= new VersusInfo(Versus.eModeType.Action, Versus.eInningType.Inning4);
		vsModeInfo[1]	= new VersusInfo(Versus.eModeType.Simulation, Versus.eInningType.Inning9);
		vsModeInfo[2]	= new VersusInfo(Versus.eModeType.Friendly, Versus.eInningType.Inning1);
		vsModeInfo[3]	= new VersusInfo(Versus.eModeType.Survival, Versus.eInningType.Inning1);	
		
		vsInvitation	= new VersusInvitation();
		vsGameBuffInfo	= new VersusGameBuffInfo(3);

		
		status			= Versus.eStatus.None;
		// Max means no mode has been chosen yet, and GetVersusInfo rejects it.
		curModeType		= Versus.eModeType.Max;
		matchStatus		= Match.MatchStatus.Max;
	}

	public void RegLoad()
	{
		// Needs vsModeInfo built by Initialize; null slots are skipped.
		foreach(VersusInfo o in vsModeInfo)
		{
			if(null != o)
			{
				o.setInfo.RegLoad();
			}
		}
	}

	public void Destroy()
	{
		matchDataMgr	= null;
		vsDescInfo		= null;
		vsModeInfo		= null;
		vsInvitation	= null;
		vsGameBuffInfo	= null;
	}

	public void OnStatus(Versus.eStatus _status)
	{
		Debug.LogFormat("[VERSUS] change status ({0} > {1})", status.ToString(), _status.ToString());
		status = _status;
	}

	public void SetModeType(Versus.eModeType type)
	{
		Debug.LogFormat("[VERSUS] change mode ({0} > {1})", curModeType.ToString(), type.ToString());
		curModeType = type;
	}

	public VersusInfo GetVersusInfo(Versus.eModeType type)
	{
		// Accepts modes from Action up to but not including Max and uses the enum value as the
		// array index; any other mode logs an error, pauses the editor through Debug.Break and
		// returns null.
		if(type >= Versus.eModeType.Action && type < Versus.eModeType.Max)
		{
			return vsModeInfo[(int)type];
		}

		Debug.LogErrorFormat("[VERSUS] eModeType({0}) isn't exsits.", type);
		
		Debug.Break();
		return null; 
	}

	public TeamRecord GetVersusRecord(Match.PlayType playType)
	{
		VersusInfo versusInfo = GetVersusInfo(Versus.Utility.GetModeType(playType));
		// Returns null when the play type maps to no valid mode, or when that mode has no records
		// yet.
		return versusInfo == null ? null : versusInfo.userRecords;
	}

	// 서버에서 알려주는 값 설정
	public void SetVersusDescInfo(byte   dayCount,
								   int    seasonNo, 
								   int    seasonExpire, 
								   int    ticketCnt,
								   int    refillTime)
	{
		// 시즌정보
		vsDescInfo.dayCount = dayCount;
		vsDescInfo.seasonNo = seasonNo;
		// Season values are stored directly and ticket values go through SetVersusTicketInfo, so
		// both entry points update tickets the same way.
		vsDescInfo.seasonExpireTime.Active(seasonExpire);

		SetVersusTicketInfo(ticketCnt, refillTime);
	}

	// 티겟갯수 변화에 대한 세팅
	public void SetVersusTicketInfo(int ticketCnt, int refillTime)
	{
		vsDescInfo.SetTicketCount(ticketCnt, refillTime);
	}

	public void ResetPlayerRecords()
	{
		foreach(VersusInfo vsInfo in vsModeInfo)
		{
			if(null != vsInfo)
			{
				vsInfo.ResetPlayerRecords();
			}
		}
	}

	public void ResetSeasonResults()
	{
		foreach(VersusInfo versusInfo in vsModeInfo)
		{
			if(null != versusInfo)
			{
				// Clears only each mode's season result and reward; the standings in rateInfo are
				// kept.
				versusInfo.ApplyResultInfo(null);
				versusInfo.ApplyRewardInfo(null);
			}
		}
	}

	public void SetMatchInfo(uint uMatchID, string ip, ushort port)
	{
		matchID			= uMatchID;
		matchNetIP		= ip;
		matchNetPort	= port;
	}

	public void SetMatchStatus(Match.MatchStatus eStatus)
	{
		matchStatus		= eStatus;
	}

	public void UpdateUserStatus(int userKey, Match.MatchPlayerStatus userStatus)
	{
		Match.TeamInfo teamInfo = matchDataMgr.teamMgr.GetTeam(userKey);
		// Does nothing when the match data manager has no team for the user, or that team has no
		// userInfo.
		if(null == teamInfo || null == teamInfo.userInfo)
		{
			return;
		}

		teamInfo.userInfo.userStatus = userStatus;
	}
}
