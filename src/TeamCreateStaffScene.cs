using System;

public class TeamCreateStaffScene : TeamCreateSubScene
{
	private TeamCreateStaffSceneUI ui;

	public TeamCreateStaffScene(TeamCreateScene root) : base(root, TeamCreateSubScene.Type.TeamStaff)
	{
	}

	public override void Enter()
	{
		base.Enter();
		this.ui = (this.sceneUI.ActiveUI(TeamCreateSubScene.Type.TeamStaff) as TeamCreateStaffSceneUI);
		this.ui.Apply(Singleton<TeamCreateManager>.Inst.StaffList, new Action(this.OnBack), new Action(this.OnNext));
	}

	public override void Exit()
	{
		this.sceneUI.InActiveUI(TeamCreateSubScene.Type.TeamStaff);
		base.Exit();
	}

	public void OnBack()
	{
		this.scene.StateChange(TeamCreateSubScene.Type.PlayerSelect);
	}

	/// <summary>
	/// Only CYVERA builds have the nation step; other builds go from staff straight to the final step.
	/// </summary>
	public void OnNext()
	{
		if (Config.isCYVERA)
		{
			this.scene.StateChange(TeamCreateSubScene.Type.TeamNation);
		}
		else
		{
			this.scene.StateChange(TeamCreateSubScene.Type.Final);
		}
	}
}
