/*
 * A confirmation box that shows one reward (a player, a staff member or an item) above a message
 * and one or two buttons. OpenDialog opens or reuses the panel through MainUI.ActiveUI in the
 * MessageItemBoxEx slot, switches on one of three nested reward panels and fills it. Apply then
 * sets the buttons, title, message and callback. A button click or Shuts ends in OnMessage, which
 * hides the box and calls the stored callback once. The nested RewardItemBoxUI classes share a
 * root toggle and overridable Apply overloads; the player and staff panels build their slot from a
 * Resources prefab on first use.
 */
using UnityEngine;
using Manage;


public class MessageItemBoxExUI : UIBase
{
	[SerializeField]
	UILabel label_Title;
	// Message
	[SerializeField]
	UILabel label_Message;
	[SerializeField]
	GameObject OneBtn;
	[SerializeField]
	GameObject TwoBtn;

	[SerializeField]
	RewardItemBox_Item reward_Item;

	[SerializeField]
	RewardItemBoxUI_Player		reward_Player;

	[SerializeField]
	RewardItemBoxUI_Staff reward_Staff;

	/// <summary>
	/// Callback for the dialog currently shown; it is cleared before it is invoked.
	/// </summary>
	dgMsgInvoke onMessage { get; set; }

	public enum TYPE
	{
		Player = 0,
		Staff = 1,
		Item = 2
	}
	#region staticMethod...
	/// <summary>
	/// Only the Player type switches panels here; for other types the panels keep whatever state
	/// they had, and only Apply runs. The count is cast to int, so a value beyond the int range
	/// keeps only its low 32 bits.
	/// </summary>
	public static MessageItemBoxExUI OpenDialog(TYPE type, int itemId, long itemcount, int breakVal, MsgType msgType, dgMsgInvoke onMsg, NotiType notiType = NotiType.Notification, string title = null /* null or empty */, string msg = null, string ok = null /* null or empty */, string cancel = null /* null or empty */)
	{
		// Passing true as _active makes MainUI show the panel right away; the panel is created in
		// its slot on first use.
		MessageItemBoxExUI result = MainUI.ActiveUI<MessageItemBoxExUI>(UI.MessageItemBoxEx, new UIResc("BoxUI/MessageItemBoxEx"), true);
		if (null != result)
		{
			if (type == TYPE.Player)
			{
				result.reward_Item.SetActive(false);
				result.reward_Staff.SetActive(false);
				result.reward_Player.SetActive(true);
				result.reward_Player.Apply(itemId, (int)itemcount, breakVal );
			}
			
			// Runs after the reward panel is filled. Unlike MessageBoxUI.Apply, it does not answer
			// a dialog already open; it only replaces the callback.
			result.Apply(msgType, onMsg, notiType, title, msg, ok, cancel);
		}
		return result;

	}
	public static MessageItemBoxExUI OpenDialog(TYPE type, int itemId, long itemcount, MsgType msgType, dgMsgInvoke onMsg, NotiType notiType = NotiType.Notification, string title = null, string msg = null, string ok = null, string cancel = null)
	{
		// A player is shown through the player panel above, unbroken (break value 0).
		if (type == TYPE.Player)
			return OpenDialog(type, itemId, itemcount, 0, msgType, onMsg, notiType, title, msg, ok, cancel);

		MessageItemBoxExUI result = MainUI.ActiveUI<MessageItemBoxExUI>(UI.MessageItemBoxEx, new UIResc("BoxUI/MessageItemBoxEx"), true);
		if (null != result)
		{
			// Staff is shown through the staff panel, any other type through the item panel.
			if (type == TYPE.Staff)
			{
				result.reward_Item.SetActive(false);
				result.reward_Player.SetActive(false);
				result.reward_Staff.SetActive(true);
				result.reward_Staff.Apply(itemId, (int)itemcount );
			}
			else
			{
				result.reward_Player.SetActive(false);
				result.reward_Staff.SetActive(false);
				result.reward_Item.SetActive(true);
				result.reward_Item.Apply(itemId, itemcount);
			}

			result.Apply(msgType, onMsg, notiType, title, msg, ok, cancel);
		}
		return result;

	}

	#endregion //staticMethod...

	#region [m] Component Function
	public override void Init()
	{
		base.Init();
		onMessage = null;
	}

	public override void Clear()
	{
		onMessage = null;
		base.Clear();
	}

