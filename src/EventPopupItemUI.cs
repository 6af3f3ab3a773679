/*
 * Renders one event entry in a popup list from an EventPopupData record and keeps its countdown
 * text current. Adjust(data, bool) stores the record and sets a default banner. It then routes by
 * eventType to one Apply* method, which fills labels, sprites, the progress bar and the reward
 * button, and finally calls AdjustTimer. AdjustTimer picks a per-type timer method whose bool
 * result decides whether a one-second coroutine calls it again, so the timer keeps refreshing
 * itself until that method returns false. Clicks and expiry reach the outside only through the
 * three delegate fields, each of which receives the stored record.
 */
using System.Collections;
using System.Collections.Generic;
using Manage;
using Unit;
using UnityEngine;
using Utility = Manage.Utility;

public class EventPopupItemUI : MonoBehaviour
{
	public delegate void dgOnClickEventPopup(EventPopupData data);

	/// <summary>
	/// Record shown by this item. The other methods read it without a null check, so Adjust(data,
	/// bool) has to run before any of them.
	/// </summary>
	private EventPopupData data;

	public EventPopupItemUI.dgOnClickEventPopup clickEvent;

	public EventPopupItemUI.dgOnClickEventPopup recvEvent;

	/// <summary>
	/// Fired by ApplyLoginEventTimer, which sets the field to null right after invoking it, so one
	/// assignment yields at most one call.
	/// </summary>
	public EventPopupItemUI.dgOnClickEventPopup reloadEvent;

	[SerializeField]
	private UISprite sprite_Banner;

	[SerializeField]
	private UISprite sprite_Next;

	[SerializeField]
	private UISprite sprite_Complete;

	[SerializeField]
	private UILabel label_Timer;

	[SerializeField]
	private UILabel label_Category;

	[SerializeField]
	private UILabel label_CountTitle;

	[SerializeField]
	private UILabel label_Count;

	[SerializeField]
	private GameObject goReward;

	[SerializeField]
	private ItemUnitUI rewardItem;

	[SerializeField]
	private UILabel label_Reward;

	[SerializeField]
	private UIButtonGx btn_Reward;

	[SerializeField]
	private UILabel label_Dest;

	[SerializeField]
	private UILabel label_Src;

	[SerializeField]
	private UILabel label_Result;

	[SerializeField]
	private UISprite sprite_Dest;

	[SerializeField]
	private UISprite sprite_Src;

	[SerializeField]
	private UISprite sprite_Result;

	[SerializeField]
	private UIProgressBar uiProgress;

	public void Adjust(EventPopupData d, bool bActive = false)
	{
		UIUtil.SetActive(base.gameObject, true);
		this.data = d;
		// Default banner built from type and category; for example, type 3 with category 1 gives
		// BN_3_1. Several Apply* methods below replace it with the category-0 banner.
		UIUtil.SetSprite(this.sprite_Banner, string.Format("BN_{0}_{1}", this.data.eventType, this.data.eventCategory), true);
		// Content is filled before the timer runs because the timer methods may disable the reward
		// button that the content methods have just enabled.
		this.Adjust();
		this.AdjustTimer();
	}

	/// <summary>
	/// Shows the remaining time, or an expired text, and disables the reward button once the timer
	/// has expired. Returns true only while time remains and fewer than 24 hours are left. With 30
	/// hours left it returns false, so the label is written once and not refreshed; with 5 hours
	/// left the per-second refresh continues.
	/// </summary>
	private bool ApplyTimer()
	{
		if (!this.data.expireTimer.isExpire)
		{
			UIUtil.SetLabel(this.label_Timer, Utility.GetStringFormat(975101, new object[]
			{
				Utility.ToExpireTimerStringStyle2(ref this.data.expireTimer)
			}), null);
		}
		else
		{
			UIUtil.SetLabel(this.label_Timer, Utility.GetString(975129), null);
			UIUtil.SetButtonEnable(this.btn_Reward, false);
		}
		return !this.data.expireTimer.isExpire && this.data.expireTimer.totalHours < 24.0;
	}

