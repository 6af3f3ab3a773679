/*
 * Drives the main screen of the versus mode. On Enter it activates the main UI, routes its click
 * delegates to handlers here, and registers a ticket refresh callback that Exit removes. On each
 * Execute call it redraws the season clock and advances the ticket counter, which grows locally
 * when the refill timer expires. Joining a match runs through several steps: a ticket check, a
 * recharter check, an optional confirmation, then a waiting box that sends the join packet. The
 * curVsInfo property holds the selected mode between a click and its message-box callback.
 */
using System.Collections.Generic;
using UnityEngine;

using Versus;
using Match;

public class VersusMainScene : VersusSubScene
{
	/// <summary>
	/// IVersusMode item saved by OnClickRosterChange so that OnApplyPlayRoster can update the same
	/// list item after confirmation.
	/// </summary>
	private IVersusMode		uiCurrVsMode;
	private bool			isSendPacket;

	public VersusMainScene( VersusScene root ) : base( root, VersusSubScene.Type.VersusMain )
	{
	}

//Property ------------------------------------------------------------
	public VersusMainSceneUI	versusMainUI{get;private set;}
	public VersusInfo			curVsInfo {get;private set;}

//Main Function ---------------------------------------------------------
	public override void Enter()
	{
		base.Enter();

		versusMainUI = sceneUI.ActiveVersusMainUI();
		if( null != versusMainUI)
		{
			versusMainUI.onRule				= OnClickRuleChange;
			versusMainUI.onHistory			= OnClickRankHistory;
			versusMainUI.onRosterChange		= OnClickRosterChange;
			versusMainUI.onMatchJoin		= OnClickMatchJoin;
			versusMainUI.onPrevResult		= OnClickPrevResult;
			// Handlers are assigned before Apply, so clicks on the freshly built list already
			// reach this scene.
			versusMainUI.Apply(versusMgr);
		}

		isSendPacket = true;

		RefreshUI.Register("VersusTicket", RefreshType.Shop_Close, OnRefreshVersusTicket, false);
	}

	public override void Execute()
	{
		base.Execute();

		UpdateDateInfo();
		UpdateTicketInfo();
	}

	public override void Exit()
	{
		// The reference is dropped before the UI is deactivated; Refresh checks for null and then
		// does nothing.
		versusMainUI = null;
		sceneUI.InactiveVersusMainUI();

		RefreshUI.Remove("VersusTicket");

		base.Exit();
	}

	public override bool OnBack()
	{
		// Returning false here, while the match finish sub-scene returns true, makes back handling
		// differ between the two sub-scenes.
		return false;
	}

	public void Refresh()
	{
		if(null != versusMainUI)
		{
			versusMainUI.Refresh();
		}
	}

	private void UpdateDateInfo()
	{
		// isExpire is read each time, but the top bar is redrawn from vsDescInfo whatever the
		// result.
		bool bNext = versusMgr.vsDescInfo.seasonExpireTime.isExpire;
		if(bNext == false && !isSendPacket)
		{
			isSendPacket = true;
			return;
		}

		versusMainUI.uiTopBarBox.ApplyDateInfo(versusMgr.vsDescInfo);
	}

	public void UpdateTicketInfo()
	{
		// A full ticket count skips the refill check entirely, and the refill timer is hidden by
		// passing !bLimit below.
		bool bLimit = Versus.Utility.IsFullTicket(versusMgr.vsDescInfo.ticketCount);
		if (!bLimit)
		{
			bool bNext = versusMgr.vsDescInfo.ticketRefillTime.isExpire;
			if(bNext)
			{
				// Example: a count of 3 with an expired timer becomes 4, and the timer restarts
				// with ticketRefilleTime. If IsFullTicket now holds, the timer group is hidden on
				// this same call.
				versusMgr.vsDescInfo.ticketCount++;
				versusMgr.vsDescInfo.ticketRefillTime.Active(Versus.Utility.ticketRefilleTime);

				bLimit = Versus.Utility.IsFullTicket(versusMgr.vsDescInfo.ticketCount);
				// The new count is reported to the server only once the descriptor is initialized;
				// before that, only the local count changes.
				if(versusMgr.vsDescInfo.isInitialize)
				{
					sceneProtocol.OnSene_R_VERSUS_TICKET(versusMgr.vsDescInfo.ticketCount);
				}
			}
		}
		versusMainUI.uiTopBarBox.ApplyTicketInfo(versusMgr.vsDescInfo, !bLimit);
	}

