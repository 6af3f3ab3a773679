/*
 * One slot on the training screen, shown in one of three states: locked when there is no data,
 * empty when the data holds no training, or active. Setup prepares the child panels, stores the
 * slot index, wires the help-item list's callbacks and creates the player card once. Apply stores
 * the slot data, picks the state, and for an active slot with time left starts a coroutine that
 * redraws the active panel every half second. Button handlers play a sound and pass the slot index
 * to the owner's callbacks. The owner then calls methods such as OpenItemList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Manage;
using UnityEngine;

public class TrainingListItemUI : UIBase
{
	[Serializable]
	public class EmptySlot
	{
		[SerializeField]
		private GameObject root;

		[SerializeField]
		private UIButton btn_SelectPlayer;

		[SerializeField]
		private UILabel label_SelectPlayer;

		[SerializeField]
		private UILabel label_Guide;

		public void Setup()
		{
			// Without the select button, neither label is set.
			if (null == this.btn_SelectPlayer)
			{
				return;
			}
			UIUtil.SetLabel(this.label_SelectPlayer, 925609, null);
			UIUtil.SetLabel(this.label_Guide, 925607, null);
		}

		public void SetActive(bool active)
		{
			if (null != this.root)
			{
				UIUtil.SetActive(this.root, active);
			}
		}
	}

	[Serializable]
	public class LockSlot
	{
		[SerializeField]
		private GameObject root;

		[SerializeField]
		private UIButton btn_UnLock;

		[SerializeField]
		private UILabel label_UnLock;

		[SerializeField]
		private UILabel label_LcoDesc;

		public void Setup()
		{
			if (null == this.btn_UnLock)
			{
				return;
			}
			UIUtil.SetLabel(this.label_UnLock, 925610, null);
			UIUtil.SetLabel(this.label_LcoDesc, 925608, null);
		}

		public void SetActive(bool active)
		{
			if (null != this.root)
			{
				UIUtil.SetActive(this.root, active);
			}
		}

		public void EnableUnLockBtn(bool enable)
		{
			// The enabled button uses Color_07 and the disabled one Color_10. Both show text
			// 925610.
			UIUtil.SetButton(this.btn_UnLock, enable, 925610, (!enable) ? CustomColor.Color_10 : CustomColor.Color_07);
		}
	}

	public delegate void OnClick(byte slotIndex);

	[SerializeField]
	private TrainingListItemUI.EmptySlot emptySlot;

	[SerializeField]
	private TrainingActiveSlotUI activeSlot;

	[SerializeField]
	private TrainingListItemUI.LockSlot lockSlot;

	[SerializeField]
	private GameObject btn_Clear;

	public TrainingHelpItemListUI itemList;

	[SerializeField]
	private GameObject cardPrefab;

	[SerializeField]
	private GameObject cardPos;

	[SerializeField]
	private GameObject Btn_selectPlayer;

	[SerializeField]
	private UILabel label_BtnSelectDesc;

	private PlayerCardUI selectedPlayer;

	public TrainingListItemUI.OnClick onClickUnLock;

	public TrainingListItemUI.OnClick onClickPlayerSlot;

	public TrainingListItemUI.OnClick onClickTrainingStart;

	public TrainingListItemUI.OnClick onClickSelectPlayer;

	public TrainingListItemUI.OnClick onClickTrainingComplete;

	public TrainingListItemUI.OnClick onClickOpenItemList;

	public TrainingHelpItemListUI.dgOnClickUseItem onClickUseItem;

	public TrainingListItemUI.OnClick onClickTrainingCancel;

	public dgOnUIEventArg1 onPlayerDetail;

	public byte slotIndex
	{
		get;
		private set;
	}

	public TrainingSlotData data
	{
		get;
		private set;
	}

	public List<ItemData> lstItem
	{
		get;
		private set;
	}

	public void Setup(byte slotIndex)
	{
		if (this.emptySlot != null)
		{
			this.emptySlot.Setup();
		}
		if (null != this.activeSlot)
		{
			this.activeSlot.Init();
		}
		if (this.lockSlot != null)
		{
			this.lockSlot.Setup();
		}
		if (null != this.itemList)
		{
			this.itemList.Init();
		}
		this.slotIndex = slotIndex;
		// The list's cancel and use callbacks come back here, so the item list closes or forwards
		// the chosen items through this slot.
		this.itemList.onClickCancel = new TrainingHelpItemListUI.OnClick(this.OnClick_CloseItemList);
		this.itemList.onClickItemUse = new TrainingHelpItemListUI.dgOnClickUseItem(this.OnClick_UseItem);
		this.Init_SelectPlayer();
	}

	public void Adjust_Player(PlayerBase pb)
	{
		if (pb != null)
		{
			this.selectedPlayer.Adjust(pb);
		}
	}

	private void Init_SelectPlayer()
	{
		// The card is created only once, however often Setup runs. It sits under cardPos at zero
		// local position and unit scale.
		if (null == this.selectedPlayer)
		{
			GameObject cardObject = UnityEngine.Object.Instantiate<GameObject>(this.cardPrefab);
			cardObject.transform.parent = this.cardPos.transform;
			cardObject.transform.localPosition = Vector3.zero;
			cardObject.transform.localScale = Vector3.one;
			if (null != cardObject)
			{
				this.selectedPlayer = cardObject.GetComponent<PlayerCardUI>();
				if (null != this.selectedPlayer)
				{
					this.selectedPlayer.onPressEvent = new PlayerCardUI.dgOnClickCard(this.OnPlayerDetail);
				}
			}
		}
	}

	/// <summary>
	/// Hides every panel, the card, the select button and the clear button, so each Apply starts
	/// from a blank slot.
	/// </summary>
	private void Setup_State()
	{
		this.emptySlot.SetActive(false);
		this.activeSlot.SetActive(false);
		this.lockSlot.SetActive(false);
		this.itemList.SetActive(false);
		UIUtil.SetLabel(this.label_BtnSelectDesc, 925606, null);
		UIUtil.SetActive(this.selectedPlayer.gameObject, false);
		UIUtil.SetActive(this.Btn_selectPlayer, false);
		UIUtil.SetActive(this.btn_Clear, false);
	}

	/// <summary>
	/// 0 shows the empty panel, 1 the active panel and 2 the locked panel. Any other value leaves
	/// all of them hidden.
	/// </summary>
	private void SetActiveSlotState(int type)
	{
		this.SetAcitveAll(false);
		switch (type)
		{
		case 0:
			if (this.emptySlot != null)
			{
				this.emptySlot.SetActive(true);
			}
			break;
		case 1:
			if (null != this.activeSlot)
			{
				this.activeSlot.SetActive(true);
			}
			break;
		case 2:
			if (this.lockSlot != null)
			{
				this.lockSlot.SetActive(true);
			}
			break;
		}
	}

	private void SetAcitveAll(bool active)
	{
		this.emptySlot.SetActive(active);
		this.activeSlot.SetActive(active);
		this.lockSlot.SetActive(active);
		this.itemList.SetActive(active);
	}

	public void Adjust_Item(List<ItemData> lstItem)
	{
		this.lstItem = lstItem;
	}

	public void Apply(TrainingSlotData data, List<ItemData> lstItem)
	{
		this.data = data;
		this.lstItem = lstItem;
		this.Apply_SlotState(data);
		this.Apply_SelectPlayer(data);
	}

	private void Apply_SlotState(TrainingSlotData data)
	{
		this.Setup_State();
		// Stops the previous redraw loop, so at most one runs. Stopping by name works only because
		// the loop below is also started by name.
		base.StopCoroutine("CheckTrainingState");
		this.activeSlot.Clear();
		if (data == null)
		{
			this.lockSlot.SetActive(true);
			this.lockSlot.EnableUnLockBtn(!this.CheckPrevSlotLockState());
		}
		else if (data.isEmpty)
		{
			this.emptySlot.SetActive(true);
		}
		else
		{
			this.activeSlot.SetActive(true);
			UIUtil.SetActive(this.btn_Clear, true);
			this.activeSlot.Apply(data);
			if (0.0 < data.expireTimer.totalSeconds)
			{
				base.StartCoroutine("CheckTrainingState", data);
			}
		}
	}

	private bool CheckPrevSlotLockState()
	{
		// True when slotIndex is 0 or 1, or when TrainingManager's CheckLockState returns true for
		// the previous slot. When it is true the unlock button is disabled. For example, slot 3
		// checks slot 2.
		return 0 >= this.slotIndex - 1 || Singleton<TrainingManager>.Inst.CheckLockState((byte)(this.slotIndex - 1));
	}

	private void Apply_SelectPlayer(TrainingSlotData data)
	{
		// Brings the card area back, since OpenItemList hides it.
		UIUtil.SetActive(this.cardPos, true);
		if (null == this.selectedPlayer || data == null)
		{
			return;
		}
		if (data.player != null)
		{
			UIUtil.SetActive(this.selectedPlayer.gameObject, true);
			this.selectedPlayer.Apply(data.player);
		}
		else
		{
			// With no player assigned, the select-player button is shown instead of the card.
			UIUtil.SetActive(this.Btn_selectPlayer, true);
		}
	}

	private IEnumerator CheckTrainingState(TrainingSlotData slot)
	{
		// Checks the timer every half second and stops once no seconds remain. It redraws only
		// when the slot has cost data; otherwise it waits one more frame.
		while (0.0 < slot.expireTimer.totalSeconds)
		{
			yield return new WaitForSeconds(0.5f);
			if (slot != null && slot.cost != null)
			{
				this.activeSlot.Apply(slot);
			}
			else
			{
				yield return 0;
			}
		}
	}

	/// <summary>
	/// Swaps the active panel for the help-item list and resets the list for this slot's data.
	/// Locked and empty slots ignore the call.
	/// </summary>
	public void OpenItemList()
	{
		if (this.data == null || this.data.isEmpty)
		{
			return;
		}
		this.activeSlot.SetActive(false);
		this.itemList.SetActive(true);
		this.itemList.Apply(this.data);
		UIUtil.SetActive(this.cardPos, false);
	}

	public void CloseItemList()
	{
		if (this.data == null || this.data.isEmpty)
		{
			return;
		}
		this.itemList.SetActive(false);
		this.activeSlot.SetActive(true);
		UIUtil.SetActive(this.cardPos, true);
	}

	public void OnClick_PlayerSlot()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (this.onClickPlayerSlot != null)
		{
			this.onClickPlayerSlot(this.slotIndex);
		}
	}

	public void OnClick_SelectPlayer()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (this.onClickSelectPlayer != null)
		{
			this.onClickSelectPlayer(this.slotIndex);
		}
	}

	public void OnClick_Unlock()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (this.onClickUnLock != null)
		{
			this.onClickUnLock(this.slotIndex);
		}
	}

	public void OnClick_OpenItemList()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (this.onClickOpenItemList != null)
		{
			this.onClickOpenItemList(this.slotIndex);
		}
	}

	public void OnClick_TrainingStart()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (this.onClickTrainingStart != null)
		{
			this.onClickTrainingStart(this.slotIndex);
		}
	}

	public void OnClick_TrainingComplete()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (this.onClickTrainingComplete != null)
		{
			this.onClickTrainingComplete(this.slotIndex);
		}
	}

	public void OnClick_CloseItemList()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel, true, 0f, 0f);
		this.CloseItemList();
	}

	/// <summary>
	/// Passes on the slot index supplied by the item list, not this item's own field.
	/// </summary>
	public void OnClick_UseItem(byte slotIndex, List<ItemData> lstItem)
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (this.onClickUseItem != null)
		{
			this.onClickUseItem(slotIndex, lstItem);
		}
	}

	public void OnClick_TrainingCancel()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (this.onClickTrainingCancel != null)
		{
			this.onClickTrainingCancel(this.slotIndex);
		}
	}

	private void OnPlayerDetail(int id)
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (this.onPlayerDetail != null)
		{
			this.onPlayerDetail(id);
		}
	}
}
