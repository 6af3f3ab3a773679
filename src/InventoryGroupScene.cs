/*
 * Runs the inventory tab of the mail box scene. Enter activates the inventory UI, wires its
 * filter, delete, use and move callbacks to this class, fills the list and updates the inventory
 * notice mark; Exit releases the UI. Filter buttons flip bits in InventoryFilterType and re-query
 * the items. Delete and use requests go straight to sceneProtocol. A team change item opens the
 * team picker, and the request is sent with the first owned team change item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class InventoryGroupScene : MailBoxSubScene
{
    private InventoryGroupUI InventorySceneUI;
    /// <summary>
    /// A bit mask of ITEM_FILTER_TYPE values. It starts at 15, binary 1111, so the low four bits
    /// are set.
    /// </summary>
    private int InventoryFilterType = 15;

    public InventoryGroupScene(MailBoxScene root) : base(root, Type.Inventory)
    {
    }

    public override void Enter()
    {
        base.Enter();
        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(981015));
        InventorySceneUI = sceneUI.ActiveInventoryUI();
        // InventorySceneUI must be assigned and wired before RefreshInven, which calls Refresh on
        // it.
        InventorySceneUI.Apply(InvenFilterAction, SendDeleteInven, SendUseInven, OnMoveAction);
        RefreshInven();

		Manage.Utility.CheckNoticeMark_Inventory(false);
    }

    public override void Exit()
    {
        InventorySceneUI = null;
        sceneUI.InActiveInventoryUI();
        base.Exit();
    }

    public void OnMoveAction(ITEM_EFFECT_CATEGORY category)
    {
        if (ITEM_EFFECT_CATEGORY.TeamChange == category)
        {
            OpenTeamChangeBox();
        }
        else
        {
            // Other categories move to the configured scene only when a config row exists and is
            // movable; otherwise nothing happens.
            InvenItemConfig moveInfo = InvenItemConfigTBL.GetData(category);
            if (null != moveInfo && true == moveInfo.isMovable)
            {
                AppMove.Action(moveInfo.moveScene, moveInfo.moveSubScene);
            }
        }
    }

    public void SendDeleteInven(int nUniqueID, int nDeleteCount)
    {
        sceneProtocol.OnSend_R_ITEM_DELETE(nUniqueID, nDeleteCount);
    }

    public void SendUseInven(int nUniqueID, int count, int opt1, int opt2)
    {
        sceneProtocol.OnSend_R_ITEM_USE(nUniqueID, count, opt1, opt2);
    }
   
    public void InvenFilterAction(ITEM_FILTER_TYPE type)
    {
        // XOR toggles one filter bit on each press. With a mask of 15 and a type value of 4, the
        // mask becomes 11; pressing again restores 15.
        InventoryFilterType ^= (int)type;
        RefreshInven();
    }

    public void RefreshInven()
    {
        List<ItemData> itemDataList = Item.Utility.GetInvenItems(InventoryFilterType);
        InventorySceneUI.Refresh(itemDataList);

        // The tab title shows the item count from GetInvenItemCount, which is called without the
        // filter mask.
        sceneUI.SetTapTitle(MailBoxSceneUI.TapCategory.Inven, Item.Utility.GetInvenItemCount());
    }

    /// <summary>
    /// 팀 체인지 메시지박스 오픈
    /// </summary>
    void OpenTeamChangeBox()
    {
        TeamChangeBoxUI.Open(Singleton<UserBase>.Inst.TeamNo, OnChangeTeam);
    }

    /// <summary>
    /// 팀 변경 패킷 요청
    /// </summary>
    void OnChangeTeam(int teamNo)
    {
        int invenUniqueID = 0;
        // The request uses the first owned team change item. With none, an alert opens and nothing
        // is sent. The team number is narrowed to a byte.
        var listTeamChange = Manage.Utility.GetMyItemList(ITEM_EFFECT_CATEGORY.TeamChange);
        if (0 < listTeamChange.Count)
            invenUniqueID = listTeamChange[0].nUniqueID;
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(920070), Manage.Utility.GetStringFormat(920074, "1001"), null, null);
            return;
        }

        sceneProtocol.OnSend_R_TEAM_CHANGE((byte)teamNo, invenUniqueID );
    }
}
