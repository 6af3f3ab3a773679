/*
 * Shows the event popup: a scrollable grid of spawned items for most events, plus three fixed
 * enchant panels, each being an EventPopupItemUI fed one record. Apply sorts the list, routes each
 * record, wires the item delegates back to this class, and chooses between the grid and the empty
 * message. An item click either follows the record's link and closes, or sends a reward request.
 * The reply reaches OnRecv through the static Recv, which marks matching items as received.
 * OnClose destroys the grid children, hides the UI and resets the flag that limits ShowEvent to
 * one call per opening.
 */
using System;
using System.Collections.Generic;
using Net;
using UnityEngine;

public class EventPopupUI : UIBase
{
	public enum EnchantEventType
	{
		eNone,
		eNormal,
		eSpecial
	}

	public UIGrid eventGrid;

	public UIScrollView eventSV;

	[SerializeField]
	private GameObject goNone;

	[SerializeField]
	private UILabel label_None;

	[SerializeField]
	private GameObject goAttendence;

	[SerializeField]
	private GameObject[] prefab_Enchant;

	[SerializeField]
	private GameObject[] prefab_Event;

	private EventPopupList elist;

	/// <summary>
	/// Holds the items wired in the latest Apply, both grid items and enchant panels; OnRecv
	/// searches this list.
	/// </summary>
	private List<EventPopupItemUI> listEvents;

	private bool bShowEvent;

