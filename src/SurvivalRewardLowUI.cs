/*
 * One row of the reward list for a single win index. It holds a basic and a premium item slot and
 * forwards their clicks upward with the premium flag.
 */
using System;
using UnityEngine;

public class SurvivalRewardLowUI : UIBase
{
	public System.Action<bool> onClickRewardItem;

	[SerializeField] private UILabel			label_WinIdx;
	[SerializeField] private UISprite			sprite_Win;

	[SerializeField]
	private SurvivalRewardItemUI		basicItemUI;
	[SerializeField]
	private SurvivalRewardItemUI		premiumItemUI;

	public int winIndex{ get; private set; }

	/// <summary>
	/// Rewires both slot callbacks each time it runs; ApplyBasic and ApplyPremium fill the two
	/// slots separately.
	/// </summary>
	public void Apply(int winIdx, bool isWin)
	{
		winIndex	= winIdx;

		basicItemUI.onClickRewardItem	= OnClickRewardItem;
		premiumItemUI.onClickRewardItem = OnClickRewardItem;
		

		SetWinIdxLabel(winIdx);
		SetWinSprite(isWin);
	}

	public void ApplyBasic(Survival.VicRewardBase basicReward, bool isPurchase)
	{
		basicItemUI.Apply(basicReward, isPurchase, false);
	}

	public void ApplyPremium(Survival.VicRewardBase premiumReward, bool isPurchase)
	{
		premiumItemUI.Apply(premiumReward, isPurchase, true);
	}

	private void SetWinIdxLabel(int winIdx)
	{
		// winIdx is zero-based but shown one-based, so index 0 displays as 1.
		UIUtil.SetLabel(label_WinIdx, Manage.Utility.GetStringFormat(917045, winIdx + 1));
	}

	private void SetWinSprite(bool isWin)
	{
		// The win state selects between two fixed sprite names.
		string spriteName = (true == isWin ? "S_ICON_003" : "S_ICON_010");

		UIUtil.SetSprite(sprite_Win, spriteName, true);
	}

	private void OnClickRewardItem(bool isPremium)
	{
		if (null != onClickRewardItem)
			onClickRewardItem(isPremium);
	}
}
