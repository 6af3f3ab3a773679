/*
 * Shows the friendship match reward: Init fills three fixed captions, Apply copies the current
 * GameReward into four frames, and Next plays the OK sound before calling the owner's callback.
 */
using UnityEngine;

/// <summary>
/// Reward page of the friendship match result: the match gold, the play gold, the bonus and the
/// picked item.
/// </summary>
public class FriendShipMatchRewardViewUI : UIBase
{
	[SerializeField] Unit.StringUIs			stringUIs;
	[SerializeField] MatchRewardViewFrameUI	uiRewardResult;
	[SerializeField] MatchRewardViewFrameUI	uiRewardMatch;
	[SerializeField] MatchRewardViewFrameUI	uiRewardAdd;
	[SerializeField] MatchRewardViewFrameUI	uiRewardPick;

	public dgOnUIEvent onClickNext { get; set; }

	public override void Init()
	{
		base.Init();
		Unit.StringUIs.SetLabel(stringUIs, 0, 912058);
		Unit.StringUIs.SetLabel(stringUIs, 1, 912065);
		Unit.StringUIs.SetLabel(stringUIs, 2, 910901);
	}

	public void Apply(VersusManager versusMgr)
	{
		Match.GameReward reward = versusMgr.matchDataMgr.gameReward;
		// Without a reward the frames keep whatever they showed before.
		if (null == reward) return;
		// The three gold frames share reward.eventGoldRate, and any frame left unassigned in the
		// inspector is skipped.
		if (uiRewardResult != null) uiRewardResult.ApplyGold(912062, reward.matchPoint, null, false, reward.eventGoldRate);
		if (uiRewardMatch != null) uiRewardMatch.ApplyGold(912063, reward.activePoint, null, false, reward.eventGoldRate);
		if (uiRewardAdd != null) uiRewardAdd.ApplyGold(912064, reward.additionPoint, null, false, reward.eventGoldRate);
		if (uiRewardPick != null) uiRewardPick.ApplyItem(912059, reward.pickItem.itemID, reward.pickItem.itemCount, null);
	}

	public void OnClickNext()
	{
		// The sound plays even when no callback is set.
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (onClickNext != null) onClickNext();
	}
}
