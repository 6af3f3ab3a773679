/*
 * Shows one roster's pitchers, batters or staff for the season and lets the user pick several
 * players to spend condition or stamina recovery items on. Open activates the shared UI and calls
 * Apply, which stores the roster, team info and season team, fills the header groups, then calls
 * RefreshBoxUI to redraw the tab bar and the list for the current lineup type. Tab, DH and roster
 * changes from the tab group re-enter RefreshBoxUI or Apply only when the value actually changes.
 * The recovery and change-lineup buttons do no item work here; they pass the selection to
 * callbacks the owner sets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SeasonLineupViewBoxUI : LineupViewGroupUI
{
	public dgOnUIEvent onChangeLineup;
	/// <summary>
	/// Receives the selected player IDs and the unique ID of the first gathered item, and is raised
	/// only when that item's stack covers the whole selection.
	/// </summary>
	public Action<List<int>, int> onRecoveryStamina;
	public Action<List<int>, int> onRecoveryCondition;
	/// <summary>
	/// Raised by the static Refresh, and only while this box is active.
	/// </summary>
	public dgOnUIEvent onRefresh;
	[SerializeField]
	private UILabel label_MinCondition;
	[SerializeField]
	private UILabel label_CouditionItemCount;
	[SerializeField]
	private UIButtonGx buttonGx_CouditionEnable;
	[SerializeField]
	private UILabel label_MinStamina;
	[SerializeField]
	private UILabel label_StaminaDesc;
	[SerializeField]
	private UILabel label_StaminaNonDesc;
	[SerializeField]
	private UILabel label_StaminaItemCount;
	[SerializeField]
	private UIButtonGx buttonGx_StaminaEnable;
	[SerializeField]
	private GameObject goStaminaRoot;
	[SerializeField]
	private GameObject goSeasonStateRoot;
	[SerializeField]
	private UIButtonGx buttonGx_MoveChangeLineup;
	/// <summary>
	/// Holds the roster number, lineup type, DH flag and selected players that every refresh reads;
	/// it is created in Init, which must run before Apply.
	/// </summary>
	private LineupBoxSetInfo setInfo
	{
		get;
		set;
	}

	private Match.TeamInfo teamInfo
	{
		get;
		set;
	}

	private Season.Team seasonTeam
	{
		get;
		set;
	}

	private UserBase userBase
	{
		get
		{
			return Singleton<UserBase>.Inst;
		}
	}

	private RosterManager rosterMgr
	{
		get
		{
			return Singleton<RosterManager>.Inst;
		}
	}

	private SeasonManager seasonMgr
	{
		get
		{
			return Singleton<SeasonManager>.Inst;
		}
	}

	private StaffManager staffMgr
	{
		get
		{
			return Singleton<StaffManager>.Inst;
		}
	}

	private ClubManager clubMgr
	{
		get
		{
			return Singleton<ClubManager>.Inst;
		}
	}

	public override void Init()
	{
		base.Init();
		this.setInfo = new LineupBoxSetInfo(LineupView.ContentsType.Season, false, LineupBoxSetInfo.SelectType.Only);
		// Starts as single-select and is switched straight to multi-toggle, so several players can
		// share one recovery request.
		this.setInfo.SetSelectType(LineupBoxSetInfo.SelectType.MultyToggle);
		this.setInfo.SetDHTypeByTeamNo(this.userBase.TeamNo, false);
		this.groupTeamInfo.SetActive(true);
		this.groupSelectTap.SetActive(true);
		this.groupPlayerList.SetActive(true);
		this.groupStaffList.SetActive(true);
		this.groupStaffEffect.SetActive(true);
		this.groupUniformInfo.SetActive(true);
		// Team and club base info start hidden; RefreshStaffs shows them on the staff tab and
		// RefreshPlayers hides them again.
		this.groupTeamBaseInfo.SetActive(false);
		this.groupClubBaseInfo.SetActive(false);
		this.groupVersusRecord.SetActive(false);
		this.groupAcutionGraph.SetActive(false);
		if (null != this.groupSelectTap.uiObject)
		{
			this.groupSelectTap.uiObject.onChangeTap = new Action<LineupBoxSetInfo.LineupType>(this.OnChangeLineup);
			this.groupSelectTap.uiObject.onChangeTapDH = new Action<bool>(this.OnChangeLineupDH);
			this.groupSelectTap.uiObject.onChangeRoster = new Action<int>(this.OnChangeRoster);
		}
		if (null != this.groupPlayerList.uiObject)
		{
			this.groupPlayerList.uiObject.onClickCard = new dgOnUIEventArg1(this.OnClickPlayer);
		}
		BoxBaseFrameUI frameUI = base.GetComponent<BoxBaseFrameUI>();
		if (null != frameUI)
		{
			frameUI.SetTitleString(900169);
		}
		this.SetStaticUI();
	}

	/// <summary>
	/// Plays the cancel sound, closes through OnClose and always returns true.
	/// </summary>
	public override bool Shuts()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel, true, 0f, 0f);
		this.OnClose();
		return true;
	}

	private void SetStaticUI()
	{
		UIUtil.SetLabel(base.transform, "Label_MinConditionDecs", 911183, null);
		UIUtil.SetLabel(base.transform, "Label_MinStaminaDecs", 911184, null);
		UIUtil.SetLabel(base.transform, "Label_ConditionButton", 911185, null);
		UIUtil.SetLabel(base.transform, "Label_StaminaButton", 911186, null);
		UIUtil.SetLabel(this.label_StaminaNonDesc, 900824, null);
		UIUtil.SetButton(this.buttonGx_MoveChangeLineup, true, 911201, null);
	}

	public void OnClose()
	{
		// Listeners of Season_LineupView_Close are notified before the box is deactivated.
		RefreshUI.Action(RefreshType.Season_LineupView_Close);
		base.SetActive(false);
	}

	public void Apply(int _rosterNo, Match.TeamInfo _teamInfo, Season.Team _team)
	{
		this.setInfo.SetRosterNo(_rosterNo);
		this.teamInfo = _teamInfo;
		this.seasonTeam = _team;
		Roster roster = this.rosterMgr.FindRoster(this.setInfo.rosterNo);
		// The header groups are filled only when the roster exists; RefreshBoxUI below runs either
		// way and its player path looks the roster up again.
		if (roster != null)
		{
			// The uniform is refreshed on the roster before the uniform group reads
			// roster.uniformItemID a few lines below.
			Manage.Utility.RefreshUniformToRoster(roster);
			if (null != this.groupTeamInfo.uiObject)
			{
				this.groupTeamInfo.uiObject.SetTeamSymbolFromTeamID(this.userBase.TeamID, UnitEnum.TeamSymbol.Symbol_32, false);
				this.groupTeamInfo.uiObject.SetUserName(this.userBase.TeamName);
				this.groupTeamInfo.uiObject.SetUserNation(this.userBase.nNation, true);
			}
			if (null != this.groupStaffEffect.uiObject)
			{
				this.groupStaffEffect.uiObject.Apply(this.staffMgr.BuildRoster(this.setInfo.rosterNo), roster.GetLineupPlayers());
			}
			if (null != this.groupUniformInfo.uiObject)
			{
				this.groupUniformInfo.uiObject.Apply(this.userBase.TeamID, roster.uniformItemID);
			}
			if (null != this.groupTeamBaseInfo.uiObject)
			{
				// Filled even while hidden, so the data is ready when the staff tab shows this
				// group.
				this.groupTeamBaseInfo.uiObject.Apply(_rosterNo);
			}
			if (null != this.groupClubBaseInfo.uiObject)
			{
				this.groupClubBaseInfo.uiObject.Apply(this.clubMgr.userClub.clubBase);
			}
		}
		this.RefreshBoxUI();
	}

	/// <summary>
	/// Keeps the current roster number and replaces only the team info and season team.
	/// </summary>
	public void Refresh(Match.TeamInfo _teamInfo, Season.Team _team)
	{
		this.Apply(this.setInfo.rosterNo, _teamInfo, _team);
	}

	private void RefreshBoxUI()
	{
		if (null != this.groupSelectTap.uiObject)
		{
			this.groupSelectTap.uiObject.Apply(this.setInfo, null, true);
		}
		// Pitcher and Batter both go to RefreshPlayers, which branches on setInfo itself; any
		// other type redraws only the tab bar.
		switch (this.setInfo.lineupType)
		{
		case LineupBoxSetInfo.LineupType.Pitcher:
			this.RefreshPlayers();
			break;
		case LineupBoxSetInfo.LineupType.Batter:
			this.RefreshPlayers();
			break;
		case LineupBoxSetInfo.LineupType.Staff:
			this.RefreshStaffs();
			break;
		}
	}

	private void RefreshPlayers()
	{
		UIUtil.SetActive(this.goSeasonStateRoot, true);
		this.groupStaffList.SetActive(false);
		this.groupPlayerList.SetActive(true);
		this.groupTeamBaseInfo.SetActive(false);
		this.groupClubBaseInfo.SetActive(false);
		// The selection is cleared on every redraw, so changing tab, DH or roster drops previously
		// picked players.
		this.setInfo.SelPlayersClear();
		Roster roster = this.rosterMgr.FindRoster(this.setInfo.rosterNo);
		if (roster != null)
		{
			List<PlayerBase> list;
			// The pitcher tab lists all lineup pitchers; batters use the DH lineup or, without DH,
			// the lineup for setInfo.starterNo.
			if (this.setInfo.isPitcherType)
			{
				list = roster.GetLineupPitchers();
			}
			else if (this.setInfo.isDH)
			{
				list = roster.GetLineupBatters();
			}
			else
			{
				list = roster.GetLineupBatters(this.setInfo.starterNo);
			}
			// The summary counts, item counts and button states are computed from the same list
			// the grid is given below.
			this.SetInfo(list);
			this.SetItemCount();
			this.SetEnableButtonEx();
			// Must follow SetEnableButtonEx: on the batter tab it turns the stamina button off
			// again even when stamina items are owned.
			this.SetActiveStaminaRoot(this.setInfo.isPitcherType);
			if (null != this.groupPlayerList.uiObject)
			{
				this.groupPlayerList.uiObject.Apply(this.setInfo, list, this.seasonTeam, true);
				this.groupPlayerList.uiObject.SetSelectActive(this.setInfo);
			}
		}
	}

	private void RefreshStaffs()
	{
		UIUtil.SetActive(this.goSeasonStateRoot, false);
		this.groupStaffList.SetActive(true);
		this.groupPlayerList.SetActive(false);
		this.groupTeamBaseInfo.SetActive(true);
		this.groupClubBaseInfo.SetActive(true);
		this.setInfo.SelPlayersClear();
		if (null != this.groupStaffList.uiObject)
		{
			this.groupStaffList.uiObject.Apply(this.staffMgr.FindRoster(this.setInfo.rosterNo));
		}
	}

	/// <summary>
	/// Counts players below Normal condition and players at or under half stamina; a staminaRate of
	/// 0.5 counts, 0.51 does not. Both counts go into format strings, and a null list leaves the
	/// labels unchanged.
	/// </summary>
	private void SetInfo(List<PlayerBase> lstPlayers)
	{
		if (lstPlayers != null)
		{
			int lowConditionCount = 0;
			int lowStaminaCount = 0;
			foreach (PlayerBase current in lstPlayers)
			{
				if (current.condition < ConditionState.Normal)
				{
					lowConditionCount++;
				}
				if (current.staminaRate <= 0.5f)
				{
					lowStaminaCount++;
				}
			}
			UIUtil.SetLabel(this.label_MinCondition, Manage.Utility.GetStringFormat(911181, new object[]
			{
				lowConditionCount
			}), null);
			UIUtil.SetLabel(this.label_MinStamina, Manage.Utility.GetStringFormat(911182, new object[]
			{
				lowStaminaCount
			}), null);
		}
	}

	private void SetItemCount()
	{
		int myItemCount = Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.StaminaItem);
		// The shown count is capped at 99, so owning 150 items displays "99".
		UIUtil.SetLabel(this.label_StaminaItemCount, Mathf.Min(99, myItemCount).ToString(), null);
		int myItemCount2 = Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.Condition);
		UIUtil.SetLabel(this.label_CouditionItemCount, Mathf.Min(99, myItemCount2).ToString(), null);
	}

	private void SetEnableButtonEx()
	{
		int myItemCount = Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.Condition);
		int myItemCount2 = Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.StaminaItem);
		// Each button is enabled only when at least one item of its category is owned.
		UIUtil.SetButtonEnable(this.buttonGx_CouditionEnable, 0 < myItemCount);
		UIUtil.SetButtonEnable(this.buttonGx_StaminaEnable, 0 < myItemCount2);
	}

	private void SetActiveStaminaRoot(bool bActive)
	{
		if (bActive)
		{
			UIUtil.SetActive(this.label_MinStamina, true);
			UIUtil.SetActive(this.label_StaminaDesc, true);
			UIUtil.SetActive(this.label_StaminaNonDesc, false);
		}
		else
		{
			UIUtil.SetActive(this.label_MinStamina, false);
			UIUtil.SetActive(this.label_StaminaDesc, false);
			UIUtil.SetActive(this.label_StaminaNonDesc, true);
			UIUtil.SetButtonEnable(this.buttonGx_StaminaEnable, false);
		}
	}

	private void OnChangeRoster(int rosterNo)
	{
		// Picking the current roster does nothing; a different one reruns Apply with the stored
		// team data, which also clears the selection.
		if (this.setInfo.rosterNo == rosterNo)
		{
			return;
		}
		this.Apply(rosterNo, this.teamInfo, this.seasonTeam);
	}

	private void OnChangeLineup(LineupBoxSetInfo.LineupType type)
	{
		if (this.setInfo.lineupType == type)
		{
			return;
		}
		this.setInfo.SetLineupType(type);
		this.RefreshBoxUI();
	}

	private void OnChangeLineupDH(bool bDHo)
	{
		if (this.setInfo.isDH == bDHo)
		{
			return;
		}
		this.setInfo.SetDHType(bDHo);
		this.RefreshBoxUI();
	}

	private void OnClickPlayer(int uID)
	{
		// The clicked unique ID goes to setInfo, which holds the multi-selection; the grid then
		// redraws its selection marks from it.
		this.setInfo.SetPlayer(uID);
		if (null != this.groupPlayerList.uiObject)
		{
			this.groupPlayerList.uiObject.SetSelectActive(this.setInfo);
		}
	}

	public void OnClickMoveChangeLineup()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (this.onChangeLineup != null)
		{
			this.onChangeLineup();
		}
	}

	/// <summary>
	/// With no condition items owned, shows the message and stops. Otherwise, when players are
	/// selected and a handler is set, items of effect category 10 are gathered and only the first
	/// stack is checked against the selection size: three selected players with a stack of 2 shows
	/// the message instead of calling onRecoveryCondition. With nothing selected, the click only
	/// plays the OK sound.
	/// </summary>
	public void OnClickConditionUp()
	{
		int myItemCount = Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.Condition);
		if (myItemCount <= 0)
		{
			MessageUI.Active(911187, 1.5f, true, false, null, true);
			return;
		}
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (this.setInfo.selPlayers != null && 0 < this.setInfo.selPlayers.Count && this.onRecoveryCondition != null)
		{
			List<ItemData> list = null;
			if (Singleton<ItemManager>.Inst.GatherItemByEffCategory(10, out list) && this.setInfo.selPlayers.Count <= list[0].nStackCount)
			{
				this.onRecoveryCondition(this.setInfo.selPlayers, list[0].nUniqueID);
				return;
			}
			MessageUI.Active(911187, 1.5f, true, false, null, true);
		}
	}

	/// <summary>
	/// Same flow as OnClickConditionUp, using the stamina item count, effect category 11, its own
	/// message and onRecoveryStamina.
	/// </summary>
	public void OnClickStaminaUp()
	{
		int myItemCount = Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.StaminaItem);
		if (myItemCount <= 0)
		{
			MessageUI.Active(911188, 1.5f, true, false, null, true);
			return;
		}
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (this.setInfo.selPlayers != null && 0 < this.setInfo.selPlayers.Count && this.onRecoveryStamina != null)
		{
			List<ItemData> list = null;
			if (Singleton<ItemManager>.Inst.GatherItemByEffCategory(11, out list) && this.setInfo.selPlayers.Count <= list[0].nStackCount)
			{
				this.onRecoveryStamina(this.setInfo.selPlayers, list[0].nUniqueID);
				return;
			}
			MessageUI.Active(911188, 1.5f, true, false, null, true);
		}
	}

	/// <summary>
	/// Applies data only when MainUI returns an instance; otherwise returns null.
	/// </summary>
	public static SeasonLineupViewBoxUI Open(int _rosterNo, Match.TeamInfo _teamInfo, Season.Team _team)
	{
		SeasonLineupViewBoxUI ui = MainUI.ActiveUI<SeasonLineupViewBoxUI>(UI.SeasonLineupViewBox, new UIResc("BoxUI/SeasonLineupViewBoxUI"), true, false);
		if (null != ui)
		{
			ui.Apply(_rosterNo, _teamInfo, _team);
		}
		return ui;
	}

	/// <summary>
	/// Does not redraw by itself: it raises onRefresh on the open instance and returns it, or
	/// returns null when the box is missing or inactive.
	/// </summary>
	public static SeasonLineupViewBoxUI Refresh()
	{
		SeasonLineupViewBoxUI ui = MainUI.GetUI<SeasonLineupViewBoxUI>(UI.SeasonLineupViewBox);
		if (null != ui && ui.isActive)
		{
			if (ui.onRefresh != null)
			{
				ui.onRefresh();
			}
			return ui;
		}
		return null;
	}
}
