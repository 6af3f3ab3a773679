/*
 * Drives the lineup tab bar: pitcher, batter and staff toggles, DH toggles, a roster A/B selector,
 * and a check-my-card flow that can copy a shown lineup into roster A or B after confirmation.
 * Apply copies a LineupBoxSetInfo and roster info into the controls, and each user action is
 * reported only through the public Action callbacks, which Clear drops. Copying is two-step: a
 * copy button stores the target in selectRosterNumber and opens the confirm box, then OK or Cancel
 * closes it and resets the number to 0.
 */
using UnityEngine;

public class LineupSelectTapUI : UIBase
{
	[SerializeField] private UIButton button_Roster;
	[SerializeField] private RosterSelectBoxUI unit_RosterSelect;

	[SerializeField] private UIToggle		toggle_Pitcher;
	[SerializeField] private UIToggle		toggle_Batter;
	[SerializeField] private UIToggle		toggle_Staff;
	[SerializeField] private UIToggle		toggle_DHo;
	[SerializeField] private UIToggle		toggle_DHx;
	[SerializeField] private UIButtonGx		btn_CheckMyCard;
	[SerializeField] private UIButtonGx		btn_CopyRosterA;
	[SerializeField] private UIButtonGx		btn_CopyRosterB;
	[SerializeField] private UIButtonGx		btn_CancelMyCard;

	[SerializeField] private GameObject		goConfirm;
	[SerializeField] private UILabel		label_Confirm;
	[SerializeField] private UIButton		btn_OK;
	[SerializeField] private UIButton		btn_Cancel;

	/// <summary>
	/// Set by Apply; ClearCheckUI, SetActiveRosterSelectBox and the tab handlers read it, so Apply
	/// must run before any of them.
	/// </summary>
	private LineupBoxSetInfo			setInfo;
	private UserRosterInfo				userRosterInfo;
	public System.Action<int>					onChangeRoster;
	public System.Action<LineupBoxSetInfo.LineupType>	onChangeTap;
	public System.Action<bool>					onChangeTapDH;
	public System.Action<int>					onCopyRoster;
	public System.Action<bool>					onCheckMyCard;

	/// <summary>
	/// Roster chosen for copying while the confirm box is open; 0 means nothing is pending.
	/// </summary>
	private int selectRosterNumber;
	/// <summary>
	/// Keeps Apply's isEnabled so that switching tabs reapplies the same check-button visibility.
	/// </summary>
	private bool bEnableCheck = true;
	public override void Init()
	{
		base.Init();

		SetStaticUI();

		if(null != unit_RosterSelect) {
			unit_RosterSelect.Init();
			unit_RosterSelect.OnClose();
		}
		// All check and copy buttons and the confirm box start hidden; ClearCheckUI or
		// SetCheckMyCardResult reveal them later.
		btn_CheckMyCard.SetActive(false);
		btn_CopyRosterA.SetActive(false);
		btn_CopyRosterB.SetActive(false);
		btn_CancelMyCard.SetActive(false);
		goConfirm.SetActive(false);
	}

	public override void Clear()
	{
		setInfo						= null;
		userRosterInfo				= null;
		onChangeRoster				= null;
		onChangeTap					= null;
		onChangeTapDH				= null;
		onCheckMyCard				= null;
		onCopyRoster				= null;
		base.Clear();
	}

	/// <summary>
	/// Returns true when it consumed a back press by closing the open confirm box, so the caller
	/// should stop handling it.
	/// </summary>
	public bool OnBack()
	{
		if(goConfirm.activeSelf){
			goConfirm.SetActive(false);
			return true;
		}
		return false;
	}

