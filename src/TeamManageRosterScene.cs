/*
 * Runs the roster editing screen for one of two rosters. A SetInfo object holds the lineup type,
 * the DH flag, the sort and filter, the current step, and the selected source and destination
 * cards. A state manager switches among the Wait, Select and Change step UIs. Clicks on the lineup
 * and inventory grids update the source and destination, choose the next step, then Adjust
 * rebuilds the grids from roster and card data. Swap, position change, auto-lineup and team deck
 * requests are checked locally, with notices or confirm boxes, before going out through
 * sceneProtocol. The Staff lineup type is handed to a separate StaffRosterScene.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using Manage.App;

public class TeamManageRosterScene : TeamManageSubScene
{
	/// <summary>
	/// Created by Initialize during Enter, so Execute, which updates it every frame, depends on
	/// Enter having run first.
	/// </summary>
	public TStateManager<TeamManage.Roster.StepType> stateMgr { get; private set; }

	/// <summary>
	/// Bound in Enter and set to null in Exit; most handlers below use it without a null check, so
	/// they are only meaningful while the scene is entered.
	/// </summary>
	public TeamManageRosterSceneUI rosterUI { get; private set; }

	/// <summary>
	/// The destination is the lineup card picked first. The source is the replacement candidate,
	/// either an inventory card or a second lineup card.
	/// </summary>
	public TeamManage.SetInfo setInfo { get; private set; }

	/// <summary>
	/// Entered and applied only when Apply selects the Staff lineup type, and exited whenever a
	/// player lineup type is applied.
	/// </summary>
	public StaffRosterScene staffRosterScene { get; private set; }

	private int tempRosterNo;
	private List<OptimizerData> tempOptiList;

	public TeamManageRosterScene(TeamManageScene root, TeamManageSubScene.Type type, bool bRootScene, bool bBackScene)
		: base(root, type, bRootScene, bBackScene)
	{
		// Roster_A maps to roster 1; every other type maps to roster 2.
		int rosterNo = (type == TeamManageSubScene.Type.Roster_A ? 1 : 2);
		// The scene starts on the pitcher lineup with the pitcher filter and the OldPlayer sort;
		// Enter does not reset these, so they persist across re-entries of the same instance.
		setInfo = new TeamManage.SetInfo(TeamManage.ContentsType.TeamManageScene, rosterNo, TeamManage.Roster.LineupType.Pitcher);
		setInfo.SetFilterType(TeamManage.Roster.PositionFilterType.PosPitcher);
		setInfo.SetSortType(TeamManage.Roster.PlayerSortType.OldPlayer);

		// The DH flag follows the team's group; if no group data is found, SetInfo keeps the DH
		// value its constructor gave.
		TeamGroupData teamGroupData = Manage.Utility.GetTeamGroupData(userBase.TeamNo);
		if (teamGroupData != null)
		{
			setInfo.SetDHType(teamGroupData.teamIsWithDH);
		}

		// Built with the same arguments as this scene but not entered until Apply reaches the
		// Staff case.
		staffRosterScene = new StaffRosterScene(root, type, bRootScene, bBackScene);
	}

	public override void Enter()
	{
		base.Enter();

		// On an invalid roster the scene goes back to the lobby and shows a message, returning
		// before any callbacks are bound or stateMgr is created.
		if (rosterMgr.IsValidRoster(setInfo.rosterNo) == false)
		{
			// 로스터가 유효하지 않으면 팀 편성 메뉴로 빠져납니다.
			sceneMgr.Change(TeamManageSubScene.Type.Lobby, true);
			MessageUI.Active(929069);

			return;
		}

		AppScene.Change((int)sceneType);

		// Callbacks are bound only when the UI object exists.
		rosterUI = sceneUI.ActiveRosterLineupUI();

		if (null != rosterUI)
		{
			rosterUI.onBackScene = OnBack;
			rosterUI.onChangeDH = OnChange_DH;
			rosterUI.onChangeLineupType = OnChangeLineupType;
			rosterUI.onPreview = OnClickPreview;
			rosterUI.onAutoLineup = OnClickAutoLineup;
			rosterUI.onClickSort = OnClickSort;
			rosterUI.onClickFilter = OnClickFilter;

			// lineup card grid
			rosterUI.uiLineupGroup.onClickCard = OnClickLineupCard;
			// A long press on a card in either grid opens the player detail box.
			rosterUI.uiLineupGroup.onPressCard = OnClickPlayerDetail;
			rosterUI.uiLineupGroup.onPlayerChangeEvent = OnClickPlayerChange;
			rosterUI.uiLineupGroup.onPositionChangeEvent = OnClickPositionChange;

			// wait card grid
			rosterUI.uiInvenGroup.onClickCard = OnClickInvenCard;
			rosterUI.uiInvenGroup.onPressCard = OnClickPlayerDetail;
			rosterUI.uiInvenGroup.onPlayerChangeEvent = OnClickPlayerChange;
			rosterUI.uiInvenGroup.onPositionChangeEvent = OnClickPositionChange;
			rosterUI.uiInvenGroup.onMoveAuction = OnClickMovePlayerAuction;
			rosterUI.uiInvenGroup.onMoveShop = OnClickMoveShop;

			rosterUI.uiPosFilterBox.onClickFilter = OnFilterByInven;
			rosterUI.uiSortBox.onClickSort = OnSortByInven;

			// wait step
			rosterUI.uiWaitStep.onEnterEvent = ApplyWaitStep;
			rosterUI.uiWaitStep.onTeamEquipEvent = OnClickTeamEquip;
			rosterUI.uiWaitStep.onTeamDeckEvent = OnClickTeamDeck;
			rosterUI.uiWaitStep.onTeamPriceEvent = OnClickTeamPrice;
			rosterUI.uiWaitStep.onClickStaffDetailInfoBox = OnClick_StaffDetailInfoBox;
			rosterUI.uiWaitStep.onClickSwitch = OnClickSwitch;

			// select step
			rosterUI.uiSelectStep.onEnterEvent = ApplySelectStep;
			rosterUI.uiSelectStep.onSelectCancel = OnClickCardCancel;
			rosterUI.uiSelectStep.onPlayerDetail = OnClickPlayerDetail;
			rosterUI.uiSelectStep.onRecharterEvent = OnClickPlayerRecharter;

			// change step
			rosterUI.uiChangeStep.onEnterEvent = ApplyChangeStep;
			rosterUI.uiChangeStep.onSelectCancel = OnClickCardCancel;
			rosterUI.uiChangeStep.onPlayerDetail = OnClickPlayerDetail;

			// graph box
			rosterUI.onClickOpenGragh = OnClick_OpenGraph;
			rosterUI.onClickCloseGragh = OnClick_CloseGraph;
		}

		// Must run after the bindings above, because it registers rosterUI's step objects and
		// enters the Wait step.
		Initialize();

		// 투수력 분석 튜토리얼의 경우는 투수 진영으로 출력
		if (Singleton<TutorialManager>.Inst.CurrentTutorial == TutorialInfoTBL.TYPE.Roaster)
		{
			setInfo.SetLineupType(TeamManage.Roster.LineupType.Pitcher);
		}

		// Builds the grids for the current lineup type, including the tutorial override just
		// applied.
		Apply();

		// The management-enter packet is sent only for roster A and only when the daily user case
		// is not BASIC.
		if (sceneType == TeamManageSubScene.Type.Roster_A && userBase.newDailyData.userCase != (int)DailyCheckBoxUI.RemainTime.UserType.BASIC)
		{
			sceneProtocol.OnSend_N_MANAGEMENT_ENTER();
		}

		// 최초 1회 튜토리얼 UI
		if (Singleton<TutorialManager>.Inst.CurrentTutorial == TutorialInfoTBL.TYPE.Roaster)
		{
			TutorialUI.Open(this, true);
		}
	}

	public override void Execute()
	{
		base.Execute();

		stateMgr.Update();
	}

	public override void Exit()
	{
		// 로스터 유아이를 날린다.
		rosterUI = null;
		if (null != sceneUI)
		{
			sceneUI.InactiveRosterLineupUI();
		}

		// Hidden alongside the lineup UI so a Staff panel opened by Apply does not stay visible
		// after leaving.
		sceneUI.InactiveStaffRosterSceneUI();

		base.Exit();
	}

	/// <summary>
	/// Back Scene
	/// </summary>
	public override bool OnBack()
	{
		// Always reports false to whoever invokes onBackScene.
		return false;
	}

	/// <summary>
	/// Unlike Apply, this keeps the current card selection; it rebuilds the grids with fresh roster
	/// data and then re-runs the current step's UI.
	/// </summary>
	public override void Adjust()
	{
		// 플레이어 상태 값이 바뀔수도 있으므로 Rebuild 해준다.
		base.Adjust();

		// Both DH branches pass the same arguments, because the DH choice is made inside
		// GetBatterLineupList. The Staff type matches no case here, so only AdjustStepUI runs for
		// it.
		switch (setInfo.lineupType)
		{
			case TeamManage.Roster.LineupType.Pitcher:
				rosterUI.Adjust(setInfo, GetPitcherLineupList(), GetInventoryList(setInfo.rosterNo));
				break;

			case TeamManage.Roster.LineupType.Batter:
				if (setInfo.isDH)
					rosterUI.Adjust(setInfo, GetBatterLineupList(), GetInventoryList(setInfo.rosterNo));
				else
					rosterUI.Adjust(setInfo, GetBatterLineupList(), GetInventoryList(setInfo.rosterNo));
				break;
		}

		AdjustStepUI();
	}

	bool Initialize()
	{
		// The three step objects are registered under their StepType keys so ChangeStepState can
		// switch between them by enum value.
		stateMgr = new TStateManager<TeamManage.Roster.StepType>(null);
		if (null != stateMgr)
		{
			stateMgr.Initialize();
			stateMgr.Add(TeamManage.Roster.StepType.Wait, rosterUI.uiWaitStep);
			stateMgr.Add(TeamManage.Roster.StepType.Select, rosterUI.uiSelectStep);
			stateMgr.Add(TeamManage.Roster.StepType.Change, rosterUI.uiChangeStep);

			// Every step UI is hidden first so that only the Wait step shows after the switch.
			rosterUI.SetActiveAll(false);
			ChangeStepState(TeamManage.Roster.StepType.Wait);
		}

		// Always returns true; the caller ignores the value.
		return true;
	}

	/// <summary>
	/// A full reset used after a lineup type or DH change. It clears both selected cards, closes
	/// the sort, filter and graph popups, swaps between the player and staff panels, and ends in
	/// the Wait step.
	/// </summary>
	public void Apply()
	{
		// 모드 변경
		setInfo.ResetCardUID();

		// 팝업 닫기
		rosterUI.CloseSortBox();
		rosterUI.CloseFilterBox();

		// 그래프 닫기
		rosterUI.uiGraph.SetActive(false);

		switch (setInfo.lineupType)
		{
			case TeamManage.Roster.LineupType.Pitcher:
				{
					// The staff scene is left before the player grids are shown, so both panels
					// are never active at once.
					staffRosterScene.Exit();
					UIUtil.SetActive(rosterUI.uiPlayerGroup, true);
					rosterUI.Apply(setInfo, GetPitcherLineupList(), GetInventoryList(setInfo.rosterNo));
				}
				break;

			case TeamManage.Roster.LineupType.Batter:
				{
					staffRosterScene.Exit();
					UIUtil.SetActive(rosterUI.uiPlayerGroup, true);
					if (setInfo.isDH)
						rosterUI.Apply(setInfo, GetBatterLineupList(), GetInventoryList(setInfo.rosterNo));
					else
						rosterUI.Apply(setInfo, GetBatterLineupList(), GetInventoryList(setInfo.rosterNo));
				}
				break;

			case TeamManage.Roster.LineupType.Staff:
				{
					// Hides the player grids; note the step still changes to Wait below even in
					// Staff mode.
					UIUtil.SetActive(rosterUI.uiPlayerGroup, false);
					staffRosterScene.Enter();
					staffRosterScene.Apply();
				}
				break;
		}

		ChangeStepState(TeamManage.Roster.StepType.Wait);
	}

	/// <summary>
	/// For the Staff type, neither switch case runs, but the filter, inventory and graph button are
	/// still refreshed.
	/// </summary>
	public void ApplyWaitStep()
	{
		switch (setInfo.lineupType)
		{
			case TeamManage.Roster.LineupType.Pitcher:
				rosterUI.uiWaitStep.Apply(setInfo, GetPitcherLineupList());
				break;
			case TeamManage.Roster.LineupType.Batter:
				rosterUI.uiWaitStep.Apply(setInfo, GetBatterLineupList());
				break;
		}

		// The filter is recomputed for the current step before the inventory is re-filtered, so
		// the inventory always matches the step.
		SetFilterTypeByStepType();
		rosterUI.uiInvenGroup.RefreshFilter(setInfo);
		rosterUI.CloseFilterBox();

		// The graph open button is enabled only while the graph is hidden; OnClick_OpenGraph and
		// OnClick_CloseGraph keep the same rule.
		rosterUI.SetEnableGraphOpenBtn(!rosterUI.uiGraph.isActive);
	}

	public void ApplySelectStep()
	{
		rosterUI.uiSelectStep.Apply(setInfo);
		SetFilterTypeByStepType();
		rosterUI.uiInvenGroup.RefreshFilter(setInfo);
		rosterUI.CloseFilterBox();
	}

	public void ApplyChangeStep()
	{
		rosterUI.uiChangeStep.Apply(setInfo);
		SetFilterTypeByStepType();
		rosterUI.uiInvenGroup.RefreshFilter(setInfo);
		rosterUI.CloseFilterBox();
	}

	/// <summary>
	/// Re-runs whichever step UI matches setInfo.stepType; used by Adjust after every card click.
	/// </summary>
	void AdjustStepUI()
	{
		switch (setInfo.stepType)
		{
			case TeamManage.Roster.StepType.Wait: ApplyWaitStep(); break;
			case TeamManage.Roster.StepType.Select: ApplySelectStep(); break;
			case TeamManage.Roster.StepType.Change: ApplyChangeStep(); break;
		}
	}

	//----- Top UI.

	void OnChangeLineupType(TeamManage.Roster.LineupType type, bool forced)
	{
		// The forced flag lets a caller re-apply even when the type has not changed; otherwise
		// repeat clicks are ignored.
		if (forced == false && setInfo.lineupType == type)
			return;

		setInfo.SetLineupType(type);
		Apply();
	}

	void OnChange_DH(bool bDHo, bool forced)
	{
		if (forced == false && setInfo.isDH == bDHo)
			return;

		// Changing DH goes through a full Apply, which also clears any selected cards.
		setInfo.SetDHType(bDHo);
		Apply();
	}

	public void ChangeStepState(TeamManage.Roster.StepType selStepType)
	{
		// The step is stored on setInfo before the state switch, so anything reading
		// setInfo.stepType during the switch sees the new step.
		setInfo.SetStepType(selStepType);

		stateMgr.ChangeState(selStepType, true);

		rosterUI.SetTopGroupUI(setInfo);
	}

	/// <summary>
	/// Inventory clicks only ever set or clear the source. With no source, the card becomes the
	/// source. Clicking the same card again clears it. Clicking a different card replaces it. The
	/// step becomes Change when a destination is also selected, otherwise Select, or Wait after
	/// clearing with no destination. Example: destination picked (Select), click inventory card 42
	/// gives Change; click 42 again gives Select.
	/// </summary>
	public void OnClickInvenCard(PlayerBase pb)
	{
		// 잘못된 UID 가 온 경우
		if (pb == null)
		{
			Debug.LogError("[TeamManage] RosterScene InvenCard is null");
			return;
		}

		// 인벤토리 카드 선택
		TeamManage.Roster.StepType selectStepType = TeamManage.Roster.StepType.Wait;
		if (setInfo.isSrcCard == false)
		{
			setInfo.SetSrcInfo(pb, TeamManage.Roster.SelectCardType.Inven);

			if (setInfo.isDestCard == true)
				selectStepType = TeamManage.Roster.StepType.Change;
			else
                selectStepType = TeamManage.Roster.StepType.Select;
		}

		// 1. 같은 id면 해당 정보 제거
		else if (setInfo.srcUID == pb.uniqueID)
		{
			setInfo.ResetSrcInfo();

			if (setInfo.isDestCard == true)
				selectStepType = TeamManage.Roster.StepType.Select;
			else
                selectStepType = TeamManage.Roster.StepType.Wait;
		}
		// 2. 다른 id면 Src 정보 교체
		else
		{
			setInfo.SetSrcInfo(pb, TeamManage.Roster.SelectCardType.Inven);

			if (setInfo.isDestCard == true)
				selectStepType = TeamManage.Roster.StepType.Change;
			else
                selectStepType = TeamManage.Roster.StepType.Select;
		}

		// Adjust follows so the grids and step UI reflect the new selection.
		ChangeStepState(selectStepType);
		Adjust();
	}

	/// <summary>
	/// The first lineup click sets the destination, and a second, different lineup card becomes the
	/// source. Clicking the destination again clears it; if the source was a lineup card, that card
	/// moves up to become the destination. Example: destination A, lineup source B (Change);
	/// clicking A leaves destination B, no source, Select.
	/// </summary>
	public void OnClickLineupCard(PlayerBase pb)
	{
		// 잘못된 UID 가 온 경우
		if (pb == null)
		{
			Debug.LogError("[TeamManage] RosterScene LineupCard is null");
			return;
		}

		// 라인업 카드 선택
		TeamManage.Roster.StepType selectStepType = TeamManage.Roster.StepType.Wait;
		if (setInfo.isDestCard == false)
		{
			setInfo.SetDestInfo(pb, TeamManage.Roster.SelectCardType.Lineup);

			if (setInfo.isSrcCard == true)
				selectStepType = TeamManage.Roster.StepType.Change;
			else
                selectStepType = TeamManage.Roster.StepType.Select;
		}
		// 1. 같은 id면 해당 정보 제거
		else if (setInfo.destUID == pb.uniqueID)
		{
			// 소스 카드가 선택 되어 있는 상태라면
			if (setInfo.isSrcCard == true)
			{
				// src가 라인업 카드라면 src를 dest에 옮겨준다.
				if (setInfo.srcSelType == TeamManage.Roster.SelectCardType.Lineup)
				{
					setInfo.SetDestInfo(setInfo.srcPlayer, TeamManage.Roster.SelectCardType.Lineup);
					setInfo.ResetSrcInfo();
				}
				else
				{
					setInfo.ResetDestInfo();
				}

				selectStepType = TeamManage.Roster.StepType.Select;
			}
			else
			{
				setInfo.ResetDestInfo();

				selectStepType = TeamManage.Roster.StepType.Wait;
			}
		}
		// 2. 다른 id면 Src 정보 교체
		else
		{
			// With a source already selected, clicking that same source card (for example from the
			// cancel handler) clears it; any other lineup card replaces it.
			if (setInfo.isSrcCard == true)
			{
				// 소스 카드도 선택 되어 있는 상태라면 src를 제거한다.
				if (setInfo.srcUID == pb.uniqueID)
				{
					setInfo.ResetSrcInfo();
					selectStepType = TeamManage.Roster.StepType.Select;
				}
				// 소스 카드가 선택 되어 있을경우 prefix에 소스카드 정보로 Change
				else
				{
					setInfo.SetSrcInfo(pb, TeamManage.Roster.SelectCardType.Lineup);
					selectStepType = TeamManage.Roster.StepType.Change;
				}
			}
			else
			{
				setInfo.SetSrcInfo(pb, TeamManage.Roster.SelectCardType.Lineup);
				selectStepType = TeamManage.Roster.StepType.Change;
			}
		}

		ChangeStepState(selectStepType);
		Adjust();
	}

	/// <summary>
	/// Resolves an id to a lineup player. In batter view, the card's isPitcher picks the pitcher or
	/// batter lookup. An unknown id yields null, which the PlayerBase overload logs and ignores.
	/// </summary>
	void OnClickLineupCard(int uID)
	{
		PlayerBase pb = null;
		if (setInfo.isPitcherType)
		{
			pb = rosterMgr.GetLineupPitcher(setInfo.rosterNo, uID);
		}
		else
		{
			PlayerBase basePb = cardMgr.FindCard(uID);
			if (basePb != null)
			{
				if (basePb.isPitcher)
				{
					pb = rosterMgr.GetLineupPitcher(setInfo.rosterNo, uID);
				}
				else
				{
					pb = rosterMgr.GetLineupBatter(setInfo.rosterNo, uID);
				}
			}
		}
		OnClickLineupCard(pb);
	}

	void OnClickInvenCard(int uID)
	{
		PlayerBase pb = cardMgr.FindCard(uID);
		OnClickInvenCard(pb);

	}

	/// <summary>
	/// Cancelling from a step UI replays a click on the same card, which the click handlers treat
	/// as a toggle-off. The destination is matched before the source, and an id matching neither
	/// does nothing.
	/// </summary>
	private void OnClickCardCancel(int uID)
	{
		if (setInfo.destUID == uID)
		{
			switch (setInfo.destSelType)
			{
				case TeamManage.Roster.SelectCardType.Lineup: OnClickLineupCard(uID); break;
				case TeamManage.Roster.SelectCardType.Inven: OnClickInvenCard(uID); break;
			}
		}
		else if (setInfo.srcUID == uID)
		{
			switch (setInfo.srcSelType)
			{
				case TeamManage.Roster.SelectCardType.Lineup: OnClickLineupCard(uID); break;
				case TeamManage.Roster.SelectCardType.Inven: OnClickInvenCard(uID); break;
			}
		}
	}

	/// <summary>
	/// Needs both cards. A lineup source swaps pitchers directly or goes through the DH-specific
	/// batter checks. An inventory source must pass the player-number check, and in batter view it
	/// may not involve a pitcher; a penalty position asks for confirmation before the inventory
	/// swap is sent.
	/// </summary>
	void OnClickPlayerChange()
	{
		if (setInfo.destPlayer == null || setInfo.srcPlayer == null)
		{
			Debug.LogError("[TEAMMANAGE] setInfo Player is Null");
			return;
		}

		if (setInfo.destPlayer != null)
		{
			// 라인업 카드를 사용하여 교체할때
			if (setInfo.srcSelType == TeamManage.Roster.SelectCardType.Lineup)
			{
				if (setInfo.isPitcherType)
				{
					sceneProtocol.OnSend_R_TEAMCARD_SWAPLINEUP(setInfo);
				}
				else
				{
					if (setInfo.isDH == true)
						ChangeLineupBatterByDHo();
					else
						ChangeLineupBatterByDHx();
				}

			}
			// 인벤토리 카드를 사용하여 교체할때
			else if (setInfo.srcSelType == TeamManage.Roster.SelectCardType.Inven)
			{
				// Blocks bringing in a card whose player number is already in the lineup, except
				// when it is a different card of the destination's own player number.
				if (IsSatisfyByPlayerNo() == false)
				{
					MessageBoxUI.Open(MsgType.Ok, 925235, null, NotiType.Notification);
					return;
				}

				if (setInfo.isPitcherType == false)
				{
					if (setInfo.destPlayer.isPitcher || setInfo.srcPlayer.isPitcher)
					{
						MessageBoxUI.Open(MsgType.Ok, Manage.Utility.GetString(925222));
						return;
					}

					// 패널티가 있는 포지션으로 교체할 시 경고 메세지 생성
					else if (IsPanaltyPosition(setInfo) == true)
					{
						MessageBoxUI.Open(MsgType.OkCancel, OnMsg_PANALTY_SWAP_INVEN, NotiType.Alert, 0, 925267);
						return;
					}
				}

				sceneProtocol.OnSend_R_TEAMCARD_SWAPINVEN(setInfo);
			}
		}
	}

	/// <summary>
	/// For a lineup-to-lineup swap, a penalty exists if either player would take the other's batter
	/// position with a penalty. For an inventory swap, only the incoming source at the
	/// destination's position is checked.
	/// </summary>
	bool IsPanaltyPosition(TeamManage.SetInfo _setInfo)
	{
		// 라인업 교체
		if(_setInfo.srcSelType == TeamManage.Roster.SelectCardType.Lineup)
		{
			if (_setInfo.destPlayer.IsPanaltyPositionEx(_setInfo.srcPlayer.batterPosition) == true ||
				_setInfo.srcPlayer.IsPanaltyPositionEx(_setInfo.destPlayer.batterPosition) == true)
			{
				return true;
			}
		}

		// 인벤 <-> 라인업 교체
		if (_setInfo.srcSelType == TeamManage.Roster.SelectCardType.Inven)
		{
			return (setInfo.srcPlayer.IsPanaltyPositionEx(setInfo.destPlayer.batterPosition) == true);
		}

		return false;
	}

	/// <summary>
	/// Position swaps are allowed only between two lineup cards and only in batter view; in pitcher
	/// view nothing happens.
	/// </summary>
	void OnClickPositionChange()
	{
		if (setInfo.destPlayer == null || setInfo.srcPlayer == null)
			return;

		if (setInfo.srcSelType != TeamManage.Roster.SelectCardType.Lineup)
		{
			MessageUI.Active(925259);
			return;
		}

		if (setInfo.isPitcherType == false)
		{
			// A batter position of Max blocks the swap with a notice before any position check is
			// made.
			if (setInfo.destPlayer.batterPosition == PlayerPosition.Max || 
				setInfo.srcPlayer.batterPosition == PlayerPosition.Max)
			{
				MessageBoxUI.Open(MsgType.Ok, 925211);
				return;
			}	

			// 손실되는 포지션이 있는지 체크
			if (IsSatisfyByBatterPosition(setInfo.srcPlayer, setInfo.destPlayer))
			{
				// 손실되는 포지션이 없으면 바로 체인지
				sceneProtocol.OnSend_R_TEAMCARD_SWAPLINEUP_POSITION(setInfo);
			}
			else
			{
				// 손실 될 경우 대상 선수
				MessageBoxUI.Open(MsgType.OkCancel, OnMsgPositionChange, NotiType.Question, 925001, 925218);
			}
		}		
	}
	
    /// <summary>
    /// On Ok, sends the same position swap that the direct path sends.
    /// </summary>
    void OnMsgPositionChange(MsgID id)
	{
		if (id == MsgID.Ok)
			sceneProtocol.OnSend_R_TEAMCARD_SWAPLINEUP_POSITION(setInfo);
	}

	// 라인업, 로스터의 팀, 연차, 패밀리에 대한 유효성 체크
	bool IsTeamDeckValided(TeamManage.SetInfo _setInfo)
	{
		Roster roster = rosterMgr.FindRoster(setInfo.rosterNo);
		if (roster != null && roster.teamDeckIDs.isValid == true)
		{
			if (_setInfo.destPlayer.teamNo != setInfo.srcPlayer.teamNo)
				return false;
			if (_setInfo.destPlayer.playerEnchant > setInfo.srcPlayer.playerEnchant)
				return false;
			if (_setInfo.destPlayer.year != setInfo.srcPlayer.year)
				return false;
		}

		return true;
	}

	/// <summary>
	/// Sends the inventory swap only on Ok.
	/// </summary>
	void OnMsg_SWAP_INVEN(MsgID id)
	{
		if (id == MsgID.Ok)
		{
			sceneProtocol.OnSend_R_TEAMCARD_SWAPINVEN(setInfo);
		}
	}

	/// <summary>
	/// Any reply other than Cancel sends the inventory swap.
	/// </summary>
	void OnMsg_PANALTY_SWAP_INVEN(MsgID id)
	{
		if (id == MsgID.Cancel)
			return;

		sceneProtocol.OnSend_R_TEAMCARD_SWAPINVEN(setInfo);
	}

	/// <summary>
	/// bDest chooses between destUID and srcUID, and the view type chooses the pitcher or batter
	/// lineup lookup.
	/// </summary>
	PlayerBase GetLineupPlayerBySetInfo(bool bDest)
	{
		PlayerBase pb = null;

		if (setInfo.isPitcherType)
		{
			pb = rosterMgr.GetLineupPitcher(setInfo.rosterNo, bDest ? setInfo.destUID : setInfo.srcUID);
		}
		else
		{
			pb = rosterMgr.GetLineupBatter(setInfo.rosterNo, bDest ? setInfo.destUID : setInfo.srcUID);
		}

		return pb;
	}

	/// <summary>
	/// In DH games, swaps between two fielded batters go straight through. Confirmation is asked
	/// only when one side has batter position Max and the move lands on a penalty position.
	/// </summary>
	void ChangeLineupBatterByDHo()
	{
		// DHo 게임에선 상관없이 포지션을 바꾼다.
		if (setInfo.destPlayer.batterPosition == PlayerPosition.Max ||
			setInfo.srcPlayer.batterPosition == PlayerPosition.Max)
		{
			// 패널티로 인한 조건처리
			if (IsPanaltyPosition(setInfo) == true)
			{
				MessageBoxUI.Open(MsgType.OkCancel, OnMsgSwapLineup, NotiType.Question, 925207,925267);
				return;
			}
		}

		sceneProtocol.OnSend_R_TEAMCARD_SWAPLINEUP(setInfo);
	}

	/// <summary>
	/// Without DH, a pitcher may not move into a Max-position destination, nor a Max-position
	/// batter swap with a pitcher; after that, the same penalty confirmation as the DH path
	/// applies.
	/// </summary>
	void ChangeLineupBatterByDHx()
	{
		// 투수가 타자 포지션으로 옮기려고 할때 예외처리(불가능)
		if (setInfo.destPlayer.batterPosition == PlayerPosition.Max && setInfo.srcPlayer.isPitcher)
		{
			MessageBoxUI.Open(MsgType.Ok, 925236, null, NotiType.Notification);
			return;
		}

		// 타자가 투수 포지션으로 옮기려고 할때 예외처리(불가능)
		if (setInfo.srcPlayer.batterPosition == PlayerPosition.Max && setInfo.destPlayer.isPitcher)
		{
			MessageBoxUI.Open(MsgType.Ok, 925236, null, NotiType.Notification);
			return;
		}

		if (setInfo.destPlayer.batterPosition == PlayerPosition.Max ||
			setInfo.srcPlayer.batterPosition == PlayerPosition.Max)
		{
			// 패널티로 인한 조건처리
			if (IsPanaltyPosition(setInfo) == true)
			{
				MessageBoxUI.Open(MsgType.OkCancel, OnMsgSwapLineup, NotiType.Question, 925207, 925267);
				return;
			}
		}

		sceneProtocol.OnSend_R_TEAMCARD_SWAPLINEUP(setInfo);
	}

	void OnMsgSwapLineup(MsgID id)
	{
		if (id == MsgID.Ok)
		{
			sceneProtocol.OnSend_R_TEAMCARD_SWAPLINEUP(setInfo);
		}
	}

	/// <summary>
	/// Returns false only when the swap player's stat at the main player's position is zero or less
	/// and both players have a main position other than None. Example: a stat of 0 at SS with both
	/// main positions set gives false; if either main position is None, it gives true.
	/// </summary>
	bool IsSatisfyByBatterPosition(PlayerBase mainPlayer, PlayerBase swapPlayer)
	{
		// 1. 스왑 선수가 해당 포지션을 소화할 수있는지 체크
		if (swapPlayer.GetPositionStat(mainPlayer.batterPosition) <= 0)
		{
			if (mainPlayer.mainPosition != PlayerPosition.None && swapPlayer.mainPosition != PlayerPosition.None)
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Returns the whole lineup, or null if the roster is missing; IsSatisfyByPlayerNo tolerates
	/// the null.
	/// </summary>
	List<PlayerBase> GetPlayerLineupList()
	{
		Roster roster = rosterMgr.FindRoster(setInfo.rosterNo);
		if (roster == null)
			return null;

		return roster.GetLineupPlayers();
	}

	List<PlayerBase> GetPitcherLineupList()
	{
		Roster roster = rosterMgr.FindRoster(setInfo.rosterNo);
		if (roster == null)
			return null;

		return roster.GetLineupPitchers();
	}

	List<PlayerBase> GetBatterLineupList()
	{
		Roster roster = rosterMgr.FindRoster(setInfo.rosterNo);
		if (roster == null)
			return null;

		// The DH lineup uses the no-argument call, and the non-DH lineup passes 0.
		if (setInfo.isDH)
			return roster.GetLineupBatters();

		return roster.GetLineupBatters(0);
	}

	/// <summary>
	/// Only the Pitcher type gets non-roster pitchers; Batter and Staff both get non-roster
	/// batters.
	/// </summary>
	List<PlayerBase> GetInventoryList(int rosterNo)
	{
		// 선발 투수 라인업 일 경우
		if (setInfo.lineupType == TeamManage.Roster.LineupType.Pitcher)
			return cardMgr.GetNonRosterPitchers(rosterNo);

		return cardMgr.GetNonRosterBatters(rosterNo);
	}

	// 라인업에 있는 선수와 인벤토리에 있는 선수의 번호가 같은지 체크
	bool IsSatisfyByPlayerNo()
	{
		// UID가 다른 상태에서 번호가 같은 경우는 무조건 변경
		if (setInfo.destPlayer.uniqueID != setInfo.srcPlayer.uniqueID &&
			setInfo.destPlayer.playerNO == setInfo.srcPlayer.playerNO)
			return true;

		List<PlayerBase> lineup = GetPlayerLineupList();
		if (lineup != null)
		{
			foreach (PlayerBase pb in lineup)
			{
				if (pb.playerNO == setInfo.srcPlayer.playerNO)
					return false;
			}
		}

		return true;
	}

	void OnClickSort()
	{
		rosterUI.uiSortBox.Apply(setInfo.sortType);
	}

	/// <summary>
	/// The filter box offers pitcher filters in pitcher view. In batter view it offers the Usable
	/// set once a destination is picked, and batter positions otherwise.
	/// </summary>
	void OnClickFilter()
	{
		if (setInfo.isPitcherType)
		{
			rosterUI.uiPosFilterBox.Apply(setInfo, TeamManage.Roster.FilterContents.Pitcher);
		}
		else if (setInfo.isDestCard)
		{
			rosterUI.uiPosFilterBox.Apply(setInfo, TeamManage.Roster.FilterContents.Usable);
		}
		else
		{
			rosterUI.uiPosFilterBox.Apply(setInfo, TeamManage.Roster.FilterContents.Batter);
		}
	}

	/// <summary>
	/// Sorting and filtering from the inventory boxes only re-filter the inventory grid and close
	/// the box; the step is unchanged.
	/// </summary>
	void OnSortByInven(TeamManage.Roster.PlayerSortType type, bool forced)
	{
		setInfo.SetSortType(type);
		rosterUI.uiInvenGroup.RefreshFilter(setInfo);
		rosterUI.uiSortBox.CloseSortUI();
	}

	void OnFilterByInven(TeamManage.Roster.PositionFilterType type, bool forced)
	{
		setInfo.SetFilterType(type);
		rosterUI.uiInvenGroup.RefreshFilter(setInfo);
		rosterUI.uiPosFilterBox.CloseFiterUI();
	}

	/// <summary>
	/// Wait resets to the plain pitcher or batter filter. In Select, a pitcher-view lineup
	/// destination narrows the list to its main position's filter, and a batter-view destination
	/// shows Usable cards. Change leaves the filter as it is.
	/// </summary>
	void SetFilterTypeByStepType()
	{
		switch (setInfo.stepType)
		{
			case TeamManage.Roster.StepType.Wait:
				setInfo.SetFilterType(setInfo.isPitcherType == true ? TeamManage.Roster.PositionFilterType.PosPitcher : TeamManage.Roster.PositionFilterType.PosBatter);
				break;

			case TeamManage.Roster.StepType.Select:
				{
					if (setInfo.isPitcherType)
					{
						if (setInfo.isDestCard == true && setInfo.destSelType == TeamManage.Roster.SelectCardType.Lineup)
						{
							TeamManage.Roster.PositionFilterType type = ConvertPositionFilterTypeByMainPosition(setInfo.destPlayer);

							setInfo.SetFilterType(type);
						}
						else
						{
							setInfo.SetFilterType(setInfo.isPitcherType == true ? TeamManage.Roster.PositionFilterType.PosPitcher : TeamManage.Roster.PositionFilterType.PosBatter);
						}
					}
					else
					{
						// 타자는 활용 가능 목록으로
						if (setInfo.isDestCard)
							setInfo.SetFilterType(TeamManage.Roster.PositionFilterType.Usable);
						else
							setInfo.SetFilterType(setInfo.isPitcherType == true ? TeamManage.Roster.PositionFilterType.PosPitcher : TeamManage.Roster.PositionFilterType.PosBatter);
					}
				}
				break;

			case TeamManage.Roster.StepType.Change:
				break;
		}
	}

	/// <summary>
	/// Fielding positions map one-to-one to filters, and pitcher positions go by lineup slot;
	/// anything else, including None, gives Usable.
	/// </summary>
	TeamManage.Roster.PositionFilterType ConvertPositionFilterTypeByMainPosition(PlayerBase player)
	{
		switch (player.mainPosition)
		{
			case PlayerPosition.DH:
				return TeamManage.Roster.PositionFilterType.PosDH;

			case PlayerPosition.C:
				return TeamManage.Roster.PositionFilterType.PosC;

			case PlayerPosition.FB:
				return TeamManage.Roster.PositionFilterType.Pos1B;

			case PlayerPosition.SB:
				return TeamManage.Roster.PositionFilterType.Pos2B;

			case PlayerPosition.TB:
				return TeamManage.Roster.PositionFilterType.Pos3B;

			case PlayerPosition.SS:
				return TeamManage.Roster.PositionFilterType.PosSS;

			case PlayerPosition.LF:
				return TeamManage.Roster.PositionFilterType.PosLF;

			case PlayerPosition.CF:
				return TeamManage.Roster.PositionFilterType.PosCF;

			case PlayerPosition.RF:
				return TeamManage.Roster.PositionFilterType.PosRF;

			case PlayerPosition.SP:
			case PlayerPosition.RP:
			case PlayerPosition.CP:
				return GetPitcherFilterType(player);
		}

		return TeamManage.Roster.PositionFilterType.Usable;
	}

	/// <summary>
	/// Pitcher slots 0 to 4 map to SP, 5 to 9 to RP, and 10 and above to CP. Example: pitcherIndex
	/// 7 gives PosRP.
	/// </summary>
	TeamManage.Roster.PositionFilterType GetPitcherFilterType(PlayerBase player)
	{
		if (player == null)
			return TeamManage.Roster.PositionFilterType.Usable;

		if (player.pitcherIndex < 5)
			return TeamManage.Roster.PositionFilterType.PosSP;
		else if (player.pitcherIndex < 10)
			return TeamManage.Roster.PositionFilterType.PosRP;
		else
			return TeamManage.Roster.PositionFilterType.PosCP;
	}

	/// <summary>
	/// When the card is one side of a selected pair, a comparison opens, always with the
	/// destination first and the source second. If the other card is not found, no box opens. The
	/// box's change buttons reuse the same handlers as the grid buttons.
	/// </summary>
	void OnClickPlayerDetail(int uID)
	{
		PlayerDetailBoxUI boxUI = null;

		PlayerBase pb = cardMgr.FindCard(uID);
		if (pb != null)
		{
			//투수-타자 스왑이 일어나기때문에 변경된 옵션을 제일 먼저 적용시켜줘야 한다.
			PlayerBase basePb = null;
			if (setInfo.destUID == uID && setInfo.isSrcCard)
			{
				basePb = cardMgr.FindCard(setInfo.srcUID);
				if(basePb != null)
					boxUI = PlayerDetailBoxUI.OpenCompare(setInfo.rosterNo, pb, basePb);
			}
			else if (setInfo.srcUID == uID && setInfo.isDestCard)
			{
				basePb = cardMgr.FindCard(setInfo.destUID);
				if (basePb != null)
					boxUI = PlayerDetailBoxUI.OpenCompare(setInfo.rosterNo, basePb, pb);
			}
			else
			{
				boxUI = PlayerDetailBoxUI.OpenDetail(pb);
			}
				
			if (null != boxUI)
			{
				boxUI.onChangePlayer = OnClickPlayerChange;
				boxUI.onChangePosition = OnClickPositionChange;
			}
		}
	}

	void OnClickTeamEquip()
	{
		// 유니폼 UI와 연결
		sceneMgr.Change(TeamManageSubScene.Type.TeamUniform, true);
	}

	public void OnClickTeamDeck()
	{
		// The box's apply and init callbacks are routed to OnTeamDeckApply and OnTeamDeckInit,
		// both of which send for this roster.
		TeamDeckSynergyBoxUI ui = TeamDeckSynergyBoxUI.Open(setInfo.rosterNo, TeamDeckSynergyBoxUI.eType.SynergyUI);
		if (null != ui)
		{
			ui.onTeamDeckApply = OnTeamDeckApply;
			ui.onTeamDeckInit = OnTeamDeckInit;
		}
	}

	/// <summary>
	/// Sets the chosen deck into the roster's teamDeckIDs value and sends it. The byte cast holds
	/// because roster numbers are 1 or 2.
	/// </summary>
	void OnTeamDeckApply(TeamDeckData data)
	{
		Roster roster = rosterMgr.FindRoster(setInfo.rosterNo);
		if (roster != null)
		{
			TeamDeck.IDs teamDeckIds = roster.teamDeckIDs;
			teamDeckIds.SetDeckID(data);

			sceneProtocol.OnSend_R_TEAMDECK_REGIST(teamDeckIds, (byte)setInfo.rosterNo);
		}
	}

	/// <summary>
	/// The roster lookup only gates the send; the request carries new IDs built from four zero
	/// arguments.
	/// </summary>
	void OnTeamDeckInit()
	{
		Roster roster = rosterMgr.FindRoster(setInfo.rosterNo);
		if (roster != null)
		{
			TeamDeck.IDs teamDeckIds = new TeamDeck.IDs(0, 0, 0, 0);

			sceneProtocol.OnSend_R_TEAMDECK_REGIST(teamDeckIds, (byte)setInfo.rosterNo);
		}
	}

	/// <summary>
	/// Opens the recruit scene with argument 1; the auction button opens the same scene with 0.
	/// </summary>
	void OnClickTeamPrice()
	{
		// 구단 가격표 출력
		// UI 창 출력
		AppScene.Load(SceneType.PlayerRecruitScene, 1, false);
	}

	void OnClickPlayerRecharter(int uID)
	{
		Recharter.OnRecharterPlayer(uID, null);
	}

	void OnClickPlayerRecharter(List<int> uIDs)
	{
		Recharter.OnRecharterPlayer(uIDs, null);
	}

	void OnClickMovePlayerAuction()
	{
		AppScene.Load(SceneType.PlayerRecruitScene, 0, false);
	}

	void OnClickMoveShop()
	{
		// 상점 페이지 이동
		ShopPopUp.Open(0, 0);
	}

	/// <summary>
	/// Passes the current view and DH flag so the preview matches the screen; a long press there
	/// opens the same detail box.
	/// </summary>
	void OnClickPreview()
	{
		Roster roster = rosterMgr.FindRoster(setInfo.rosterNo);
		if (roster != null)
		{
			TeamManagePreviewBoxUI boxUI = TeamManagePreviewBoxUI.Open(roster, setInfo.isPitcherType, setInfo.isDH);
			if (null != boxUI)
			{
				boxUI.onPressCard = OnClickPlayerDetail;
			}
		}
	}

	/// <summary>
	/// In Staff mode, the graph is shown without data being applied.
	/// </summary>
	public void OnClick_OpenGraph()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		rosterUI.uiGraph.SetActive(true);
		switch (setInfo.lineupType)
		{
			case TeamManage.Roster.LineupType.Pitcher: rosterUI.uiGraph.Apply(GetPitcherLineupList()); break;
			case TeamManage.Roster.LineupType.Batter: rosterUI.uiGraph.Apply(GetBatterLineupList()); break;
		}

		rosterUI.SetEnableGraphOpenBtn(!rosterUI.uiGraph.isActive);
	}

	public void OnClick_CloseGraph()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		rosterUI.uiGraph.SetActive(false);
		rosterUI.SetEnableGraphOpenBtn(!rosterUI.uiGraph.isActive);
	}

	/// <summary>
	/// Slots that allow an equip-2 type open the staff detail box with the switch callback; any
	/// other slot opens the shop.
	/// </summary>
	public void OnClick_StaffDetailInfoBox(StaffPosition position)
	{
		StaffRoster roster = staffMgr.FindRoster(setInfo.rosterNo);
		if (roster == null)
			return;

		if(roster.IsEquip2SlotType((int)position) == true)
		{
			StaffDetailBoxUI.Open(roster[(int)position], setInfo.rosterNo, OnClickSwitch);
		}
		else
		{
			ShopPopUp.Open(0, 0);
		}
	}

	void OnClickAutoLineup()
	{
		switch (setInfo.lineupType)
		{
			case TeamManage.Roster.LineupType.Pitcher:
				{
					// The pitcher result must have at least 11 entries and differ from the current
					// lineup; every entry is flagged as DH before sending.
					List<OptimizerData> list = LineupOptimizer.PitcherOptimize(cardMgr.GetUsableAutoOptimazerPitchers(setInfo.rosterNo));
					if (null == list || list.Count < 11)
					{
						MessageUI.Active(925225);
						return;
					}

					Roster myroster = rosterMgr.FindRoster(setInfo.rosterNo);
					if (myroster == null)
						return;

					if (IsSatisfyByOptimizeLineup(myroster, list) == false)
					{
						MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 925225);
						return;
					}

					List<OptimizerData> temp = new List<OptimizerData>();
					foreach (OptimizerData data in list)
					{
						data.isDH = true;
						temp.Add(data);
					}

					sceneProtocol.OnSend_R_LINEUP_OPTIMIZE(setInfo.rosterNo, setInfo.lineupType, temp);
				}
				break;

			case TeamManage.Roster.LineupType.Batter:
				{
					// Both DH and non-DH batter lineups are optimized and need at least 14 and 15
					// entries respectively. Only the list for the current DH mode must differ from
					// the roster.
					List<OptimizerData> listDHo = LineupOptimizer.BatterOptimize(cardMgr.GetUsableAutoOptimazerBatters(setInfo.rosterNo), true);
					List<OptimizerData> listDHx = LineupOptimizer.BatterOptimize(cardMgr.GetUsableAutoOptimazerBatters(setInfo.rosterNo), false);

					if (null == listDHo || null == listDHx || listDHo.Count < 14 || listDHx.Count < 15)
					{
						MessageUI.Active(925258);
						return;
					}

					Roster myroster = rosterMgr.FindRoster(setInfo.rosterNo);
					if (myroster == null)
						return;

					// 옵티마이져 결과가 현재 라인업과 같은지 체크. True 일 경우는 예외
					if (setInfo.isDH)
					{
						if (false == IsSatisfyByOptimizeLineup(myroster, listDHo))
						{
							MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 925258);
							return;
						}
					}
					else
					{
						if (false == IsSatisfyByOptimizeLineup(myroster, listDHx))
						{
							MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 925226);
							return;
						}
					}

					// 판별 체크.
					List<OptimizerData> temp = new List<OptimizerData>();
					// The DH list is always sent; the non-DH list is appended only when
					// Config.isWithoutDH is set.
					foreach (OptimizerData data in listDHo)
					{
						data.isDH = true;
						temp.Add(data);
					}

					if (Config.isWithoutDH == true)
					{
						foreach (OptimizerData data in listDHx)
						{
							data.isDH = false;
							temp.Add(data);
						}
					}

					// When both lists use the same players, the request goes out at once;
					// otherwise the user confirms first.
					if (IsEqaulsByBatterLineup(listDHo, listDHx) == true)
					{
						sceneProtocol.OnSend_R_LINEUP_OPTIMIZE(setInfo.rosterNo, setInfo.lineupType, temp);
					}
					else
					{
						// When the DH and non-DH results use different players, the user is asked
						// to confirm; the confirm handler sends tempRosterNo and tempOptiList,
						// which are stored here.
						tempRosterNo = setInfo.rosterNo;
						tempOptiList = temp;
						MessageBoxUI.Open(MsgType.OkCancel, OnMsgAutoLineup, NotiType.Question,  0, 925228);
					}
				}
				break;

			default:
				break;
		}
	}

	/// <summary>
	/// Uses the stored roster number, but reads lineupType at the moment the reply comes in.
	/// </summary>
	void OnMsgAutoLineup( MsgID id )
	{
		if( id == MsgID.Ok )
			sceneProtocol.OnSend_R_LINEUP_OPTIMIZE( tempRosterNo, setInfo.lineupType, tempOptiList );
	}

	/// <summary>
	/// True when every DH entry's player appears exactly once among the non-null non-DH entries;
	/// extra non-DH entries are not checked. Example: DH {1,2} with non-DH {1,2,3} gives true, and
	/// non-DH {1,1,2} gives false.
	/// </summary>
	bool IsEqaulsByBatterLineup(List<OptimizerData> listDHo, List<OptimizerData> listDHx)
	{
		foreach (OptimizerData lst1Data in listDHo)
		{
			bool bfind = false;

			foreach (OptimizerData lst2Data in listDHx)
			{
				if (lst2Data.playerBase == null)
					continue;

				// find same uid
				if (lst1Data.playerBase.uniqueID == lst2Data.playerBase.uniqueID)
				{
					if (bfind)
					{
						// dulpicated
						return false;
					}

					bfind = true;
				}
			}

			if (bfind == false)
			{
				// not find pair
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Returns true when the optimizer result differs from the roster, meaning a missing player or
	/// a changed index or position; it returns false when everything matches, and callers treat
	/// that as nothing to change. Batter entries with uniqueId 0 are skipped. Example: uid 55 at
	/// index 3 while the roster has it at 4 gives true.
	/// </summary>
	bool IsSatisfyByOptimizeLineup(Roster roster, List<OptimizerData> list)
	{
		if (roster == null)
			return false;

		bool result = true;
		foreach (OptimizerData data in list)
		{
			PlayerBase pb = null;

			if (setInfo.lineupType == TeamManage.Roster.LineupType.Pitcher)
			{
				pb = roster.GetLineupPitcher(data.uniqueId);
				if (pb != null)
				{
					if (pb.pitcherIndex != data.lineupIndex ||
						pb.pitcherPosition != data.position)
					{
						result = false;
						break;
					}
				}
				else
				{
					result = false;
					break;
				}
			}
			else
			{
				if (data.uniqueId == 0)
					continue;

				if (setInfo.isDH)
					pb = roster.GetLineupBatter(data.uniqueId);
				else
					pb = roster.GetLineupBatter(data.uniqueId, 0);

				if (pb != null)
				{
					if (pb.batterIndex != data.lineupIndex ||
						pb.batterPosition != data.position)
					{
						result = false;
						break;
					}
				}
				else
				{
					result = false;
					break;
				}
			}
		}

		return !result;
	}

	void OnClickSwitch(int nUniqueID)
	{
		// Used both by the wait step's switch button and by the staff detail box.
		sceneProtocol.OnSend_R_STAFF_CARD_SWITCH(nUniqueID);
	}
}
