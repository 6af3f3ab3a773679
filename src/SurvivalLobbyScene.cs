/*
 * Lobby step of the survival scene flow: Enter shows the lobby UI, routes its two button callbacks
 * back to this scene and fills the UI from the survival manager. Exit hides the UI and drops the
 * reference, so later Apply calls do nothing until the next Enter.
 */
using System;
using UnityEngine;

public class SurvivalLobbyScene : SurvivalSubScene
{
    public SurvivalLobbySceneUI ui;

    public SurvivalLobbyScene(SurvivalScene root) : base(root, Type.Lobby, true, true) { }

    public override void Enter()
    {
        base.Enter();

        ui = sceneUI.ActiveUI(Type.Lobby) as SurvivalLobbySceneUI;
        if(null != ui)
        {
            ui.onSelectScene = this.OnSelectScene;
            ui.onRankView = this.OnRankView;
        }

        Apply(survivalMgr.rankInfo);
    }


    public override void Exit()
    {
        sceneUI.InActiveUI(Type.Lobby);
        ui = null;
        base.Exit();
    }


    public override bool OnBack()
    {
        return false;
    }


    public void Apply(Survival.RankInfo svRankInfo)
    {
        if(null != ui)
        {
            ui.Apply(survivalMgr);
        }
    }

    public void OnSelectScene()
    {
        sceneMgr.Change(Type.Select);
    }

    public void OnRankView()
    {
        SurvivalRankViewBoxUI.Open(survivalMgr.rankInfo);
    }
}
