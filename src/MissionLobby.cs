/*
 * Lobby sub-scene of the mission scene. Enter shows the MissionLobbyUI, routes its scene-change
 * requests to the root MissionScene and asks the server for the lobby counts. Refresh then passes
 * those counts and the step mission define data to the UI. After Exit clears ui, Refresh returns
 * without doing anything.
 */
using UnityEngine;
using System;

public class MissionLobby : MissionSubScene
{
    MissionLobbyUI ui;

    public MissionLobby(MissionScene root, bool bRootScene, bool bBackScene)
        : base(root, Type.Lobby, bRootScene, bBackScene)
    { }

    public override void Enter()
    {
        base.Enter();

        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(951000));
        ui = sceneUI.ActiveUI(Type.Lobby) as MissionLobbyUI;
        ui.SceneChangeAction = StateChange;
        sceneProtocol.OnSend_A_MISSION_LOBBY_INFO();

    }

    public override void Exit()
    {
        sceneUI.InActiveUI(Type.Lobby);
        ui = null;
        base.Exit();
    }

    public void StateChange(Type type)
    {
        scene.StateChange(type);
    }

    public void Refresh(int daily, int achievement, int collection)
    {
        if (ui == null)
            return;

        

        StepMissionDefineDate defin_date = Singleton<AchievementManager>.Inst.stepMission.tblDefine;
        ui.ApplyLobby(daily, achievement, collection, defin_date);
    }
}
