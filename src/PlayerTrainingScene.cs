/*
 * Drives the training screen of the team-management scene, where each slot holds a player and can
 * be unlocked, started, sped up with items, completed or cancelled. Enter connects the UI
 * callbacks and registers a shop-close refresh, and Exit undoes both. Each action that needs
 * confirmation first stores its slot in tempSlotIndex or tempSelectSlot, opens a message box, and
 * sends the request through sceneProtocol from the confirmation callback. Players are chosen
 * through PlayerSelectPopupUI, which calls back into Apply_Slot, and roster purchase is its roster
 * 2 callback.
 */
using System;
using System.Collections.Generic;

using Manage.App;
using UnityEngine;


public class PlayerTrainingScene : TeamManageSubScene
{
	public TrainingSceneUI uiScene = null;
	
	/// <summary>
	/// Pending slot for the unlock confirmation. It is reset to 0 when cash is short.
	/// </summary>
	byte tempSlotIndex = 0;
	/// <summary>
	/// Pending slot shared by the start and cancel confirmations; the latest click overwrites it.
	/// </summary>
	TrainingSlotData tempSelectSlot = null;
	
	public PlayerTrainingScene(TeamManageScene root, bool bRootScene, bool bBackScene)
		: base(root, Type.PlayerTraining, bRootScene, bBackScene)
	{
	}

	List<TrainingSlotData> lstSlot
	{
		get
		{
			return trainingMgr.lstData;
		}
	}
	
	/// <summary>
	/// Rebuilt from the item manager on each read, so it reflects the current inventory.
	/// </summary>
	List<ItemData> lstTrainerItem
	{
		get 
		{
			return GetItemList(ITEM_EFFECT_CATEGORY.Trainer);
		}
	}
	
	List<ItemData> lstHelpUseItem
	{
		get
		{
			return GetItemList(ITEM_EFFECT_CATEGORY.TraiingHelpItem);
		}
	}
	
	public override void Enter()
	{
		base.Enter();
		
		AppScene.Change((int)sceneType);
		uiScene = sceneUI.ActivePlayerTrainingUI();
		
		if(null != uiScene)
		{
			uiScene.onClickUnLock = OnClick_UnLock;
			uiScene.onClickTrainingStart = OnClick_TrainingStart;
			uiScene.onClickSelectPlayer = OnClick_SelectPlayer;
			uiScene.onClickTrainingComplete = OnClick_TrainingComplete;
			uiScene.onClickOpenItemSlot = OnClick_OpenItemSlot;
			uiScene.onClickUseItem = OnClick_UseItem;
			uiScene.onClickTrainingCancel = OnClick_TrainingCancel;
					
			uiScene.onAddTrainer = OnClick_AddTrainer;
			uiScene.onPlayerDetail = OnClick_PlayerDetail;
		}
		
		// Re-applies the slot UI when the shop closes, so items or money bought there are shown.
		RefreshUI.Register("Training", RefreshType.Shop_Close, Apply, false);
		
		if(Singleton<TutorialManager>.Inst.CurrentTutorial == TutorialInfoTBL.TYPE.Training)
		{
			TutorialUI.Open(this, true);
		}
	}
	
	public override void Exit()
	{
		// Cleans the training data before the UI goes away. The refresh key is removed before
		// base.Exit runs.
		trainingMgr.Clean();
		
		uiScene = null;
		sceneUI.InactivePlayerTrainingUI();
		
		RefreshUI.Remove("Training");	
		base.Exit();
	}
	
	/// <summary>
	/// Updates only the slots that hold a player.
	/// </summary>
	public override void Adjust()
	{
		foreach(TrainingSlotData slot in lstSlot)
		{
			if(slot.player == null)
				continue;
			
			uiScene.Adjust_Slot(slot.player);
		}
	}
	
	public void Apply()
	{
		uiScene.Apply(lstSlot, lstHelpUseItem, lstTrainerItem);
	}
	
	public List<ItemData> GetItemList(ITEM_EFFECT_CATEGORY category)
	{
		List<ItemData> lst = new List<ItemData>();
		
		itemMgr.GatherItemByEffCategory((int)category, out lst);
		
		return lst;
	}
	
	public void SetActive(bool active)
	{
		if(null != uiScene)
		{
			uiScene.SetActive(active);
		}
	}
	
