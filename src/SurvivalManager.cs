using System.Collections.Generic;
using Survival;

// 매니저
public class SurvivalManager : Singleton<SurvivalManager>
{
	public VersusManager versusMgr
	{
		get { return VersusManager.Inst; }
	}

	public VersusInfo versusInfo
	{
		get { return versusMgr.vsSurvival; }
	}

	public VersusSetInfo setInfo
	{
		get { return versusInfo.setInfo; }
	}

	// 플레이 정보
	public PlayInfo playInfo { get; private set; }

	// 기본 승리 보상 정보
	public VicRewardInfo basicRewardInfo { get; private set; }

	// 프리미엄 승리 보상 정보
	public VicRewardInfo premiumRewardInfo { get; private set; }

	// 생존모드 남은 보상 정보
	public List<ItemUnitEx> lstRemainReward { get; private set; }

	// 이전 랭킹 정보
	public RankInfo prevRankInfo { get; private set; }

	// 랭킹 정보
	public RankInfo rankInfo { get; private set; }

	// 랭킹 리스트 - 랭킹 정보에 포함되어있음
	public List<RankerInfo> lstRanker { get { return rankInfo.lstRankerInfo; } }

	// 랭킹 보상 리스트= - 랭킹 정보에 포함되어있음
	public List<RewardItemInfo> lstRankReward { get { return rankInfo.lstRewardInfo; } }

	// 생존 모드 상태
	public eStatus status { get; private set; }

	// 로비에 있는지 여부 - 로비 화면이 켜져 있는지 여부
	public bool isLobby { get { return GetIsLobby(); } }

	// 선수 선택 정보
	public SelectPlayerInfo selectPlayerInfo { get; private set; }

	// 선수 선택에서 사용하는 라인업 정보
	public OrderLineupInfo selectOrderInfo
	{
		get; private set;
	}

	// 현재 선수들의 라인업 정보
	public LineupInfo lineupInfo { get; private set; }

	// 결과 화면에서 승패를 반영하기 위한 패배 횟수
	public int loseCount { get { return rankInfo.loseCount; } }

	/// <summary> 초기화 </summary>
	public void Initialize()
	{
		playInfo = new PlayInfo();
		rankInfo = new RankInfo();
		prevRankInfo = new RankInfo();
		lstRemainReward = new List<ItemUnitEx>();
		selectPlayerInfo = new SelectPlayerInfo();
		selectOrderInfo = new OrderLineupInfo();
		lineupInfo = new LineupInfo();
	}

	public void Destroy()
	{
		playInfo = null;
		basicRewardInfo = null;
		premiumRewardInfo = null;
		rankInfo = null;
		prevRankInfo = null;
		lstRemainReward = null;
		selectPlayerInfo = null;
		selectOrderInfo = null;
		lineupInfo = null;
	}

	// 남은 보상 리스트 초기화
	public void ClearRemainReward()
	{
		lstRemainReward.Clear();
	}

	// 남은 보상 리스트 추가
	public void AddRemainReward(int itemID, int itemCount)
	{
		ItemUnitEx itemUnitEx = new ItemUnitEx(itemID, itemCount);
		lstRemainReward.Add(itemUnitEx);
	}

	// 생존모드 상태 설정
	public void SetStatusType(int type)
	{
		status = (eStatus)type;
		// Logged through the error channel on every change of status.
		Debug.LogErrorFormat("status : {0}", status);
	}

	// 기본 승리 보상 설정
	public void SetVicBasicRewardInfo(VicRewardInfo info)
	{
		basicRewardInfo = info;
		// Free rewards follow the current win count, premium ones the best win count.
		basicRewardInfo.Apply(rankInfo.winCount);
	}

	// 프리미엄 승리 보상 설정
	public void SetVicPremiumRewardInfo(VicRewardInfo info)
	{
		premiumRewardInfo = info;
		premiumRewardInfo.Apply(rankInfo.bestWinCount);
		premiumRewardInfo.IsActivePremium(rankInfo.bestWinCount);
	}

	// 승리 보상 수령 횟수
	public void SetVicRewardRecvCount(bool isPremium, int recvCount)
	{
		if (isPremium)
			premiumRewardInfo.recvCount = recvCount;
		else
			basicRewardInfo.recvCount = recvCount;

		// Both sets are refreshed after either count changes; both must already be set or this
		// throws.
		premiumRewardInfo.Apply(rankInfo.bestWinCount);
		basicRewardInfo.Apply(rankInfo.winCount);
		premiumRewardInfo.IsActivePremium(rankInfo.bestWinCount);
	}

	// 로비 여부
	public bool GetIsLobby()
	{
		switch (status)
		{
			case eStatus.EnablePlay:
			case eStatus.Playing:
			case eStatus.End:
				return false;
			// Any status other than these three counts as being in the lobby.
			default:
				return true;
		}
	}
}
