/*
 * Team history page with three tabs: match history, pitcher records and batter records. Each tab's
 * sub-panel is registered in a TStateManager keyed by TabType. Init hides all panels, registers
 * them and gives each tab widget its type; Apply selects the tab named by the incoming set info
 * and fills all three panels. Every tab switch goes through OnChangeHistoryTab, which reports the
 * tab index, shows only the matching panel, changes the state and recolors the tab widgets.
 */
using UnityEngine;

public class ClubOccupyTeamHistoryUI : UIBase, IState
{
	#region serializable
	/// <summary>
	/// One tab button that keeps its own TabType. When given the current tab, it compares the two
	/// and picks the selected or the default label and background colors.
	/// </summary>
	[System.Serializable]
	public class TeamHistoryTabUI
	{
		[SerializeField]
		TabType tabType = TabType.Max;

		[SerializeField]
		UILabel label_TabName = null;
		[SerializeField]
		UISprite sprite_TabBG = null;

		public void Apply(TabType tabType)
		{
			SetName(tabType);
			SetBG(tabType);
		}

		public void SetType(TabType type)
		{
			tabType = type;
		}

		void SetName(TabType currType)
		{
			UIUtil.SetLabel(label_TabName, GetName());
			UIUtil.SetColor(label_TabName, currType == tabType ? ContentsColorTBL.GetColor(19) : ContentsColorTBL.GetColor(10));
		}

		string GetName()
		{
			switch (tabType)
			{
				case TabType.History : return Manage.Utility.GetString(970716);
				case TabType.Pitcher : return Manage.Utility.GetString(970717);
				case TabType.Batter : return Manage.Utility.GetString(970718);
			}

			// Max, or any value without a case above, yields an empty tab name.
			return string.Empty;
		}

		void SetBG(TabType currType)
		{
			UIUtil.SetColor(sprite_TabBG, currType == tabType ? ContentsColorTBL.GetColor(7) : ContentsColorTBL.GetColor(4));
		}
	}
	#endregion

	/// <summary>
	/// Values run from 0 to 2 in tab order, and the int sent through onHistroyTab is this value.
	/// Max stands in for an unmatched history type.
	/// </summary>
	public enum TabType
	{
		History = 0,
		Pitcher,
		Batter,

		Max
	}

	#region delegate variables
	public dgOnUIEvent							onEnterEvent			= null;
	#endregion

	#region interface delegate variables
	public System.Action<int>					onHistroyTab		= null;
	#endregion

	#region serialize variables
	[SerializeField]
	UILabel										label_clubName		= null;
	[SerializeField]
	UILabel										label_Rank			= null;
	[SerializeField]
	UILabel										label_teamName		= null;

	[SerializeField]
	TeamHistoryTabUI[]							uiTab				= null;
	[SerializeField]
	ClubOccupyMyHistoryInfoUI					uiHistoryTeamInfo		= null;
	[SerializeField]
	ClubOccupyPitcherInfoUI						uiHistoryRecordPitcherrInfo	= null;
	[SerializeField]
	ClubOccupyBatterInfoUI						uiHistoryRecordBatterInfo	= null;
	#endregion
	#region interface IState
	public void Enter()
	{
		SetActive (true);

		if (onEnterEvent != null)
			onEnterEvent ();
	}

	public void Execute()
	{}

	public void Exit()
	{
		SetActive (false);
	}
	#endregion
	public TStateManager<TabType> stateMgr { get; private set; }
	#region public override method
	public override void Init()
	{
		base.Init();

		// SetActiveAll uses all three panels without null checks, so they must be assigned before
		// Init runs.
		SetActiveAll(false);

		stateMgr = new TStateManager<TabType>(null);

		if(null != stateMgr)
		{
			stateMgr.Initialize();

			stateMgr.Add(TabType.History, uiHistoryTeamInfo);
			stateMgr.Add(TabType.Pitcher, uiHistoryRecordPitcherrInfo);
			stateMgr.Add(TabType.Batter, uiHistoryRecordBatterInfo);
		}

		if(null != uiTab)
		{
			// Types are handed out in array order, so the first three entries of uiTab become
			// History, Pitcher and Batter.
			int idx = 0;

			uiTab[idx++].SetType(TabType.History);
			uiTab[idx++].SetType(TabType.Pitcher);
			uiTab[idx++].SetType(TabType.Batter);
		}

		if(null != uiHistoryTeamInfo)
			uiHistoryTeamInfo.Init();

		if(null != uiHistoryRecordPitcherrInfo)
			uiHistoryRecordPitcherrInfo.Init();

		if(null != uiHistoryRecordBatterInfo)
			uiHistoryRecordBatterInfo.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}
	#endregion