	public override bool Shuts()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);

		OnBreak();

		return true;
	}
	#endregion

	#region [m] Custom Functione

	public void Apply(MsgType msgType, dgMsgInvoke onMsg, NotiType notiType, string title = null, string msg = null, string ok = null, string cancel = null)
	{

		if (onMessage != null)
		{
			onMessage = null;
		}
		onMessage = onMsg;


		// Any msgType other than Ok or OkCancel leaves both button groups as they were.
		switch (msgType)
		{
			case MsgType.Ok:
				OneBtn.SetActive(true);
				TwoBtn.SetActive(false);

				ok = !string.IsNullOrEmpty(ok) ? ok : Utility.GetString(900081);//IXREMEX, 확인 (STR_OK)                 ,
				UIUtil.SetLabel(OneBtn, "Label_Ok", ok);

				break;
			case MsgType.OkCancel:
				OneBtn.SetActive(false);
				TwoBtn.SetActive(true);

				ok = !string.IsNullOrEmpty(ok) ? ok : Utility.GetString(900081);//IXREMEX, 확인(STR_OK)                ,
				UIUtil.SetLabel(TwoBtn, "Label_Ok", ok);

				cancel = !string.IsNullOrEmpty(cancel) ? cancel : Utility.GetString(900082);//IXREMEX, 취소(STR_CAMCEL)              ,
				UIUtil.SetLabel(TwoBtn, "Label_Cancel", cancel);
				break;
		}

		// An empty title defaults to an alert string for Alert, and to a shared notice string for
		// Notification and Question. Any other type keeps the title as passed, possibly null.
		switch (notiType)
		{
			case NotiType.Alert:
				title = !string.IsNullOrEmpty(title) ? title : Utility.GetString(900087);//IXREMEX, 경고(STR_ALERT)               ,
				break;
			case NotiType.Notification:
				title = !string.IsNullOrEmpty(title) ? title : Utility.GetString(900088);//IXREMEX, 공지사항(STR_NOTICE)                          ,
				break;
			case NotiType.Question:
				title = !string.IsNullOrEmpty(title) ? title : Utility.GetString(900088);//IXREMEX, 공지사항(STR_NOTICE)                          ,
				break;
		}


		UIUtil.SetLabel(label_Title, title);
		UIUtil.SetLabel(label_Message, msg);
	}
	#endregion
	#region [m] Output
	private void OnMessage(MsgID msgID)
	{
		// Hides first, then copies and clears the callback before invoking it, so a callback
		// stored from inside that call is not wiped.
		SetActive(false);

		if (onMessage != null)
		{
			dgMsgInvoke callback = onMessage;
			onMessage = null;
			callback(msgID);
		}
	}

	/// <summary>
	/// Picks the answer from the visible button group: Ok for the one-button group, Cancel for the
	/// two-button group.
	/// </summary>
	public void OnBreak()
	{
		if (null != OneBtn && OneBtn.activeSelf)
		{
			OnMessage(MsgID.Ok);
		}

		if (null != TwoBtn && TwoBtn.activeSelf)
		{
			OnMessage(MsgID.Cancel);
		}

	}
	#endregion

	#region [m] UI & Event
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
	#endregion


	/// <summary>
	/// Loads the prefab for the given slot type from Resources and returns a fresh instance; staff
	/// uses the same path as player. Logs and returns null when the load fails or the type matches
	/// no case.
	/// </summary>
	public static GameObject GetItemObj(ITEM_BOX_OBJECT type)
	{
		Object obj		= null;
		switch (type)
		{	
		case ITEM_BOX_OBJECT.item:
			obj =  Resources.Load("BoxUI/ItemBoxEx_ItemUI") ;
			break;
		case ITEM_BOX_OBJECT.player:
			obj =  Resources.Load("BoxUI/ItemBoxEx_PlayerUI") ;
			break;
		case ITEM_BOX_OBJECT.staff:
			obj =  Resources.Load("BoxUI/ItemBoxEx_PlayerUI") ;
			break;
		}

		if (null == obj)
		{
			Debug.LogErrorFormat("[ERROR] Resouece({0}) load failed!", type);
			return null;
		}

		return   GameObject.Instantiate(obj) as GameObject;
	}



	/// <summary>
	/// This and the next two helpers forward to MessageItemBoxUI, so the nested panels read display
	/// data through this class.
	/// </summary>
	public static string GetDefaultIconImage(ITEM_EFFECT_CATEGORY category)
	{
		return MessageItemBoxUI.GetDefaultIconImage(category);
	}

	public static string GetPlayerDisplayInfo(PlayerData data,int enchant , int breakVal)
	{
		return MessageItemBoxUI.GetPlayerDisplayInfo(data, enchant, breakVal);
	}

	public static string GetStaffDisplayInfo(StaffData data , int grade)
	{
		return MessageItemBoxUI.GetStaffDisplayInfo(data,grade);
	}

	/// <summary>
	/// Base for the three reward panels. SetActive toggles itemRoot, and the empty virtual Apply
	/// overloads let each subclass override only the one it needs.
	/// </summary>
	public class	RewardItemBoxUI
	{
		[SerializeField]
		protected GameObject itemRoot;

		public		void SetActive(bool active)
		{
			UIUtil.SetActive(itemRoot, active);
		}


		public virtual void Apply(int itemId,int itemcount)
		{
		}

		public virtual void Apply(int itemId, long itemcount)
		{
		}

		public virtual void Apply(int itemID , int enchant ,int breakVal)
		{

		}

		protected	void AttatchItemBox(GameObject root, GameObject itemBox)
		{
			GameObjectUtil.AttachObject(root, itemBox);
		}


	}


	[System.Serializable]
	public class RewardItemBoxUI_Player : RewardItemBoxUI
	{
		[SerializeField]
		Unit.ItemSlotUI itemUI;

		/// <summary>
		/// Missing table data leaves the panel as it was. The slot object is made once, attached
		/// under itemRoot, and reused afterwards. The count is handed to GetPlayerDisplayInfo in
		/// its enchant position.
		/// </summary>
		public override void Apply(int itemId , int itemcount , int breakVal)
		{
			PlayerData data = PlayerTBL.GetData(itemId);
			if( data == null )
			{
				return;
			}

			if (null == itemUI)
			{
				GameObject obj = MessageItemBoxExUI.GetItemObj(ITEM_BOX_OBJECT.player);

				if (null != obj)
				{
					itemUI = obj.GetComponent<Unit.ItemSlotUI>();
					AttatchItemBox(itemRoot, obj);
				}
			}

			if (null != itemUI)
			{
				itemUI.Apply(MessageItemBoxExUI.GetDefaultIconImage(ITEM_EFFECT_CATEGORY.UserPack), MessageItemBoxExUI.GetPlayerDisplayInfo(data, itemcount, breakVal) ,true, true);
			}


		}
	}


	[System.Serializable]
	public class RewardItemBoxUI_Staff : RewardItemBoxUI
	{
		[SerializeField]
		Unit.ItemSlotUI itemUI;

		/// <summary>
		/// Uses the same lazy slot creation as the player panel, with the staff lookup, and passes
		/// the count as the grade.
		/// </summary>
		public override void Apply(int itemId, int itemcount)
		{
			StaffData data = StaffTBL.GetData(itemId);
			if (data == null)
			{
				return;
			}

			if (null == itemUI)
			{
				GameObject obj = MessageItemBoxExUI.GetItemObj(ITEM_BOX_OBJECT.staff);

				if (null != obj)
				{
					itemUI = obj.GetComponent<Unit.ItemSlotUI>();
					AttatchItemBox(itemRoot, obj);
				}
			}

			if (null != itemUI)
			{
				itemUI.Apply(MessageItemBoxExUI.GetDefaultIconImage(ITEM_EFFECT_CATEGORY.UserStaffPack), MessageItemBoxExUI.GetStaffDisplayInfo(data, itemcount), true, true);
			}


		}
	}

	[System.Serializable]
	public class RewardItemBox_Item : RewardItemBoxUI
	{
		[SerializeField]
		Unit.ItemUnitUX uiItemUnit;
		[SerializeField]
		UILabel label_ItemName;

		/// <summary>
		/// Re-initializes the item unit on every call before applying the item; the name label is
		/// set only when ItemTBL has the id.
		/// </summary>
		public override void Apply(int itemId, long itemcount)
		{
			uiItemUnit.Init(new UIResc(AppResc.uiItemUnit128EQ) ,true);
			uiItemUnit.Apply(new ItemUnit(itemId , itemcount ), true, true);
			ItemTBLData item = ItemTBL.GetData(itemId);
			if(item != null )
			{
				UIUtil.SetLabel(label_ItemName, Utility.GetItemName(itemId, itemcount, true));
			}
		}
	}
}
