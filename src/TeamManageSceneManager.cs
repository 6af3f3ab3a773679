/*
 * Sub-scene state machine for team management, keyed by TeamManageSubScene.Type. Initialize stores
 * the owning scene and registers one sub-scene object per type. Related types share one instance:
 * the player upgrade screens, the equipment screens and the staff management screens, so switching
 * between them keeps the same object. OnBack lets the current sub-scene handle a back press before
 * stepping back through the base class.
 */
using System;
using UnityEngine;
using Manage;

// ------------------------------------------------------------------
// team manage scene manager
// ------------------------------------------------------------------
public class TeamManageSceneManager : TSceneManager<TeamManageSubScene.Type>
{
    public TeamManageScene scene { get; private set; }
    public TeamManageSceneUI sceneUI { get { return scene.sceneUI; } }

    public bool isLobby { get; private set; }
    public TeamManageSceneManager() : base(null, 8) { }

    /// <summary>
    /// Returns false and registers nothing when obj is null. The Lobby object alone is built with
    /// both flags set to true.
    /// </summary>
    public bool Initialize(TeamManageScene obj)
    {
        scene = obj;
        if (null == scene) { Debug.LogError("[TeamManage] scene object is not!"); return false; }

        Initialize();

        TeamManageSubScene playerUpgradeScene = new PlayerUpgradeScene(scene, false, false);
        TeamManageSubScene equipManageScene = new EquipManageScene(scene, false, false);
        TeamManageSubScene staffManageScene = new StaffManageScene(scene, false, false);

        Add(TeamManageSubScene.Type.Lobby, new TeamManageLobbyScene(scene, true, true));
        Add(TeamManageSubScene.Type.Roster_A, new TeamManageRosterScene(scene, TeamManageSubScene.Type.Roster_A, false, true));
        Add(TeamManageSubScene.Type.Roster_B, new TeamManageRosterScene(scene, TeamManageSubScene.Type.Roster_B, false, true));

        Add(TeamManageSubScene.Type.PlayerInven, new PlayerInvenScene(scene, false, true));
		Add(TeamManageSubScene.Type.PlayerTrade, new PlayerTradeScene(scene, false, true));
        Add(TeamManageSubScene.Type.PlayerUpgrade, playerUpgradeScene);
        Add(TeamManageSubScene.Type.PlayerEnchant, playerUpgradeScene);
        Add(TeamManageSubScene.Type.PlayerTraining, playerUpgradeScene);
        Add(TeamManageSubScene.Type.PlayerAwaken, playerUpgradeScene);
        Add(TeamManageSubScene.Type.PlayerLimitBreak, playerUpgradeScene);
		Add(TeamManageSubScene.Type.EquipManage, equipManageScene);
		Add(TeamManageSubScene.Type.PlayerEquip, equipManageScene);
		Add(TeamManageSubScene.Type.EquipUpgrade, equipManageScene);
        Add(TeamManageSubScene.Type.TeamUniform, equipManageScene);

        Add(TeamManageSubScene.Type.StaffInven, new StaffInvenScene(scene, false, true));
        Add(TeamManageSubScene.Type.StaffManage, staffManageScene);
        Add(TeamManageSubScene.Type.StaffExpup, staffManageScene);
        Add(TeamManageSubScene.Type.StaffTranscent, staffManageScene);
        Add(TeamManageSubScene.Type.StaffTraining, staffManageScene);
        Add(TeamManageSubScene.Type.StaffUpgrade, staffManageScene);

        return true;
    }

    /// <summary>
    /// Runs the base teardown only while a scene is held, so a second call, or a call before
    /// Initialize, does nothing.
    /// </summary>
    public void Destroy()
    {
        if (scene != null) { base.Destroy(); scene = null; }
    }

    /// <summary>
    /// If the current sub-scene does not handle the press, the result of the base Return() is
    /// passed on.
    /// </summary>
    public bool OnBack()
    {
        TeamManageSubScene sceneObj = currentObject as TeamManageSubScene;
        if (sceneObj != null && sceneObj.OnBack() == true) { return true; }

        return Return();
    }

    //---------------------------------------------------------------------------------------------
    // sub method
    //---------------------------------------------------------------------------------------------
    public void SetActiveRobby(bool isActive)
    {
        isLobby = isActive;
    }
}
