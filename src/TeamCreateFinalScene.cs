/*
 * Runs the final step of team creation: shows the summary UI, moves back to an earlier step, or
 * sends the create request built from the values collected in TeamCreateManager.
 */
using System;
using UnityEngine;

public class TeamCreateFinalScene : TeamCreateSubScene
{
    private TeamCreateFinalSceneUI ui;

    public TeamCreateFinalScene(TeamCreateScene root)
        : base(root, TeamCreateSubScene.Type.Final)
    {
    }

    public override void Enter()
    {
        base.Enter();

        ui = sceneUI.ActiveUI(TeamCreateSubScene.Type.Final) as TeamCreateFinalSceneUI;
        // The UI's back and create buttons call straight into this sub-scene.
        ui.onback = new Action(this.OnBack);
        ui.oncreate = new Action(this.OnCreate);

        ui.Apply();
    }

    public override void Exit()
    {
        sceneUI.InActiveUI(TeamCreateSubScene.Type.Final);
        base.Exit();
    }

    /// <summary>
    /// Going back returns to the nation step under Config.isCYVERA and to the staff step otherwise.
    /// </summary>
    public void OnBack()
    {
        if (Config.isCYVERA)
        {           
            scene.StateChange(TeamCreateSubScene.Type.TeamNation);
        }
        else
        {
            scene.StateChange(TeamCreateSubScene.Type.TeamStaff);
        }
    }

    public void OnCreate()
    {
        // Sends the team name, team number, nation, batter and pitcher picks, and a last argument
        // of 1 if the InGame tutorial is complete or 0 otherwise.
        sceneProtocol.OnSend_R_TEAM_CREATE2(
            Singleton<TeamCreateManager>.Inst.teamName
            , Singleton<TeamCreateManager>.Inst.teamNo
            , Singleton<TeamCreateManager>.Inst.nation
            , Singleton<TeamCreateManager>.Inst.BatterPlayer
            , Singleton<TeamCreateManager>.Inst.PitcherPlayer
            , Singleton<TutorialManager>.Inst.IsComplete(TutorialInfoTBL.TYPE.InGame) ? 1 : 0);
    }

}
