/*
 * Renders one draft slot row. Apply stores the slot's PlayerDraftBase, shows the row only when a
 * slot was given, and passes the same SetInfo and slot to five nested panels. Each panel turns its
 * own root on or off by comparing the slot number with setInfo.nextPickSlotNo. Earlier slots the
 * user picked show the completed pick, and later slots show the wait lock. The next slot shows the
 * nomination notice, the pick buttons or the slot-open cost, depending on nomination stock and the
 * slot's open state. Row button handlers forward to callbacks that the owning list assigns, and
 * unassigned callbacks are ignored.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PlayerDraftNominationItemUI : UIBase {

	/// <summary>
	/// Assigned by the owning list after Apply, and each handler below invokes its callback only
	/// when it is non-null.
	/// </summary>
	public	System.Action		onClickBasic;
	public	System.Action		onClickPremium;
	public	System.Action<PlayerDraftBase>		onClickOpenSlot;
	public	System.Action		onClickNotEnoughTicket;

	/// <summary>
	/// Each panel is a serializable plain class holding its own root object; the Set* methods skip
	/// a panel whose reference is null.
	/// </summary>
	[SerializeField]	private	NeedNominationUI						uiNeedNomination;
	[SerializeField]	private	PickPlayerUI							uiPickPlayer;
	[SerializeField]	private	PickCompletUI							uiPickComplet;
	[SerializeField]	private	SlotOpenGroupUI						uiSlotOpen;
	[SerializeField]	private	WaitLockUI								uiWaitLock;

	/// <summary>
	/// Slot shown by this row; null when the list had no slot for this number, which makes isValid
	/// false and hides the row.
	/// </summary>
	public	PlayerDraftBase		draftBase					{ get; private set; }
	public	bool						isValid
	{
		get
		{
			if (draftBase != null) return true;
			return false;
		}
	}

	/// <summary>
	/// Sets the panels' fixed notice labels; unlike the Set* methods it calls every panel without a
	/// null check.
	/// </summary>
	public void Init()
	{
		uiNeedNomination.Init();
		uiPickPlayer.Init();
		uiPickComplet.Init();
		uiSlotOpen.Init();
		uiWaitLock.Init();
	}

	public void Apply(PlayerDraft.SetInfo setInfo, PlayerDraftBase pdBase)
	{
		draftBase = pdBase;
		// Even when the row is hidden the panels still get Apply, and each one switches its own
		// root off for a null slot.
		SetActive(isValid);

		SetNeedNomination(setInfo);
		SetPickPlayer(setInfo);
		SetPickComplet(setInfo);
		SetSlotOpen(setInfo);
		SetWaitLock(setInfo);
	}

// ─────────────────────────
	private void SetNeedNomination(PlayerDraft.SetInfo setInfo)
	{
		if (uiNeedNomination != null) {
			uiNeedNomination.Apply(setInfo, draftBase);
		}
	}

	private void SetPickPlayer(PlayerDraft.SetInfo setInfo)
	{
		if (uiPickPlayer != null) {
			uiPickPlayer.Apply(setInfo, draftBase);
		}
	}

	private void SetPickComplet(PlayerDraft.SetInfo setInfo)
	{
		if (uiPickComplet != null) {
			uiPickComplet.Apply(setInfo, draftBase);
		}
	}

	private void SetSlotOpen(PlayerDraft.SetInfo setInfo)
	{
		if (uiSlotOpen != null) {
			uiSlotOpen.Apply(setInfo, draftBase);
		}
	}

	private void SetWaitLock(PlayerDraft.SetInfo setInfo)
	{
		if (uiWaitLock != null) {
			uiWaitLock.Apply(setInfo, draftBase);
		}
	}

// ─────────────────────────
	public void OnClickBasic()
	{
		if (onClickBasic != null) {
			onClickBasic();
		}
	}

	public void OnClickPremium()
	{
		if (onClickPremium != null) {
			onClickPremium();
		}
	}

	public void OnClickPlayerDetailBox()
	{
		PlayerDetailBoxUI	inst;
		
		// Reads draftBase.player, so the row must hold a slot when this button is clicked.
		inst = PlayerDetailBoxUI.OpenDetail(draftBase.player, PlayerDetailBoxUI.Type.DefaltOnly, 63);
	}

	public void OnClickSlotOpen()
	{
		if (onClickOpenSlot != null) {
			// Passes this row's slot so the receiver knows which slot to open.
			onClickOpenSlot(draftBase);
		}
	}

	public void OnClickNotEnoughTicket()
	{
		if (onClickNotEnoughTicket != null) {
			onClickNotEnoughTicket();
		}
	}

// ─────────────────────────
	[System.Serializable]
	public class NeedNominationUI
	{
		/// <summary>
		/// Shown only for the next slot to pick, in progress or result mode, when the user holds no
		/// nomination items and the slot counts as open.
		/// </summary>
		[SerializeField]	private	GameObject							root;
		[SerializeField]	private	UILabel								label_SlotNo;
		[SerializeField]	private	UILabel								label_Notice;

		public void Init()
		{
			UIUtil.SetLabel(label_Notice, 934009);
		}

		public void Apply(PlayerDraft.SetInfo setInfo, PlayerDraftBase pdBase)
		{
			// IsActive also writes the slot-number label before deciding, so the label is
			// refreshed even when the panel ends up hidden.
			SetActive(IsActive(setInfo, pdBase));
		}

		public void SetActive(bool bActive)
		{
			UIUtil.SetActive(root, bActive);
		}

		private bool IsActive(PlayerDraft.SetInfo setInfo, PlayerDraftBase pdBase)
		{
			if (pdBase == null) return false;
			UIUtil.SetLabel(label_SlotNo, Manage.Utility.GetStringFormat(934043, pdBase.slotNo));
			// Example: nextPickSlotNo 5, this slot 5, progress mode, zero nomination items, free
			// slot: the panel is shown.
			if ((pdBase != null) && (pdBase.slotNo == setInfo.nextPickSlotNo) && (setInfo.isProgressMode == true || setInfo.isResultMode == true)) {
				return IsHaveNomination() == false && IsOpenSlot(pdBase);
			}
			return false;
		}

		private bool IsOpenSlot(PlayerDraftBase pdBase)
		{
			// A cost slot counts as open only once isOpen is set; a free slot always counts as
			// open.
			if (pdBase.isCostSlot == true) return pdBase.isOpen;
			return true;
		}

		private bool IsHaveNomination()
		{
			// Adds up the stack counts of every inventory item in the DraftNomination category;
			// items missing from the inventory add zero. For example, stacks of 0 and 3 give 3,
			// which returns true.
			int							totalCount;
			List<ItemTBLData>		lstItem;

			totalCount = 0;
			lstItem = ItemTBL.GetDataListByCategory(ITEM_EFFECT_CATEGORY.DraftNomination);
			if (lstItem != null && 0 < lstItem.Count) {
				foreach (ItemTBLData itemTblData in lstItem) {
					ItemData itemData = Singleton<ItemManager>.Inst.GetItemByItemID(itemTblData.uID);
					if (itemData != null) {
						totalCount += itemData.nStackCount;
					}
				}
			}
			return (0 < totalCount) ? true : false;
		}
	}

	[System.Serializable]
	public class PickPlayerUI
	{
		[System.Serializable]
		public class OnClickButtonUI
		{
			/// <summary>
			/// Button plus its name and count labels for one nomination kind.
			/// </summary>
			public	UIButton			uiButton;
			public	UILabel			label_Name;
			public	UILabel			label_CountInfo;
		}

		/// <summary>
		/// Shown for the next slot to pick, in progress or result mode, when the user holds
		/// nomination items and the slot is open and not already the user's pick.
		/// </summary>
		[SerializeField]	private	GameObject							root;
		[SerializeField]	private	UILabel								label_SlotNo;
		[SerializeField]	private	UILabel								label_Notice;

		[SerializeField]	private	OnClickButtonUI					uiBasicGroup;
		[SerializeField]	private	OnClickButtonUI					uiPremiumGroup;

		public void Init()
		{
			UIUtil.SetLabel(label_Notice, 934010);
		}

		public void Apply(PlayerDraft.SetInfo setInfo, PlayerDraftBase pdBase)
		{
			SetActive(IsActive(setInfo, pdBase));
		}

		private void SetBasicGroup(PlayerDraft.SetInfo setInfo)
		{
			// The button is enabled only when the stack is above zero. Missing item data disables
			// it and shows a count of 0, while a stack of 2 enables it and formats 2 into the
			// count label.
			if (uiBasicGroup == null) return;

			ItemTBLData			itemTblData;
			ItemData				itemData;
			
			itemTblData = ItemTBL.GetData(setInfo.basicItemID);
			itemData = setInfo.basicItemData;

			if (itemData != null) {
				UIUtil.SetButton(uiBasicGroup.uiButton, (0 < itemData.nStackCount));
				UIUtil.SetLabel(uiBasicGroup.label_Name, Manage.Utility.GetString(934039));
				UIUtil.SetLabel(uiBasicGroup.label_CountInfo, Manage.Utility.GetStringFormat(934024, itemData.nStackCount));
			}
			else {
				UIUtil.SetButton(uiBasicGroup.uiButton, false);
				UIUtil.SetLabel(uiBasicGroup.label_Name, Manage.Utility.GetString(934039));
				UIUtil.SetLabel(uiBasicGroup.label_CountInfo, Manage.Utility.GetStringFormat(934024, 0));
			}
		}

		private void SetPremiumGroup(PlayerDraft.SetInfo setInfo)
		{
			if (uiPremiumGroup == null) return;

			ItemTBLData			itemTblData;
			ItemData				itemData;
			
			itemTblData = ItemTBL.GetData(setInfo.premiumItemID);
			itemData = setInfo.premiumItemData;

			if (itemData != null) {
				UIUtil.SetButton(uiPremiumGroup.uiButton, (0 < itemData.nStackCount));
				UIUtil.SetLabel(uiPremiumGroup.label_Name, Manage.Utility.GetString(934040));
				UIUtil.SetLabel(uiPremiumGroup.label_CountInfo, Manage.Utility.GetStringFormat(934024, itemData.nStackCount));
			}
			else {
				UIUtil.SetButton(uiPremiumGroup.uiButton, false);
				UIUtil.SetLabel(uiPremiumGroup.label_Name, Manage.Utility.GetString(934040));
				UIUtil.SetLabel(uiPremiumGroup.label_CountInfo, Manage.Utility.GetStringFormat(934024, 0));
			}
		}

		public void SetActive(bool bActive)
		{
			UIUtil.SetActive(root, bActive);
		}

		private bool IsActive(PlayerDraft.SetInfo setInfo, PlayerDraftBase pdBase)
		{
			// Labels and button groups are filled only when the panel will be shown.
			if (IsPickSlot(setInfo, pdBase)) {
				UIUtil.SetLabel(label_SlotNo, Manage.Utility.GetStringFormat(934043, pdBase.slotNo));
				SetBasicGroup(setInfo);
				SetPremiumGroup(setInfo);
				return true;
			}
			return false;
		}

		private bool IsPickSlot(PlayerDraft.SetInfo setInfo, PlayerDraftBase pdBase)
		{
			if ((pdBase != null) && (pdBase.slotNo == setInfo.nextPickSlotNo)) {
				if (setInfo.isProgressMode == true || setInfo.isResultMode == true) {
					// The opposite stock test to NeedNominationUI, so holding items selects this
					// panel instead of the notice.
					return IsHaveNomination() && IsOpenSlot(pdBase);
				}
			}
			return false;
		}

		private bool IsOpenSlot(PlayerDraftBase pdBase)
		{
			// A slot already picked by the user never shows pick buttons; otherwise the open flag
			// decides for cost and free slots alike.
			if (pdBase.isMyPick == false) return pdBase.isOpen;
			return false;
		}

		private bool IsHaveNomination()
		{
			int							totalCount;
			List<ItemTBLData>		lstItem;

			totalCount = 0;
			lstItem = ItemTBL.GetDataListByCategory(ITEM_EFFECT_CATEGORY.DraftNomination);
			if (lstItem != null && 0 < lstItem.Count) {
				foreach (ItemTBLData itemTblData in lstItem) {
					ItemData itemData = Singleton<ItemManager>.Inst.GetItemByItemID(itemTblData.uID);
					if (itemData != null) {
						totalCount += itemData.nStackCount;
					}
				}
			}
			return (0 < totalCount) ? true : false;
		}
	}

	[System.Serializable]
	public class PickCompletUI
	{
		/// <summary>
		/// Shown for slots before nextPickSlotNo that the user picked, with price, player card,
		/// nomination colour and a one-time highlight.
		/// </summary>
		[SerializeField]	private	GameObject							root;
		[SerializeField]	private	UISprite                            sprite_NominationType;
		[SerializeField]	private	UILabel								label_SlotNo;
		[SerializeField]	private	UILabel								label_AuctionPrice;
		[SerializeField]	private	Unit.PlayerBaseUI					unit_PlayerBase;
		[SerializeField]	private	GameObject							pickSlotEffect;

		public void Init()
		{
		}

		public void Apply(PlayerDraft.SetInfo setInfo, PlayerDraftBase pdBase)
		{
			SetActive(IsActive(setInfo, pdBase));
		}

		public void SetActive(bool bActive)
		{
			UIUtil.SetActive(root, bActive);
		}

		private void SetPlayerBase(PlayerDraftBase pdBase)
		{
			if ((unit_PlayerBase != null) && (pdBase != null) && (pdBase.isMyPick == true)) {
				unit_PlayerBase.Apply(pdBase.player);
			}
		}

		private bool IsActive(PlayerDraft.SetInfo setInfo, PlayerDraftBase pdBase)
		{
			// Example: with nextPickSlotNo 5, slot 3 with isMyPick shows this panel, while slot 5
			// does not.
			if ((pdBase != null) && (pdBase.slotNo < setInfo.nextPickSlotNo)) {
				if (pdBase.isMyPick == true) {
					UIUtil.SetLabel(label_SlotNo, Manage.Utility.GetStringFormat(934043, pdBase.slotNo));
					UIUtil.SetLabel(label_AuctionPrice, Manage.Utility.GetMoneyText(pdBase.auctionPrice, false));
					SetPlayerBase(pdBase);
					SetEffect(setInfo, pdBase);
					SetNominationType(setInfo, pdBase);
					return true;
				}
			}
			return false;
		}

		private bool IsPickSlot(PlayerDraft.SetInfo setInfo, PlayerDraftBase pdBase)
		{
			if ((pdBase != null) && (pdBase.slotNo < setInfo.nextPickSlotNo)) {
				return true;
			}
			return false;
		}

		private void SetEffect(PlayerDraft.SetInfo setInfo, PlayerDraftBase pdBase)
		{
			// The highlight is shown only on the slot matching the manager's prevPickSlotNo, and
			// ResetPrevPickNo is called as soon as it matches; every other slot turns it off.
			if (setInfo != null) {
				if (setInfo.draftMgr.prevPickSlotNo == pdBase.slotNo) {
					UIUtil.SetActive(pickSlotEffect, true);
					setInfo.draftMgr.ResetPrevPickNo();
				}
				else {
					UIUtil.SetActive(pickSlotEffect, false);
				}
			}
		}

		private void SetNominationType(PlayerDraft.SetInfo setInfo, PlayerDraftBase pdBase)
		{
			// Defaults to the low colour. The first DraftNomination item whose itemEffectValue
			// equals the slot's nominationType decides the colour: middle if its uID is the
			// premium item, otherwise it stays low.
			Color color = ContentsColorTBL.GetColor(ContentsColorTBL.ID.NominationLow);
			
			List<ItemTBLData> lstItem;	

			lstItem = ItemTBL.GetDataListByCategory(ITEM_EFFECT_CATEGORY.DraftNomination);
			if (lstItem != null && 0 < lstItem.Count) {
				foreach (ItemTBLData itemTblData in lstItem) {
					if(itemTblData.itemEffectValue == pdBase.nominationType)
					{
						if(itemTblData.uID == setInfo.basicItemID)	color = ContentsColorTBL.GetColor(ContentsColorTBL.ID.NominationLow);
						if(itemTblData.uID == setInfo.premiumItemID)	color = ContentsColorTBL.GetColor(ContentsColorTBL.ID.NominationMiddle);

						// Stops at the first matching item, so only that entry is compared with
						// the basic and premium IDs.
						break;
					}
				}
			}
			UIUtil.SetColor(sprite_NominationType, color);			
		}
	}

	[System.Serializable]
	public class SlotOpenGroupUI
	{
		/// <summary>
		/// Shown for the next slot to pick while it is not yet open, with its cost and an open
		/// button.
		/// </summary>
		[SerializeField]	private	GameObject							root;
		[SerializeField]	private	UILabel								label_SlotNo;
		[SerializeField]	private	UIButton								button_SlotOpen;
		[SerializeField]	private	UISprite								sprite_CostIcon;
		[SerializeField]	private	UILabel								label_CostValue;
		[SerializeField]	private	UILabel								label_Notice;

		public void Init()
		{
			SetStaticUI();
		}

		public void Apply(PlayerDraft.SetInfo setInfo, PlayerDraftBase pdBase)
		{
			SetActive(IsActive(setInfo, pdBase));
		}

		private void SetStaticUI()
		{
			UIUtil.SetLabel(label_Notice, 934027);
		}

		public void SetActive(bool bActive)
		{
			UIUtil.SetActive(root, bActive);
		}

		private bool IsActive(PlayerDraft.SetInfo setInfo, PlayerDraftBase pdBase)
		{
			if (IsPickSlot(setInfo, pdBase)) {
				if (pdBase.isOpen == false) {
					UIUtil.SetLabel(label_SlotNo, Manage.Utility.GetStringFormat(934043, pdBase.slotNo));
					SetOpenButton(setInfo, pdBase);
					return true;
				}
			}
			return false;
		}

		private bool IsPickSlot(PlayerDraft.SetInfo setInfo, PlayerDraftBase pdBase)
		{
			if ((pdBase != null) && (pdBase.slotNo == setInfo.nextPickSlotNo)) {
				return true;
			}
			return false;
		}

		private void SetOpenButton(PlayerDraft.SetInfo setInfo, PlayerDraftBase pdBase)
		{
			// Only reached from IsActive after IsPickSlot passed, so the button is enabled
			// whenever this panel is visible.
			UIUtil.SetButton(button_SlotOpen, IsPickSlot(setInfo, pdBase));
			UIUtil.SetSprite(sprite_CostIcon, GetCostIcon(pdBase));
			UIUtil.SetLabel(label_CostValue, GetCostValue(pdBase));
		}

		private string GetCostValue(PlayerDraftBase pdBase)
		{
			return pdBase.costValue.ToString();
		}

		private string GetCostIcon(PlayerDraftBase pdBase)
		{
			// costTypeNo 1 and 2 select sprite names; any other value gives "-".
			switch (pdBase.costTypeNo) {
				case 1:	return "CASH_GOLD_008";
				case 2: return "CASH_GOLD_007";
			}
			return "-";
		}
	}

	[System.Serializable]
	public class WaitLockUI
	{
		/// <summary>
		/// Shown for slots beyond the next slot to pick.
		/// </summary>
		[SerializeField]	private	GameObject							root;
		[SerializeField]	private	UILabel								label_SlotNo;
		[SerializeField]	private	UILabel								label_Notice;

		public void Init()
		{
			SetStaticUI();
		}

		public void Apply(PlayerDraft.SetInfo setInfo, PlayerDraftBase pdBase)
		{
			SetActive(IsActive(setInfo, pdBase));
		}

		private void SetStaticUI()
		{
			UIUtil.SetLabel(label_Notice, 934028);
		}

		public void SetActive(bool bActive)
		{
			UIUtil.SetActive(root, bActive);
		}

		private bool IsActive(PlayerDraft.SetInfo setInfo, PlayerDraftBase pdBase)
		{
			// Example: with nextPickSlotNo 5, slot 7 shows the lock. A nextPickSlotNo of 0 or less
			// hides this panel on every slot.
			if (pdBase != null && 0 < setInfo.nextPickSlotNo && setInfo.nextPickSlotNo < pdBase.slotNo) {
				UIUtil.SetLabel(label_SlotNo, Manage.Utility.GetStringFormat(934043, pdBase.slotNo));
				return true;
			}
			return false;
		}
	}
}
