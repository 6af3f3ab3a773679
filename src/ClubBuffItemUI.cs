/*
 * Drives one club buff slot cell: it shows the locked, empty or equipped look, the buff's item
 * icon, the club level at which the slot opens and the time left on an equipped buff. Either Apply
 * overload resets the cell and hides any open tooltip. Update then calls SetTime on every frame.
 * While a slot is bound and the buff group is visible, SetTime refreshes the countdown and calls
 * onExpire. The click on the icon flows through OnClickAction to onAction, but only for a bound
 * slot that is not locked.
 */
using System;
using UnityEngine;

public class ClubBuffItemUI : UIBase
{
	/// <summary>
	/// Null after Apply(int), so the cell then shows a buff icon that has no slot behind it; the
	/// timer, the expiry check and the click action all skip that case.
	/// </summary>
	Club.BuffSlot _buffSlot;
	public Club.BuffSlot buffSlot
	{
		get { return _buffSlot; }
		private set { _buffSlot = value; }
	}

	Action<Club.BuffSlot> _onAction;
	public Action<Club.BuffSlot> onAction
	{
		get { return _onAction; }
		set { _onAction = value; }
	}

	/// <summary>
	/// Called on every frame in which the bound slot is equipped and its timer reports expiry, not
	/// only once.
	/// </summary>
	Action _onExpire;
	public Action onExpire
	{
		get { return _onExpire; }
		set { _onExpire = value; }
	}

	//Function[ isExpire ] - 기간 만료 여부 
	bool isExpire
	{
		// With no bound slot this reads as not expired, so OnTimer's early return does not apply
		// in that case.
		get { return (buffSlot != null) ? buffSlot.expireTimer.isExpire : false; }
	}

	#region Serialized private fields
	[SerializeField] GameObject object_LockGroup;
	[SerializeField] GameObject object_EmptyGroup;
	[SerializeField] GameObject object_BuffGroup;

	[SerializeField] UIToggle toggle;
	[SerializeField] UILabel label_Time;
	[SerializeField] UILabel label_Level;

	[SerializeField] Unit.ItemUnitUI uiItem;
	[SerializeField] GameObject goRootTooltip;
	#endregion

	#region private
	bool isPress = false;
    #endregion

	#region private methods - update
	void Update()
	{
		this.SetTime();
	}
	#endregion

	#region public methods
	/// <summary>
	/// Passing lock false and equip true shows the buff group, so only the icon is drawn; no level
	/// or time label is set on this path.
	/// </summary>
	public void Apply(int buffID)
	{
		this.buffSlot = null;

		this.SetActiveUIs(false, true);
		this.SetToggle();
		this.SetIcon(buffID);

		OnReleaseTooltip();
	}

	public void Apply(Club.BuffSlot buffSlot, int idx)
	{
		if (buffSlot == null)
			return;

		this.buffSlot = buffSlot;

		// The empty group shows only when the slot is neither locked nor equipped, so the lock and
		// buff groups can still be on together.
		this.SetActiveUIs(buffSlot.isLock, buffSlot.isEqiup);
		this.SetToggle();
		this.SetIcon(buffSlot.buffID);
		this.SetLevel(idx);

		OnReleaseTooltip();
	}
	#endregion

	#region private methods - show
	void SetActiveUIs(bool isLock, bool isEquip)
	{
		if (object_LockGroup != null)
			UIUtil.SetActive(object_LockGroup, isLock);

		if (object_EmptyGroup != null)
			UIUtil.SetActive(object_EmptyGroup, (!isLock && !isEquip));

		if (object_BuffGroup != null)
			UIUtil.SetActive(object_BuffGroup, isEquip);
	}

	/// <summary>
	/// Scans club levels 1..maxLevel for the first one whose buffSlotCount equals idx. For example,
	/// idx 2 with level 3 being the first level that has 2 slots shows the format filled with 3. If
	/// no level matches, the label keeps its old text.
	/// </summary>
	void SetLevel(int idx)
	{
		int maxLv = Singleton<ClubLevelUpTBL>.Inst.maxLevel;
		for (int lv = 0; lv < maxLv; lv++)
		{
			ClubLevelUpData data = ClubLevelUpTBL.GetData(lv + 1);
			if (data == null)
				continue;

			// 몇 레벨 부터 슬롯 오픈 되는지?
			if (idx == data.buffSlotCount)
			{
				UIUtil.SetLabel(label_Level, Manage.Utility.GetStringFormat(970249, data.level));
				break;
			}
		}
	}

