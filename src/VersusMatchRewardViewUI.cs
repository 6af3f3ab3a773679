/*
 * Shows the rewards received after a match in five frames, each filled from the manager's current
 * GameReward. Apply does nothing when there is no reward, leaving the frames as they were. Next
 * only plays a sound and calls onClickNext.
 */
using UnityEngine;



public class VersusMatchRewardViewUI : UIBase 
{
	[SerializeField] Unit.StringUIs							stringUIs;
	[SerializeField] MatchRewardViewFrameUI					uiRewardResult;	
	[SerializeField] MatchRewardViewFrameUI					uiRewardMatch;	
	[SerializeField] MatchRewardViewFrameUI					uiRewardAdd;	
	[SerializeField] MatchRewardViewFrameUI					uiRewardPick;	
    [SerializeField] MatchRewardViewFrameUI                 uiRewardBounty;

	public dgOnUIEvent	onClickNext		{ get; set; }

	public override void Init() 
	{
		base.Init();
		StaticUIs();
	}

	public override void Clear()
	{
		base.Clear();
	}
	
	
	//---------------------------------------------------------------------------------------------------
	void StaticUIs()
	{
		Unit.StringUIs.SetLabel(stringUIs, 0, 912058);	// 보상 수령
		Unit.StringUIs.SetLabel(stringUIs, 1, 912065);	// 보너스 포인트
		Unit.StringUIs.SetLabel(stringUIs, 2, 910901);	// 다음
	}

	public void Apply(VersusManager versusMgr)
	{
		Match.GameReward reward = versusMgr.matchDataMgr.gameReward;
		if (null != reward)
		{
			SetRewardInfo(reward);
		}
	}

	void SetRewardInfo(Match.GameReward reward)
	{
		// The three gold frames all apply the reward's eventGoldRate. The picked item shows its ID
		// and count, and the bounty frame shows winStreakItemCount through ApplyGold without a
		// rate.
		uiRewardResult.ApplyGold(912062, reward.matchPoint,		null, false, reward.eventGoldRate);
		uiRewardMatch .ApplyGold(912063, reward.activePoint,	null, false, reward.eventGoldRate);
		uiRewardAdd   .ApplyGold(912064, reward.additionPoint,  null, false, reward.eventGoldRate);
		uiRewardPick   .ApplyItem(912059, reward.pickItem.itemID, reward.pickItem.itemCount, null);

        uiRewardBounty.ApplyGold(975003, reward.winStreakItemCount, null);
	}
	
	public void OnClickNext()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if(onClickNext != null) onClickNext();
	}
}