	/// <summary>
	/// Login timer text depends on the state. In progress counts down and disables the button on
	/// expiry. Complete shows a fixed text and stops. Planned uses its own countdown text and fires
	/// reloadEvent once expired. Any other state leaves the label untouched. Unlike ApplyTimer, it
	/// keeps ticking whenever time remains, with no 24-hour cut-off.
	/// </summary>
	private bool ApplyLoginEventTimer()
	{
		EventPopupData.EventState state = (EventPopupData.EventState)this.data.state;
		if (state != EventPopupData.EventState.E_ING)
		{
			if (state != EventPopupData.EventState.E_COMPLETE)
			{
				if (state == EventPopupData.EventState.E_PLANED)
				{
					if (!this.data.expireTimer.isExpire)
					{
						UIUtil.SetLabel(this.label_Timer, Utility.GetStringFormat(975127, new object[]
						{
							Utility.ToExpireTimerStringStyle2(ref this.data.expireTimer)
						}), null);
					}
					else
					{
						UIUtil.SetLabel(this.label_Timer, 975131, null);
						if (this.reloadEvent != null)
						{
							// The field is cleared after the call so that any later timer pass for
							// this record does not request the reload again.
							this.reloadEvent(this.data);
							this.reloadEvent = null;
						}
					}
				}
			}
			else
			{
				UIUtil.SetLabel(this.label_Timer, 975130, null);
				return false;
			}
		}
		else if (!this.data.expireTimer.isExpire)
		{
			UIUtil.SetLabel(this.label_Timer, Utility.GetStringFormat(975101, new object[]
			{
				Utility.ToExpireTimerStringStyle2(ref this.data.expireTimer)
			}), null);
		}
		else
		{
			UIUtil.SetLabel(this.label_Timer, 975129, null);
			UIUtil.SetButtonEnable(this.btn_Reward, false);
		}
		return !this.data.expireTimer.isExpire;
	}

	/// <summary>
	/// Same rule as ApplyTimer: it updates the label and button, and keeps refreshing only while
	/// fewer than 24 hours remain.
	/// </summary>
	private bool ApplyPlayCountEventTimer()
	{
		if (!this.data.expireTimer.isExpire)
		{
			UIUtil.SetLabel(this.label_Timer, Utility.GetStringFormat(975101, new object[]
			{
				Utility.ToExpireTimerStringStyle2(ref this.data.expireTimer)
			}), null);
		}
		else
		{
			UIUtil.SetLabel(this.label_Timer, Utility.GetString(975129), null);
			UIUtil.SetButtonEnable(this.btn_Reward, false);
		}
		return !this.data.expireTimer.isExpire && this.data.expireTimer.totalHours < 24.0;
	}

	public void AdjustTimer()
	{
		// Types not listed in the switch leave this false, so no label is set and no coroutine
		// starts.
		bool keepTicking = false;
		switch ((EventPopupData.EventType)this.data.eventType)
		{
		case EventPopupData.EventType.E_ENCHANT:
			keepTicking = this.ApplyTimer();
			break;
		case EventPopupData.EventType.E_LOGINEVENT:
			keepTicking = this.ApplyLoginEventTimer();
			break;
		case EventPopupData.EventType.E_HOTTIME_BONUS:
			keepTicking = this.ApplyTimer();
			break;
		case EventPopupData.EventType.E_HOTTIME_COUNT:
			keepTicking = this.ApplyPlayCountEventTimer();
			break;
		case EventPopupData.EventType.E_EQUIP:
			keepTicking = this.ApplyTimer();
			break;
		case EventPopupData.EventType.E_STAFF_EXPUP:
			keepTicking = this.ApplyTimer();
			break;
		case EventPopupData.EventType.E_STAFF_TRANSCENT:
			keepTicking = this.ApplyTimer();
			break;
		case EventPopupData.EventType.E_AWAKEN:
			keepTicking = this.ApplyTimer();
			break;
		case EventPopupData.EventType.E_LIMITBREAK:
			keepTicking = this.ApplyTimer();
			break;
		}
		if (keepTicking)
		{
			// Each pass schedules at most one follow-up, so the loop ends on the first pass whose
			// timer method returns false. It also ends when the object is deactivated, because
			// Unity stops coroutines then.
			base.StartCoroutine(this.doUpdateTime(1f));
		}
	}

	private IEnumerator doUpdateTime(float fSecond = 1f)
	{
		yield return new WaitForSeconds(fSecond);
		this.AdjustTimer();
		yield break;
	}

	/// <summary>
	/// Re-renders the content only and does not touch the timer loop. Types not listed change
	/// nothing.
	/// </summary>
	public void Adjust()
	{
		switch ((EventPopupData.EventType)this.data.eventType)
		{
		case EventPopupData.EventType.E_ENCHANT:
			this.ApplyEnchantEvent();
			break;
		case EventPopupData.EventType.E_LOGINEVENT:
			this.ApplyLoginEvent();
			break;
		case EventPopupData.EventType.E_HOTTIME_BONUS:
			this.ApplyHotTimeBonus();
			break;
		case EventPopupData.EventType.E_HOTTIME_COUNT:
			this.ApplyHotTimeCount();
			break;
		case EventPopupData.EventType.E_EQUIP:
			this.ApplyEquip();
			break;
		case EventPopupData.EventType.E_STAFF_EXPUP:
			this.ApplyStaffExpUP();
			break;
		case EventPopupData.EventType.E_STAFF_TRANSCENT:
			this.ApplyStaffTranscent();
			break;
		case EventPopupData.EventType.E_AWAKEN:
			this.ApplyAwaken();
			break;
		case EventPopupData.EventType.E_LIMITBREAK:
			this.ApplyLimitBreak();
			break;
		}
	}

