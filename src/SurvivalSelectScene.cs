/*
 * Runs the survival selection sub-scene as a state machine keyed by survivalMgr.status. Enter
 * hides the main top and bottom bars, activates the selection UI, and wires its callbacks to
 * protocol sends, then Apply sends the start request for the current status. ApplyState records
 * the status, shows the matching panel and fills it. Refresh sends the start request again when
 * the status has changed since the last ApplyState, or updates the current panel in place.
 * Statuses that are not selection steps hand off to the Main sub-scene for EnablePlay and Playing,
 * and otherwise log an error and load the main menu.
 */
using System;
using UnityEngine;

public class SurvivalSelectScene : SurvivalSubScene
{
    public SurvivalSelectSceneUI ui { get; private set; }

    private Survival.eStatus status { get { return survivalMgr.status; } }
    private Survival.SelectPlayerInfo playerInfo { get { return survivalMgr.selectPlayerInfo; } }
    private Survival.OrderLineupInfo orderInfo { get { return survivalMgr.selectOrderInfo; } }
    private Survival.LineupInfo lineupInfo { get { return survivalMgr.lineupInfo; } }

    /// <summary>
    /// The status seen at the last ApplyState, which Refresh compares against to choose between a
    /// full restart and an in-place update.
    /// </summary>
    private Survival.eStatus prevStatus;

    public SurvivalSelectScene(SurvivalScene root)
        : base(root, SurvivalSubScene.Type.Select, false, false)
    {
    }

    public override void Enter()
    {
        base.Enter();

        MainTopUI.Active(false);
        MainBottomUI.InActive();

        ui = sceneUI.ActiveUI(SurvivalSubScene.Type.Select) as SurvivalSelectSceneUI;
        if(null != ui)
        {
            ui.Init();
            ui.onClickTeam = OnClickTeam;
            ui.onClickPlayer = OnClickPlayer;
            ui.onClickSwap = OnClickSwap;
            ui.onClickCompleteSwap = OnClickCompleteSwap;
            ui.onClickCompleteViewLineupView = OnClickCompleteLineupView;
        }

        Apply();
    }

    public override void Exit()
    {
        MainTopUI.Active(true);
        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(917000));
        sceneUI.InActiveUI(SurvivalSubScene.Type.Select);
        ui = null;
        base.Exit();
    }

    public override bool OnBack()
    {
        return false;
    }

    public void Apply()
    {
        SendStartProtocol();
    }

    public void Refresh()
    {
        if(prevStatus != status)
        {
            // The status changed since the panel was built, so the start request is sent again for
            // the new step.
            Apply();
        }
        else
        {
            ApplyRefresh();
        }   
    }

    public void ApplyState()
    {
        prevStatus = status;
        // The panel is switched before the switch below fills it, so only the matching panel
        // becomes visible.
        ui.SetActiveUI(status);

        switch (status)
        {
            case Survival.eStatus.Team: ui.ApplyTeamUI(); break;
            case Survival.eStatus.Player: ui.ApplyPlayerUI(playerInfo); break;
            case Survival.eStatus.Order: ui.ApplyOderUI(orderInfo); break;
            case Survival.eStatus.EnablePlay:
            // EnablePlay shares the lineup view with Lineup, and the same pairing appears in
            // SetActiveUI.
            case Survival.eStatus.Lineup: ui.ApplyViewLineupUI(lineupInfo); break;
            default: OnMoveSscene(status); break;
        }
    }

    public void ApplyRefresh()
    {
        switch (status)
        {
            // Only Player and Order update in place; any other status, including Team and Lineup,
            // goes to OnMoveSscene.
            case Survival.eStatus.Player: ui.ApplyPlayerUI(playerInfo); break;
            case Survival.eStatus.Order: ui.RefreshOrderUI(); break;
            default: OnMoveSscene(status); break;
        }
    }

    public void SendStartProtocol()
    {        
        switch (status)
        {
            case Survival.eStatus.Team: sceneProtocol.OnSend_R_SURVIVAL_TEAMSELECT_START(); break;
            case Survival.eStatus.Player: sceneProtocol.OnSend_R_SURVIVAL_PLAYERSELECT_START(); break;
            case Survival.eStatus.Order: sceneProtocol.OnSend_R_SURVIVAL_BATTER_SWAP_START(); break;
            case Survival.eStatus.Lineup: sceneProtocol.OnSend_R_SURVIVAL_LINEUP_INFO(); break;
            // EnablePlay has no start request and moves straight to the Main sub-scene.
            default: OnMoveSscene(status); break;
        }
    }

    public void OnMoveSscene(Survival.eStatus status)
    {
        switch (status)
        {
            case Survival.eStatus.EnablePlay:
            case Survival.eStatus.Playing: sceneMgr.Change(SurvivalSubScene.Type.Main); break;
            default:
                Debug.LogErrorFormat("[Error] SurvivalSelectScene status({0}) is Error.", status);
                AppScene.Load(SceneType.MainMenuScene);
                break;
        }
    }

    private void OnClickTeam(int teamID)
    {
        // The byte cast keeps only the low 8 bits, so a teamID of 300 would be sent as 44; the
        // same applies to the slot and index casts below.
        sceneProtocol.OnSend_R_SURVIVAL_TEAMSELECT_CHOICE((byte)teamID);
    }

    private void OnClickPlayer(int slotIdx)
    {
        sceneProtocol.OnSend_R_SURVIVAL_PLAYERSELECT_CHOICE((byte)slotIdx);
    }

    private void OnClickSwap(int destPlayerID, int destIdx, int srcPlayerID, int srcIdx)
    {
        sceneProtocol.OnSend_R_SURVIVAL_BATTER_SWAP(destPlayerID, (byte)destIdx, srcPlayerID, (byte)srcIdx);
    }

    private void OnClickCompleteSwap()
    {
        sceneProtocol.OnSend_R_SURVIVAL_BATTER_SWAP_FINISH();
    }

    private void OnClickCompleteLineupView()
    {
        sceneProtocol.OnSend_R_SURVIVAL_INFO();
    }
}
