/*
 * Shows a popup of match records with three tabs: the game situation, pitcher records and batter
 * records. Init creates the three child UIs under serialized roots. Apply fills all three at once,
 * and tab clicks afterward only switch which one is visible. The static Open activates the popup
 * through MainUI and applies the data, and the static Close deactivates it with a cancel sound.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

using Match;
using Manage;

public class VersusMatchRecordBoxUI : UIBase
{
	[SerializeField]
	MatchRecordTapUI				uiTap;
	[SerializeField]
	GameObject						goRoot_Situation;
	[SerializeField]
	MatchSituationRecordUI			prefab_Situation;
	[SerializeField]
	GameObject						goRoot_PitcherRec;
	[SerializeField]
	MatchPlayerRecordListUI			prefab_PitcherRec;
	[SerializeField]
	GameObject						goRoot_BatterRec;
	[SerializeField]
	MatchPlayerRecordListUI			prefab_BatterRec;

	/// <summary>
	/// Selected tab. It starts at the enum's default value, is changed only by OnClickTap, and is
	/// re-applied by Apply.
	/// </summary>
	MatchRecordTapUI.Tap			currTap;

	public MatchSituationRecordUI	uiSituationRec { get; set; }
	public MatchPlayerRecordListUI	uiPitcherRec { get; set; }
	public MatchPlayerRecordListUI	uiBatterRec { get; set; }

	public override void Init()
	{
		base.Init();

		uiSituationRec = MakeUI<MatchSituationRecordUI>(goRoot_Situation, new UIResc("Match/MatchSituationRecordUI", prefab_Situation), true, false);
		uiPitcherRec = MakeUI<MatchPlayerRecordListUI>(goRoot_PitcherRec, new UIResc("Match/MatchPitcherRecordUI", prefab_PitcherRec), true, false);
		uiBatterRec = MakeUI<MatchPlayerRecordListUI>(goRoot_BatterRec, new UIResc("Match/MatchBatterRecordUI", prefab_BatterRec), true, false);
	}

	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// Closing and returning true lets this popup handle the shut request itself.
	/// </summary>
	public override bool Shuts()
	{
		Close();
		return true;
	}

	//Interface Function -----------------------------
	public void Apply(GameSituation situation, TeamRecord teamRec, TeamRecord otherRec, string awayTeam, string homeTeam)
	{
		if (null != uiTap)
		{
			uiTap.onClickTap = OnClickTap;
			uiTap.Apply(currTap);
			SetActiveTap(currTap);
		}
		if (null != uiSituationRec)
		{
			uiSituationRec.Apply(situation, teamRec, otherRec, awayTeam, homeTeam, false);
		}
		if (null != uiPitcherRec)
		{
			List<PitcherRecord> pitcherRec = new List<PitcherRecord>();
			// Only teamRec supplies the pitcher and batter lists. otherRec is used only by the
			// situation view.
			teamRec.GatherPitcherRecord(ref pitcherRec, false);
			if (null != pitcherRec)
			{
				// Pitchers are ordered by CompareByPotision and batters by CompareByLineupNo, so
				// rows keep a fixed order whatever the gather order was.
				pitcherRec.Sort( PitcherRecord.CompareByPotision );
				uiPitcherRec.Apply(pitcherRec);
			}
		}
		if (null != uiBatterRec)
		{
			List<BatterRecord> batterRec = new List<BatterRecord>();
			teamRec.GatherBatterRecord(ref batterRec, false);
			if (null != batterRec)
			{
				batterRec.Sort( BatterRecord.CompareByLineupNo );
				uiBatterRec.Apply(batterRec);
			}
		}
	}

	public void Refresh()
	{
		uiTap.Apply(currTap);
		SetActiveTap(currTap);
	}

	/// <summary>
	/// Tab clicks only record the tab and re-run visibility; they do not reload record data.
	/// </summary>
	void OnClickTap(MatchRecordTapUI.Tap tap)
	{
		currTap = tap;
		Refresh();
	}

	void SetActiveTap(MatchRecordTapUI.Tap type)
	{
		// All three views are hidden first so that exactly one is visible. A tab value outside the
		// three cases leaves all three hidden.
		uiSituationRec.SetActive(false);
		uiPitcherRec.SetActive(false);
		uiBatterRec.SetActive(false);

		switch (type)
		{
			case MatchRecordTapUI.Tap.Match:
				uiSituationRec.SetActive(true);
				// The situation view re-runs its text refresh whenever it is shown again.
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

	public static VersusMatchRecordBoxUI Open(GameSituation situation, TeamRecord teamRec, TeamRecord otherRec, string awayTeam, string homeTeam)
	{
		VersusMatchRecordBoxUI ui = MainUI.ActiveUI<VersusMatchRecordBoxUI>(UI.VersusMatchResultRecordBoxUI, new UIResc("Versus/VersusMatchRecordBoxUI"), true, false);
		if (null != ui)
		{
			ui.Apply(situation, teamRec, otherRec, awayTeam, homeTeam);
		}
		return ui;
	}

	public static void Close()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);

		MainUI.InactiveUI<VersusMatchRecordBoxUI>(UI.VersusMatchResultRecordBoxUI);
	}
}
