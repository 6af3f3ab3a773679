using UnityEngine;

/// <summary>
/// Reward pick page of the friendship match result: pick one of the cards for the match reward;
/// Next shows once a card is picked.
/// </summary>

public class FriendShipMatchRewardPickUI : UIBase 
{
	[SerializeField] UILabel	  label_Next;
	[SerializeField] UIButton     button_Next;

	[SerializeField] GameObject   goRoot_rewardPick;
	[SerializeField] GameObject   goPrefab_rewardPick;

	public MatchRewardPickUI	uiRewardPick	{ get; set; }

	public dgOnUIEvent onPickItem	{ get; set; }
	public dgOnUIEvent onClickNext	{ get; set; }

	public override void Init() 
	{
		base.Init();

		UIUtil.SetLabel(label_Next, 910901);	// 다음

		uiRewardPick = UIBase.MakeUI<MatchRewardPickUI>(goRoot_rewardPick, 
				new UIResc("Match/MatchRewardPickUI", goPrefab_rewardPick != null), true);
	}

	public override void Clear()
	{
		uiRewardPick   = null;
		onClickNext   = null;
		onPickItem	    = null;

		base.Clear();
	}

	public bool Apply(Match.GameReward reward)
	{
		if (null == uiRewardPick) { return false; }

		// Next stays hidden until a pick is made; OnPickItem in the scene shows it again.
		SetActiveButtonNext(false);

		// onPickItem is handed over here, so it must be set before Apply for the pick to reach the
		// scene.
		if (!uiRewardPick.Apply(reward.pickItem, reward.decoItems, onPickItem))
		{
			Debug.LogError("[FRIENDSHIP] FriendShipMatchRewardPickUI is faild !!");
			return false;
		}

		return true;
	}

	public void OnClickNext()
	{
		// Next does nothing until an item has been picked; when uiRewardPick is null the tap goes
		// through.
		if (null != uiRewardPick && false == uiRewardPick.isPicked) { return; }

		AppSound.PlayUISound(UIEffectSound.Ok);

		if(onClickNext != null) onClickNext();
	}


	public void SetActiveButtonNext(bool isActive)
	{
		UIUtil.SetActive(button_Next, isActive);
	}
}
