/*
 * Restart-purchase popup. Open activates the box, and Apply stores the cost and a retry callback
 * and fills the fixed labels. OnClickOK checks with IsValidByMoney that the cost is payable, then
 * asks for confirmation; OK runs the callback, and any other answer closes the box.
 */
using System;
using UnityEngine;

public class SurvivalRetryBoxUI : UIBase
{
	[SerializeField] private Unit.StringUIs			stringUIs;

	private int costType;
	private int costValue;

	public System.Action onClickPurchaseRetry;

	public override void Init()
	{
		base.Init();
	}

	public override bool Shuts()
	{
		OnClose();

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

	public void Apply(int costType, int costValue, System.Action onRetry)
	{
		this.costType = costType;
		this.costValue = costValue;
		onClickPurchaseRetry = onRetry;

		SetStringUIs();
	}

	private void SetStringUIs()
	{
		Unit.StringUIs.SetLabel(stringUIs, 0, 917030);
		Unit.StringUIs.SetLabel(stringUIs, 1, 900082);
		Unit.StringUIs.SetLabel(stringUIs, 2, 900081);
	}

	public void OnClickOK()
	{
		// Only a point or cash cost is shown in the confirmation; the other cost slot receives -1.
		E_GAME_MONEY moneyType = (E_GAME_MONEY)costType;
	
 		bool isPoint = moneyType == E_GAME_MONEY.eGM_POINT;
 		bool isCash = moneyType == E_GAME_MONEY.eGM_CASH;

		if (false == Manage.App.Utility.IsValidByMoney(moneyType, costValue))
			return;

		MessageBoxUI.Open(
			MsgType.OkCancel,
			(MsgID msgID) =>
			{
				// On OK the box itself stays open, and only the callback runs.
				if (MsgID.Ok == msgID)
				{
					if (null != onClickPurchaseRetry)
						onClickPurchaseRetry();
				}
				else
				{
					OnClose();
				}
			},
			 NotiType.Question,
			 917001,
			 917031,
			 0, 0,
			 (isCash ? costValue : -1), (isPoint ? costValue : -1)
		);
	}

	public static void Open(int costType, int costValue, System.Action onRetry)
	{
		var ui = MainUI.ActiveUI<SurvivalRetryBoxUI>(UI.SurvivalRetryBoxUI, new UIResc("Survival/BoxUI/SurvivalRetryBoxUI"));
		if (null == ui)
			return;

		ui.Apply(costType, costValue, onRetry);
	}
}