	public bool EqualCheck(int eventType, int eventUID)
	{
		return this.data.eventType == eventType && this.data.eventID == eventUID;
	}

	/// <summary>
	/// Only stores the new state; Adjust() must be called afterwards for the change to appear.
	/// </summary>
	public void UpdateRecv(int eventState)
	{
		this.data.state = eventState;
	}

	/// <summary>
	/// Categories 0, 1 and 2 each pick their own category text and their own count format around
	/// eventValue. Any other category leaves both labels as they were.
	/// </summary>
	private void ApplyLimitBreak()
	{
		UIUtil.SetSprite(this.sprite_Banner, string.Format("BN_{0}_0", this.data.eventType), true);
		switch (this.data.eventCategory)
		{
		case 0:
			UIUtil.SetLabel(this.label_Category, 975121, null);
			UIUtil.SetLabel(this.label_Count, Utility.GetStringFormat(975124, new object[]
			{
				this.data.eventValue
			}), null);
			break;
		case 1:
			UIUtil.SetLabel(this.label_Category, 975122, null);
			UIUtil.SetLabel(this.label_Count, Utility.GetStringFormat(975125, new object[]
			{
				this.data.eventValue
			}), null);
			break;
		case 2:
			UIUtil.SetLabel(this.label_Category, 975123, null);
			UIUtil.SetLabel(this.label_Count, Utility.GetStringFormat(975126, new object[]
			{
				this.data.eventValue
			}), null);
			break;
		}
	}

	private void ApplyAwaken()
	{
		UIUtil.SetLabel(this.label_Count, Utility.GetStringFormat(975120, new object[]
		{
			this.data.eventValue
		}), null);
	}

	private void ApplyStaffTranscent()
	{
		UIUtil.SetLabel(this.label_Count, Utility.GetStringFormat(975119, new object[]
		{
			this.data.eventValue
		}), null);
	}

	private void ApplyStaffExpUP()
	{
		UIUtil.SetLabel(this.label_Count, Utility.GetStringFormat(975118, new object[]
		{
			this.data.eventValue
		}), null);
	}

	/// <summary>
	/// Categories 0 and 1 choose the category text, while the count line built from eventValue is
	/// written for every category.
	/// </summary>
	private void ApplyEquip()
	{
		UIUtil.SetSprite(this.sprite_Banner, string.Format("BN_{0}_0", this.data.eventType), true);
		int eventCategory = this.data.eventCategory;
		if (eventCategory != 0)
		{
			if (eventCategory == 1)
			{
				UIUtil.SetLabel(this.label_Category, 975115, null);
			}
		}
		else
		{
			UIUtil.SetLabel(this.label_Category, 975116, null);
		}
		UIUtil.SetLabel(this.label_Count, Utility.GetStringFormat(975117, new object[]
		{
			this.data.eventValue
		}), null);
	}

