/*
 * Drives the equipment-change screen for a selected player. It switches between a layout that
 * shows the player's equipment slots and one that shows the owned-equipment list. A state manager
 * keyed by PlayerEquipManage.SelectState holds one SelectStep per mode, each step's enter action
 * sets which panels are visible, and SetSelected picks the step from the SetInfo it receives. Init
 * must run first to build the steps and wire the child panels to this class, whose handlers mostly
 * play a sound and forward to public callbacks set by the owner. The class is itself an IState,
 * shown on Enter and hidden on Exit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipmentEquipSelectStepUI : UIBase, IState
{
	/// <summary>
	/// State whose only work is the action given to its constructor, run on Enter; Execute and Exit
	/// do nothing, so leaving a mode undoes nothing and each mode's Enter must set every panel it
	/// cares about.
	/// </summary>
	public class SelectStep : IState
	{
		public Action onStateEnter;

		public SelectStep(Action onStateEnter)
		{
			this.onStateEnter = onStateEnter;
		}

		public void Enter()
		{
			if (onStateEnter != null)
			{
				onStateEnter();
			}
		}

		public void Execute()
		{
		}

		public void Exit()
		{
		}
	}

	public dgOnUIEvent onOnEquip;

	public Action<EquipBase> onUnEquip;

	public dgOnUIEvent onEquipDelete;

	public Action<PlayerEquipManage.StepType> onChangeStep;

	public Action<EquipBase> onSelectEquip;

	public Action<int> onSelectPlayerEquip;

	public Action<EquipType, EquipBase> onSelectDestEquip;

	public Action onResetDestEquip;

	public Action<EquipBase> onSelectSrcEquip;

	public Action<EquipBase> onDeleteSrcEquip;

	public Action onResetSrcEquip;

	public Action<EquipBase> onEquipExpUp;

	public Action<EquipBase> onEquipTranscend;

	public Action<EquipBase> onEquipDetail;

	public Action<EquipBase> onEquipCancel;

	public Action<EquipBase> onEquipTuning;

	public EquipmentEquipSelectPlayerInfoUI uiPlayerInfo;

	public EquipmentEquipSelectEquipListUI uiEquipList;

	public EquipSetOnOffUI uiSetOnOff;

	[SerializeField]
	private PlayerSetEquipInfoUI uiSetEquipInfoUI;

	[SerializeField]
	private EquipChangeSlotUI uiEquipChangeSlot_Dest;

	[SerializeField]
	private EquipChangeSlotUI uiEquipChangeSlot_Src;

	private bool isSetEquip;

	private bool isSetOn;

	[SerializeField]
	private UIButtonEx buttonEx_OnShopMove;

	[SerializeField]
	private UIButtonEx buttonEx_UnEquip;

	[SerializeField]
	private UIButtonEx buttonEx_EquipDelete;

	[SerializeField]
	private UIButtonEx buttonEx_OnEquip;

	public dgOnUIEvent onEnterEvent;

	/// <summary>
	/// Holds the three layout steps built in Init; ChangeState in SetSelected runs the chosen
	/// step's Enter.
	/// </summary>
	private TStateManager<PlayerEquipManage.SelectState> stateMgr = new TStateManager<PlayerEquipManage.SelectState>();

	public override void Init()
	{
		base.Init();
		stateMgr.Destroy();
		// none and DestSelect share one layout, with the slot list and set-info panel shown and
		// the equipment list hidden; SrcSelect shows the reverse, so in each mode only one of slot
		// list and equipment list is visible.
		stateMgr.Add(PlayerEquipManage.SelectState.none, new SelectStep(delegate
		{
			uiPlayerInfo.SetActiveEquipSlotList(true);
			UIUtil.SetActive(uiEquipList, false);
			UIUtil.SetActive(uiSetEquipInfoUI, true);
		}));
		stateMgr.Add(PlayerEquipManage.SelectState.DestSelect, new SelectStep(delegate
		{
			uiPlayerInfo.SetActiveEquipSlotList(true);
			UIUtil.SetActive(uiEquipList, false);
			UIUtil.SetActive(uiSetEquipInfoUI, true);
		}));
		stateMgr.Add(PlayerEquipManage.SelectState.SrcSelect, new SelectStep(delegate
		{
			uiPlayerInfo.SetActiveEquipSlotList(false);
			UIUtil.SetActive(uiEquipList, true);
			UIUtil.SetActive(uiSetEquipInfoUI, false);
		}));
		if (null != uiPlayerInfo)
		{
			uiPlayerInfo.Init();
			uiPlayerInfo.onPlayerEquip = OnSelectPlayerEquip;
			uiPlayerInfo.onEquipExpUp = OnEquipExpUp;
			uiPlayerInfo.onEquipTranscend = OnEquipTranscend;
			uiPlayerInfo.onEquipDetail = OnEquipDetail;
			uiPlayerInfo.onUnEquip = UnEquip;
			uiPlayerInfo.onEquipCancel = OnEquipCancel;
			uiPlayerInfo.onEquipTuning = OnEquipTuning;
			// Picking a slot on the player panel selects the destination side of a change, while
			// picks in the equipment list below feed the source side.
			uiPlayerInfo.onSelectEquip = OnSelectChangeDestEquip;
		}
		if (null != uiEquipList)
		{
			uiEquipList.Init();
			uiEquipList.onEquipSelect = OnSelectChangeSrcEquip;
			uiEquipList.onEquipDelete = OnDeleteSrcEquip;
		}
		if (uiSetOnOff != null)
		{
			uiSetOnOff.Init();
			// Resets isSetOn to off, which happens here only when uiSetOnOff is assigned.
			OnSetOnOff(false);
		}
		if (null != uiEquipChangeSlot_Dest)
		{
			// Initialize(true) goes to the destination slot and Initialize(false) to the source
			// slot.
			uiEquipChangeSlot_Dest.Initialize(true);
		}
		if (null != uiEquipChangeSlot_Src)
		{
			uiEquipChangeSlot_Src.Initialize(false);
		}
		if (null != uiSetEquipInfoUI)
		{
			uiSetEquipInfoUI.Init();
		}
		SetStaticUI();
	}

	private void SetStaticUI()
	{
		UIUtil.SetLabel(base.transform, "Label_EquipDelete", 929132);
		UIUtil.SetLabel(base.transform, "Label_PlayerChange", 929133);
		UIUtil.SetLabel(base.transform, "Label_UnEquipName", 929134);
		UIUtil.SetLabel(base.transform, "Label_OnEquip", 929135);
		UIUtil.SetButton(buttonEx_OnShopMove, true, 925257);
	}

	/// <summary>
	/// Re-applies the current selection without refilling the lists. It fills both change slots,
	/// rebinds their handlers on every call (they differ only in onClickReset), switches the layout
	/// step from setInfo.selectState and updates highlights and buttons. Unlike Init it calls
	/// uiPlayerInfo, uiEquipList and uiSetOnOff without null checks, so those must be assigned.
	/// </summary>
	public void SetSelected(PlayerEquipManage.SetInfo setInfo)
	{
		if (null != uiEquipChangeSlot_Dest)
		{
			uiEquipChangeSlot_Dest.Apply(setInfo.changeDestEquip);
			uiEquipChangeSlot_Dest.onEquipExpUp = OnEquipExpUp;
			uiEquipChangeSlot_Dest.onEquipTranscend = OnEquipTranscend;
			uiEquipChangeSlot_Dest.onEquipTuning = OnEquipTuning;
			uiEquipChangeSlot_Dest.onEquip = OnEquip;
			uiEquipChangeSlot_Dest.onUnEquip = UnEquip;
			uiEquipChangeSlot_Dest.onClickReset = OnResetChangeDestEquip;
		}
		if (null != uiEquipChangeSlot_Src)
		{
			uiEquipChangeSlot_Src.Apply(setInfo.changeSrcEquip);
			uiEquipChangeSlot_Src.onEquipExpUp = OnEquipExpUp;
			uiEquipChangeSlot_Src.onEquipTranscend = OnEquipTranscend;
			uiEquipChangeSlot_Src.onEquipTuning = OnEquipTuning;
			uiEquipChangeSlot_Src.onEquip = OnEquip;
			uiEquipChangeSlot_Src.onUnEquip = UnEquip;
			uiEquipChangeSlot_Src.onClickReset = OnResetChangeSrcEquip;
		}
		// Runs the matching SelectStep's Enter, which decides which panels are visible.
		stateMgr.ChangeState(setInfo.selectState);
		uiPlayerInfo.SetSelected(setInfo);
		uiEquipList.SetSelected(setInfo);
		// Unequip is enabled by isEquipModeItem, while delete and equip both follow isEQData.
		UIUtil.SetButton(buttonEx_UnEquip, setInfo.isEquipModeItem);
		UIUtil.SetButton(buttonEx_EquipDelete, setInfo.isEQData);
		UIUtil.SetButton(buttonEx_OnEquip, setInfo.isEQData);
		ApplySetOnOff(setInfo);
	}

	/// <summary>
	/// Full refresh: closes the list's box, refills player info and the list, then SetSelected
	/// applies selection and layout over the new content; ApplySetOnOff runs both inside
	/// SetSelected and here.
	/// </summary>
	public void Apply(PlayerEquipManage.SetInfo setInfo, List<EquipBase> lstData)
	{
		uiEquipList.OnCloseBox();
		ApplyPlayerInfo(setInfo);
		ApplyEquipList(setInfo, lstData);
		SetSelected(setInfo);
		ApplySetOnOff(setInfo);
	}

	public void ApplyPlayerInfo(PlayerEquipManage.SetInfo setInfo)
	{
		if (null != uiPlayerInfo)
		{
			uiPlayerInfo.Apply(setInfo);
		}
		if (null != uiSetEquipInfoUI)
		{
			uiSetEquipInfoUI.Apply(setInfo.selPlayer);
		}
	}

	public void ApplyEquipList(PlayerEquipManage.SetInfo setInfo, List<EquipBase> lstData)
	{
		// The shop button is made visible on every list refresh.
		UIUtil.SetActive(buttonEx_OnShopMove, true);
		if (null != uiEquipList)
		{
			uiEquipList.Apply(setInfo, lstData);
		}
	}

	/// <summary>
	/// isSetOn survives only while the player has set equipment. Example: isSetOn true with
	/// setInfo.isSetEquip false gives false, and a later SetInfo with isSetEquip true keeps it
	/// false until OnClickSetOnOff flips it.
	/// </summary>
	public void ApplySetOnOff(PlayerEquipManage.SetInfo setInfo)
	{
		isSetEquip = setInfo.isSetEquip;
		uiSetOnOff.Apply(setInfo.selPlayer);
		OnSetOnOff((!isSetEquip) ? false : isSetOn);
	}

	/// <summary>
	/// Sort and filter refreshes rebuild player info but leave selection, layout and buttons
	/// untouched.
	/// </summary>
	public void RefreshSort(PlayerEquipManage.SetInfo setInfo)
	{
		ApplyPlayerInfo(setInfo);
		uiEquipList.RefreshSort(setInfo);
	}

	public void RefreshFilter(PlayerEquipManage.SetInfo setInfo)
	{
		ApplyPlayerInfo(setInfo);
		uiEquipList.RefreshFilter(setInfo);
	}

	private void OnSelectEquip(EquipBase eqListData)
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (onSelectEquip != null)
		{
			onSelectEquip(eqListData);
		}
	}

	private void OnSelectPlayerEquip(int itemID)
	{
		if (onSelectPlayerEquip != null)
		{
			onSelectPlayerEquip(itemID);
		}
	}

	private void OnEquipExpUp(EquipBase equipBase)
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (onEquipExpUp != null)
		{
			onEquipExpUp(equipBase);
		}
	}

	private void OnEquipTranscend(EquipBase equipBase)
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (onEquipTranscend != null)
		{
			onEquipTranscend(equipBase);
		}
	}

	private void OnEquipDetail(EquipBase equipBase)
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (onEquipDetail != null)
		{
			onEquipDetail(equipBase);
		}
	}

	private void OnEquipCancel(EquipBase equipBase)
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (onEquipCancel != null)
		{
			onEquipCancel(equipBase);
		}
	}

	private void OnEquipTuning(EquipBase equipBase)
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (onEquipTuning != null)
		{
			onEquipTuning(equipBase);
		}
	}

	/// <summary>
	/// Opens the shop popup directly rather than forwarding to a callback.
	/// </summary>
	public void OnShopMove()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		ShopPopUp.Open(3, 1);
	}

	public void OnEquip()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (onOnEquip != null)
		{
			onOnEquip();
		}
	}

	public void UnEquip(EquipBase equipBase)
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (onUnEquip != null)
		{
			onUnEquip(equipBase);
		}
	}

	public void OnClickDelete()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (onEquipDelete != null)
		{
			onEquipDelete();
		}
	}

	/// <summary>
	/// Uses the MenuSelect sound and asks the owner to switch to the PlayerSelect step.
	/// </summary>
	public void OnClickChangeStep()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0f, 0f);
		if (onChangeStep != null)
		{
			onChangeStep(PlayerEquipManage.StepType.PlayerSelect);
		}
	}

	/// <summary>
	/// Without set equipment the toggle is refused with a message and isSetOn is left as is;
	/// otherwise it flips.
	/// </summary>
	public void OnClickSetOnOff()
	{
		if (!isSetEquip)
		{
			MessageUI.Active(932126, 1.5f, true, false, null, true);
		}
		else
		{
			OnSetOnOff(!isSetOn);
		}
	}

	public void OnSetDetailOn()
	{
		if (uiSetOnOff != null)
		{
			uiSetOnOff.OnSetDetailOn();
		}
	}

	public void OnSetDetailOff()
	{
		if (uiSetOnOff != null)
		{
			uiSetOnOff.OnSetDetailOff();
		}
	}

	/// <summary>
	/// Only stores the flag; nothing is shown or hidden here.
	/// </summary>
	private void OnSetOnOff(bool bActive)
	{
		isSetOn = bActive;
	}

	/// <summary>
	/// These selection and reset forwarders play no sound, unlike the button handlers above.
	/// </summary>
	private void OnSelectChangeDestEquip(EquipType equipType, EquipBase _eqBase)
	{
		if (onSelectDestEquip != null)
		{
			onSelectDestEquip(equipType, _eqBase);
		}
	}

	private void OnSelectChangeSrcEquip(EquipBase _eqBase)
	{
		if (onSelectSrcEquip != null)
		{
			onSelectSrcEquip(_eqBase);
		}
	}

	private void OnDeleteSrcEquip(EquipBase _eqBase)
	{
		if (onDeleteSrcEquip != null)
		{
			onDeleteSrcEquip(_eqBase);
		}
	}

	private void OnResetChangeDestEquip()
	{
		if (onResetDestEquip != null)
		{
			onResetDestEquip();
		}
	}

	private void OnResetChangeSrcEquip()
	{
		if (onResetSrcEquip != null)
		{
			onResetSrcEquip();
		}
	}

	/// <summary>
	/// Entered by an outer state manager: shows this panel, then notifies the owner through
	/// onEnterEvent.
	/// </summary>
	public void Enter()
	{
		SetActive(true);
		if (onEnterEvent != null)
		{
			onEnterEvent();
		}
	}

	public void Execute()
	{
	}

	public void Exit()
	{
		SetActive(false);
	}
}
