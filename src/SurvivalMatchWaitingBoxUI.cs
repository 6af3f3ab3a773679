/*
 * Match-waiting popup that counts down before requesting a match. Open activates the box, and
 * Apply stores the join and cancel callbacks, fills the info and rule labels, and starts a delay
 * timer of Versus.Utility.matchingSceneCount seconds. Update subtracts frame time and, when the
 * timer reaches zero, stops it and calls the join callback. Cancelling during the countdown only
 * closes the box, with no callback. After the join has fired, cancelling calls the cancel callback
 * and leaves the box open.
 */
using UnityEngine;

public class SurvivalMatchWaitingBoxUI : UIBase
{
	[SerializeField] private Unit.StringUIs				stringUIs;
	[SerializeField] private UILabel					label_MatchPlay;
	[SerializeField] private UILabel					label_Inning;

	[SerializeField] private SurvivalMainInfoUI			infoUI;

	private CustomTimer delayTimer;

	public dgOnUIEvent onSendPacket;
	public dgOnUIEvent onCancelEvent;

	public override void Init()
	{
		base.Init();

		delayTimer = new CustomTimer();

		if( null != infoUI )
			infoUI.Init();

		SetStaticUIs();
	}

	/// <summary>
	/// Routes the generic shut request through the same cancel path as the cancel button.
	/// </summary>
	public override bool Shuts()
	{
		AppSound.PlayUISound( UIEffectSound.Cancel );

		OnCancelEvent();

		return true;
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void OnClose()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);

		SetActive(false);
	}

	private void Update()
	{
		if (true == delayTimer.Active)
		{
			delayTimer.Time -= Time.deltaTime;

			// Fires on the first frame that brings the time to zero or below; for example, 3
			// seconds at 60 frames per second fires after about 180 frames.
			if (0f >= delayTimer.Time)
			{
				SetDelayTimer(false);
				SendJoinPacket();
			}
		}
	}

	private void SetStaticUIs()
	{
		Unit.StringUIs.SetLabel(stringUIs, 0, 917032);
		Unit.StringUIs.SetLabel(stringUIs, 1, 917033);
		Unit.StringUIs.SetLabel(stringUIs, 2, 917034);
		Unit.StringUIs.SetLabel(stringUIs, 3, 917035);
		Unit.StringUIs.SetLabel(stringUIs, 4, 917036);
		Unit.StringUIs.SetLabel(stringUIs, 5, 917037);
		Unit.StringUIs.SetLabel(stringUIs, 6, 917038);
		Unit.StringUIs.SetLabel(stringUIs, 7, 917039);
	}

	public void Apply(Survival.RankInfo rankInfo, Survival.PlayInfo playInfo,
		dgOnUIEvent dgSendPacket, dgOnUIEvent dgCanelPacket)
	{
		onSendPacket = dgSendPacket;
		onCancelEvent = dgCanelPacket;

		infoUI.InitLoseUI(playInfo.maxLoseCount);

		infoUI.Apply(
			rankInfo.winCount, 
			rankInfo.loseCount,
			playInfo.maxRestartCount - playInfo.restartCurrCount,
			playInfo.isRestartValid);

		SetRuleUI(playInfo.matchType);

		float time = Versus.Utility.matchingSceneCount;
		SetDelayTimer(true, time);
	}

	private void SetRuleUI(int matchType)
	{
		int ruleIdx;

		// A matchType of zero or below picks one rule text, and any positive value picks the
		// other.
		if (0 >= matchType)
			ruleIdx = 917040;
		else
			ruleIdx = 917041;

		string inning	= string.Empty;
		int startInning = SurvivalDefineTBL.GetData(SurvivalDefineData.Start_Inning);
		int endInning	= SurvivalDefineTBL.GetData(SurvivalDefineData.Extra_Ininng_Rule);

		inning = Manage.Utility.GetStringFormat(917042, startInning, 
			(0 >= endInning ? string.Empty : Manage.Utility.GetString(917043)));

		UIUtil.SetLabel(label_MatchPlay, Manage.Utility.GetString(ruleIdx));
		UIUtil.SetLabel(label_Inning, inning);
	}

	private void SetDelayTimer(bool active, float time = 0f)
	{
		delayTimer.Active = active;
		delayTimer.Time = time;
	}

	private void SendJoinPacket()
	{
		// The timer is stopped here as well, so the join callback runs once per Apply.
		if (null != onSendPacket)
			onSendPacket();

		SetDelayTimer(false);
	}

	public void OnClick_MatchCancel()
	{
		OnCancelEvent();
	}

	private void OnCancelEvent()
	{
		if (true == delayTimer.Active)
		{
			SetDelayTimer(false);
			OnClose();
		}
		else
		{
			if (null != onCancelEvent)
				onCancelEvent();
		}
	}

	public static void Open(
		Survival.RankInfo rankInfo, Survival.PlayInfo playInfo,
		dgOnUIEvent dgSendPacket, dgOnUIEvent dgCanelEvent)
	{
		var ui = MainUI.ActiveUI<SurvivalMatchWaitingBoxUI>(UI.SurvivalMatchWaitingBoxUI, new UIResc("Survival/BoxUI/SurvivalMatchWaitingBoxUI"));
		if (null == ui)
			return;

		ui.Apply(rankInfo, playInfo, dgSendPacket, dgCanelEvent);
	}

	public static void Close()
	{
		// Deactivates the box through MainUI, then calls OnClose on the returned instance.
		SurvivalMatchWaitingBoxUI ui = MainUI.InactiveUI<SurvivalMatchWaitingBoxUI>(UI.SurvivalMatchWaitingBoxUI);
		if (null != ui)
			ui.OnClose();
	}
}