	public override void Init()
	{
		base.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override bool Shuts()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel, true, 0f, 0f);
		this.OnClose();
		return true;
	}

	public void OnClose()
	{
		this.bShowEvent = false;
		this.ClearUI();
	}

	private void ClearUI()
	{
		// Children are collected into an array first, so the destroy loop does not walk the grid's
		// child list while objects are being removed.
		Transform[] children = new Transform[this.eventGrid.transform.childCount];
		for (int i = 0; i < children.Length; i++)
		{
			children[i] = this.eventGrid.transform.GetChild(i);
		}
		Transform[] childrenToDestroy = children;
		for (int j = 0; j < childrenToDestroy.Length; j++)
		{
			Transform transform = childrenToDestroy[j];
			UnityEngine.Object.DestroyObject(transform.gameObject);
		}
		UIUtil.SetActive(base.gameObject, false);
	}

	private void OnDataNone()
	{
		UIUtil.SetActive(this.goNone, true);
		UIUtil.SetLabel(this.label_None, 975128, null);
	}

	public void Apply(EventPopupList e, byte bAuto)
	{
		if (this.listEvents == null)
		{
			this.listEvents = new List<EventPopupItemUI>();
		}
		this.listEvents.Clear();
		// The three enchant panels are reused rather than spawned. They are hidden here and shown
		// again only for categories present in the list.
		UIUtil.SetActive(this.prefab_Enchant[0], false);
		UIUtil.SetActive(this.prefab_Enchant[1], false);
		UIUtil.SetActive(this.prefab_Enchant[2], false);
		this.elist = e;
		bool acitveEnchant = false;
		int gridCount = 0;
		if (e.events != null)
		{
			e.events.Sort(new Comparison<EventPopupData>(e.CompareByEvent));
			for (int i = 0; i < e.events.Count; i++)
			{
				EventPopupItemUI eventPopupItemUI = null;
				if (e.events[i].eventType == 1)
				{
					// eventType 1 uses the panel at eventCategory. Two such events with the same
					// category share one panel, and the later Adjust overwrites the earlier one.
					eventPopupItemUI = this.prefab_Enchant[e.events[i].eventCategory].GetComponent<EventPopupItemUI>();
					UIUtil.SetActive(this.prefab_Enchant[e.events[i].eventCategory], true);
					acitveEnchant = true;
				}
				else
				{
					// Other types spawn prefab_Event[eventType] under the grid, so eventType must
					// be a valid index into that array.
					GameObject eventItemObject = UIUtil.GetPrefab(this.eventGrid.gameObject, this.prefab_Event[e.events[i].eventType], false);
					eventPopupItemUI = eventItemObject.GetComponent<EventPopupItemUI>();
					gridCount++;
				}
				if (eventPopupItemUI != null)
				{
					eventPopupItemUI.Adjust(e.events[i], (i != 0) ? false : true);
					eventPopupItemUI.clickEvent = new EventPopupItemUI.dgOnClickEventPopup(this.OnClickEventPopup);
					eventPopupItemUI.recvEvent = new EventPopupItemUI.dgOnClickEventPopup(this.OnClickEventRecv);
					eventPopupItemUI.reloadEvent = new EventPopupItemUI.dgOnClickEventPopup(this.OnReLoad);
					this.listEvents.Add(eventPopupItemUI);
				}
			}
			// gridCount counts grid items only, so a list holding only enchant events still shows the
			// empty message.
			if (gridCount > 0)
			{
				UIUtil.SetActive(this.goNone, false);
				this.eventSV.ResetPosition();
				this.eventGrid.Reposition();
			}
			else
			{
				this.OnDataNone();
			}
		}
		else
		{
			this.OnDataNone();
		}
		// When there is no enchant event, a panel is still shown, filled from a fresh record with
		// only eventType set to 1.
		if (!acitveEnchant)
		{
			UIUtil.SetActive(this.prefab_Enchant[0], true);
			EventPopupData data = new EventPopupData();
			data.eventType = 1;
			EventPopupItemUI enchantItemUI = this.prefab_Enchant[data.eventCategory].GetComponent<EventPopupItemUI>();
			enchantItemUI.Adjust(data, false);
		}
		UIUtil.SetActive(this.goAttendence, Singleton<NoticeMarkManager>.Inst.GetActiveNoticeState(NoticeType.Attendance));
		// With bAuto at 0, ShowEvent is called only on the first Apply after opening; OnClose
		// resets the flag.
		if (!this.bShowEvent && bAuto == 0)
		{
			this.bShowEvent = true;
			Singleton<ServiceModule>.Inst.ShowEvent();
		}
	}

	public void OnClickAttendence()
	{
		DailyCheckBox.Open(DailyCheckBoxTapType.DailyCheck);
		this.OnClose();
	}

	private void OnReLoad(EventPopupData data)
	{
		// Defers the refresh by 20 seconds. Invoke looks up ReLoad by name, so renaming that
		// method would stop it from running.
		base.Invoke("ReLoad", 20f);
	}

	private void ReLoad()
	{
		// Destroys the grid items and hides the UI, then requests the event list again with
		// argument 0.
		this.ClearUI();
		GProtocol.OnSend_R_EVENT_POPUP_INFO(0);
	}

	public void OnClickEventRecv(EventPopupData data)
	{
		GProtocol.OnSend_R_EVENT_RECV_REWARD((byte)data.eventType, data.eventID);
	}

	public void OnClickEventPopup(EventPopupData data)
	{
		data.OnClickLink();
		this.OnClose();
	}

	/// <summary>
	/// Matching items get state 1 and re-render through Adjust(), which leaves their timer loops
	/// unchanged.
	/// </summary>
	public void OnRecv(int eventType, int eventUID)
	{
		for (int i = 0; i < this.listEvents.Count; i++)
		{
			if (this.listEvents[i].EqualCheck(eventType, eventUID))
			{
				this.listEvents[i].UpdateRecv(1);
				this.listEvents[i].Adjust();
			}
		}
	}

	public static EventPopupUI Open(EventPopupList e, byte bAuto)
	{
		// When MainUI returns no UI, Apply is skipped and null is returned.
		EventPopupUI uI = MainUI.ActiveUI<EventPopupUI>(UI.EventPopupUI, new UIResc("MainMenu/EventPopupUI"), true, false);
		if (uI != null)
		{
			uI.Apply(e, bAuto);
		}
		return uI;
	}

	public static EventPopupUI Recv(int eventType, int eventUID)
	{
		EventPopupUI uI = MainUI.GetUI<EventPopupUI>(UI.EventPopupUI);
		if (uI != null)
		{
			uI.OnRecv(eventType, eventUID);
		}
		return uI;
	}
}
