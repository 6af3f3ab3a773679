/*
 * Drives a three-tab selector (match, pitching, batting records), highlighting the current tab and
 * reporting tab changes through onClickTap. Apply sets the initial tab and tab titles. Each click
 * handler plays a sound and calls OnChangeTap, which raises the callback only when the tab
 * actually changes.
 */
using System;
using UnityEngine;

public class MatchRecordTapUI : UIBase
{
	public enum Tap
	{
		None = -1,
		Match,
		Pitcher,
		Batter,
	}

	#region Editor

	/// <summary>
	/// Indexed in parallel with uiToggleTitle: 0 match, 1 pitcher, 2 batter.
	/// </summary>
	[SerializeField] private UIToggle[]	uiToggle;
	[SerializeField] private UILabel[]	uiToggleTitle;

	public	Action<Tap>	onClickTap		{ get; set; }

	#endregion Editor

	#region Private

	private	Tap	currTap;

	#endregion Private

	#region Public

	public void Apply(Tap type)
	{
		currTap = type;
		
		SetTitle();
		SetTitleColor();
		// currTap already equals type here, so this call returns at its first check and Apply
		// never raises onClickTap.
		OnChangeTap(currTap);
	}

	#endregion Public

	#region UI Callback

	void SetTitle()
	{
		// Match Record
		UIUtil.SetLabel(uiToggleTitle[0], 910902);

		// Pitching Record
		UIUtil.SetLabel(uiToggleTitle[1], 900025);

		// Batting Record
		UIUtil.SetLabel(uiToggleTitle[2], 900051);
	}

	public void OnClickMatchRecord()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		OnChangeTap(Tap.Match);
	}

	public void OnClickPitcherRecord()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		OnChangeTap(Tap.Pitcher);
	}

	public void OnClickBatterRecord()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		OnChangeTap(Tap.Batter);
	}

	void OnChangeTap(Tap type)
	{
		if (currTap == type)
			return;

		currTap = type;

		if (onClickTap != null)
			onClickTap(currTap);
	}

	#endregion UI Callback

	void SetTitleColor()
	{
		for (int i = 0; i < uiToggleTitle.Length; ++i)
		{
			// Tap.None, or any other value, falls through with 0, so the match tab is highlighted.
			int curTap = 0;
			switch (currTap)
			{
				case Tap.Match: curTap = 0; break;
				case Tap.Pitcher: curTap = 1; break;
				case Tap.Batter: curTap = 2; break;
			}

			if (curTap == i)
			{
				// Only the selected toggle is set; other tabs only have their title color dimmed.
				uiToggle[i].Set(true, true);
				uiToggleTitle[i].color = CustomColor.Color_20;
			}
			else
				uiToggleTitle[i].color = CustomColor.Color_10;
		}
	}
}
