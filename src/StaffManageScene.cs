/*
 * Hosts the staff exp-up, upgrade, transcendence and training screens as child states under one
 * tabbed scene. On Enter it shows the tab UI, picks the child state that matches the scene
 * manager's current scene, and requests lobby info. Tab clicks from StaffManageSceneUI come back
 * through ChangeState, which exits the old child, enters the new one and syncs the tab toggles.
 * Exit closes the active child before hiding the UI.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 프리미엄 강화, 특훈, 트레이닝, 업그레이드씬
/// </summary>
public class StaffManageScene : TeamManageSubScene
{
	IState state = null;
	/// <summary>
	/// The four child scenes are built once here and reused across every Enter and Exit.
	/// </summary>
	Dictionary<TeamManageSubScene.Type, IState> dic = new Dictionary<TeamManageSubScene.Type, IState>();
	/// <summary>
	/// Records which child is active; StaffManage stands for no child being active.
	/// </summary>
	TeamManageSubScene.Type type = Type.StaffManage;

	public StaffManageScene(TeamManageScene root, bool bRootScene, bool bBackScene)
	: base(root, TeamManageSubScene.Type.StaffManage, bRootScene, bBackScene)
	{
		dic.Add(TeamManageSubScene.Type.StaffExpup, new StaffExpupScene(root, false, false));
		dic.Add(TeamManageSubScene.Type.StaffTranscent, new StaffTranscentScene(root, false, false));
		dic.Add(TeamManageSubScene.Type.StaffTraining, new StaffTrainingScene(root, false, false));
		dic.Add(TeamManageSubScene.Type.StaffUpgrade, new StaffUpgradeScene(root, false, false));
	}
	public StaffManageSceneUI uiManageScene { get; private set; }
	public override void Enter()
	{
		base.Enter();

		// A null UI (its load failed) skips SetStaticUI and the tab handler; the tab still opens.
		uiManageScene = sceneUI.ActiveStaffManageSceneUI();

		if (null != uiManageScene)
		{
			uiManageScene.SetStaticUI();
			uiManageScene.onClickTap = OnClickTapButton;
		}

		state = null;
		// Resetting to StaffManage makes the next ChangeState run even when it re-selects the same
		// child as last time.
		type = Type.StaffManage;
		switch (sceneMgr.currentScene)
		{
		// Entering on the hub type itself opens the exp-up tab by default; a current scene not
		// listed here leaves no child active.
		case TeamManageSubScene.Type.StaffManage: ChangeState(TeamManageSubScene.Type.StaffExpup); break;
		case TeamManageSubScene.Type.StaffExpup: ChangeState(TeamManageSubScene.Type.StaffExpup); break;
		case TeamManageSubScene.Type.StaffUpgrade: ChangeState(TeamManageSubScene.Type.StaffUpgrade); break;
		case TeamManageSubScene.Type.StaffTranscent: ChangeState(TeamManageSubScene.Type.StaffTranscent); break;
		case TeamManageSubScene.Type.StaffTraining: ChangeState(TeamManageSubScene.Type.StaffTraining); break;
		}

		sceneProtocol.OnSend_R_MANAGE_LOBBY_INFO();
	}

	public override void Execute()
	{

	}

	public override void Exit()
	{
		if (null != state)
		{
			state.Exit();
			state = null;
		}

		uiManageScene = null;
		sceneUI.InactiveStaffManageSceneUI();

		base.Exit();
	}

	public override void Adjust()
	{
		base.Adjust();

		// Only a child that is also a TeamManageSubScene gets the Adjust call.
		var scene = state as TeamManageSubScene;
		if (null != scene)
			scene.Adjust();
	}

	void ChangeState(TeamManageSubScene.Type type)
	{
		// Re-clicking the active tab does nothing, so the child is not exited and re-entered.
		if (this.type == type) return;

		if (null != state)
			state.Exit();

		this.type = type;
		// Only the four types added in the constructor are keys; any other type makes the
		// dictionary lookup throw.
		state = dic[type];

		if (null != state)
			state.Enter();

		if (null != uiManageScene)
			uiManageScene.Apply(type);
	}

	void OnClickTapButton(TeamManageSubScene.Type type)
	{
		ChangeState(type);
	}
}
