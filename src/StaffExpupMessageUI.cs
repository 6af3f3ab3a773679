/*
 * Timed message shown after an exp gain. It gives a staff line, an exp description, and the before
 * and after exp with percentages. Open activates it, runs Apply, then starts a hide timer and a
 * 0.5-second skip timer through SetActiveTime. Update closes it once the hide timer expires.
 * OnClickClose closes it early only when skipping is allowed and the skip timer has run out.
 * Inactive hides it, opens the exp-up check box if the staff can upgrade, then fires the one-shot
 * onEvent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StaffExpupMessageUI : UIBase
{
	public	static	StaffExpupMessageUI										main { get; set; }
	public	bool															isCloseEvent { get; private set; }
	public	StaffBase														keepBase { get; private set; }

	[SerializeField]
	private		UILabelGx													labelGx_StaffInfo = null;
	[SerializeField]
	private		UILabelGx													labelGx_ExpupDesc = null;
	[SerializeField]
	private		UILabelGx													labelGx_ExpupPercent = null;
	[SerializeField]
	private		UILabelGx													labelGx_TranscendDesc = null;

	[SerializeField]
	private		UISprite													sprite_Block = null;
	[SerializeField]
	private		UISprite													sprite_Border_Normal = null;

	private		System.Action												onEvent = null;
	/// <summary>
	/// When false, taps cannot close the message and only the hide timer can.
	/// </summary>
	private		bool														isSkip = true;
	private		ExpireTimer													hideTimer = new ExpireTimer();
	private		ExpireTimer													skipTimer = new ExpireTimer();

	public	override	void							Init		()
	{
		base.Init();
		
		SetTranscendDesc();
	}

	public	override	void							Clear		()
	{
		base.Clear();
	}

	//버튼 클릭으로 끌수 있기에 무조건 True를 바낟혹한다.
	public	override	bool							Shuts		()
	{
		return true;
	}

	public	void									Update		()
	{
		// Nothing happens while hidden, so the timer cannot close an inactive message.
		if (false == isActive)
			return;
		
		if (false == hideTimer.isExpire)
			return;

		Inactive();
	}

	public	void									Apply		(StaffBase prevBase, StaffBase currBase, List<StaffBase> lstMaterial)
	{
		keepBase											= currBase;
		// Decides whether closing will open StaffExpupCheckBoxUI for keepBase.
		isCloseEvent										= null != currBase ? currBase.isAbleUpgrade : false;

		SetStaffInfo(currBase, lstMaterial);
		SetExpupDesc(currBase);
		SetExpupPercent(prevBase, currBase);
	}

	private	void									SetStaffInfo(StaffBase stBase, List<StaffBase> lstMaterial)
	{
		string strStaffInfo									= "-";
		if (null != stBase)
		{
			int matCount									= null != lstMaterial ? lstMaterial.Count : 0;
			// Only the last two digits are shown, so 1998 becomes 98. A year of 0 or below shows
			// nothing.
			string year										= 0 < stBase.year ? Manage.Utility.GetStringFormat(929438, stBase.year % 100) : string.Empty;
			string teamName									= Manage.Utility.GetTeamName((byte)stBase.teamNO, UnitEnum.Language.Korean, UnitEnum.Length.Short);
			// The string id depends on whether any materials were used, and the same four
			// arguments are passed either way.
			strStaffInfo									= Manage.Utility.GetStringFormat(0 < matCount ? 929432 : 929471, matCount, year, teamName, stBase.name);
		}

		UIUtil.SetLabel(labelGx_StaffInfo, strStaffInfo);
	}

	private	void									SetExpupDesc(StaffBase stBase)
	{
		if (null != stBase)
		{
			UIUtil.SetLabel(labelGx_ExpupDesc, stBase.isMaxExp ? 929434 : 929433);
			// With a null staff the label keeps its previous text and colour.
			UIUtil.SetColor(labelGx_ExpupDesc, stBase.isMaxExp ? ContentsColorTBL.GetColor(16) : ContentsColorTBL.GetColor(10));
		}
	}

	private	void									SetExpupPercent(StaffBase prevBase, StaffBase currBase)
	{
		string strPercent									= string.Empty;

		if (null != prevBase && null != currBase)
		{
			int strNO										= currBase.isMaxExp ? 929436 : 929435;
			
			// "0.##" drops trailing zeros, so 45.678 shows as "45.68" and 50.0 as "50".
			strPercent										= Manage.Utility.GetStringFormat(strNO, prevBase.currExp, string.Format("{0:0.##}", prevBase.expPercent), currBase.currExp, string.Format("{0:0.##}", currBase.expPercent));
		}

		UIUtil.SetLabel(labelGx_ExpupPercent, strPercent);
	}

	private	void									SetTranscendDesc()
	{
		UIUtil.SetLabel(labelGx_TranscendDesc, 929437);
	}

	private	void									OnExpupCheckBox()
	{
		if (null != keepBase)
			StaffExpupCheckBoxUI.Open(keepBase);
	}

	public	void									SetActiveTime(float seconds, System.Action onEvent = null, bool isSkip = true)
	{
		this.isSkip											= isSkip;
		this.onEvent										= onEvent;

		// Blocks tap-closing for the first half second, so the tap that opened the message does
		// not also close it.
		skipTimer.Active(0.5f);
		hideTimer.Active(seconds);
	}

	public	void									SetActiveBlock(bool value)
	{
		if (null != sprite_Block)
			sprite_Block.gameObject.SetActive(value);
	}

	public	void									OnClickClose()
	{
		if (false == isSkip)
			return;

		if (false == skipTimer.isExpire)
			return;

		Inactive();
	}

	private	void									Inactive()
	{
		SetActive(false);

		if (isCloseEvent)
		{
			// Cleared before opening the check box, so a second Inactive cannot open it again.
			isCloseEvent									= false;

			OnExpupCheckBox();
		}

		// Copied and cleared before invoking, so the callback runs at most once. A callback that
		// reopens the message and sets a new onEvent is not wiped either.
		var callback										= onEvent;
		onEvent												= null;
		if (null != callback)
			callback();
	}

	public	static	StaffExpupMessageUI				Open(StaffBase prev, StaffBase curr, List<StaffBase> lstMaterials, float activeTime = -1.0f, System.Action onEvent = null)
	{
		var ui											= MainUI.ActiveUI<StaffExpupMessageUI>(UI.StaffExpupMessageUI, new UIResc("TeamManage/Staff/StaffExpupMessageUI"));
		if (null != ui)
		{
			ui.SetActive(true);
			ui.Apply(prev, curr, lstMaterials);
			// A negative activeTime takes the table value in milliseconds. For example, 3000
			// becomes 3 seconds.
			ui.SetActiveTime(activeTime < 0f ? GameCommonTBL.GetData(GameCommonData.POPUP_CLOSE_MAX) / 1000f : activeTime, onEvent);
			ui.SetActiveBlock(true);
		}

		return ui;
	}

	public	static void								Close()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);

		var ui											= MainUI.InactiveUI<StaffExpupMessageUI>(UI.StaffExpupMessageUI);
		// Inactive, and with it the check box and callback, runs only while a callback is pending.
		// Otherwise MainUI just hides the message.
		if (ui.onEvent != null)
			ui.Inactive();
	}

}
