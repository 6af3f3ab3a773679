/*
 * Builds and shows a modal dialog that lists reward slots for items, players and staff in a
 * scrollable grid, with one or two buttons. Each convenience OpenDialog overload turns its data
 * into slot GameObjects loaded from Resources through GetItemObj and filled by ItemSlotUI or
 * ItemUnitUI. It then forwards the list to the list-taking OpenDialog, which activates the shared
 * box through MainUI and calls Apply. Apply reparents the slots under the grid, sets the button
 * and title labels, and stores the callback. OnMessage clears the grid, hides the box and fires
 * the callback once with Ok or Cancel.
 */
using UnityEngine;
using System.Collections.Generic;

public class MessageItemBoxUI : UIBase
{
	/// <summary>
	/// Scroll view around the grid; Apply enables it only when the grid holds six or more slots.
	/// </summary>
	[SerializeField] private UIScrollView sv_Item;
	[SerializeField] private UIGrid grid_Item;
	[SerializeField] private UILabel label_Title;
	[SerializeField] private UILabel label_Message;
	/// <summary>
	/// OneBtn is shown for MsgType.Ok and TwoBtn for MsgType.OkCancel; OnBreak uses whichever is
	/// active to decide which MsgID a close sends.
	/// </summary>
	[SerializeField] private GameObject OneBtn;
	[SerializeField] private GameObject TwoBtn;

	/// <summary>
	/// Callback for the current dialog, set by Apply and cleared in Init, Clear and OnMessage, so
	/// each open gets at most one answer.
	/// </summary>
	private dgMsgInvoke onMessage { get; set; }

	/// <summary>
	/// Selects which table the single-entry OpenDialog overloads read arg1 from; in the
	/// four-argument overload, any value other than Player or Staff is handled as Item.
	/// </summary>
	public enum TYPE
	{
		Player,
		Staff,
		Item,
	}

	/// <summary>
	/// Returns null without calling Apply when MainUI gives no instance.
	/// </summary>
	public static MessageItemBoxUI OpenDialog(List<GameObject> obj, MsgType msgType, dgMsgInvoke onMsg, NotiType notiType = NotiType.Notification, string title = null, string msg = null, string ok = null, string cancel = null)
	{
		MessageItemBoxUI uiInst = MainUI.ActiveUI<MessageItemBoxUI>(UI.MessageItemBox, new UIResc("BoxUI/MessageItemBox"), true);
		if (null != uiInst)
		{
			uiInst.Apply(obj, msgType, onMsg, notiType, title, msg, ok, cancel);
		}

		return uiInst;
	}

	//다수
	public static MessageItemBoxUI OpenDialog(List<ItemUnitEx> Itemlist, List<PlayerBase> PlayerList, List<StaffBase> StaffList, MsgType msgType, dgMsgInvoke onMsg, NotiType notiType = NotiType.Notification, string title = null, string msg = null, string ok = null, string cancel = null)
	{
		// Slots are collected in the order items, players, staff; a null list is skipped.
		List<GameObject> ItemList = new List<GameObject>();

		if(null != Itemlist)
		{
			foreach (ItemUnitEx item in Itemlist)
			{
				// Entries whose isValid is false get no slot.
				if(item.isValid)
				{
					GameObject itemObj = GetItemObj(ITEM_BOX_OBJECT.item);
					Unit.ItemUnitUI.Apply(itemObj, new ItemUnit(item.itemID, item.itemCount), new Unit.ItemUnitUI.Viewer(false, true, 0f), new UIResc(AppResc.uiItemIcon64));
					if(null != itemObj)
					{
						ItemList.Add(itemObj);
					}
				}
			}
		}

		if(null != PlayerList)
		{
			//기본 획득 아이템 이미지
			string imgName = GetDefaultIconImage(ITEM_EFFECT_CATEGORY.UserPack);

			// Every player slot shares one icon, taken from the item table entry in the UserPack
			// category (empty if none); only the text differs per player.
			foreach (PlayerBase player in PlayerList)
			{
				//슬룻 오브젝트
				GameObject go = GetItemObj(ITEM_BOX_OBJECT.player);
				if(null != go)
				{
					// Text is built from year, name, enchant and break value; GetPlayerDisplayInfo
					// picks the format.
					Unit.ItemSlotUI.ApplyItem(go, imgName, GetPlayerDisplayInfo(player.playerData, player.playerEnchant, player.breakValue), false, true);
					ItemList.Add(go);
				}
			}
		}

		if(null != StaffList)
		{
			//기본 획득 아이템 이미지
			string imgName = GetDefaultIconImage(ITEM_EFFECT_CATEGORY.UserStaffPack);

			foreach (StaffBase staff in StaffList)
			{
				GameObject go = GetItemObj(ITEM_BOX_OBJECT.staff);
				if(null != go)
				{
					Unit.ItemSlotUI.ApplyItem(go, imgName, GetStaffDisplayInfo(staff.data, staff.grade), false, true);
					ItemList.Add(go);
				}
			}
		}

		// If nothing produced a slot, no dialog opens and null is returned, so the callback will
		// not fire.
		if(ItemList.Count > 0)
		{
			return OpenDialog(ItemList, msgType, onMsg, notiType, title, msg, ok, cancel);
		}

		return null;
	}

