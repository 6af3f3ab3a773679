/*
 * Builds the play selection panel with free, gold and diamond buttons and turns button clicks into
 * play requests. Apply fills the titles, every cost button and the visible groups from the
 * RouletteManager singleton. Refresh redraws only the gold max button and visibility, and Adjust
 * toggles event markers. Update rewrites the free-play countdown each frame. Each paid click
 * handler checks the player's balance against the computed cost and either opens a shop prompt or
 * calls onClickPlay.
 */
using UnityEngine;
using System;
using Roulette;
using Roulette.App;
using Manage.App;
using Manage;

public class RoulettePlaySelectUI : UIBase
{
	[SerializeField] UILabel label_Title_Free;
	[SerializeField] UILabel label_Title_Gold;
	[SerializeField] UILabel label_Title_Diamond;
	[SerializeField] UILabel label_RemainTimer;
	[SerializeField] GameObject go_Free;
	[SerializeField] GameObject go_Gold;
	[SerializeField] GameObject go_Diamond;
	[SerializeField] CostButtonUI uiFree;
	[SerializeField] CostButtonUI uiGoldMin;
	[SerializeField] CostButtonUI uiGoldMax;
	[SerializeField] CostButtonUI uiDiamondMin;
	[SerializeField] CostButtonUI uiDiamondMax;
	/// <summary>
	/// Invoked with three ints: (1, 0, 1) for free play, (0, 1, count) for gold and (0, 0, count)
	/// for diamond.
	/// </summary>
	public Action<int, int, int> onClickPlay;

	private RouletteManager rouletteMgr { get { return Singleton<RouletteManager>.Inst; } }
	/// <summary>
	/// This value is shown as the count on the free button.
	/// </summary>
	private int freeCount { get { return LuckyBallDefineTBL.GetData(LuckyBallDefine.Roulette_Limit_Free_Seconds); } }

	public override void Init()
	{
		base.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Apply()
	{
		bool isEvent = rouletteMgr.bonusReward.isValid;

		UIUtil.SetLabel(label_Title_Free, 936143);
		UIUtil.SetLabel(label_Title_Diamond, 936144);
		SetRemainTimer();

		SetButton(uiFree, false);
		SetButton(uiGoldMin, false);
		// Only the two max buttons receive the event flag; the others take the default false, so
		// their event group is hidden.
		SetButton(uiGoldMax, true, isEvent);
		SetButton(uiDiamondMin, false);
		SetButton(uiDiamondMax, true, isEvent);
		SetActiveButtons();
	}

	public void Refresh()
	{
		SetGoldCount();
		SetActiveButtons();
	}

	public void Adjust()
	{
		bool isEvent = rouletteMgr.bonusReward.isValid;
		// Each max button is touched only when its mode is active in the manager.
		if(rouletteMgr.isGold)			uiGoldMax.SetActiveEvent(isEvent);
		if(rouletteMgr.isCash)		uiDiamondMax.SetActiveEvent(isEvent);
	}

	void Update()
	{
		SetRemainTimer();
	}

	void SetRemainTimer()
	{
		// After expiry the label keeps its last text; its visibility is governed by
		// SetActiveButtons.
		if(false == rouletteMgr.freeTimer.isExpire)
		{			
			UIUtil.SetLabel(label_RemainTimer, GetTime(rouletteMgr.freeTimer));
		}
	}

	void SetButton(CostButtonUI ui, bool isMany, bool isEvent = false)
	{
		switch(ui.type)
		{
		case PlayType.Free: 
			ui.SetCountLabel(936140, freeCount);
			break;
		case PlayType.Gold:
			// The gold max button is drawn by SetGoldCount, which reads goldCount and the event
			// flag itself, so isEvent is not used on this path.
			if(isMany)	SetGoldCount();
			else
			{
				long cost = GetCost(ui, rouletteMgr.goldUseMin);
				ui.Apply(rouletteMgr.goldUseMin, cost, isEvent);
			}
			break;
		case PlayType.Diamond:
			if(isMany)
			{
				long cost = GetCost(ui, rouletteMgr.diamondUseMax);
				ui.Apply(rouletteMgr.diamondUseMax, cost, isEvent);
			}
			else
			{				
				long cost = GetCost(ui, rouletteMgr.diamondUseMin);
				ui.Apply(rouletteMgr.diamondUseMin, cost, isEvent);
			}
			break;
		}
	}

	void SetGoldCount()
	{
		// Nothing is updated, including the gold title, when gold mode is off.
		if(false == rouletteMgr.isGold) return;

		int count = rouletteMgr.goldCount;
		long cost = GetCost(uiGoldMax, count);
		bool isEvent = rouletteMgr.bonusReward.isValid;
		uiGoldMax.Apply(count, cost, isEvent);

		// The title formats the current goldCount against goldUseMax.
		UIUtil.SetLabel(label_Title_Gold, Manage.Utility.GetStringFormat(936142, count.ToString(), rouletteMgr.goldUseMax.ToString()));
	}

	void SetActiveButtons()
	{
		UIUtil.SetActive(go_Free, rouletteMgr.isFreeMode);
		UIUtil.SetActive(go_Gold, rouletteMgr.isGold);
		UIUtil.SetActive(go_Diamond, rouletteMgr.isCash);
		// The timer label shows only outside free mode.
		UIUtil.SetActive(label_RemainTimer, false == rouletteMgr.isFreeMode);
	}

	long GetCost(CostButtonUI ui, int selCount)
	{
		switch(ui.type)
		{
		case PlayType.Gold:		
			int goldCost = LuckyBallDefineTBL.GetData(LuckyBallDefine.Roulette_NeedCost_GOLD_1);
			// Cost is count times the per-play table price; for example, 10 plays at 1000 gives
			// 10000. Free or any other type falls through to 0.
			return (selCount * goldCost);
		case PlayType.Diamond:	
			int diaCost = LuckyBallDefineTBL.GetData(LuckyBallDefine.Roulette_NeedCost_Cash_1);
			return (selCount * diaCost);
		}

		return 0;
	}

	public string GetTime(ExpireTimer timer)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		
		// Pieces are appended only above each threshold, each followed by a space. Example: 3725
		// seconds yields hour, minute and second pieces; 45 seconds yields only seconds; zero or
		// less uses string 970685 with 0.
		if(3600f < timer.totalSeconds)	sb.Append(Manage.Utility.GetStringFormat(936145, timer.hours)).Append(" ");
		if(60f < timer.totalSeconds)	sb.Append(Manage.Utility.GetStringFormat(936146, timer.minutes)).Append(" ");
		if(0f < timer.totalSeconds)		sb.Append(Manage.Utility.GetStringFormat(936147, timer.seconds)).Append(" ");
		else 							sb.Append(Manage.Utility.GetStringFormat(970685, 0)).Append(" ");		

		return (0 < sb.Length)? sb.ToString(): null;
	}

