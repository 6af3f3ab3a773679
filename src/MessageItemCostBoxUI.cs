/*
 * Shows a confirmation dialog for one item, with its icon, its name and an optional cost line in
 * cash, gold or mileage. Both OpenDialog overloads activate the shared box through MainUI and call
 * Apply. The EquipBase path sets a tuning effect and passes the equip's item id with count 1.
 * Apply stores the callback and sets buttons and title the same way as the item list box, then
 * fills the item and cost sections. OnMessage hides the box and calls the stored callback once
 * with Ok or Cancel.
 */
using UnityEngine;

public class MessageItemCostBoxUI : UIBase
{
	[SerializeField] private Unit.ItemUnitUX uiItemUnit;
	[SerializeField] private UILabel label_ItemName;

	[SerializeField] private UILabel label_Title;
	[SerializeField] private UILabel label_Message;
	/// <summary>
	/// Shown only when at least one of cash, gold or mileage is not -1.
	/// </summary>
	[SerializeField] private GameObject go_CostGroup;

	[SerializeField] private GameObject OneBtn;
	[SerializeField] private GameObject TwoBtn;

	/// <summary>
	/// Effect for tuned equipment; the item-id OpenDialog hides it, so an earlier equip open does
	/// not leave it visible.
	/// </summary>
	[SerializeField] private GameObject effEquipTuning;

	/// <summary>
	/// nCash, nGold and nMileage default to -1, meaning that currency is not shown.
	/// </summary>
	public static MessageItemCostBoxUI OpenDialog(int	itemId,
												  int	itemcount,
												  MsgType msgType,
												  dgMsgInvoke onMsg,
												  NotiType notiType = NotiType.Notification,
												  string title = null,
												  string msg = null,
												  string ok = null,
												  string cancel = null,
												  long nCash = -1,
												  long nGold = -1,
												  long nMileage = -1)
	{
		MessageItemCostBoxUI uiInst = MainUI.ActiveUI<MessageItemCostBoxUI>(UI.MessageItemCostBox, new UIResc("BoxUI/MessageItemCostBox"), true);
		if (null != uiInst)
		{
			UIUtil.SetActive(uiInst.effEquipTuning, false);
			uiInst.Apply(itemId, itemcount, msgType, onMsg, notiType, title, msg, ok, cancel, nCash, nGold, nMileage);
		}

		return uiInst;
	}

	#region equip
	public static MessageItemCostBoxUI OpenDialog(EquipBase	_eqBase,
												 MsgType msgType,
												 dgMsgInvoke onMsg,
												 NotiType notiType = NotiType.Notification,
												 string title = null,
												 string msg = null,
												 string ok = null,
												 string cancel = null,
												 long nCash = -1,
												 long nGold = -1,
												 long nMileage = -1)
	{
		MessageItemCostBoxUI uiInst = MainUI.ActiveUI<MessageItemCostBoxUI>(UI.MessageItemCostBox, new UIResc("BoxUI/MessageItemCostBox"), true);
		if (null != uiInst)
		{
			// The tuning effect is set inside the EquipBase Apply.
			uiInst.Apply(_eqBase, msgType, onMsg, notiType, title, msg, ok, cancel, nCash, nGold, nMileage);
		}

		return uiInst;
	}
	#endregion

	private dgMsgInvoke onMessage { get; set; }

	public override void Init()
	{
		base.Init();
		onMessage = null;
		// The item icon widget is set up once, with the 128 equip unit resource.
		uiItemUnit.Init(new UIResc(AppResc.uiItemUnit128EQ), true);
	}

	/// <summary>
	/// 초기화
	/// </summary>
	public override void Clear()
	{
		onMessage = null;
		base.Clear();
	}

	public override bool Shuts()
	{
		// Plays the cancel sound, then answers through OnBreak so the callback still receives a
		// result.
		AppSound.PlayUISound(UIEffectSound.Cancel);
		OnBreak();
		return true;
	}

	public void Apply(int	itemId,
					  int	itemcount,
					  MsgType msgType,
					  dgMsgInvoke onMsg,
					  NotiType notiType,
					  string title = null,
					  string msg = null,
					  string ok = null,
					  string cancel = null,
					  long nCash = -1,
					  long nGold = -1,
					  long nMileage = -1)
	{
		if(null != onMessage)
		{
			onMessage = null;
		}

		onMessage = onMsg;

		switch (msgType)
		{
		case MsgType.Ok:
			OneBtn.SetActive(true);
			TwoBtn.SetActive(false);
			ok = (!string.IsNullOrEmpty(ok)) ? ok : Manage.Utility.GetString(900081);
			UIUtil.SetLabel(OneBtn, "Label_Ok", ok);
			break;

		case MsgType.OkCancel:
			OneBtn.SetActive(false);
			TwoBtn.SetActive(true);
			ok = (!string.IsNullOrEmpty(ok)) ? ok : Manage.Utility.GetString(900081);
			UIUtil.SetLabel(TwoBtn, "Label_Ok", ok);
			cancel = (!string.IsNullOrEmpty(cancel)) ? cancel : Manage.Utility.GetString(900082);
			UIUtil.SetLabel(TwoBtn, "Label_Cancel", cancel);
			break;
		}

		switch (notiType)
		{
		case NotiType.Alert:
			title = (!string.IsNullOrEmpty(title)) ? title : Manage.Utility.GetString(900087);
			break;

		case NotiType.Notification:
			title = (!string.IsNullOrEmpty(title)) ? title : Manage.Utility.GetString(900088);
			break;

		case NotiType.Question:
			title = (!string.IsNullOrEmpty(title)) ? title : Manage.Utility.GetString(900088);
			break;
		}

		UIUtil.SetLabel(label_Title, title);
		UIUtil.SetLabel(label_Message, msg);

		// Item and cost are filled after the labels; SetCostInfo also decides whether the cost
		// group is visible.
		SetItemInfo(itemId, itemcount);
		SetCostInfo(nCash, nGold, nMileage);
	}

