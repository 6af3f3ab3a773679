/*
 * Runs the lobby sub-scene of team management. On Enter it shows the lobby, wires the UI's
 * scene-click callback, fills the tiles and asks the server for lobby info; on Exit it releases
 * the UI. Clicks arrive at OnChangeScene, which switches sub-scene. For a second roster that is
 * not valid, it instead opens a confirmation and checks currency before sending a roster purchase
 * request.
 */
using System;
using UnityEngine;

public class TeamManageLobbyScene : TeamManageSubScene
{
    #region field

    /// <summary>
    /// Prices from the roster-add table, kept between opening the dialog and its answer; a zero
    /// price is stored as -1.
    /// </summary>
    private long lnGoldCost = 0;
	private long lnCashCost = 0;
    public TeamManageLobbySceneUI uiLobbyScene { get; private set; }
    #endregion

    #region constructor, destructor

    public TeamManageLobbyScene(TeamManageScene root, bool bRootScene, bool bBackScene)
        : base(root, Type.Lobby, bRootScene, bBackScene) { }

    #endregion

    #region override

    public override void Enter()
    {
        base.Enter();

        sceneMgr.SetActiveRobby(true);

        MainBottomUI.Active(MainBottomUI.Type.Default, TeamManage.Utility.GetCurrSceneName(this.sceneType));

        // Refresh below needs this reference; if activation returns null, the refresh does
        // nothing.
        uiLobbyScene = sceneUI.ActiveLobbySceneUI();
        if (null != uiLobbyScene)
        {
            uiLobbyScene.onClickScene = OnChangeScene;
        }

        Initialize();
        Refresh();

        // Sent after the first fill, so the tiles first show the data already held on the client.
        this.sceneProtocol.OnSend_R_MANAGE_LOBBY_INFO();
    }

    public override void Exit()
    {
        uiLobbyScene = null;

        if (null != sceneUI)
        {
            sceneUI.InactiveLobbySceneUI();
        }

        base.Exit();
    }

    public override bool OnBack()
    {
        return false;
    }

    public override void Adjust()
    {
        base.Adjust();        
    }
    #endregion

    #region inner method

    private bool Initialize()
    {
        return true;
    }
    #endregion

    #region It is a function that occurs when the UIButton of UIEvent is pressed.

    /// <summary>
    /// forced is passed on to the scene manager; the lobby UI raises this delegate without that
    /// argument, so it stays false.
    /// </summary>
    private void OnChangeScene(TeamManageSubScene.Type type, bool forced = false)
    {
        if(type == TeamManageSubScene.Type.Roster_B && !rosterMgr.IsValidRoster(2))
        {
			ManageRosterAddData data = ManageRosterAddTBL.GetData(2);
			if(data == null) return;

			// Example: cash 0 and money 300 give lnCashCost -1 and lnGoldCost 300.
			lnCashCost = data.rosterAddCash == 0 ? -1 : data.rosterAddCash;
			lnGoldCost = data.rosterAddMoney == 0 ? -1 : data.rosterAddMoney;
         	MessageBoxUI.Open(MsgType.OkCancel, OnMsgRosterAdd, NotiType.Notification, 925001, 925237, 0, 0, lnCashCost, lnGoldCost);
        }            
        else
        {
            sceneMgr.Change(type, forced);
        }
    }

    private void OnMsgRosterPurchase(MsgID id)
    {
        if(id == MsgID.Ok)
        {
			ManageRosterAddData data = ManageRosterAddTBL.GetData(2);
			if(data == null) return;

			lnCashCost = data.rosterAddCash == 0 ? -1 : data.rosterAddCash;
			lnGoldCost = data.rosterAddMoney == 0 ? -1 : data.rosterAddMoney;
            MessageBoxUI.Open(MsgType.OkCancel, OnMsgRosterAdd, NotiType.Question, 925001, 925249, 0, 0, lnCashCost, lnGoldCost);
        }
    }
    
    private void OnMsgRosterAdd(MsgID id)
    {
        switch (id)
        {
            case MsgID.Ok:
                {
                    // Both currency checks must pass; if either fails, the method returns without
                    // sending anything.
                    if (!Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_POINT, lnGoldCost)) return;
                    if (!Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_CASH, lnCashCost)) return;

                    OnClickRosterAdd();
                    break;
                }
            case MsgID.Cancel:
                {
                    break;
                }
        }
    }

    private void OnClickRosterAdd()
    {
        if (!Roster.IsAddable())
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 921170, 0, 0);
            return;
        }

        // Requests the next roster number, e.g. 2 when rosterCount is 1.
        this.sceneProtocol.OnSend_R_ROSTER_PURCHASE(this.rosterMgr.rosterCount + 1);
    }
    #endregion

    #region Refresh

    public void Refresh()
    {
        if (this.uiLobbyScene != null)
        {
            uiLobbyScene.Apply();
        }
    }
    #endregion
}