	//Click Event ---------------------------------------------------
	private void OnClickRuleChange(eModeType eMode, GameRule eRule, eInningType inningType)
	{
		VersusInfo vsInfo = versusMgr.GetVersusInfo(eMode);
		// Rule clicks for a mode that has no info or no set info are ignored.
		if (vsInfo == null || vsInfo.setInfo == null) return;

		vsInfo.setInfo.SetGameRule(eRule);
		vsInfo.setInfo.SetPlayInning(inningType);
	}

	private void OnClickRankHistory(PlayType ePlay)
	{
		// Two requests go out together: the first page of the rank-point ranking for the play
		// type, and the player record.
		sceneProtocol.OnSene_R_VERSUS_RANKING_USER(ePlay, eRankType.RankPoint, 1);
		sceneProtocol.OnSend_R_VERSUS_PLAYER_RECORD();
	}

	private void OnClickRosterChange(eModeType eMode, IVersusMode uiVsMode)
	{
		curVsInfo = versusMgr.GetVersusInfo(eMode);
		// curVsInfo has already been overwritten, even when this check returns early.
		if (curVsInfo == null || curVsInfo.setInfo == null) return;

		uiCurrVsMode = uiVsMode;
		MessageBoxUI.Open(MsgType.OkCancel, OnApplyPlayRoster, NotiType.Question, 911150, 911151);
	}

	/// <summary>
	/// Confirmation callback for the roster prompt. It relies on curVsInfo and uiCurrVsMode saved
	/// by OnClickRosterChange.
	/// </summary>
	void OnApplyPlayRoster(MsgID id)
	{
		if (id == MsgID.Ok)
		{
			// GetChangeRoster returns the roster to switch to. Data and UI are written only when
			// it differs from the current one.
			int number = Manage.Utility.GetChangeRoster(curVsInfo.setInfo.playRoster);
			if (number != curVsInfo.setInfo.playRoster)
			{
				curVsInfo.setInfo.SetPlayRoster(number);
				if (uiCurrVsMode != null)
				{
					uiCurrVsMode.SetRoster(number);
				}
			}
		}
	}

	private void OnClickPrevResult(eModeType eMode)
	{
		switch (eMode)
		{
			case eModeType.Action:
				// The previous-result flag is cleared before RefreshUI, so the rebuilt list no
				// longer offers the result for this mode.
				versusMgr.vsAction.SetPrevResult(false);
				scene.RefreshUI();

				VersusWeeklyRewardBoxUI ui1 = VersusWeeklyRewardBoxUI.Open(versusMgr.vsAction);
				break;
			case eModeType.Simulation:
				versusMgr.vsSimulation.SetPrevResult(false);
				scene.RefreshUI();

				VersusWeeklyRewardBoxUI ui2 = VersusWeeklyRewardBoxUI.Open(versusMgr.vsSimulation);
				break;
		}
		// The end log is sent for any mode, including ones that match neither case above.
		OnLog_VersusEndLog(eMode);
	}

	void OnLog_VersusEndLog(Versus.eModeType eMode)
	{
		// This local shadows the curVsInfo property, so logging leaves the selection used by the
		// join flow unchanged.
		VersusInfo curVsInfo = versusMgr.GetVersusInfo(eMode);

		Log.LogStringUtility cond = new Log.LogStringUtility();
		foreach (Versus.RewardInfo.GoalResult result in curVsInfo.rewardInfo.goldResults)
		{
			// Goal results missing any link in result, goalInfo or goalData are skipped, so they
			// add nothing to either logged list.
			if (result == null || result.goalInfo == null || result.goalInfo.goalData == null)
				continue;

			// Each goal is re-evaluated against the mode info before isSatisfy is read, so the
			// logged flag is current.
			result.goalInfo.Refresh(curVsInfo);
			cond.Add("GoalID", result.goalInfo.goalData.uID);
			cond.Add("IsSatisfy", result.goalInfo.isSatisfy ? 1 : 0);
		}
		Singleton<UserBase>.Inst.InitPrevExchange();
		// GoalID and IsSatisfy entries are each joined with commas, in the same order, so the two
		// lists line up position by position.
		Log.LogSystem.OnSend_VersusEnd_Log((int)curVsInfo.modeType,
			curVsInfo.resultInfo.rank_Point, curVsInfo.resultInfo.rank_Team, curVsInfo.resultInfo.rank_Successive,
			curVsInfo.resultInfo.rank_AVG, curVsInfo.resultInfo.rank_HomeRun, curVsInfo.resultInfo.rank_ERA, curVsInfo.resultInfo.rank_StrikeOut,
			cond.ToString("GoalID", Log.LogStringUtility.StringFormat.Comma), cond.ToString("IsSatisfy", Log.LogStringUtility.StringFormat.Comma));
	}

