/*
 * Shows the match record popup with three tabs: match situation, pitcher records and batter
 * records. Init builds each content panel under its root from its prefab. Apply fills all three
 * panels at once, wires the tab bar's click callback and shows the panel for currTap. Switching
 * tabs only stores the new tab and calls Refresh, which hides every panel and shows the chosen
 * one, so the data loaded by Apply stays in place.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SeasonMatchRecordBoxUI : UIBase
{
	[SerializeField] MatchRecordTapUI uiTap;

	[SerializeField] GameObject goRoot_Situation;
	[SerializeField] MatchSituationRecordUI prefab_Situation;
	public MatchSituationRecordUI uiSituationRec { get; set; }

	[SerializeField] GameObject goRoot_PitcherRec;
	[SerializeField] MatchPlayerRecordListUI prefab_PitcherRec;
	public MatchPlayerRecordListUI uiPitcherRec { get; set; }

	[SerializeField] GameObject goRoot_BatterRec;
	[SerializeField] MatchPlayerRecordListUI prefab_BatterRec;
	public MatchPlayerRecordListUI uiBatterRec { get; set; }

	/// <summary>
	/// Holds the selected tab. It starts at the enum's default value, and only OnClickTap changes
	/// it.
	/// </summary>
	MatchRecordTapUI.Tap currTap;

	public override void Init()
	{
		base.Init();

		// Each panel is built from its serialized prefab under its own root, and Apply and
		// SetActiveTap use the results.
		uiSituationRec = UIBase.MakeUI<MatchSituationRecordUI>(goRoot_Situation, new UIResc("Match/MatchSituationRecordUI", prefab_Situation));
		uiPitcherRec = UIBase.MakeUI<MatchPlayerRecordListUI>(goRoot_PitcherRec, new UIResc("Match/MatchPitcherRecordUI", prefab_PitcherRec));
		uiBatterRec = UIBase.MakeUI<MatchPlayerRecordListUI>(goRoot_BatterRec, new UIResc("Match/MatchBatterRecordUI", prefab_BatterRec));
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override bool Shuts()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		Close();
		return true;
	}

	public void Apply(Match.GameSituation situation, TeamRecord teamRec, TeamRecord otherRec, string awayTeam, string homeTeam, bool isInGame)
	{
		if (null != uiTap)
		{
			// The callback is assigned rather than added, so repeated Apply calls do not stack
			// handlers.
			uiTap.onClickTap = new Action<MatchRecordTapUI.Tap>(OnClickTap);
			uiTap.Apply(currTap);
			SetActiveTap(currTap);
		}

		if (null != uiSituationRec)
		{
			uiSituationRec.Apply(situation, teamRec, otherRec, awayTeam, homeTeam, isInGame);
		}

		if (null != uiPitcherRec)
		{
			var lstRec = new List<PitcherRecord>();
			// Both lists are filled from teamRec only; otherRec reaches only the situation panel.
			teamRec.GatherPitcherRecord(ref lstRec);
			if (null != lstRec)
			{
				// Pitchers are sorted by the position comparer, and batters below are sorted by
				// lineup number before display.
				lstRec.Sort(PitcherRecord.CompareByPotision);
				uiPitcherRec.Apply(lstRec);
			}
		}

		if (null != uiBatterRec)
		{
			var lstBatterRec = new List<BatterRecord>();
			teamRec.GatherBatterRecord(ref lstBatterRec);
			if (null != lstBatterRec)
			{
				lstBatterRec.Sort(BatterRecord.CompareByLineupNo);
				uiBatterRec.Apply(lstBatterRec);
			}
		}
	}

	/// <summary>
	/// 탭을 포커싱하여 UI를 새로고침 한다.
	/// </summary>
	public void Refresh()
	{
		uiTap.Apply(currTap);
		SetActiveTap(currTap);
	}

	void OnClickTap(MatchRecordTapUI.Tap tap)
	{
		currTap = tap;
		Refresh();
	}

	void SetActiveTap(MatchRecordTapUI.Tap type)
	{
		// 현재 활성화된 컨텐츠 전부 바낌.
		uiSituationRec.SetActive(false);
		uiPitcherRec.SetActive(false);
		uiBatterRec.SetActive(false);

		switch (type)
		{
			case MatchRecordTapUI.Tap.Match:
				uiSituationRec.SetActive(true);
				// Only the situation panel refreshes its text when it is shown.
				uiSituationRec.RefreshTextUI();
				break;
			case MatchRecordTapUI.Tap.Pitcher:
				uiPitcherRec.SetActive(true);
				break;
			case MatchRecordTapUI.Tap.Batter:
				uiBatterRec.SetActive(true);
				break;
		}
	}

	public void OnClickClose()
	{
		Close();
	}

	public static SeasonMatchRecordBoxUI Open(Match.GameSituation situation, TeamRecord records, TeamRecord otherRec, string awayTeam, string homeTeam, bool isInGame = false)
	{
		// The popup is opened under the SeasonMatchResultRecordBoxUI id, which Close must hide
		// with the same id.
		var ui = MainUI.ActiveUI<SeasonMatchRecordBoxUI>(UI.SeasonMatchResultRecordBoxUI, new UIResc("Season/SeasonMatchRecordBoxUI"), true);
		if (null != ui)
		{
			ui.Apply(situation, records, otherRec, awayTeam, homeTeam, isInGame);
		}
		return ui;
	}

	public static void Close()
	{
		// No sound plays here; Shuts plays the cancel sound before calling Close, but OnClickClose
		// does not.
		MainUI.InactiveUI<SeasonMatchRecordBoxUI>(UI.SeasonMatchResultRecordBoxUI);
	}
}
