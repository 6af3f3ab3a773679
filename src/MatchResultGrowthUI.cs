/*
 * Shows the experience gained by players after a match, split into a pitcher list and a batter
 * list, plus an optional event multiplier badge. Apply divides the reward's addExpList by position
 * with GetListExp and hands each part to its list along with the same grow callback.
 */
using System.Collections.Generic;
using UnityEngine;
using Unit;

public class MatchResultGrowthUI : UIBase
{
	#region Editor

	[SerializeField] private	StringUIs		stringUIs;
	[SerializeField] private	MatchPlayerGrowthListUI	uiPitchers;
	[SerializeField] private	MatchPlayerGrowthListUI	uiBatters;

	[SerializeField]
	GameObject goEvent;

	[SerializeField]
	UILabel label_Event;

	#endregion Editor

	#region UIBase

	public	override void	Init()
	{
		base.Init();

		StaticUIs();

		if(null != uiPitchers)
			uiPitchers.Init();

		if(null != uiBatters)
			uiBatters.Init();
	}

	public	override void Clear()
	{
		if(null != uiPitchers)
			uiPitchers.Clear();

		if(null != uiBatters)
			uiBatters.Clear();

		base.Clear();
	}

	#endregion UIBase

	private	void	StaticUIs()
	{
		// Indexes 0 to 2 and 3 to 5 label the two list headers with matching column titles; index
		// 6 is a separate caption.
		StringUIs.SetLabel(stringUIs, 0, 912101);
		StringUIs.SetLabel(stringUIs, 1, 912103);
		StringUIs.SetLabel(stringUIs, 2, 900208);

		StringUIs.SetLabel(stringUIs, 3, 912102);
		StringUIs.SetLabel(stringUIs, 4, 912103);
		StringUIs.SetLabel(stringUIs, 5, 900208);

		StringUIs.SetLabel(stringUIs, 6, 912100);
	}

	public	void	Apply(Match.GameReward reward, dgOnUIEventArg1 onClickGrow)
	{
		var lstExps = reward.addExpList;
		
		List<Match.GameReward.EXP> pitchers;
		// A group with no entries is not applied, so that list keeps whatever it showed before.
		if (GetListExp(lstExps, true, out pitchers))
			uiPitchers.Apply(pitchers, onClickGrow);

		List<Match.GameReward.EXP> batters;
		if (GetListExp(lstExps, false, out batters))
			uiBatters.Apply(batters, onClickGrow);

		SetEvent(reward.eventExpRate);
	}

	void SetEvent(double eventRate)
	{
		// The badge appears only for a positive rate, e.g. 1.5 displays "X 1.5"; zero or negative
		// hides it.
		var isActive = 0 < eventRate ? true : false;
		UIUtil.SetActive(goEvent, 0 < eventRate ? true : false);

		if (isActive)
			UIUtil.SetLabel(label_Event, string.Format("X {0}", eventRate));
	}

	bool	GetListExp(List<Match.GameReward.EXP> lstRoot, bool isPitcher, out List<Match.GameReward.EXP> lstResult)
	{
		lstResult = new List<Match.GameReward.EXP>();

		// Each entry lands in exactly one of the two lists, depending on whether its position
		// counts as a pitcher position.
		foreach(var item in lstRoot)
			if(isPitcher == Manage.Utility.IsPitcherPosition((PlayerPosition)item.position))
				lstResult.Add(item);

		return 0 < lstResult.Count ? true : false;
	}
}