	private void OnClickModeManage(eModeType eMode)
	{
		VersusInfo vsInfo = versusMgr.GetVersusInfo(eMode);
		TeamRecord vsRecord = vsInfo == null ? null : versusMgr.GetVersusRecord(vsInfo.setInfo.playType);
	}

	void OnChangeLineup()
	{
		MessageBoxUI.Open(MsgType.OkCancel, OnChangeLineup, NotiType.Alert, 912048, 912049);
	}

	void OnChangeLineup(MsgID id)
	{
		if (id == MsgID.Ok)
		{
		}
	}

	public void OnClickMatchJoin(eModeType eMode)
	{
		// With zero or fewer tickets, the join stops and an OkCancel prompt offers the item shop
		// through OnMsgItemShop.
		if (versusMgr.vsDescInfo.ticketCount <= 0)
		{
			MessageBoxUI.Open(MsgType.OkCancel, OnMsgItemShop, NotiType.Question, 911005, 912042);
			return;
		}	

		// The mode type is stored before dispatch. Modes other than Action and Simulation still
		// set it but start no join.
		versusMgr.SetModeType(eMode);
		switch (eMode)
		{
		case eModeType.Action: ApplyMatchJoin(versusMgr.vsAction); break;
		case eModeType.Simulation: ApplyMatchJoin(versusMgr.vsSimulation); break;
		}
	}

	public void OnMsgItemShop(MsgID id)
	{
		if (id == MsgID.Ok)
		{
			ShopPopUp.Open(ShopTabName.eST_Item, 0);
		}
	}

	void ApplyMatchJoin(VersusInfo vsInfo)
	{
		// The chosen mode is saved here because OnStopPlayerRecharter and OnSendVersusJoinPacket
		// read it later.
		curVsInfo = vsInfo;

		int nPlayerCount = 0;
		List<PlayerBase> playerRecharters = null;
		// A positive nPlayerCount blocks the join with a message. Otherwise, a non-empty
		// playerRecharters list goes through the recharter box before the match can start.
		Manage.Utility.GetRecharterPlayerList(vsInfo.playRoster, 5, out playerRecharters, out nPlayerCount);
		if( 0 < nPlayerCount)
		{
			MessageUI.Active (912032, 3);
			return;
		}

		if (0 < playerRecharters.Count)
		{
			PlayerRecharterBoxUI ui = PlayerRecharterBoxUI.Open(playerRecharters);
			if( null != ui)
			{
				// Confirming a recharter goes to the root scene. Cancelling comes back to
				// OnStopPlayerRecharter, which decides whether the match may still start.
				ui.onRecharterOK = scene.OnSendPlayerRecharter;
				ui.onRecharterCancel = OnStopPlayerRecharter;
			}
		}
		else
		{
			OnStartMatch();
		}
	}

	void OnStopPlayerRecharter()
	{
		// If no contract-ended player remains in the roster, the user may confirm starting anyway.
		// If one remains, an OK-only alert is shown and the join stops.
		if(curVsInfo != null && !Manage.Utility.IsExistsContractEndPlayer(curVsInfo.playRoster))
		{
			MessageBoxUI.Open(MsgType.OkCancel, OnCheckMatchStart, NotiType.Question, 911094, 911095);
		}
		else
		{
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 911096, 911097);
		}
	}

	void OnCheckMatchStart(MsgID id)
	{
		if (id == MsgID.Ok)
		{
			OnStartMatch();
		}
	}

	void OnStartMatch()
	{
		// The join packet is sent through the waiting box's callback, not directly here.
		// Cancelling in the box sends the cancel packet.
		VersusMatchWaitingBoxUI ui = VersusMatchWaitingBoxUI.Open(OnSendVersusJoinPacket);
		if (ui != null)
		{
			ui.onCancelEvent = OnSendVersusCancel;
		}
	}

	void OnSendVersusJoinPacket()
	{
		// curVsInfo must have been set by ApplyMatchJoin before the waiting box invokes this.
		sceneProtocol.OnSend_R_VERSUS_JOIN(curVsInfo.setInfo);
	}


	void OnSendVersusCancel()
	{
		sceneProtocol.OnSend_R_VERSUS_CANCEL();
	}

	void OnRefreshVersusTicket()
	{
	}
}