	//1개
	public static MessageItemBoxUI OpenDialog(TYPE type, int arg1, int arg2, int arg3, MsgType msgType, dgMsgInvoke onMsg, NotiType notiType = NotiType.Notification, string title = null, string msg = null, string ok = null, string cancel = null)
	{
		// With a positive arg3 only TYPE.Player builds a slot (arg1 player id, arg2 enchant, arg3
		// break value); Staff and Item leave the list empty and the method returns null.
		List<GameObject> ItemList = new List<GameObject>();
		GameObject textObj = null;

		// When arg3 is zero or negative, the four-argument overload does the work, and its result
		// is returned.
		if(0 >= arg3)
		{
			return OpenDialog(type, arg1, arg2, msgType, onMsg, notiType, title, msg, ok, cancel);
		}
		else
		{
			//선수
			if(TYPE.Player == type)
			{
				// A missing player id logs an error and opens nothing.
				PlayerData playerData = PlayerTBL.GetData(arg1);
				if(null == playerData)
				{
					Debug.LogError(string.Format("선수가 없습니다. playerid : {0}", arg1));
					return null;
				}
				textObj = GetItemObj(ITEM_BOX_OBJECT.player);
				Unit.ItemSlotUI.ApplyItem(textObj, GetDefaultIconImage(ITEM_EFFECT_CATEGORY.UserPack), GetPlayerDisplayInfo(playerData, arg2, arg3), false, true);
			}
		}

		if(null != textObj)
		{
			ItemList.Add(textObj);
		}

		if(ItemList.Count > 0)
		{
			return OpenDialog(ItemList, msgType, onMsg, notiType, title, msg, ok, cancel);
		}
		return null;
	}


	/// <summary>
	/// arg1 is the player, staff or item id; arg2 is the enchant, grade or item count depending on
	/// type. Example: OpenDialog(TYPE.Item, 5, 3, ...) shows item 5 with count 3.
	/// </summary>
	public static MessageItemBoxUI OpenDialog(TYPE type, int arg1, int arg2, MsgType msgType, dgMsgInvoke onMsg, NotiType notiType = NotiType.Notification, string title = null, string msg = null, string ok = null, string cancel = null)
	{
		List<GameObject> ItemList = new List<GameObject>();
		GameObject textObj = null;

		//선수
		if(TYPE.Player == type)
		{
			PlayerData playerData = PlayerTBL.GetData(arg1);
			if(null == playerData)
			{
				Debug.LogError(string.Format("선수가 없습니다. playerid : {0}", arg1));
				return null;
			}
			textObj = GetItemObj(ITEM_BOX_OBJECT.player);
			// A break value of 0 selects the shorter player format without a break number.
			Unit.ItemSlotUI.ApplyItem(textObj, GetDefaultIconImage(ITEM_EFFECT_CATEGORY.UserPack), GetPlayerDisplayInfo(playerData, arg2, 0), false, true);
		}

		//코치
		else if(TYPE.Staff == type)
		{
			StaffData staffData = StaffTBL.GetData(arg1);
			if(null == staffData)
			{
				Debug.LogError(string.Format("코치가 없습니다. staffid : {0}", arg1));
				return null;
			}

			// Staff slots are instantiated from the same prefab as players, but with the
			// UserStaffPack icon.
			textObj = GetItemObj(ITEM_BOX_OBJECT.staff);
			Unit.ItemSlotUI.ApplyItem(textObj, GetDefaultIconImage(ITEM_EFFECT_CATEGORY.UserStaffPack), GetStaffDisplayInfo(staffData, arg2), false, true);
		}

		//아이템
		else
		{
			textObj = GetItemObj(ITEM_BOX_OBJECT.item);
			Unit.ItemUnitUI.Apply(textObj, new ItemUnit(arg1, arg2), new Unit.ItemUnitUI.Viewer(false, true, 0f), new UIResc(AppResc.uiItemIcon64));
		}

		if(null != textObj)
		{
			ItemList.Add(textObj);
		}

		if(ItemList.Count > 0)
		{
			return OpenDialog(ItemList, msgType, onMsg, notiType, title, msg, ok, cancel);
		}
		return null;
	}

	public override void Init()
	{
		base.Init();
		onMessage = null;
	}

	/// <summary>
	/// 초기화
	/// </summary>
	public override void Clear()
	{
		onMessage = null;
		// Empties the grid so a later open does not show old slots.
		UtilityUI.ClearGridList(grid_Item);
		base.Clear();
	}

	public override bool Shuts()
	{
		// A close request answers through OnBreak, so the callback still receives Ok or Cancel.
		OnBreak();
		return true;
	}