	#region ClickBtn
	public void OnClickFree()
	{
		if(null != onClickPlay)
		{
			onClickPlay(1, 0, 1);
		}
	}

	public void OnClickGoldMin()
	{
		int count = rouletteMgr.goldUseMin;
		long cost = GetCost(uiGoldMin, count);

		// A short balance opens a shop prompt with the full cost and returns without calling
		// onClickPlay.
		if(Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT) < cost)
		{
			Manage.App.Utility.OpenMoveShopMessageBox(E_GAME_MONEY.eGM_POINT, cost, Manage.Utility.GetString(936150));
			return;
		}
		
		if(null != onClickPlay)
		{
			onClickPlay(0, 1, count);
		}
	}

	public void OnClickGoldMax()
	{
		// Uses goldCount, the same count SetGoldCount shows on this button, rather than
		// goldUseMax.
		int count = rouletteMgr.goldCount;
		long cost = GetCost(uiGoldMax, count);
		
		if(Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT) < cost)
		{
			Manage.App.Utility.OpenMoveShopMessageBox(E_GAME_MONEY.eGM_POINT, cost, Manage.Utility.GetString(936150));
			return;
		}
		
		if(null != onClickPlay)
		{
			onClickPlay(0, 1, count);
		}
	}

	public void OnClickDiaMin()
	{
		int count = rouletteMgr.diamondUseMin;
		long cost = GetCost(uiDiamondMin, count);

		// Diamond buttons check the eGM_CASH balance, while gold buttons check eGM_POINT.
		if(Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_CASH) < cost)
		{
			Manage.App.Utility.OpenMoveShopMessageBox(E_GAME_MONEY.eGM_CASH, cost, Manage.Utility.GetString(936150));
			return;
		}
		
		if(null != onClickPlay)
		{
			onClickPlay(0, 0, count);
		}
	}

	public void OnClickDiaMax()
	{
		int count = rouletteMgr.diamondUseMax;
		long cost = GetCost(uiDiamondMax, count);

		if(Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_CASH) < cost)
		{
			Manage.App.Utility.OpenMoveShopMessageBox(E_GAME_MONEY.eGM_CASH, cost, Manage.Utility.GetString(936150));
			return;
		}
		
		if(null != onClickPlay)
		{
			onClickPlay(0, 0, count);
		}
	}
	#endregion

	/// <summary>
	/// An inspector-edited group for each cost button; type picks the branch taken in SetButton and
	/// GetCost.
	/// </summary>
	[Serializable]
	public class CostButtonUI
	{
		public PlayType type;
		public UILabel label_Count;
		public UILabel label_Cost;
		public GameObject eventGroup;

		public void Apply(int count, long cost, bool isEvent)
		{
			UIUtil.SetLabel(label_Count, Manage.Utility.GetStringFormat(936141, count));
			UIUtil.SetLabel(label_Cost, Manage.Utility.GetMoneyText(cost, false));
			SetActiveEvent(isEvent);
		}

		public void SetCountLabel(int stringID, int count)
		{
			UIUtil.SetLabel(label_Count, Manage.Utility.GetStringFormat(stringID, count));
		}

		public void SetActiveEvent(bool isActive)
		{
			// eventGroup may be left unassigned, and then the event toggle does nothing.
			if(null != eventGroup)
			{
				UIUtil.SetActive(eventGroup, isActive);
			}
		}
	}

	public enum PlayType
	{
		Free,
		Gold,
		Diamond,
	}
}
