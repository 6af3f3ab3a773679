/*
 * Shows the reward summary after a season match in a fixed set of frames. Apply takes the user's
 * match play from SeasonManager and fills the base reward frames. It then fills the match mission
 * frame with either the all star mission points or the normal match mission rewards, and finally
 * lists the cleared season missions. The three public click handlers forward to delegates that an
 * owner assigns, and they do nothing for a delegate left null.
 */
using System.Collections.Generic;
using UnityEngine;

public class SeasonMatchRewardViewUI : UIBase
{
	public dgOnUIEvent onClickNext { get; set; }
	public dgOnUIEvent onClickMatchMission { get; set; }
	public dgOnUIEvent onClickSeasonMission { get; set; }

	// [ static define ]
	// ---------------------------------------------
	[SerializeField] private Unit.StringUIs stringUIs;

	[SerializeField] private MatchRewardViewFrameUI uiRewardResult;
	[SerializeField] private MatchRewardViewFrameUI uiRewardMatch;
	[SerializeField] private MatchRewardViewFrameUI uiRewardPick;
	[SerializeField] private MatchRewardViewFrameUI uiRewardMVP;
	[SerializeField] private MatchRewardViewFrameUI uiRewardActionPoint;
	[SerializeField] private MatchRewardViewFrameUI uiRewardMatchMission;
	[SerializeField] private MatchRewardViewFrameUI uiRewardSeasonMission;

	// [ override define ]
	// ---------------------------------------------
	public override void Init()
	{
		base.Init();

		StaticUIs();
	}

	public override void Clear()
	{
		base.Clear();
	}

	// [ define function ]
	// ---------------------------------------------
	public void StaticUIs()
	{
		Unit.StringUIs.SetLabel(stringUIs, 0, 910910);
		Unit.StringUIs.SetLabel(stringUIs, 1, 911316);
		Unit.StringUIs.SetLabel(stringUIs, 2, 910901);
	}

	public void Apply(SeasonManager seasonMgr)
	{
		Season.MatchPlay matchPlay = seasonMgr.GetUserMatchPlay();
		// All seven frames must be assigned; if any one is missing, nothing is filled.
		if (null == uiRewardResult || null == uiRewardMatch || null == uiRewardPick || null == uiRewardMVP || null == uiRewardActionPoint || null == uiRewardMatchMission || null == uiRewardSeasonMission)
			return;

		SetRewardInfo(matchPlay.matchReward);
		// 올스타전의 경우, 미션포인트 표시
		if (matchPlay.isAllStar == true)
		{
			SetAllStarGameRewardInfo(seasonMgr.seasonLevel, matchPlay.matchReward);
		}
		else
			SetMatchMissionRewardInfo(seasonMgr.matchMission, matchPlay.matchReward);

		Season.MissionManager missionMgr = seasonMgr.missionMgr;
		SetSeasibMissionRewardInfo(missionMgr);
	}

	private void SetRewardInfo(Match.GameReward reward)
	{
		uiRewardResult.ApplyGold(911317, reward.matchPoint, null, false, reward.eventGoldRate);
		uiRewardMatch.ApplyGold(910918, reward.activePoint, null, false, reward.eventGoldRate);
		uiRewardPick.ApplyItem(912059, reward.pickItem.itemID, reward.pickItem.itemCount);
		uiRewardMVP.ApplyGold(911318, reward.mvpPoint, null, false, reward.eventGoldRate);
		uiRewardActionPoint.ApplyPoint(911016, reward.actionPoint);
	}

	// 올스타 경기의 경우, 매치미션으로 받는 미션포인트
	private void SetAllStarGameRewardInfo(int seasonLevel, Match.GameReward reward)
	{
		// With no mission points, the item ID passed is 0 rather than the default gold item,
		// together with a count of 0.
		uiRewardMatchMission.ApplyItem(911803, (0 < reward.missionPoint) ? Manage.App.Utility.GetDefaultGoldItemID() : 0, reward.missionPoint);
	}

	// 매치미션 보상
	private void SetMatchMissionRewardInfo(Season.MatchMission matchMission, Match.GameReward reward)
	{
		// Builds up to two entries: the mission points as the default gold item when they are
		// positive, then the combo item when its ID is positive. With neither, the frame receives
		// an empty list.
		List<ItemUnit> lstReward = new List<ItemUnit>();
		if (0 < reward.missionPoint)
		{
			ItemUnit itemUnit = new ItemUnit(Manage.App.Utility.GetDefaultGoldItemID(), reward.missionPoint);
			lstReward.Add(itemUnit);
		}
		if (0 < reward.comboItem.itemID)
		{
			lstReward.Add(reward.comboItem);
		}
		uiRewardMatchMission.ApplyItem(911024, lstReward, OnClickMatchMission, true);
	}

	// 시즌 미션 보상
	private void SetSeasibMissionRewardInfo(Season.MissionManager missionMgr)
	{
		// A null clear list passes a null reward list to the frame rather than an empty one.
		if (null == missionMgr.lstClear)
		{
			uiRewardSeasonMission.ApplyItem(911012, null, OnClickSeasonMission, true);
			return;
		}
		List<ItemUnit> lstReward = new List<ItemUnit>();
		// Takes the reward of each cleared mission in order, so two cleared missions with the same
		// reward give two entries.
		for (int i = 0; i < missionMgr.lstClear.Count; i++)
		{
			lstReward.Add(missionMgr.lstClear[i].data.reward);
		}
		uiRewardSeasonMission.SetDefault(911012, OnClickSeasonMission, true);
		uiRewardSeasonMission.SetItemValueAndCount(911641, 5, lstReward);
	}

	public void OnClickMatchMission()
	{
		if (null != onClickMatchMission) onClickMatchMission();
	}

	public void OnClickSeasonMission()
	{
		if (null != onClickSeasonMission) onClickSeasonMission();
	}

	public void OnClickNext()
	{
		// The sound plays even when no next handler is set.
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (null != onClickNext) onClickNext();
	}
}
