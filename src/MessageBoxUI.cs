/*
 * A single shared modal message box. The static Open overloads normalise their arguments and
 * forward to Apply on the instance held in main. Apply first answers whatever box is showing, then
 * stores the new callback and sets the one- or two-button layout, the title, the outline color and
 * optional cost rows. Closing goes through OnMessage, which hides the box, clears the cost rows
 * and hands the stored callback the chosen MsgID at most once. Shuts, Break, Close and a new Apply
 * all close through OnBreak, which answers Ok for a one-button box and Cancel for a two-button
 * box.
 */
using UnityEngine;

using Manage;

using Unit;
using Utility = Manage.Utility;

/// <summary>
/// 메세지 박스는 구조적으로 다른 UI연결이 없고, 바로 보여줘야 하기에 main에서 바로 가져다 사용한다.
/// </summary>
public class MessageBoxUI : UIBase
{
	/// <value>The main.</value>
	public static MessageBoxUI	main { get; set; }

	#region [m] UI_Param
	/// <summary>
	/// Callback for the box currently shown. OnMessage clears it before invoking it, so each stored
	/// callback fires at most once.
	/// </summary>
	dgMsgInvoke onMessage { get; set; }

	// Title
	private UILabel					uiTitle { get; set; }
	// Message
	private UILabel					uiMessage { get; set; }

	private UISprite uiOutLine{ get; set; }

	// 재화 > CASH or GOLD or MILEAGE 재화 출력
	private GameObject grupCost { get; set; }
	/// <summary>
	/// Parent grid for the cost rows that Apply clones from grupCost; UtilityUI.ClearGridList
	/// empties it on every close.
	/// </summary>
	private UIGrid gridCost { get; set; }


	// Button_OneBnt
	private GameObject goOneBtn { get; set; }
	// Button_TwoBtn
	private GameObject goTwoBtn { get; set; }

	Animation animation { get; set; }

	// Counts Apply calls, so a box opened from inside a closing callback can be noticed.
	private int applySerial;
	#endregion

	#region [m] Component Function
	/// <summary>
	/// Looks up child widgets by name under this object. A missing widget stays null, and the
	/// matching step in Apply is skipped. A cost argument other than -1 needs both grupCost and
	/// gridCost to be found.
	/// </summary>
	public override void Init()
	{
		base.Init();
		onMessage		= null;


		uiTitle			= GameObjectUtil.FindChildComponentByName<UILabel>(transform,"Title");
		uiMessage		= GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Message");

		uiOutLine = GameObjectUtil.FindChildComponentByName<UISprite>(transform, "Sp.OutLine");

		grupCost = GameObjectUtil.FindChildByName(gameObject, "Group_Cost");
		gridCost = GameObjectUtil.FindChildComponentByName<UIGrid>(transform, "Grid_Cost");
		animation = GameObjectUtil.FindChildComponentByName<Animation>(transform, "BoxArea");

		goOneBtn		= GameObjectUtil.FindChildByName(gameObject, "OneBtn");
		goTwoBtn		= GameObjectUtil.FindChildByName(gameObject, "TwoBtn");
	}

	public override void Clear()
	{
		UtilityUI.ClearGridList(gridCost);

		onMessage		= null;

		uiTitle			= null;
		uiMessage		= null;
		uiOutLine = null;

		grupCost = null;
		gridCost = null;

		goOneBtn		= null;
		goTwoBtn		= null;

		base.Clear();
	}

