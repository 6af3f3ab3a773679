/*
 * Nation step. Enter wires the panel's back and next callbacks before Apply resets the continent
 * view. Back returns to the staff step. Next moves to the final step unless
 * TeamCreateManager.nation is -1, in which case a message is shown instead.
 */
using System;

public class TeamNationSelectScene : TeamCreateSubScene
{
	private TeamNationSelectSceneUI ui;

	public TeamNationSelectScene(TeamCreateScene root) : base(root, TeamCreateSubScene.Type.TeamNation)
	{
	}

	public override void Enter()
	{
		base.Enter();
		this.ui = (this.sceneUI.ActiveUI(TeamCreateSubScene.Type.TeamNation) as TeamNationSelectSceneUI);
		this.ui.onback = new Action(this.OnBack);
		this.ui.onnext = new Action(this.OnNext);
		this.ui.Apply();
	}

	public override void Exit()
	{
		this.sceneUI.InActiveUI(TeamCreateSubScene.Type.TeamNation);
		base.Exit();
	}

	public void OnBack()
	{
		this.scene.StateChange(TeamCreateSubScene.Type.TeamStaff);
	}

	public void OnNext()
	{
		if (Singleton<TeamCreateManager>.Inst.nation == -1)
		{
			MessageUI.Active(920033, -1f, true, false, null, true);
		}
		else
		{
			this.scene.StateChange(TeamCreateSubScene.Type.Final);
		}
	}
}