	private void OnClick_UnLock(byte slotIndex)
	{
		tempSlotIndex = slotIndex;
		
		MessageBoxUI.Open(MsgType.OkCancel, OnSend_R_TRAINIG_SLOT_ADD, NotiType.Notification,
		0, 925629, 
		0, 0, 
		Singleton<TrainingOpenCostTBL>.Inst.GetStartCost(), -1, -1, -1);
	}
	
	private void OnSend_R_TRAINIG_SLOT_ADD(MsgID id)
	{
		if(id != MsgID.Ok)
		{
			return;
		}
		
		// Cash is checked again at confirmation time against the same start cost shown in the
		// dialog.
		if(Singleton<TrainingOpenCostTBL>.Inst.GetStartCost() <= userBase.GetMoney(E_GAME_MONEY.eGM_CASH))
		{
			sceneProtocol.OnSend_R_TRAINING_SLOT_ADD(tempSlotIndex);
		}
		else
		{
			tempSlotIndex = 0;
			
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification,
			0, 925634,
			0, 0, -1, -1, -1, -1);
		}
	}

	private void OnClick_SelectPlayer(byte slotIndex)
	{
		PlayerSelectPopupUI.Open(slotIndex, Apply_Slot, OnSend_R_ROSTER_PURCHASE);
	}

	/// <summary>
	/// A null player clears the slot. The UI is rebuilt even if no slot matches the index.
	/// </summary>
	public void Apply_Slot(PlayerBase pb, byte slotIndex)
	{
		TrainingSlotData slot = trainingMgr.GetDataBySlotIDx(slotIndex);
		
		if (null != slot)
		{
			if(pb != null)
			{
				slot.Apply(pb);
			}
			else
			{
				slot.Clear();
			}
		}

		uiScene.Apply(lstSlot, lstHelpUseItem, lstTrainerItem);
	}
	
	private void OnSend_R_ROSTER_PURCHASE(MsgID id)
	{
		if(id != MsgID.Ok)
			return;
		
		if(IsCheckMoney())
		{
			// Requests the next roster number; for example, with rosterCount 1 it asks for roster
			// 2.
			sceneProtocol.OnSend_R_ROSTER_PURCHASE(rosterMgr.rosterCount + 1);
		}
	}
	
	bool IsCheckMoney()
	{
		// Points are checked before cash, using the cost in table row 2.
		ManageRosterAddData rosterAddData = ManageRosterAddTBL.GetData(2);
		
		if(Utility.IsValidByMoney(E_GAME_MONEY.eGM_POINT, rosterAddData.rosterAddMoney, null) == false)
			return false;
		
		if(Utility.IsValidByMoney(E_GAME_MONEY.eGM_CASH, rosterAddData.rosterAddCash, null) == false)
			return false;
		
		return true;
	}
	
	private void OnClick_TrainingStart(byte slotIndex)
	{
		TrainingSlotData slot = trainingMgr.GetDataBySlotIDx(slotIndex);
		
		if(IsEnableStart(slot) == false)
			return; 
		
		tempSelectSlot = slot;
		
		MessageBoxUI.Open( MsgType.OkCancel, OnSend_R_TRAINING_START, NotiType.Notification,
		                  0, 925636,
		                  0, 0,
		                  -1, -1, -1, -1);
	}
	
	private void OnSend_R_TRAINING_START(MsgID id)
	{
		if(id != MsgID.Ok)
			return;
		
		TrainingCostData.Cost cost = tempSelectSlot.cost;
		
		// Item kind 0 means no trainer item is needed, so 0 is sent for the item ID and count.
		if(cost.trainingCostItemKind == 0)
		{
			sceneProtocol.OnSend_R_TRAINING_START(tempSelectSlot.slotIndex, tempSelectSlot.cardUID, 0, 0);
			return;
		}
		
		// Uses the first owned trainer item whose ID matches the cost and sends its unique ID. If
		// none matches, the notice below is shown and nothing is sent.
		foreach(ItemData data in lstTrainerItem)
		{
			if(data.nItemID == cost.trainingCostItemKind)
			{
				sceneProtocol.OnSend_R_TRAINING_START(tempSelectSlot.slotIndex, tempSelectSlot.cardUID, data.nUniqueID, cost.trainingCostItemCount);
				return;
			}
		}
		
		MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 
		                  null, Manage.Utility.GetString(925646), 
		                  null, null, 
		                  -1, -1, -1, -1);
	}
	
	/// <summary>
	/// Checks points against the money cost first, then the stack count of the trainer item. Each
	/// failure offers a shop visit and returns false. For example, a cost of 3 trainers with 2
	/// owned is blocked.
	/// </summary>
	private bool IsEnableStart(TrainingSlotData slot)
	{
		if(slot == null)
			return false;
		
		TrainingCostData.Cost cost = slot.cost;
		
		if(userBase.GetMoney(E_GAME_MONEY.eGM_POINT) < cost.trainingCostMoney)
		{
			MessageBoxUI.Open(MsgType.OkCancel, MoveShopforMoney, NotiType.Notification,
			                  0, 925642,
			                  0, 0,
			                  -1, -1, -1, -1);
			return false;
		}
		
		if(GetTrainerCount(cost.trainingCostItemKind) < cost.trainingCostItemCount)
		{
			string text = Manage.Utility.GetItemName(cost.trainingCostItemKind, 0L, true);
			
			MessageBoxUI.Open(MsgType.OkCancel, MoveShopforBuyTrainer, NotiType.Notification,
			                  null, Manage.Utility.GetStringFormat(925643, text),
			                  null, null,
			                  -1, -1, -1, -1);
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// A missing item counts as 0, so a cost count of 0 always passes.
	/// </summary>
	private int GetTrainerCount(int itemID)
	{
		ItemData data = Singleton<ItemManager>.Inst.GetItemByItemID(itemID);
		
		return data != null ? data.nStackCount : 0;
	}
	
	private void MoveShopforMoney(MsgID id)
	{
		if(id != MsgID.Ok)
			return;
		
		ShopPopUp.Open(6, 1);
	}
	
	private void MoveShopforBuyTrainer(MsgID id)
	{
		if(id != MsgID.Ok)
			return;
		
		ShopPopUp.Open(3, 0);
	}

	private void OnClick_TrainingComplete(byte slotIndex)
	{
		sceneProtocol.OnSend_R_TRAINING_END(slotIndex);
	}
	
	private void OnClick_OpenItemSlot(byte slotIndex)
	{
		uiScene.Adjust_HelpItemList(lstHelpUseItem);
		uiScene.OpenItemList(slotIndex);
	}
	
	private void OnClick_UseItem(byte slotIndex, List<ItemData> lstItem)
	{
		// An empty item list sends nothing.
		if(lstItem.Count <= 0)
			return;
		
		sceneProtocol.OnSend_R_TRAINING_USE_ITEM(slotIndex, lstItem);
	}
	
	private void OnClick_TrainingCancel(byte slotIndex)
	{
		TrainingSlotData slot = trainingMgr.GetDataBySlotIDx(slotIndex);		
		
		if(slot == null)
			return;
		
		// A slot that has not been trained is cancelled locally and redrawn without a request.
		if(slot.isTrained == false)
		{
			slot.Cancel();	
			
			Apply();
			return;
		}
		
		tempSelectSlot = slot;

		// A completed slot only shows a notice. Otherwise the cancel request is sent after OK is
		// confirmed.
		if (tempSelectSlot.isComplete)
		{
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 
				0, 925632, 
				0, 0, 
				-1, -1, -1, -1);
		}
		else
		{
			MessageBoxUI.Open(MsgType.OkCancel, OnSend_R_TRAINING_CANCEL, NotiType.Notification, 
				0, 925633,
				0, 0, 
				-1, -1, -1, -1);
		}
	}

	private void OnSend_R_TRAINING_CANCEL(MsgID id)
	{
		if(id != MsgID.Ok)
			return;
		
		sceneProtocol.OnSend_R_TRAINING_CANCEL(tempSelectSlot.slotIndex);
	}
	
	private void OnClick_AddTrainer()
	{
		ShopPopUp.Open(3, 0);
	}
		
	private void OnClick_PlayerDetail(int uID)
	{
		PlayerDetailBoxUI ui = PlayerDetailBoxUI.Open(uID, true, 1, PlayerDetailBoxUI.Type.Defalut, 63);
	}
}