	public void Apply(List<GameObject> obj, MsgType msgType, dgMsgInvoke onMsg, NotiType notiType, string title = null, string msg = null, string ok = null, string cancel = null)
	{
		if(null != onMessage)
		{
			onMessage = null;
		}

		onMessage = onMsg;

		// The grid is emptied before the new slots are added, so reopening with a fresh list does
		// not stack on old slots.
		UtilityUI.ClearGridList(grid_Item);

		for (int i = 0; i < obj.Count; ++i)
		{
			// Each slot is reparented under the grid and reset to zero local offset and unit
			// scale; Reposition below lays them out.
			obj[i].transform.parent = grid_Item.transform;
			obj[i].transform.localPosition = Vector3.zero;
			obj[i].transform.localScale = Vector3.one;
		}

		// Any other MsgType leaves both buttons as they were.
		switch (msgType)
		{
		case MsgType.Ok:
			OneBtn.SetActive(true);
			TwoBtn.SetActive(false);
			// A null or empty label falls back to localized string 900081; cancel falls back to
			// 900082.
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

		// Alert defaults the title to string 900087, while Notification and Question both default
		// to 900088; a non-empty title is kept in every case.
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

		// Fewer than six slots are centred and not scrollable; six or more anchor top-left and
		// enable scrolling. Example: 4 slots give a Center pivot with the scroll view disabled; 7
		// slots give TopLeft with it enabled.
		if(6 > grid_Item.transform.childCount)
		{
			sv_Item.contentPivot = UIWidget.Pivot.Center;
		}
		else
		{
			sv_Item.contentPivot = UIWidget.Pivot.TopLeft;
		}

		// Reposition runs before ResetPosition so the scroll view is reset against the laid-out
		// slots.
		grid_Item.Reposition();
		sv_Item.ResetPosition();
		sv_Item.enabled = (6 > grid_Item.transform.childCount) ? false : true;
	}

	private void OnMessage(MsgID msgID)
	{
		// The grid is emptied and the box hidden before the callback runs.
		UtilityUI.ClearGridList(grid_Item);
		SetActive(false);

		if (null != onMessage)
		{
			dgMsgInvoke callback = onMessage;
			// onMessage is cleared before the call. If the callback reopens this box, the newly
			// set callback is kept.
			onMessage = null;
			callback(msgID);
		}
	}

	public void OnBreak()
	{
		// Only one button group is active after Apply, so a close counts as Ok when OneBtn is
		// shown and as Cancel when TwoBtn is shown; a later OnMessage finds onMessage null and
		// fires nothing.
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

	//리소스 get
	public static GameObject GetItemObj(ITEM_BOX_OBJECT type)
	{
		// Loads the prefab for the slot kind and returns a new instance; player and staff share
		// ItemBox_Player. A failed load logs an error and returns null.
		Object obj = null;
		switch(type)
		{
		case ITEM_BOX_OBJECT.item:
			obj = Resources.Load("BoxUI/ItemBox_Item");
			break;

		case ITEM_BOX_OBJECT.player:
			obj = Resources.Load("BoxUI/ItemBox_Player");
			break;

		case ITEM_BOX_OBJECT.staff:
			obj = Resources.Load("BoxUI/ItemBox_Player");
			break;
		}

		if (null == obj)
		{
			Debug.LogErrorFormat("[ERROR] Resouece({0}) load failed!", type);
			return null;
		}

		return Object.Instantiate(obj) as GameObject;
	}

	//기본 이미지 get
	public static string GetDefaultIconImage(ITEM_EFFECT_CATEGORY category)
	{
		// Stays empty when no item has the category.
		string image = string.Empty;

		ItemTBLData item = ItemTBL.GetDataByCategory(category);
		if(null != item)
		{
			image = item.itemIcon;
		}

		return image;
	}

	//선수정보
	public static string GetPlayerDisplayInfo(PlayerData data, int enchant, int breakVal)
	{
		// A positive break value picks format 991084 with four arguments (year, name, enchant,
		// break); otherwise 981079 with three.
		if(0 < breakVal)
		{
			return Manage.Utility.GetStringFormat(991084, new object[]{Manage.Utility.GetPlayerSubYear(data.year), data.name, enchant, breakVal});
		}
		else
		{
			return Manage.Utility.GetStringFormat(981079, new object[]{Manage.Utility.GetPlayerSubYear(data.year), data.name, enchant});
		}
	}

	//코치정보
	public static string GetStaffDisplayInfo(StaffData data, int grade)
	{
		// The format id is chosen by staff position; a position outside the four cases keeps 0.
		int phrase_id = 0;
		switch((StaffPosition)data.position)
		{
		case StaffPosition.Manager:    phrase_id = 981080; break;
		case StaffPosition.Pitcher:    phrase_id = 981081; break;
		case StaffPosition.Batter:     phrase_id = 981082; break;
		case StaffPosition.Head:	   phrase_id = 981083; break;
		}

		// An unknown grade leaves the grade name empty.
		string gradeName = string.Empty;
		StaffDefineGradeData gradeData = StaffDefineGradeTBL.GetData(grade);
		if(null != gradeData)
		{
			gradeName = Manage.Utility.GetString(gradeData.shortNameID);
		}

		return Manage.Utility.GetStringFormat(phrase_id, new object[]{Manage.Utility.GetPlayerSubYear(data.year), data.name, gradeName});
	}
}
