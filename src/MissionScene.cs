/*
 * Acts as the Unity entry component for the mission scene. On Start it pushes itself onto
 * AppScene, then builds the sub-scene manager, the scene UI with the bottom and top bars, and the
 * network protocol handler. It then switches to the sub-scene whose number AppScene holds in
 * subSceneType. The back key is first offered to the sub-scene manager; OnMove forces a sub-scene
 * change by number. OnDestroy tears down the protocol and the manager and clears the UIs.
 */
using UnityEngine;
using System;
using Manage;
using Net;
public class MissionScene : MonoBehaviour, IScene
{
	#region 변수 & 프로퍼티
	public MissionSceneUI			sceneUI				{ get; private set; }
	public MissionSceneProtocol 	sceneProtocol		{ get; private set; }
	public MissionSceneManager		sceneMgr			{ get; private set; }
	#endregion
	#region IScene
	void Start()
	{
		AppScene.Push(this);
		Initialize();
	}

	void OnDestroy()
	{
		// Destroying the protocol hands packet receiving back to GlobalProtocol, so packets that
		// arrive after this scene closes still have a handler.
		if (sceneProtocol != null) { sceneProtocol.Destroy(); sceneProtocol = null; }
		if (sceneMgr != null) { sceneMgr.Destroy(); sceneMgr = null; }
		if (sceneUI) { sceneUI = null; MainUI.CleanUIs(); }
	}

	bool Initialize()
	{
		//-------------------------------
		// 씬 관리자 초기화
		//-------------------------------
		sceneMgr = new MissionSceneManager();
		// The manager's result is ignored, and initialization continues either way.
		if (!sceneMgr.Initialize(this)) { }

		//-------------------------------
		// ui 초기화
		//-------------------------------
		sceneUI = MainUI.ActiveUI<MissionSceneUI>(UI.MissionScene, new UIResc("Mission/MissionSceneUI"), true, false);
		MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(951000));
		MainTopUI.Active(true);

		//-------------------------------
		// 프로토콜 초기화
		//-------------------------------
		sceneProtocol = new MissionSceneProtocol();
		// Created after the manager and the UI, because its receive handlers reach sub-scenes
		// through sceneMgr as soon as packets arrive.
		sceneProtocol.Initialize(this);

		//-------------------------------
		// 초기 씬 변경
		//-------------------------------

		StateChange((MissionSubScene.Type)Singleton<AppScene>.Inst.subSceneType);

		Singleton<HallofFameManager>.Inst.Clear();
		return true;
	}

	/// <summary>
	/// Example: with one AppScene entry, an empty sub-scene stack and Achievement showing, back
	/// changes to Lobby and returns true. On Lobby itself it returns false, leaving the key to the
	/// caller.
	/// </summary>
	public bool OnBack()
	{
		//-------------------------------
		// 서브씬 한테 보내서 처리
		//-------------------------------
		if (sceneMgr.OnBack()) { return true; }

		//-------------------------------
		// 스텍쌓인 씬이 없고 현재 루트씬이 아니면 루트씬으로 돌아가기
		//-------------------------------
		if (Singleton<AppScene>.Inst.stackCount <= 1 && sceneMgr.stackCount <= 0 && sceneMgr.currentScene != MissionSubScene.Type.Lobby) { sceneMgr.Change(MissionSubScene.Type.Lobby, true); return true; }
		return false;
	}

	//-------------------------------------------------------------------------------
	// 강제로 장면 이동 시킬때 씀(이벤트씬 진입용)
	//-------------------------------------------------------------------------------
	public bool OnMove(int subScene)
	{
		// Returns false if Start has not yet created the manager.
		if (sceneMgr == null) { return false; }

		//-------------------------------
		// 서브씬 강제 이동
		//-------------------------------
		sceneMgr.Change((MissionSubScene.Type)subScene, false);
		return true;
	}
	#endregion

	#region 씬 변경 & 타이틀 표시
	public void StateChange(MissionSubScene.Type type)
	{
		//-------------------------------
		// 바로 장면 변경
		//-------------------------------
		sceneMgr.Change(type, true);
	}
	#endregion
}