	public void Apply(LineupBoxSetInfo setInfo, UserRosterInfo rosterInfo ,bool isEnabled = true)
	{
		bEnableCheck = isEnabled;
		this.setInfo = setInfo;
		this.userRosterInfo = rosterInfo;
		toggle_Pitcher.value = (setInfo.lineupType == LineupBoxSetInfo.LineupType.Pitcher);
		toggle_Batter.value = (setInfo.lineupType == LineupBoxSetInfo.LineupType.Batter);
		toggle_Staff.value = (setInfo.lineupType == LineupBoxSetInfo.LineupType.Staff);
		// The DH toggles are shown only on the batter tab and only when Config.isWithoutDH is
		// true, but their states are written below even while hidden.
		UIUtil.SetActive(toggle_DHo, ((setInfo.lineupType == LineupBoxSetInfo.LineupType.Batter)&&(Config.isWithoutDH)));
		UIUtil.SetActive(toggle_DHx, ((setInfo.lineupType == LineupBoxSetInfo.LineupType.Batter)&&(Config.isWithoutDH)));
		if(null != toggle_DHo) {
			toggle_DHo.Set(setInfo.isDH, true);
		}
		if(null != toggle_DHx) {
			toggle_DHx.Set(!setInfo.isDH, true);
		}

		SetRosterButton(setInfo.rosterNo);
		UIUtil.SetActive(unit_RosterSelect, false);
		ClearCheckUI(isEnabled);
	}

	private void SetStaticUI()
	{
		UIUtil.SetLabel(toggle_Pitcher.transform, "Label_Name", 925201);
		UIUtil.SetLabel(toggle_Batter.transform, "Label_Name", 925202);
		UIUtil.SetLabel(toggle_Staff.transform, "Label_Name", 925270);
		if(null != toggle_DHo) {
			UIUtil.SetLabel(toggle_DHo.transform, "Label_Name", 925203);
		}
		if(null != toggle_DHx) {
			UIUtil.SetLabel(toggle_DHx.transform, "Label_Name", 925204);
		}
		UIUtil.SetLabel(btn_CheckMyCard.transform, "Label_Name", 925321);
		UIUtil.SetLabel(btn_CopyRosterA.transform, "Label_Name", 925322);
		UIUtil.SetLabel(btn_CopyRosterB.transform, "Label_Name", 925323);

		UIUtil.SetLabel(btn_OK.transform, "Label_Name", 900081);
		UIUtil.SetLabel(btn_Cancel.transform, "Label_Name", 900082);
	}

	/// <summary>
	/// Roster number 1 is labelled A; any other number, including 0, is labelled B.
	/// </summary>
	private void SetRosterButton(int rosterNo)
	{
		string roster = string.Empty;
		if(rosterNo == 1) {
			roster = "A";
		} else {
			roster = "B";
		}

		UIUtil.SetButton(button_Roster, true, Manage.Utility.GetStringFormat(912017, roster));
	}

	/// <summary>
	/// Only the VersusSimul, VersusAction, UserView and Friend contents types reset the check UI;
	/// for any other type the buttons keep their current state.
	/// </summary>
	public void ClearCheckUI( bool isEnabled = true)
	{
		switch (setInfo.contentsType) {
			case LineupView.ContentsType.VersusSimul:
			case LineupView.ContentsType.VersusAction:
			case LineupView.ContentsType.UserView:
			case LineupView.ContentsType.Friend:
			btn_CheckMyCard.SetActive(isEnabled);
			btn_CopyRosterA.SetActive(false);
			btn_CopyRosterB.SetActive(false);
			btn_CancelMyCard.SetActive(false);
			btn_CheckMyCard.isEnabled = true;
			break;
		}
	}

	/// <summary>
	/// On success the check button hides and each copy button shows, enabled only if RosterManager
	/// reports that roster valid. On failure the check button stays visible but disabled. Cancel
	/// shows in both cases.
	/// </summary>
	public void SetCheckMyCardResult(bool bSuccess)
	{
		btn_CheckMyCard.SetActive(!bSuccess);
		btn_CheckMyCard.isEnabled = bSuccess;
		btn_CancelMyCard.SetActive(true);
		btn_CopyRosterA.SetActive(bSuccess);
		btn_CopyRosterB.SetActive(bSuccess);
		if(bSuccess)
		{
			btn_CopyRosterA.isEnabled = Singleton<RosterManager>.Inst.IsValidRoster(Roster.defRosterNo);
			btn_CopyRosterB.isEnabled = Singleton<RosterManager>.Inst.IsValidRoster(Roster.maxRosterNo);
		}
	}