	#region equip info
	public void Apply(EquipBase	_eqBase,
						 MsgType msgType,
						 dgMsgInvoke onMsg,
						 NotiType notiType = NotiType.Notification,
						 string title = null,
						 string msg = null,
						 string ok = null,
						 string cancel = null,
						 long nCash = -1,
						 long nGold = -1,
						 long nMileage = -1)
	{
		// Tuning effect follows _eqBase.isTuning and is set before delegating, because the item
		// Apply does not touch it.
		UIUtil.SetActive(effEquipTuning, (null != _eqBase && _eqBase.isTuning));

		// Equipment is always shown with a count of 1.
		Apply(_eqBase.itemID, 1, msgType, onMsg, notiType, title, msg, ok, cancel, nCash, nGold, nMileage);
	}
	#endregion

	private void OnMessage(MsgID msgID)
	{
		// The box is hidden before the callback, so a callback that reopens this box leaves it
		// visible.
		SetActive(false);

		if (null != onMessage)
		{
			dgMsgInvoke callback = onMessage;
			onMessage = null;
			callback(msgID);
		}
	}

	public void OnBreak()
	{
		// Sends Ok when the single button is shown and Cancel when the pair is shown.
		if (null != OneBtn && OneBtn.activeSelf) OnMessage(MsgID.Ok);
		if (null != TwoBtn && TwoBtn.activeSelf) OnMessage(MsgID.Cancel);

	}

	public void OnClick_Ok()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		OnMessage(MsgID.Ok);
	}

	public void OnClick_Cancel()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		OnMessage(MsgID.Cancel);
	}

	private void SetItemInfo(int itemID, int itemCount)
	{
		uiItemUnit.Apply(new ItemUnit(itemID, itemCount), true, true);
		// The name label is left unchanged when the item id has no table entry.
		ItemTBLData item = ItemTBL.GetData(itemID);
		if(null != item)
		{
			UIUtil.SetLabel(label_ItemName, item.itemName);
		}
	}

	private void SetCostInfo(long cash, long gold, long mileage)
	{
		// -1 means a currency is not shown. Example: cash -1, gold 500, mileage -1 shows the group
		// with the gold icon and amount.
		UIUtil.SetActive(go_CostGroup, (-1 != cash || -1 != gold || -1 != mileage));

		// All three branches write the same label, sprite and title, so when more than one
		// currency is given the last one wins (mileage over gold over cash).
		if(-1 != cash)
		{
			UILabel go_Label = null;
			if(null != (go_Label = GameObjectUtil.FindChildComponentByName<UILabel>(go_CostGroup.transform, "Label_Cost")))
			{
				// The amount is formatted by GetMoneyText and colored with entry 21 of the
				// contents color table.
				UIUtil.SetLabel(go_Label, Manage.Utility.GetMoneyText(cash, false), ContentsColorTBL.GetColor(21));
			}

			UISprite go_Sprite = null;
			if(null != (go_Sprite = GameObjectUtil.FindChildComponentByName<UISprite>(go_CostGroup.transform, "Sprite_CostIcon")))
			{
				go_Sprite.spriteName = "CASH_GOLD_002";
			}

			UIUtil.SetLabel(go_CostGroup, "Label_CostTitle", 900415);
		}

		if(-1 != gold)
		{
			UILabel go_Label = null;
			if(null != (go_Label = GameObjectUtil.FindChildComponentByName<UILabel>(go_CostGroup.transform, "Label_Cost")))
			{
				UIUtil.SetLabel(go_Label, Manage.Utility.GetMoneyText(gold, false), ContentsColorTBL.GetColor(21));
			}

			UISprite go_Sprite = null;
			if(null != (go_Sprite = GameObjectUtil.FindChildComponentByName<UISprite>(go_CostGroup.transform, "Sprite_CostIcon")))
			{
				go_Sprite.spriteName = "CASH_GOLD_001";
			}

			UIUtil.SetLabel(go_CostGroup, "Label_CostTitle", 900415);
		}

		// Mileage uses the same cost title as cash and gold.
		if(-1 != mileage)
		{
			UILabel go_Label = null;
			if(null != (go_Label = GameObjectUtil.FindChildComponentByName<UILabel>(go_CostGroup.transform, "Label_Cost")))
			{
				UIUtil.SetLabel(go_Label, Manage.Utility.GetMoneyText(mileage, false), ContentsColorTBL.GetColor(21));
			}

			UISprite go_Sprite = null;
			if(null != (go_Sprite = GameObjectUtil.FindChildComponentByName<UISprite>(go_CostGroup.transform, "Sprite_CostIcon")))
			{
				go_Sprite.spriteName = "MILEAGE";
			}

			UIUtil.SetLabel(go_CostGroup, "Label_CostTitle", 900415);
		}
	}
}
