/*
 * A home-run sub-scene state that drives the main page. Enter activates the main UI, hooks its two
 * button callbacks, refreshes the scene and registers a ticket refresh that runs when the shop
 * closes. Exit undoes the activation and the registration before calling base Exit. Execute
 * redraws the date and time labels on every update, which is how the countdown advances on screen.
 */
using System.Collections.Generic;
using Unit;
using UnityEngine;

public class HomerunMainScene : HomerunSubScene
{
    private HomerunMainSceneUI homerunMainUI = null;

    public HomerunMainScene(HomerunScene root) : base(root, Type.HomerunMain) {}

    public override void Enter()
    {
        base.Enter();

        homerunMainUI = sceneUI.ActiveHomerunMainUI();
        if (homerunMainUI != null)
        {
            homerunMainUI.onClickRankRewardInfo = OnClickRankRewardInfo;
            homerunMainUI.onClickSelectPlayer = OnClickSelectPlayer;
        }
            

        scene.RefreshUI();

        // The key must match the one removed in Exit. Closing the shop, which the charge-ticket
        // button opens, triggers OnRefreshHomerunTicket to request ticket data from the server.
        RefreshUI.Register("HomerunTicket", RefreshType.Shop_Close, OnRefreshHomerunTicket, false);

        AppSound.PlayRandomBGM();
    }


    public override void Execute()
    {
        base.Execute();

        // 날짜 정보 갱신
        UpdateDateInfo();
    }

    public override void Exit()
    {
        homerunMainUI = null;
        sceneUI.InactiveHomerunMainUI();

        RefreshUI.Remove("HomerunTicket");

        base.Exit();
    }

    /// <summary>
    /// Clears the manager's data, then returns false.
    /// </summary>
    public override bool OnBack()
    {
        homerunMgr.Cleanup();

        return false;
    }

    public void ApplyMainUI()
    {
        if (null == homerunMainUI)
            return;

        homerunMainUI.RefreshMainPage(this);
    }

    /// <summary>
    /// Same redraw as ApplyMainUI, but it reports whether the main UI existed.
    /// </summary>
    public bool RefreshMainUI()
    {
        if (null == homerunMainUI)
            return false;

        homerunMainUI.RefreshMainPage(this);
        return true;
    }
    
    public void UpdateTicketInfo()
    {
        if (null != homerunMainUI)
            homerunMainUI.UpdateTicketInfo();
    }

    private void UpdateDateInfo()
    {
        if (null != homerunMainUI)
            homerunMainUI.UpdateDateInfo();
    }

    private void OnClickRankRewardInfo()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        HomerunRankRewardBoxUI.OpenDialog(homerunMgr);
    }

    private void OnClickSelectPlayer()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);  // 버튼 사운드

        // Sets the manager state to Start before the scene switches to the start sub-scene.
        homerunMgr.OnStatus(Homerun.HomerunState.Start);

        sceneMgr.ChangeState(HomerunSubScene.Type.HomerunStart, true);
    }

    private void OnRefreshHomerunTicket()
    {
        sceneProtocol.OnSend_R_HOMERUNMODE_TICKET();
    }
}
