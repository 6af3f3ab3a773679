/*
 * Runs the player-training tutorial as a chain of steps that Play dequeues and applies to the
 * training scene and the shared TrainingManager singleton. DefaultSet builds a local player list
 * and one item from tutorial tables and registers slot 1 in the manager. Later steps work on slot
 * 1 and the third player. Selection, start, time cut and finish are set directly on the slot data
 * and redrawn through uiScene.Apply. The first step returns after loading a scene,
 * TrainingComplete pauses and schedules the next Play itself, and other steps stop.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using System.Collections.Generic;
using Log;

public class TutorialAction_Training : TutorialAction
{
    public enum Type
    {
        goTeamManagement,
        goPlayerGrow,//성장 페이지로이동

        SelectPopup,  //선수선택 팝업화면
        PlayerSelect,//플레이어 선택
        PlayerSelectOk,//플레이어 선택완료

        TrainingStart,//선수 성장 스타트


        OpenItem,     //팝업화면오픈
        useItem,      //선수에 아이템 등록

        TimeCut,        //시간 단축


        TrainingComplete,//선수 성장 결과
        TrainingCompleteClose, //성장완료 확인
    }


    /// <summary>
    /// Set by DefaultSet and OpenSelectPopup respectively; later steps use them without null
    /// checks.
    /// </summary>
    PlayerTrainingScene training;
    PlayerSelectPopupUI SelectPopupUI;

    List<PlayerBase> playerlist = new List<PlayerBase>();
    List<ItemData> itemlist = new List<ItemData>();
    public TutorialAction_Training(TutorialInfoTBL.TYPE type, TutorialUI parent) : base(type, parent) { }

    /// <summary>
    /// Singleton, so Cleanup here also clears whatever slots the manager held before the tutorial.
    /// </summary>
    TrainingManager trainingMgr { get { return Singleton<TrainingManager>.Inst; } }
    public override void Play(int index)
    {
        currentType = queue.Dequeue();
        currentIndex = index;
        switch ((Type)currentType)
        {
            // Hides the item before loading and returns without Stop while the scene loads.
            case Type.goTeamManagement: parent.Hide(index); AppScene.Load(SceneType.TeamManageScene); LogSystem.OnSend_TutorialTraining_Log(1); return;
            case Type.goPlayerGrow:((TeamManageSceneManager)ActionObject).Change(TeamManageSubScene.Type.PlayerTraining);  DefaultSet(); LogSystem.OnSend_TutorialTraining_Log(2); break;
            case Type.SelectPopup: OpenSelectPopup(); break;
            case Type.PlayerSelect: SelectPlayer(); break;
            case Type.PlayerSelectOk: SelectPlayerOk(); break;
            case Type.TrainingStart: StartTraining(); LogSystem.OnSend_TutorialTraining_Log(3); break;
            case Type.OpenItem: OpenItemList(); break;
            case Type.useItem: UseItem(); break;
            case Type.TimeCut: Timecut(); LogSystem.OnSend_TutorialTraining_Log(4); break;
            // Pauses and returns; SetTrainingComplete schedules the next Play after two seconds.
            case Type.TrainingComplete:SetTrainingComplete();Pause();return;
            case Type.TrainingCompleteClose: Complete(); LogSystem.OnSend_TutorialTraining_Log(5); break;
        }
        currentIndex = index;
        Stop();
    }

    public override void Update()
    {

    }


    /// <summary>
    /// Player IDs start at 1. Slot 1 is registered with no player, and the single item comes from
    /// the first tutorial item row. The third player needs at least three table rows; its training
    /// EXP is set to 10 above the total required for its next level.
    /// </summary>
    void DefaultSet()
    {
        training = ActionObject as PlayerTrainingScene;
        List<TutorialTrainingData> listData = TutorialTrainingTBL.GetData();
        for (int i = 0; i < listData.Count; i++)
        {
            PlayerBase player = new PlayerBase(i + 1, listData[i].PlayerID);
            player.playerEnchant = listData[i].EnchantMaterial;
            playerlist.Add(player);
        }


        trainingMgr.Cleanup();
        trainingMgr.Add(1, null, 0, 0);

        ItemTBLData item = ItemTBL.GetData(TutorialTrainingItemTBL.GetData()[0].ItemUID);
        ItemData itemdata = new ItemData(1, item.uID, 1, item.itemEffectCategory, item.itemEffectValue, item.itemFilter, false, item.itemProperty, 0, 1);
        itemlist.Add(itemdata);

        training.uiScene.Apply(trainingMgr.lstData, itemlist, new List<ItemData>());



        ManageLevelupExpData expData = ManageLevelupExpTBL.GetData(playerlist[2].cardKind, playerlist[2].playerLevel + 1, playerlist[2].breakValue);
        playerlist[2].trainingEXP = expData.levelupTotalExp + 10;

    }

    /// <summary>
    /// Returns the tutorial item only when the requested ID equals its uID, otherwise null,
    /// including when the item table has no entry.
    /// </summary>
    ItemData GetTrainingItem(int itemID)
    {

        long itemUID = TutorialTrainingItemTBL.GetData()[0].ItemUID;
        ItemTBLData itemData = ItemTBL.GetData((int)itemUID);

        if (itemData == null)
            return null;

        if (itemID != itemData.uID)
            return null;
        
        return new ItemData(1, itemData.uID, 1, itemData.itemEffectCategory, itemData.itemEffectValue, itemData.itemFilter, false, itemData.itemProperty, 0, 1);

    }

    void OpenSelectPopup()
    {
        SelectPopupUI = PlayerSelectPopupUI.Open(0, null, null);
        SelectPopupUI.listGroupUI.sortType = PlayerListGroupUI.Type.None;
        SelectPopupUI.listGroupUI.Apply(playerlist, false, false, false, false, false);
    }

    /// <summary>
    /// Selects the third player in the popup both as the shown card and as the radio selection, and
    /// enables the select button.
    /// </summary>
    void SelectPlayer()
    {
        SelectPopupUI.Apply_SelectCard(playerlist[2], false);
        SelectPopupUI.Apply_SelectBtnState(true);
        SelectPopupUI.listGroupUI.SelectCard_Radio(playerlist[2].uniqueID);
    }

	/// <summary>
	/// Rebuilds slot 1 with the chosen player and sets its clear time to 60 before redrawing.
	/// </summary>
	void SelectPlayerOk()
	{
		SelectPopupUI.OnClose();

        trainingMgr.Cleanup();
        trainingMgr.Add(1, null, 2, 0);
        training.Apply_Slot(playerlist[2], 1);

        TrainingSlotData data = trainingMgr.GetDataBySlotIDx(1);
        data.cost.trainingClearTime = 60;

        training.uiScene.Apply(trainingMgr.lstData, itemlist, new List<ItemData>());

    }

    void StartTraining()
    {
        TrainingSlotData data = trainingMgr.GetDataBySlotIDx(1);
        // Activates slot 1 with the values 2 and 3600 before redrawing.
        data.Active(2, 3600);
        training.uiScene.Apply(trainingMgr.lstData, itemlist, new List<ItemData>());
    }

    void OpenItemList()
    {
        // The delegate is installed only for the duration of OpenItemList so the item list
        // resolves the tutorial item, then it is removed.
        TrainingHelper.getTrainingItem = new TrainingHelper.dgGetTrainingItem(GetTrainingItem);
        training.uiScene.OpenItemList(1);
        TrainingHelper.getTrainingItem = null;
    }

    void UseItem()
    {
        // Registers the tutorial item on the first training list entry.
        training.uiScene.lstTrainingListItem[0].itemList.OnTutorial_UsedItem(TutorialTrainingItemTBL.GetData()[0].ItemUID);

    }

    /// <summary>
    /// Shortens slot 1's time by AdjustTime(-1) and redraws with an empty local item list, so the
    /// used item no longer appears.
    /// </summary>
    void Timecut()
    {
        TrainingSlotData data = trainingMgr.GetDataBySlotIDx(1);
        data.AdjustTime(-1);
        List<ItemData> itemlist = new List<ItemData>();
        training.uiScene.Apply(trainingMgr.lstData, itemlist, new List<ItemData>());
    }

    /// <summary>
    /// Clones the player before and after Finish(2) so the popup can show both states. The slot is
    /// cleared, the UI redrawn and a celebrate sound played. Invoke calls parent's Play by name
    /// after 2.0 seconds to move past the paused step.
    /// </summary>
    void SetTrainingComplete()
    {
        TrainingSlotData data = trainingMgr.GetDataBySlotIDx(1);
        PlayerBase player = data.player;
        
        PlayerBase[] players = new PlayerBase[2];
        if (players != null)
        {
            players[0] = player.Clone();
            data.Finish(2);
            players[1] = player.Clone();
        }
        data.Clear();

        List<ItemData> itemlist = new List<ItemData>();
        training.uiScene.Apply(trainingMgr.lstData, itemlist, new List<ItemData>());

        AppSound.PlayUISound(UIEffectSound.Celebrate);
        TrainingCompletePopupUI.Open(players);

		parent.Invoke("Play", 2.0f);
    }


    /// <summary>
    /// Closes the completion popup through its touch handler, then empties the shared manager.
    /// </summary>
    void Complete()
    {
        MainUI.GetUI<TrainingCompletePopupUI>(UI.TrainingCompletePopupUI).OnClickTouchScreen();
        trainingMgr.Cleanup();
    }

}
