using System;
using UnityEngine;

/// <summary>
/// Popup with one staff card's details (StaffDetailInfoUI); with a second card it compares the
/// two and offers the change. rosterNo is the roster the card is shown for (3 = not in a roster).
/// </summary>
public class StaffDetailBoxUI : UIBase
{
	public StaffDetailInfoUI uiDetail = null;
	public StaffDetailInfoUI uiCompare = null;

	public StaffBase staff { get; private set; }
	public StaffBase compareStaff { get; private set; }
	public int rosterNo { get; private set; }
	private Action<StaffBase> onChange;

	private static StaffDetailBoxUI Active()
	{
		return MainUI.ActiveUI<StaffDetailBoxUI>(UI.StaffDetailBoxUI, new UIResc("Staff/StaffDetailBoxUI"), true, false);
	}

	public static StaffDetailBoxUI Open(StaffBase staff, int rosterNo, Action<int> onSwitch)
	{
		return Open(staff, rosterNo, null, 0, null, onSwitch);
	}

	public static StaffDetailBoxUI Open(StaffBase staff, int rosterNo, StaffBase compare, int compareRosterNo, Action<StaffBase> onChange, Action<int> onSwitch)
	{
		StaffDetailBoxUI ui = Active();
		if (null == ui) return null;
		ui.onChange = onChange;
		if (null != ui.uiDetail) ui.uiDetail.onClickSwitch = onSwitch;
		ui.rosterNo = rosterNo;
		ui.compareStaff = compare;
		ui.Apply(staff);
		if (null != ui.uiCompare)
		{
			UIUtil.SetActive(ui.uiCompare, null != compare);
			if (null != compare) ui.uiCompare.Apply(compare, compareRosterNo);
		}
		return ui;
	}

	public static void Close() { MainUI.InactiveUI<StaffDetailBoxUI>(UI.StaffDetailBoxUI); }

	public override bool Shuts()
	{
		Close();
		return true;
	}

	public override void Init()
	{
		base.Init();
		if (null != uiDetail) uiDetail.Init();
		if (null != uiCompare) uiCompare.Init();
	}

	/// <summary>A card's lock changed: the open box shows it again.</summary>
	public static void RefreshLock(int uniqueID)
	{
		StaffDetailBoxUI ui = MainUI.GetUI<StaffDetailBoxUI>(UI.StaffDetailBoxUI);
		if (null != ui && null != ui.staff && ui.staff.uniqueID == uniqueID) ui.Apply(ui.staff);
	}

	public void Apply(StaffBase staff)
	{
		this.staff = staff;
		// the full detail: the card, its exp and the roster's players it affects
		if (null != uiDetail && null != staff) uiDetail.Apply(staff, Singleton<CardManager>.Inst.GetRosterPlayers(rosterNo), rosterNo);
	}

	public void OnClickChange() { if (null != onChange) onChange(compareStaff); Close(); }
	public void OnClickClose() { Close(); }
}