	/// <summary>
	/// Always clears the selection mark. The toggle stays usable when there is no slot or the slot
	/// is unlocked.
	/// </summary>
	void SetToggle()
	{
		if (null != toggle)
		{
			toggle.Set(false);
			UIUtil.SetEnable(toggle, buffSlot == null || !buffSlot.isLock);
		}
	}

	void SetIcon(int buffID)
	{
		if (null != uiItem)
		{
			// An id of 0 leaves the previously drawn icon in place.
			if (buffID == 0)
				return;

			ClubBuffData buffData = ClubBuffTBL.GetData(buffID);
			if (buffData != null)
			{
				// The buff's table row gives an item id, and that item is what the icon shows,
				// with count 0 and clicks routed to OnClickAction.
				ItemTBLData data = ItemTBL.GetData(buffData.itemUID);
				if (data != null)
				{
					uiItem.SetToolTip(Singleton<ItemToolTip>.Inst, false);
					uiItem.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64));
					uiItem.SetViewer(new Unit.ItemUnitUI.Viewer(true, true));
					uiItem.Apply(new ItemUnit(buffData.itemUID, 0), false);
					uiItem.onClick = this.OnClickAction;
				}
			}
		}
	}

	void SetTime()
	{
		// The buff group is active only for equipped slots, so locked or empty slots never update
		// the timer or fire expiry.
		if (this.buffSlot != null && this.object_BuffGroup.activeSelf)
		{
			this.OnTimer();
			this.OnExpire();
		}
	}

	void OnTimer()
	{
		if (label_Time == null)
			return;

		if (isExpire)
			return;

		// 정수 단위로 표시
		int d = buffSlot.expireTimer.days;
		int h = buffSlot.expireTimer.hours;
		int m = buffSlot.expireTimer.minutes;
		// The branches pick at most two units. For example, d=2,h=3 shows days+hours; d=0,h=2,m=15
		// shows hours+minutes; d=0,h=2,m=0 shows hours; d=0,h=0,m=5 shows minutes; d=1,h=0 shows
		// days only; all zero shows a fixed string.
		if (d >= 1 && h >= 1)
		{
			string timeStr = string.Format("{0}{1}", Manage.Utility.GetStringFormat(970085, d),
				Manage.Utility.GetStringFormat(970084, h));

			UIUtil.SetLabel(label_Time, timeStr);
		}
		else if (h >= 1 && m >= 1)
		{
			string timeStr = string.Format("{0}{1}", Manage.Utility.GetStringFormat(970084, h),
				Manage.Utility.GetStringFormat(901021, m));

			UIUtil.SetLabel(label_Time, timeStr);
		}
		else if (d < 1 && h >= 1)
		{
			UIUtil.SetLabel(label_Time, Manage.Utility.GetStringFormat(970084, h));
		}
		else if (d < 1 && h < 1 && m >= 1)
		{
			UIUtil.SetLabel(label_Time, Manage.Utility.GetStringFormat(901021, m));
		}
		else if (d >= 1)
		{
			UIUtil.SetLabel(label_Time, Manage.Utility.GetStringFormat(970085, d));
		}
		else
		{
			UIUtil.SetLabel(label_Time, Manage.Utility.GetString(970248));
		}
	}

	void OnExpire()
	{
		if (buffSlot.isEqiup && buffSlot.expireTimer.isExpire)
		{
			if (onExpire != null)
				onExpire();
		}
	}
	#endregion

	#region private - callback
	/// <summary>
	/// Sets the toggle before invoking onAction, so the selected mark is already visible when the
	/// listener reacts.
	/// </summary>
	public void OnClickAction()
	{
		if (buffSlot != null)
		{
			if (buffSlot.isLock)
				return;

			// 선택이 되었다는 Toggle 연출
			if (null != toggle)
				toggle.Set(true);

			// 선택이 되었다는 연출 후 팝업
			if (this.onAction != null)
				this.onAction(buffSlot);
		}
	}

	public void OnSelectSound()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
	}

	/// <summary>
	/// Anchors the item tooltip at goRootTooltip; OnReleaseTooltip hides it again and is also
	/// called from both Apply overloads.
	/// </summary>
	public void OnPressTooltip()
	{
		if (null != uiItem)
		{
			uiItem.OnShowToolTip(goRootTooltip);
			isPress = true;
		}
	}

	public void OnReleaseTooltip()
	{
		if (null != uiItem)
		{
			uiItem.OnHideToolTip();
			isPress = false;
		}
	}
	#endregion
}
