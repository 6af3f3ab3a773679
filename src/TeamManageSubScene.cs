/*
 * Base class for each team management sub-scene, and the Type enum that keys them. A sub-scene
 * keeps its owning TeamManageScene and reaches the UI, the manager and the protocol through it, so
 * scene must be set before those accessors are used. The manager accessors go straight to global
 * singletons. Enter records the sub-scene type in AppScene, opens the event box and updates the
 * bottom bar; subclasses override Enter, Exit, OnBack and Adjust.
 */
using System;
using UnityEngine;

using Manage;

// ------------------------------------------------------------------
// team manage sub scene base class
// ------------------------------------------------------------------
public class TeamManageSubScene : IState, TSceneManager<TeamManageSubScene.Type>.IScene
{
    #region variables
    /// <summary>
    /// The values are cast to and from int for AppScene, the event box and TeamManageScene.OnMove,
    /// so reordering the members changes which screen a stored number opens.
    /// </summary>
    public enum Type
    {
        Lobby = 0,
        Roster_A,
        Roster_B,
        PlayerInven,
        PlayerTrade,
        PlayerUpgrade,
        PlayerEnchant,
        PlayerTraining,
        PlayerAwaken,
        PlayerLimitBreak,
        EquipManage,
        PlayerEquip,
        EquipUpgrade,
        TeamUniform,
        StaffInven,
        StaffManage,
        StaffExpup,
        StaffUpgrade,
        StaffTranscent,
        StaffTraining,
        None,
    }

    public TeamManageScene scene { get; private set; }
    public TeamManageSceneUI sceneUI { get { return scene.sceneUI; } }
    public TeamManageSceneManager sceneMgr { get { return scene.sceneMgr; } }
    public TeamManageSceneProtocol sceneProtocol { get { return scene.sceneProtocol; } }

    public ItemManager itemMgr { get { return Singleton<ItemManager>.Inst; } }
    public EquipManager equipMgr { get { return Singleton<EquipManager>.Inst; } }
    public CardManager cardMgr { get { return Singleton<CardManager>.Inst; } }
    public RosterManager rosterMgr { get { return Singleton<RosterManager>.Inst; } }
    public TrainingManager trainingMgr { get { return Singleton<TrainingManager>.Inst; } }
    public StaffManager staffMgr { get { return Singleton<StaffManager>.Inst; } }
    public UserBase userBase { get { return Singleton<UserBase>.Inst; } }

    public bool isRootScene { get; private set; }
    public bool isBackScene { get; private set; }
    public TeamManageSubScene.Type sceneType { get; private set; }
    #endregion
    public TeamManageSubScene(TeamManageScene root, TeamManageSubScene.Type type, bool bRootScene, bool bBackScene)
    {
        scene = root;
        sceneType = type;
        isRootScene = bRootScene;
        isBackScene = bBackScene;
    }

    //---------------------------------------------------------------------------------------------
    // state
    //---------------------------------------------------------------------------------------------
    public virtual void Enter()
    {
        Debug.Log(string.Format("[TeamManage] sub.scene.{0} enter!", sceneType.ToString()));

        // Stores the type as an int in AppScene; TeamManageScene reads it back when the scene
        // starts again.
        AppScene.Change((int)sceneType);

		DirectChargeEventBoxUI.Open(SceneType.TeamManageScene, (int)sceneType);

        MainBottomUI.Active(MainBottomUI.Type.Default, TeamManage.Utility.GetCurrSceneName(sceneType));
    }
    public virtual void Exit()
    {
        Debug.Log(string.Format("[TeamManage] sub.scene.{0} exit!", sceneType.ToString()));
    }

    public virtual void Execute() { }

    // ------------------------------------------------------------------
    // Desc : 백버튼 처리
    // ------------------------------------------------------------------
    public virtual bool OnBack() { return false; }

    // ------------------------------------------------------------------
    // Desc : 강제 갱신
    // ------------------------------------------------------------------
	public virtual void Adjust() { }
}
