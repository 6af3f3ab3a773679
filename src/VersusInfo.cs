/*
 * Holds the state of one versus mode: fixed settings in setInfo, season standings in rateInfo,
 * plus rankers, recent results, personal records, history, goals, and the latest season result and
 * reward. Most UI properties read straight through to rateInfo or setInfo. GetBalance and
 * IsChangeClass look up the user's class in VersusUserGroupPointTBL by rank points, to find the
 * promotion or demotion state and to tell whether the class changed. Player records are created by
 * the first MakeBatterRecord or MakePitcherRecord call.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 대결모드 관련정보
/// </summary>
public class VersusInfo
{
	public VersusInfo(Versus.eModeType _modeType, Versus.eInningType _innType = Versus.eInningType.Inning4)
	{
		setInfo		= new VersusSetInfo(_modeType, _innType);

		rateInfo		= new VersusRateInfo();

		rankerInfos		= new Versus.RankerListInfo();

		vsHistory			= new Versus.History();
		vsGoalMgr			= new Versus.GoalManager(Versus.Utility.maxGoalCount);
		vsMatchInfo			= new Versus.MatchInfo();
		userMatchResultTop10= new List<byte>();
		// resultInfo, rewardInfo and userRecords stay null here; the first two are set only
		// through ApplyResultInfo and ApplyRewardInfo, and userRecords on the first Make*Record
		// call.
		isPrevResultValid	= false;
	}

	/// <summary>
	/// 시즈널 관련 기본정보(다음시즌이 시작될때만 갱신되는 정보)
	/// </summary>
	public VersusSetInfo	setInfo		{get; private set;}
	public Versus.eModeType	modeType	{get{return setInfo.modeType;}}
	public Versus.eInningType inningType{get{return setInfo.inningType;}}
	public Match.PlayType	playType	{get{return setInfo.playType;}}
	public int				playRoster	{get{return setInfo.playRoster;}}
	public bool				isRoomLock	{get{return setInfo.isRoomLock;}}
	public Versus.MatchInfo	vsMatchInfo	{get; private set;}		// 대전정보

	/// <summary>
	/// 매치에 영향을끼치는 수치(매치후 갱신되는 정보)
	/// </summary>
	public VersusRateInfo rateInfo		{get; private set;}		// 승리수, 연승수 등 시즌전적

	/// <summary>
	/// UI관련 정보
	/// </summary>
	public int oldRankPoint
	{
		get{return	rateInfo.currSeasonPrevPoint;}
	}
	public int nowRankPoint
	{
		get{ return rateInfo.currSeasonCurrPoint;}
	}
	public int nowRank
	{
		get{ return rateInfo.currRankUser;}
	}
	public int prevRank
	{
		get{ return rateInfo.prevRankUser;}
	}
	public int winCount
	{
		get{ return	rateInfo.nWinCount;}
	}
	public int loseCount
	{
		get{ return rateInfo.nLoseCount;}
	}
	public int drawCount
	{
		get{ return	rateInfo.nDrawCount;}
	}
	public int matchTotalCount
	{
		get{ return rateInfo.nMatchTotalCount;}
	}
	public int nowSuccessiveCount
	{
		get{ return rateInfo.nNowSuccessiveCount;}
	}
	public int maxSuccessiveCount
	{
		get{ return rateInfo.nMaxSuccessiveCount;}
	}

	///////////////////////////////////////////////////////////////////
	// 랭커 리스트 관련
	public Versus.RankerListInfo	rankerInfos			{get; private set;}

	///////////////////////////////////////////////////////////////////
	// 최근 전적
	public List<byte>			userMatchResultTop10{get; private set;}

	///////////////////////////////////////////////////////////////////
	// 개인 기록
	public TeamRecord		userRecords				{get; private set;}

	///////////////////////////////////////////////////////////////////
	// 히스토리 관련
	public Versus.History		vsHistory			{get; private set;}		// 시즌 결과
	
	///////////////////////////////////////////////////////////////////
	// 시즌 목표
	public Versus.GoalManager	vsGoalMgr			{get; private set;}

	///////////////////////////////////////////////////////////////////
	// 승급/강등 관련
	public bool					isPrevResultValid	{get; private set;}
	public Versus.ResultInfo	resultInfo			{get; private set;}		// 시즌 결과
	public Versus.RewardInfo	rewardInfo			{get; private set;}		// 보상결과


	///////////////////////////////////////////////////////////////////
	// 추가 매치관련
	public int	penaltyPoint;						
	public byte	noneResult;
	public byte aiMatch;


	public bool isPenalty
	{
		// Only a positive value counts as set, so a zero or negative penaltyPoint means no
		// penalty; the two byte flags are false only at 0.
		get{return 0 < penaltyPoint? true : false;}
	}
	public bool isNoneResult
	{
		get{return 0 < noneResult? true : false;}
	}
	public bool isAiMatch
	{
		get{return 0 < aiMatch? true : false;}
	}


	public void ResetPlayerRecords()
	{
		// Does nothing when no record has been made yet.
		if(null != userRecords)
		{
			userRecords.Reset();
		}
	}

	public BatterRecord MakeBatterRecord(int _uID, int _pID, int _tID)
	{
		if(null == userRecords)
		{
			// The first call creates the team record, passing _tID as both constructor arguments;
			// later calls reuse it, so a different _tID on a later call does not replace it.
			userRecords = new TeamRecord(_tID, _tID);
		}
		return userRecords.MakeBatterRecord(_uID, _pID, _tID);
	}

	public PitcherRecord MakePitcherRecord(int _uID, int _pID, int _tID)
	{
		if(null == userRecords)
		{
			userRecords = new TeamRecord(_tID, _tID);
		}
		return userRecords.MakePitcherRecord(_uID, _pID, _tID);
	}



	public void ApplyResultInfo(Versus.ResultInfo rInfo)
	{
		resultInfo = rInfo;
	}
	public void ApplyRewardInfo(Versus.RewardInfo rInfo)
	{
		rewardInfo = rInfo;
	}

	public void SetPrevResult(bool bPrevResult)
	{
		isPrevResultValid = bPrevResult;
	}



	/// <summary>
	/// 밸런스 게이지 계산
	/// </summary>
	/// <returns></returns>
	public Versus.eBalanceType GetBalance(bool isNowPoint = true)
	{
		// isNowPoint chooses the current points (the default) or the points from before the last
		// change.
		int nRankPoint = rateInfo.currSeasonCurrPoint;
		if(!isNowPoint)
		{
			nRankPoint = rateInfo.currSeasonPrevPoint;
		}

		VersusUserGroupPointData data = VersusUserGroupPointTBL.GetData(modeType, nRankPoint);
		if(null == data)
		{
			Debug.LogErrorFormat("[ERROR]  GetBalance mode {0}, rankpoint {1}", modeType, nRankPoint);
			// Logs an error and falls back to Rank when no group in the table covers the points.
			return Versus.eBalanceType.Rank;
		}


		// Challenger needs points at or above UpgradePoint and a class classID + 1 in the table,
		// so the top class never reports Challenger. Demotion is checked only after that and needs
		// points at or below DegradePoint and a class below. Example: with DegradePoint 100 and
		// 100 points in a class that has one below it, the result is Demotion.
		int nUpgradePoint = data.UpgradePoint;
		int nDegradePoint = data.DegradePoint;

		// 도전자 
		if(nUpgradePoint <= nRankPoint && null != VersusUserGroupPointTBL.GetDataByClassID(data.modeType, data.classID + 1))
		{
			return Versus.eBalanceType.Challenger;
		}
		
		// 강등 위기
		if(nDegradePoint >= nRankPoint && null != VersusUserGroupPointTBL.GetDataByClassID(data.modeType, data.classID - 1))
		{
			return Versus.eBalanceType.Demotion;
		}

		return Versus.eBalanceType.Rank;
	}

	public bool IsChangeClass()
	{
		// A missing table entry leaves that side's class at 0, so two failed lookups give false,
		// and one failed lookup gives true unless the other class is also 0.
		int oldClassID = 0;

		VersusUserGroupPointData data = VersusUserGroupPointTBL.GetData(modeType, rateInfo.currSeasonPrevPoint);
		if(null != data)
		{
			oldClassID = data.classID;
		}


		int classID = 0;

		VersusUserGroupPointData newData = VersusUserGroupPointTBL.GetData(modeType, rateInfo.currSeasonCurrPoint);
		if(null != newData)
		{
			classID = newData.classID;
		}

		return oldClassID != classID? true : false;
	}
}