	public void OnClickRoster()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0, 0);
		SetActiveRosterSelectBox(true);
	}

	public void OnClickCheckMyCard()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0, 0);
		if(null != onCheckMyCard) {
			onCheckMyCard(true);
		}
    }

	public void OnClickCancelMyCard()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0, 0);
		if (null != onCheckMyCard) {
			onCheckMyCard(false);
		}
	}

	private void ShowConfirmUI(int rosterNum)
	{
		// The message embeds the copy A button's label text for defRosterNo and the copy B label
		// for any other number.
		UIUtil.SetLabel(label_Confirm, Manage.Utility.GetStringFormat(925328, Manage.Utility.GetString(rosterNum == Roster.defRosterNo ? 925322 : 925323)));
		UIUtil.SetActive(goConfirm, true);
		selectRosterNumber = rosterNum;
	}

	public void OnClickCopyCancel()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel, true, 0, 0);
		UIUtil.SetActive(goConfirm, false);
		selectRosterNumber = 0;
	}

	/// <summary>
	/// The box hides before the callback runs and the pending number resets only afterwards, so
	/// onCopyRoster receives the stored target.
	/// </summary>
	public void OnClickCopyOK()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0, 0);
		UIUtil.SetActive(goConfirm, false);
		if (null != onCopyRoster) {
			onCopyRoster(selectRosterNumber);
		}
		selectRosterNumber = 0;
	}

	public void OnClickCopyLineupA()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0, 0);
		ShowConfirmUI(Roster.defRosterNo);
	}

	public void OnClickCopyLineupB()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0, 0);
		ShowConfirmUI(Roster.maxRosterNo);
	}

	/// <summary>
	/// 로스터 선택창 열기
	/// </summary>
	public void OnClick_RosterBoxOpen()
	{
		SetActiveRosterSelectBox(true);
	}

	/// <summary>
	/// 로스터 변경
	/// </summary>
	private void OnClick_SelectRoster(int _rosterNo)
	{
		if(unit_RosterSelect != null){
			unit_RosterSelect.SetActive(false);
		}

		if(null != onChangeRoster) {
			onChangeRoster(_rosterNo);
		}
	}

	/// <summary>
	/// The selector is reinitialised and reapplied on every open, with userRosterInfo when present,
	/// so it reflects the current setInfo.rosterNo. Its callback is reassigned each time.
	/// </summary>
	private void SetActiveRosterSelectBox(bool bActive)
	{
		if (unit_RosterSelect != null)
		{
			unit_RosterSelect.Init();
			if( null == userRosterInfo ) {
				unit_RosterSelect.Apply(setInfo.rosterNo);
			} else {
				unit_RosterSelect.Apply(setInfo.rosterNo, userRosterInfo);
			}
			unit_RosterSelect.onSelectRoster = OnClick_SelectRoster;
			unit_RosterSelect.SetActive(bActive);
		}
	}

	public void OnClickPitcher()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0, 0);
		if(null != onChangeTap) {
			onChangeTap(LineupBoxSetInfo.LineupType.Pitcher);
		}
		ClearCheckUI(bEnableCheck);
	}

	public void OnClickBatter()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0, 0);
		if(null != onChangeTap) {
			onChangeTap(LineupBoxSetInfo.LineupType.Batter);
		}
		ClearCheckUI(bEnableCheck);
	}

	/// <summary>
	/// Unlike the pitcher and batter tabs, this one does not call ClearCheckUI; it only hides the
	/// check button.
	/// </summary>
	public void OnClickStaff()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0, 0);
		if(null != onChangeTap) {
			onChangeTap(LineupBoxSetInfo.LineupType.Staff);
		}

		UIUtil.SetActive(btn_CheckMyCard, false);
	}

	/// <summary>
	/// Only reports the DH choice; neither setInfo nor the toggles are changed here.
	/// </summary>
	public void OnClick_DHo()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0, 0);
		if(null != onChangeTapDH) {
			onChangeTapDH(true);
		}
	}

	public void OnClick_DHx()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0, 0);
		if(null != onChangeTapDH) {
			onChangeTapDH(false);
		}
	}
}
