/*
 * Drives the main survival screen. Enter takes the main UI from the scene UI, wires each of its
 * click callbacks to a handler here, fills it from the survival manager's rank, play and reward
 * data, and registers a refresh that redraws only the reward panel. Exit deactivates the UI and
 * removes that registration. Each handler does one of three things: it opens a popup box, sends a
 * request through sceneProtocol, or shows a message and stops when a precondition fails. Play and
 * Retry both refuse while the basic reward, or a purchased premium reward, reports IsNotRecv.
 */
using System;

public class SurvivalMainScene : SurvivalSubScene
{
	public SurvivalMainScene(SurvivalScene root)
		: base(root, SurvivalSubScene.Type.Main, false, true)
	{
	}

	public SurvivalMainSceneUI	ui		{ get; private set; }

	/// <summary>
	/// These properties read through to survivalMgr on every access, so Apply and the click checks
	/// see whatever objects the manager holds at that moment.
	/// </summary>
	public Survival.PlayInfo	playInfo	{ get { return survivalMgr.playInfo; } }
	public Survival.RankInfo	rankInfo	{ get { return survivalMgr.rankInfo; } }

	public Survival.VicRewardInfo basicRewardInfo	{ get { return survivalMgr.basicRewardInfo; } }
	public Survival.VicRewardInfo premiumRewardInfo { get { return survivalMgr.premiumRewardInfo; } }
	
	public override void Enter()
	{
		base.Enter();

		// The as-cast yields null if the active UI is of another type, and then no callbacks are
		// wired.
		ui = sceneUI.ActiveUI(SurvivalSubScene.Type.Main) as SurvivalMainSceneUI;
		if (null != ui)
		{	
			ui.onClickLineup		= OnClickLineup;
			ui.onClickRankAdd		= OnClickRankAdd;
			ui.onClickRankReward	= OnClickRankReward;

			ui.onClickPlay			= OnClickPlay;
			ui.onClickRetry			= OnClickRetry;

			ui.onClickBasic			= OnClickBasic;
			ui.onClickPremium		= OnClickPremium;
			ui.onClickNonePremium	= OnClickNonePremium;

			ui.onClickRewardItem	= OnClickRewardItem;
		}

		Apply();

		// Registered under a fixed key so Exit can remove it by the same key. The handler redraws
		// only the reward panel, not the rank or play state.
		RefreshUI.Register("SurvivalPremiumRefresh", RefreshType.Survival_Premium_Close, RefreshReward, false);
	}

	public override void Exit()
	{
		sceneUI.InActiveUI(SurvivalSubScene.Type.Main);
		ui = null;

		RefreshUI.Remove("SurvivalPremiumRefresh");

		base.Exit();
	}

	public override bool OnBack()
	{
		return false;
	}

	public void Apply()
	{
		ui.Apply(rankInfo, playInfo, basicRewardInfo, premiumRewardInfo);
	}

	public void RefreshReward()
	{
		ui.RefreshReward(basicRewardInfo, premiumRewardInfo);
	}

	public void OnClickBasic()
	{
		var box = SurvivalRewardPopupUI.Open(survivalMgr.basicRewardInfo, null);
		if (null != box)
			box.onOpenPremium = OnClickPremium;
	}

	public void OnClickPremium()
	{
		sceneProtocol.OnSend_R_SURVIVAL_PREMIUM_GOODS();
	}

	public void OnClickNonePremium()
	{
		// The premium goods request is sent only when the best win count is above zero; otherwise
		// a message is shown instead.
		if (0 < survivalMgr.rankInfo.bestWinCount)
			sceneProtocol.OnSend_R_SURVIVAL_PREMIUM_GOODS();
		else
			MessageUI.Active(917128, 1.5f);
	}

	public void OnClickRewardItem(bool isPremium)
	{
		// The reward request carries the premium choice as a byte flag: 1 for premium, 0 for
		// basic.
		byte improve = (true == isPremium ? (byte)1 : (byte)0);
		sceneProtocol.OnSend_R_SURVIVAL_WIN_REWARD_RECV(improve);
	}

	public void OnClickLineup()
	{
		sceneProtocol.OnSend_R_SURVIVAL_LINEUP_INFO();
	}

	public void OnClickRankAdd()
	{
		SurvivalRankViewBoxUI.Open(rankInfo);
	}

	public void OnClickRankReward()
	{
		SurvivalRewardViewBoxUI.Open(rankInfo.rank);
	}

	public void OnClickPlay()
	{
		// Play stays blocked until the sleep-mode timer has expired.
		if (false == playInfo.sleepModeTimer.isExpire)
		{
			MessageUI.Active(917076);
			return;
		}

		// Unclaimed rewards block a new run. The premium reward counts only once it has been
		// purchased, so an unpurchased premium reward with IsNotRecv true does not block.
		if (true == basicRewardInfo.IsNotRecv() ||
			(premiumRewardInfo.isPurchase && true == premiumRewardInfo.IsNotRecv()))
		{
			MessageUI.Active(917055);
			return;
		}

		// The waiting box receives the join and cancel senders and calls the join sender itself
		// when its countdown ends.
		SurvivalMatchWaitingBoxUI.Open(
			rankInfo,
			playInfo,
			OnSendVersusJoinPacket,
			OnSendVersusCancelPacket
		);
	}

	public void OnClickRetry()
	{
		if (true == basicRewardInfo.IsNotRecv() ||
			(premiumRewardInfo.isPurchase && true == premiumRewardInfo.IsNotRecv()))
		{
			MessageUI.Active(917055);
			return;
		}

		// restartCostType is an int cast to the money enum. Only a point or cash cost is passed to
		// the message box; the other cost slot gets -1.
		var costType	= (E_GAME_MONEY)playInfo.restartCostType;
		bool isPoint	= costType == E_GAME_MONEY.eGM_POINT;
		bool isCash		= costType == E_GAME_MONEY.eGM_CASH;

		MessageBoxUI.Open(
			MsgType.OkCancel,
			(MsgID msgID) =>
			{
				if (MsgID.Ok != msgID)
					return;

				// If OpenMoveShopMessageBox returns false, the restart stops here; only a true
				// result lets the restart request go out.
				if( false == Manage.App.Utility.OpenMoveShopMessageBox( costType, playInfo.restartCostValue ) )
					return;

				OnSendRetry();
			},
			NotiType.Question,
			917001,
			917031,
			0, 0,
			(isCash ? playInfo.restartCostValue : -1), (isPoint ? playInfo.restartCostValue : -1)
		);
	}

	private void OnSendVersusJoinPacket()
	{
		sceneProtocol.OnSend_R_SURVIVAL_JOIN();
	}

	private void OnSendVersusCancelPacket()
	{
		sceneProtocol.OnSend_R_SURVIVAL_CANCEL();
	}

	private void OnSendRetry()
	{
		sceneProtocol.OnSend_R_SURVIVAL_RESTART();
	}
}