	private void ApplyHotTimeCount()
	{
		UIUtil.SetSprite(this.sprite_Banner, string.Format("BN_{0}_0", this.data.eventType), true);
		// The complete mark appears only when state equals 1.
		UIUtil.SetActive(this.sprite_Complete, this.data.state == 1);
		int eventCategory = this.data.eventCategory;
		if (eventCategory != 0)
		{
			if (eventCategory != 1)
			{
				if (eventCategory == 2)
				{
					UIUtil.SetLabel(this.label_Category, 975108, null);
				}
			}
			else
			{
				// Category 1 fills one shared template with one of two sub-texts chosen by
				// eventCategorySub. Other sub values leave the label unchanged.
				int eventCategorySub = this.data.eventCategorySub;
				if (eventCategorySub != 0)
				{
					if (eventCategorySub == 1)
					{
						UIUtil.SetLabel(this.label_Category, Utility.GetStringFormat(975107, new object[]
						{
							Utility.GetString(975110)
						}), null);
					}
				}
				else
				{
					UIUtil.SetLabel(this.label_Category, Utility.GetStringFormat(975107, new object[]
					{
						Utility.GetString(975109)
					}), null);
				}
			}
		}
		else
		{
			UIUtil.SetLabel(this.label_Category, 975106, null);
		}
		// Fraction of the goal reached; for example, 3 of 5 gives 0.6. A zero or negative total
		// yields 0 instead of a division by zero.
		this.uiProgress.value = (this.data.totalCount > 0) ? ((float)this.data.currentCount / (float)this.data.totalCount) : 0f;
		UIUtil.SetLabel(this.label_Count, Utility.GetStringFormat(975113, new object[]
		{
			this.data.currentCount,
			this.data.totalCount
		}), null);
		// An eventExtraValue of 1 selects one title, and any other value selects the other.
		UIUtil.SetLabel(this.label_CountTitle, (this.data.eventExtraValue != 1) ? 975132 : 975114, null);
		// The reward icon is built only when destID and srcID are both positive; those two values
		// become the ItemUnit arguments.
		if (this.rewardItem != null && this.data.destID > 0 && this.data.srcID > 0L)
		{
			this.rewardItem.SetViewer(new ItemUnitUI.Viewer(true, true, 0f));
			this.rewardItem.SetItemIconPrefab(new UIResc(AppResc.uiItemIconCMK128), false);
			this.rewardItem.Apply(new ItemUnit(this.data.destID, this.data.srcID), true);
			this.rewardItem.SetToolTip(Singleton<ItemToolTip>.Inst, false);
			UIUtil.SetLabel(this.label_Reward, 975102, null);
		}
		// The claim button is enabled only while state is 0 and the goal is reached. For example,
		// 5 of 5 with state 0 enables it, but 5 of 5 with state 1 does not. A zero total never
		// enables it.
		UIUtil.SetButtonEnable(this.btn_Reward, this.data.state == 0 && this.data.totalCount > 0 && this.data.currentCount >= this.data.totalCount);
	}

	private void ApplyHotTimeBonus()
	{
		UIUtil.SetSprite(this.sprite_Banner, string.Format("BN_{0}_0", this.data.eventType), true);
		int eventCategory = this.data.eventCategory;
		if (eventCategory != 0)
		{
			if (eventCategory != 1)
			{
				if (eventCategory == 2)
				{
					UIUtil.SetLabel(this.label_Category, 975108, null);
				}
			}
			else
			{
				int eventCategorySub = this.data.eventCategorySub;
				if (eventCategorySub != 0)
				{
					if (eventCategorySub == 1)
					{
						UIUtil.SetLabel(this.label_Category, Utility.GetStringFormat(975107, new object[]
						{
							Utility.GetString(975110)
						}), null);
					}
				}
				else
				{
					UIUtil.SetLabel(this.label_Category, Utility.GetStringFormat(975107, new object[]
					{
						Utility.GetString(975109)
					}), null);
				}
			}
		}
		else
		{
			UIUtil.SetLabel(this.label_Category, 975106, null);
		}
		// An eventExtraValue of 0 or 1 picks the bonus format around eventValue. Other values
		// leave the count label unchanged.
		int eventExtraValue = this.data.eventExtraValue;
		if (eventExtraValue != 0)
		{
			if (eventExtraValue == 1)
			{
				UIUtil.SetLabel(this.label_Count, Utility.GetStringFormat(975112, new object[]
				{
					this.data.eventValue
				}), null);
			}
		}
		else
		{
			UIUtil.SetLabel(this.label_Count, Utility.GetStringFormat(975111, new object[]
			{
				this.data.eventValue
			}), null);
		}
	}

	private void ApplyLoginEvent()
	{
		// State 2 hides the reward block and shows the next mark, while state 1 shows the complete
		// mark.
		UIUtil.SetActive(this.goReward, this.data.state != 2);
		UIUtil.SetActive(this.sprite_Complete, this.data.state == 1);
		UIUtil.SetActive(this.sprite_Next, this.data.state == 2);
		EventPopupData.EventState state = (EventPopupData.EventState)this.data.state;
		// In progress enables the claim button and complete disables it; both show the reward item
		// when destID and srcID are positive. Other states leave the button as it was.
		if (state != EventPopupData.EventState.E_ING)
		{
			if (state == EventPopupData.EventState.E_COMPLETE)
			{
				UIUtil.SetButtonEnable(this.btn_Reward, false);
				if (this.rewardItem != null && this.data.destID > 0 && this.data.srcID > 0L)
				{
					this.rewardItem.SetViewer(new ItemUnitUI.Viewer(true, true, 0f));
					this.rewardItem.SetItemIconPrefab(new UIResc(AppResc.uiItemIconCMK128), false);
					this.rewardItem.Apply(new ItemUnit(this.data.destID, this.data.srcID), true);
					this.rewardItem.SetToolTip(Singleton<ItemToolTip>.Inst, false);
					UIUtil.SetLabel(this.label_Reward, 975102, null);
				}
			}
		}
		else
		{
			UIUtil.SetButtonEnable(this.btn_Reward, true);
			if (this.rewardItem != null && this.data.destID > 0 && this.data.srcID > 0L)
			{
				this.rewardItem.SetViewer(new ItemUnitUI.Viewer(true, true, 0f));
				this.rewardItem.SetItemIconPrefab(new UIResc(AppResc.uiItemIconCMK128), false);
				this.rewardItem.Apply(new ItemUnit(this.data.destID, this.data.srcID), true);
				this.rewardItem.SetToolTip(Singleton<ItemToolTip>.Inst, false);
				UIUtil.SetLabel(this.label_Reward, 975102, null);
			}
		}
	}

