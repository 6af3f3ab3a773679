/*
 * First step of team creation. Enter shows the team picker and initialises the tutorial manager.
 * Picking a team stores its number. If the in-game tutorial is complete, the flow goes to the name
 * step; otherwise a confirmation box asks whether to play the tutorial match with that team.
 */
using System;

public class TeamSelectScene : TeamCreateSubScene
{
	private TeamSelectUI ui;

	public TeamSelectScene(TeamCreateScene root) : base(root, TeamCreateSubScene.Type.TeamSelect)
	{
	}

	public override void Enter()
	{
		base.Enter();
		this.ui = (this.sceneUI.ActiveUI(TeamCreateSubScene.Type.TeamSelect) as TeamSelectUI);
		this.ui.TeamSelectAction = new Action<int>(this.OnTeamSelectAction);
		Singleton<TutorialManager>.Inst.init();
	}

	public override void Exit()
	{
		this.sceneUI.InActiveUI(TeamCreateSubScene.Type.TeamSelect);
		base.Exit();
	}

	private void OnTeamSelectAction(int teamNumber)
	{
		Singleton<TeamCreateManager>.Inst.teamNo = teamNumber;
		if (Singleton<TutorialManager>.Inst.IsComplete(TutorialInfoTBL.TYPE.InGame))
		{
			this.scene.StateChange(TeamCreateSubScene.Type.TeamName);
		}
		else
		{
			TeamSelectBoxUI.Open(teamNumber, new Action<int, bool>(this.OnTeamCreateAction));
		}
	}

	/// <summary>
	/// OK starts the in-game tutorial using the stored team number and that team's DH flag from
	/// TeamGroupTBL. Closing the box goes to the name step instead.
	/// </summary>
	private void OnTeamCreateAction(int teamNumber, bool bTutorial)
	{
		if (bTutorial)
		{
			Singleton<TutorialManager>.Inst.Start(TutorialInfoTBL.TYPE.InGame);
			TeamGroupData data = TeamGroupTBL.GetData(Singleton<TeamCreateManager>.Inst.teamNo);
			TutorialLoader.Start(Singleton<TutorialManager>.Inst.matchDataMgr, Singleton<TeamCreateManager>.Inst.teamNo, data.teamIsWithDH);
		}
		else
		{
			this.scene.StateChange(TeamCreateSubScene.Type.TeamName);
		}
	}
}