	/// <summary>
	/// A close from outside plays the cancel sound, then answers the box the way OnBreak does; it
	/// always returns true.
	/// </summary>
	public override bool Shuts()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);

		Break();

		return true;
	}
	#endregion

	#region [m] Custom Function
	public void Apply(MsgType msgType,dgMsgInvoke onMsg, NotiType notiType, string title, string msg, string ok, string cancel, long nCash, long nGold, long nMileage, long nCP)
	{
		// Fires the previous box's callback (Ok for a one-button box, Cancel for a two-button box)
		// and clears its cost rows. This must run before onMsg is stored, or the old callback
		// would be lost or the new one fired at once. A box opened from that callback is closed the same way.
		int serial;
		// Example: applySerial is 4. This pass sets serial to 5, and OnBreak fires the old Cancel
		// callback. That callback opens another box, so the nested Apply raises applySerial to 6
		// and shows its box. Back here 5 != 6, so the loop runs again: serial becomes 7, and that
		// nested box is answered too before this one is shown.
		do
		{
			serial = ++applySerial;
			OnBreak();
		} while (serial != applySerial);
		SetActive(true);

		// 메시지 박스의 경우 Type만을 체크하기에 동시에 여러개의 박스를 출력하진 못함을 감안해서 작업.
		if (onMessage != null)
		{
			onMessage = null;
		}
		onMessage = onMsg;
		
		// 메시지 설정
		if( null != uiMessage)
		{
			UIUtil.SetLabel(uiMessage, msg);
		}

		// 버튼 텍스트 설정
		if (null != goOneBtn)
		{
			// Only MsgType.Ok shows the one-button layout, and only OkCancel the two-button one.
			// Any other type hides both, and OnBreak then finds no active button and fires no
			// callback.
			goOneBtn.SetActive(msgType == MsgType.Ok);

			if (goOneBtn.activeSelf)
			{
				UILabel uiOkLabel = GameObjectUtil.FindChildInComponent<UILabel>(goOneBtn.transform);

				// A null or empty ok text falls back to the localized default. The label keeps its
				// previous text only when that lookup is empty too.
				if (string.IsNullOrEmpty(ok))
				{
					ok = Utility.GetString(900951);//IXREMEX, 확인 (STR_OK)                 ,
				}
				if (null != uiOkLabel && !string.IsNullOrEmpty(ok))
				{
					uiOkLabel.text = ok;
				}

			}
		}

		if (null != goTwoBtn)
		{
			goTwoBtn.SetActive(msgType == MsgType.OkCancel);

			if (goTwoBtn.activeSelf)
			{
				// The two-button layout finds its labels by name. The one-button layout instead
				// takes the first UILabel under its button.
				UILabel uiOkLabel = GameObjectUtil.FindChildComponentByName<UILabel>(goTwoBtn.transform, "Label.Ok");

				if (string.IsNullOrEmpty(ok))
				{
					ok = Utility.GetString(900951);//IXREMEX, 확인(STR_OK)                ,
				}
				if (null != uiOkLabel && !string.IsNullOrEmpty(ok))
				{
					uiOkLabel.text = ok;
				}

				UILabel uiCancelLabel = GameObjectUtil.FindChildComponentByName<UILabel>(goTwoBtn.transform,"Label.Cancel");

				if( string.IsNullOrEmpty(cancel))
				{
					cancel = Utility.GetString(900952);//IXREMEX, 취소(STR_CAMCEL)              ,
				}
				if( null != uiCancelLabel && !string.IsNullOrEmpty(cancel))
				{
					uiCancelLabel.text = cancel;
				}
			}
		}

		// Title 설정
		if(null != uiTitle )
		{
			// Question, Alert and Notification each default an empty title to the same string and
			// differ only in outline color. Any other type keeps the title label's previous text
			// and uses the Notification color.
			switch (notiType) 
			{
			case NotiType.Question:
				{
					string resultTitle = title;
					if( string.IsNullOrEmpty(title) )
					{
						resultTitle = Utility.GetString(900958);//IXREMEX, 알림(STR_NOTIFICATION)          ,
					}
					uiTitle.text	= resultTitle;

					if (null != uiOutLine)
					{
						uiOutLine.color = new Color(0.0f, 255.0f/255.0f, 54.0f/255.0f);
					}

				}
				break;
			case NotiType.Alert:
				{

					string resultTitle = title;
					if( string.IsNullOrEmpty(title) )
					{
						resultTitle = Utility.GetString(900958);//IXREMEX, 알림(STR_NOTIFICATION)          ,
					}
					uiTitle.text	= resultTitle;

					if (null != uiOutLine)
					{
						uiOutLine.color = new Color(255.0f / 255.0f, 0.0f, 0.0f);
					}
				}
				break;
			case NotiType.Notification:
				{
					string resultTitle = title;
					if (string.IsNullOrEmpty(title))
					{
						resultTitle = Utility.GetString(900958);//IXREMEX, 알림(STR_NOTIFICATION)          ,
					}
					uiTitle.text = resultTitle;

					if (null != uiOutLine)
					{
						uiOutLine.color = new Color(28.0f / 255.0f, 101.0f / 255.0f, 181.0f / 255.0f);
					}
				}
				break;

			default:
				if (null != uiOutLine)
				{
					uiOutLine.color = new Color(28.0f / 255.0f, 101.0f / 255.0f, 181.0f / 255.0f);
				}
				break;
			}
		}

		// A value of -1 means no row. Each currency that is not -1 clones grupCost, fills in the
		// amount, icon and title label, and adds the clone under gridCost. With all four set, the
		// grid gets four rows added in the order cash, gold, mileage, CP.
		if (nCash != -1)
		{
			GameObject goCostCash = GameObject.Instantiate(grupCost);

			// Set cost
			UILabel uiCostLabel = null;

			if (null != (uiCostLabel = GameObjectUtil.FindChildComponentByName<UILabel>(goCostCash.transform, "Label_Cost")))
			{
				UIUtil.SetLabel(uiCostLabel, Utility.GetMoneyText(nCash).ToString());
			}

			UISprite uiCostSprite = null;
			if (null != (uiCostSprite = GameObjectUtil.FindChildComponentByName<UISprite>(goCostCash.transform, "Sprite_CostIcon")))
			{
				uiCostSprite.spriteName = "CASH_GOLD_002";
			}

			UIUtil.SetLabel(goCostCash, "Label_CostTitle", 900415);

			goCostCash.transform.parent = gridCost.transform;
			goCostCash.transform.localPosition = Vector2.zero;
			// Setting transform.parent keeps the clone's world position, so the row is reset to
			// the grid origin and scale before the grid lays it out.
			goCostCash.transform.localScale = Vector2.one;

			// repositionNow makes the NGUI grid lay out its children again on its next update, so
			// rows added in one Apply are arranged together.
			gridCost.repositionNow = true;
		}
		if (nGold != -1)
		{

			GameObject goCostGold = GameObject.Instantiate(grupCost);

			// Set cost
			UILabel uiCostLabel = null;

			if (null != (uiCostLabel = GameObjectUtil.FindChildComponentByName<UILabel>(goCostGold.transform, "Label_Cost")))
			{
				UIUtil.SetLabel(uiCostLabel, Utility.GetMoneyText(nGold).ToString());
			}

			UISprite uiCostSprite = null;
			if (null != (uiCostSprite = GameObjectUtil.FindChildComponentByName<UISprite>(goCostGold.transform, "Sprite_CostIcon")))
			{
				uiCostSprite.spriteName = "CASH_GOLD_001";
			}

			UIUtil.SetLabel(goCostGold, "Label_CostTitle", 900415);

			goCostGold.transform.parent = gridCost.transform;
			goCostGold.transform.localPosition = Vector2.zero;
			goCostGold.transform.localScale = Vector2.one;

			gridCost.repositionNow = true;
		}
		if (nMileage != -1)
		{

			GameObject goCostMil = GameObject.Instantiate(grupCost);

			// Set cost
			UILabel uiCostLabel = null;

			if (null != (uiCostLabel = GameObjectUtil.FindChildComponentByName<UILabel>(goCostMil.transform, "Label_Cost")))
			{
				UIUtil.SetLabel(uiCostLabel, Utility.GetMoneyText(nMileage).ToString());
			}

			UISprite uiCostSprite = null;
			if (null != (uiCostSprite = GameObjectUtil.FindChildComponentByName<UISprite>(goCostMil.transform, "Sprite_CostIcon")))
			{
				uiCostSprite.spriteName = "CASH_GOLD_003";
			}

			UIUtil.SetLabel(goCostMil, "Label_CostTitle", 900415);

			goCostMil.transform.parent = gridCost.transform;
			goCostMil.transform.localPosition = Vector2.zero;
			goCostMil.transform.localScale = Vector2.one;

			gridCost.repositionNow = true;
		}


		if (nCP != -1)
		{
			GameObject goCostCP = GameObject.Instantiate(grupCost);

			// Set cost
			UILabel uiCostLabel = null;

			if (null != (uiCostLabel = GameObjectUtil.FindChildComponentByName<UILabel>(goCostCP.transform, "Label_Cost")))
			{
				// Only the CP amount is given a color from ContentsColorTBL.
				UIUtil.SetLabel(uiCostLabel, Utility.GetMoneyText(nCP).ToString(), ContentsColorTBL.GetColor(21));
			}

			UISprite uiCostSprite = null;
			if (null != (uiCostSprite = GameObjectUtil.FindChildComponentByName<UISprite>(goCostCP.transform, "Sprite_CostIcon")))
			{
				uiCostSprite.spriteName = "CASH_GOLD_006";
			}

			UIUtil.SetLabel(goCostCP, "Label_CostTitle", 900415);

			goCostCP.transform.parent = gridCost.transform;
			goCostCP.transform.localPosition = Vector2.zero;
			goCostCP.transform.localScale = Vector2.one;

			gridCost.repositionNow = true;
		}

	}
	#endregion

	#region [m] Output
	/// <summary>
	/// Public entry used by Shuts and Close; it answers the current box through OnBreak.
	/// </summary>
	public void Break()
	{
		OnBreak();
	}
	#endregion

	#region [m] UI & Event

	public void OnOk()
	{
		OnMessage(MsgID.Ok);
		AppSound.PlayUISound(UIEffectSound.Ok);
	}
	public void OnCancel()
	{
		OnMessage(MsgID.Cancel);
		AppSound.PlayUISound(UIEffectSound.Cancel);
	}
	/// <summary>
	/// If both layouts were active, the second OnMessage finds the callback already cleared, unless
	/// the first callback stored a new one.
	/// </summary>
	public void OnBreak()
	{
		if (null != goOneBtn && goOneBtn.activeSelf)
		{
			OnMessage(MsgID.Ok);
		}

		if( null != goTwoBtn && goTwoBtn.activeSelf)
		{
			OnMessage(MsgID.Cancel);
		}

	}

	
	/// <summary>
	/// Hides and clears first, then copies and clears onMessage before invoking it. A callback that
	/// opens a new box through Apply therefore keeps the callback it just stored instead of having
	/// it wiped here.
	/// </summary>
	private void OnMessage(MsgID msgID)
	{
		UtilityUI.ClearGridList(gridCost);
		SetActive(false);
		if (onMessage != null)
		{
			var invoke = onMessage;
			onMessage = null;
			invoke(msgID);
		}

	}
	#endregion

	// Animation 강제 처리함수
	private void StopAnimation()
	{
		// Jumps the BoxArea clip to its last frame, so the box appears in its final pose without
		// playing through; it does nothing when no Animation was found.
		if (null == animation)
		{
			return; 
		}
		animation.Stop();
		animation[animation.clip.name].time = animation[animation.clip.name].length;
	}

	/// <summary>
	/// Rewinds and samples frame zero before playing, so the clip restarts from its first pose.
	/// </summary>
	private void PlayAnimation()
	{
		animation.Rewind();
		animation.Sample();
		animation[animation.clip.name].time = 0;
		animation.Play();
	}

	public static MessageBoxUI Open(	MsgType msgType, dgMsgInvoke	onMsg, 
		NotiType notiType = NotiType.Notification,
		string title = null, string msg = null, string ok = null, string cancel = null,
		long nCash = -1, long nGold = -1, long nMileage = -1, long nCP = -1)
	{
		// Apply is skipped when no box is registered, and main is returned as is, so callers get
		// null in that case.
		if (null != main) 
		{
			main.Apply(msgType, onMsg, notiType , title, msg, ok, cancel, nCash, nGold, nMileage, nCP);
		}
		return main;
	}
	public static MessageBoxUI Open( MsgType msgType, dgMsgInvoke	onMsg, 
		NotiType notiType = NotiType.Notification,
		int title = 0, int msg = 0, int ok = 0, int cancel = 0,
		long nCash = -1, long nGold = -1, long nMileage = -1, long nCP = -1 )
	{
		if (null != main) 
		{
			// A string id of zero or less becomes null, so Apply uses its default text for that
			// part.
			main.Apply(	msgType, onMsg, notiType ,title <= 0 ? null : Utility.GetString(title),
				msg <= 0 ? null : Utility.GetString(msg),
				ok <= 0 ? null : Utility.GetString(ok),
				cancel <= 0 ? null : Utility.GetString(cancel),
				nCash,nGold,nMileage, nCP);
		}
		return main;
	}

	public static MessageBoxUI Open(MsgType msgType, string msg, dgMsgInvoke	onMsg = null, 
		NotiType notiType = NotiType.Notification,
		string title = null, string ok = null, string cancel = null,
		long nCash = -1, long nGold = -1, long nMileage = -1, long nCP = -1 )
	{
		return Open(msgType, onMsg, notiType , title, msg, ok, cancel, nCash, nGold, nMileage, nCP);
	}
	public static MessageBoxUI Open( MsgType msgType, int msg, dgMsgInvoke	onMsg = null, 
		NotiType notiType = NotiType.Notification,
		int title = 0, int ok = 0, int cancel = 0,
		long nCash = -1, long nGold = -1, long nMileage = -1, long nCP = -1)
	{
		return Open(msgType, onMsg, notiType , title, msg, ok, cancel, nCash, nGold, nMileage, nCP);
	}

	/// <summary>
	/// With isPlayAni false, the animation is snapped to its end before the box is filled; true
	/// leaves the animation untouched.
	/// </summary>
	public static MessageBoxUI Open(MsgType msgType, string msg, bool isPlayAni, dgMsgInvoke onMsg = null, 
		NotiType notiType = NotiType.Notification,
		string title = null, string ok = null, string cancel = null,
		long nCash = -1, long nGold = -1, long nMileage = -1, long nCP = -1 )
	{
		if (null != main && !isPlayAni)
		{
			main.StopAnimation();
		}
		return Open(msgType, onMsg, notiType , title, msg, ok, cancel, nCash, nGold, nMileage, nCP);
	}
	public static MessageBoxUI Open(MsgType msgType, int msg, bool isPlayAni, dgMsgInvoke onMsg = null, 
		NotiType notiType = NotiType.Notification,
		int title = 0, int ok = 0, int cancel = 0,
		long nCash = -1, long nGold = -1, long nMileage = -1, long nCP = -1)
	{
		if (null != main && !isPlayAni)
		{
			main.StopAnimation();
		}
		return Open(msgType, onMsg, notiType , title, msg, ok, cancel, nCash, nGold, nMileage, nCP);
	}

	/// <summary>
	/// Answers the shown box as OnBreak does, firing its callback; nothing happens when no box is
	/// registered.
	/// </summary>
	public static void Close()
	{
		if (null != main)
		{
			main.Break();
		}
	}

}