	private void ApplyEnchantEvent()
	{
		UIUtil.SetSprite(this.sprite_Banner, string.Format("BN_{0}_{1}", this.data.eventType, this.data.eventCategory), true);
		int eventCategory = this.data.eventCategory;
		// Category 0 shows a fixed count text, and category 1 shows eventValue. Category 2 shows
		// destID, srcID and destID+1 as plus-prefixed levels, each with a matching tier mark.
		// Other categories change nothing.
		if (eventCategory != 0)
		{
			if (eventCategory != 1)
			{
				if (eventCategory == 2)
				{
					UIUtil.SetLabel(this.label_Dest, string.Format("+{0}", this.data.destID), null);
					UIUtil.SetLabel(this.label_Src, string.Format("+{0}", this.data.srcID), null);
					// For example, destID 6 shows +6 and +7, with marks MARK_003 and MARK_004.
					UIUtil.SetLabel(this.label_Result, string.Format("+{0}", this.data.destID + 1), null);
					UIUtil.SetSprite(this.sprite_Dest, string.Format("MARK_00{0}", this.GetEnchantSprite(this.data.destID)), false);
					UIUtil.SetSprite(this.sprite_Src, string.Format("MARK_00{0}", this.GetEnchantSprite(this.data.srcID)), false);
					UIUtil.SetSprite(this.sprite_Result, string.Format("MARK_00{0}", this.GetEnchantSprite(this.data.destID + 1)), false);
					// A positive totalCount shows current/total and lights the complete mark once
					// the goal is reached. Otherwise, a fixed text replaces the count and the mark
					// stays hidden.
					if (this.data.totalCount > 0)
					{
						UIUtil.SetLabel(this.label_Count, Utility.GetStringFormat(975103, new object[]
						{
							this.data.currentCount,
							this.data.totalCount
						}), null);
					}
					else
					{
						UIUtil.SetLabel(this.label_Count, 975133, null);
					}
					if (this.data.totalCount > 0)
					{
						UIUtil.SetActive(this.sprite_Complete, this.data.currentCount >= this.data.totalCount);
					}
					else
					{
						UIUtil.SetActive(this.sprite_Complete, false);
					}
				}
			}
			else
			{
				UIUtil.SetLabel(this.label_Count, Utility.GetStringFormat(975104, new object[]
				{
					this.data.eventValue
				}), null);
			}
		}
		else
		{
			UIUtil.SetLabel(this.label_Count, 975105, null);
		}
	}

	/// <summary>
	/// Maps a level to the tier digit used in MARK_00 sprite names. Level 1 gives 1, 2 to 3 give 2,
	/// 4 to 6 give 3, 7 to 9 give 4 and 10 gives 5. Any other value, including 0, negatives and
	/// anything above 10, gives 0.
	/// </summary>
	private int GetEnchantSprite(int enchantCount)
	{
		int result;
		switch (enchantCount)
		{
		case 1:
			result = 1;
			break;
		case 2:
		case 3:
			result = 2;
			break;
		case 4:
		case 5:
		case 6:
			result = 3;
			break;
		case 7:
		case 8:
		case 9:
			result = 4;
			break;
		case 10:
			result = 5;
			break;
		default:
			result = 0;
			break;
		}
		return result;
	}

	/// <summary>
	/// The select sound plays even when no handler is attached; the stored record then goes to
	/// clickEvent.
	/// </summary>
	public void OnClickEvent()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0f, 0f);
		if (this.clickEvent != null)
		{
			this.clickEvent(this.data);
		}
	}

	/// <summary>
	/// Same pattern as OnClickEvent, but it forwards the record to recvEvent.
	/// </summary>
	public void OnRecvEvent()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0f, 0f);
		if (this.recvEvent != null)
		{
			this.recvEvent(this.data);
		}
	}
}