	#region interface method
	public void Apply(ClubOccupyHistory.SetInfo setInfo, TeamRecord teamRec)
	{
		// The tab is switched before the panels are filled, and all three panels get their data
		// whichever one is shown.
		OnChangeHistoryTab(ConvertType(setInfo.historyTabType));
		SetTeamInfo(setInfo, teamRec);
		SetPitcherRecord(teamRec);
		SetBatterRecord(teamRec);
	}

	public void Adjust()
	{
	}
	#endregion

	#region private method
	void SetTabUI()
	{
		if(null != uiTab && 0 < uiTab.Length)
		{
			foreach(TeamHistoryTabUI ui in uiTab)
				ui.Apply(stateMgr.currentState);
		}
	}

	void SetTeamInfo(ClubOccupyHistory.SetInfo setInfo, TeamRecord teamRec)
	{
		if(null != uiHistoryTeamInfo)
			uiHistoryTeamInfo.Apply(setInfo, teamRec);
	}

	void SetPitcherRecord(TeamRecord teamRec)
	{
		if(null != uiHistoryRecordPitcherrInfo)
			uiHistoryRecordPitcherrInfo.Apply(teamRec);
	}

	void SetBatterRecord(TeamRecord teamRec)
	{
		if(null != uiHistoryRecordBatterInfo)
			uiHistoryRecordBatterInfo.Apply(teamRec);
	}

	void SetStaticUI()
	{
		UIUtil.SetLabel(transform, "Label_PointDesc", 970615, ContentsColorTBL.GetColor(10));

		UIUtil.SetLabel(transform, "Label_TogMatchRecord", 970616, ContentsColorTBL.GetColor(10));
		UIUtil.SetLabel(transform, "Label_TogPitcherRecord", 970617, ContentsColorTBL.GetColor(10));
		UIUtil.SetLabel(transform, "Label_TogBatterRecord", 970618, ContentsColorTBL.GetColor(10));
	}

	void SetActiveAll(bool bActive)
	{
		uiHistoryTeamInfo.SetActive(bActive);
		uiHistoryRecordPitcherrInfo.SetActive(bActive);
		uiHistoryRecordBatterInfo.SetActive(bActive);
	}

	TabType ConvertType(ClubOccupyHistory.ClubHistoryTabType type)
	{
		switch(type)
		{
		case ClubOccupyHistory.ClubHistoryTabType.MatchRecord:	return TabType.History;
		case ClubOccupyHistory.ClubHistoryTabType.PitcherRecord:	return TabType.Pitcher;
		case ClubOccupyHistory.ClubHistoryTabType.BatterRecord:	return TabType.Batter;
		}

		// Any unmapped history type becomes Max, which later leaves all three panels hidden.
		return TabType.Max;
	}

	public void OnClickHistoryRecord()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		OnChangeHistoryTab(TabType.History);
	}

	public void OnClickPitcherRecord()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		OnChangeHistoryTab(TabType.Pitcher);
	}

	public void OnClickBatterRecord()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		OnChangeHistoryTab(TabType.Batter);
	}

	void OnChangeHistoryTab(TabType type)
	{
		// The listener is told about the new tab before any panel changes.
		if(null != onHistroyTab)
			onHistroyTab((int)type);

		// All panels are hidden first, so at most one is visible afterwards; for Max, none is
		// shown.
		UIUtil.SetActive(uiHistoryTeamInfo, false);
		UIUtil.SetActive(uiHistoryRecordPitcherrInfo, false);
		UIUtil.SetActive(uiHistoryRecordBatterInfo, false);

		switch(type)
		{
		case TabType.History : UIUtil.SetActive(uiHistoryTeamInfo, true); break;
		case TabType.Pitcher: UIUtil.SetActive(uiHistoryRecordPitcherrInfo, true); break;
		case TabType.Batter: UIUtil.SetActive(uiHistoryRecordBatterInfo, true); break;
		}
		// The state changes after the panel visibility is set, and SetTabUI runs after it so the
		// tab colors follow the new state.
		stateMgr.ChangeState (type);

		SetTabUI();
	}
	#endregion
}
