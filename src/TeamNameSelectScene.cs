/*
 * Team-name step. Enter shows the name panel for the chosen team and wires its back, next and
 * name-check callbacks. A name that passes the local character check is sent to the server and
 * stored in TeamCreateManager. The server's answer comes back through ReciveNameCheck, and OnNext
 * moves on to player selection.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class TeamNameSelectScene : TeamCreateSubScene
{
	private TeamNameSelectSceneUI ui;

	public TeamNameSelectScene(TeamCreateScene root) : base(root, TeamCreateSubScene.Type.TeamName)
	{
	}

	public override void Enter()
	{
		base.Enter();
		this.ui = (this.sceneUI.ActiveUI(TeamCreateSubScene.Type.TeamName) as TeamNameSelectSceneUI);
		this.ui.Apply(Singleton<TeamCreateManager>.Inst.teamNo);
		this.ui.onback = new Action(this.OnBack);
		this.ui.onNext = new Action(this.OnNext);
		this.ui.onTeamNameCheck = new Action<string>(this.OnNameCheck);
	}

	public override void Exit()
	{
		this.sceneUI.InActiveUI(TeamCreateSubScene.Type.TeamName);
		base.Exit();
	}

	public void OnBack()
	{
		this.scene.StateChange(TeamCreateSubScene.Type.TeamSelect);
	}

	public void OnNext()
	{
		this.scene.StateChange(TeamCreateSubScene.Type.PlayerSelect);
	}

	/// <summary>
	/// The name is stored before any server reply, so a name the server rejects still stays in
	/// teamName.
	/// </summary>
	public void OnNameCheck(string szName)
	{
		if (this.IsValidByTeamName(szName))
		{
			this.sceneProtocol.OnSend_R_TEAMNAME_CHECK(szName);
			Singleton<TeamCreateManager>.Inst.teamName = szName;
		}
		else
		{
			MessageUI.Active(933062, 1.5f, true, false, null, true);
		}
	}

	public void ReciveNameCheck(int szResult, bool bSuccess)
	{
		this.ui.ReceiveNameCheck(szResult, bSuccess);
	}

	private bool IsValidByTeamName(string teamName)
	{
		// Rejects names that contain a space or any of @ # $ % ^ & * ( { } ) - + = ~ !. For
		// example, "Blue Sox" fails on the space. An empty name passes this check.
		return !Regex.IsMatch(teamName, "[ \\@#$%\\^&\\*\\(\\{\\}\\)\\-\\+\\=\\~\\!]", RegexOptions.IgnoreCase);
	}
}
