/*
 * Entry component of the team management scene. On Start it pushes itself onto AppScene, builds
 * the protocol object, the sub-scene manager and the main UI, and opens the sub-scene type stored
 * in AppScene. A back press goes to the current sub-scene through the manager first and falls back
 * to the lobby. Refresh is registered with RefreshUI for shop closing and calls the current
 * sub-scene's own update method, chosen by its type. OnDestroy unregisters that callback and tears
 * down the parts it built.
 */
using UnityEngine;
using System;

// ------------------------------------------------------------------
// team manage scene
// ------------------------------------------------------------------
public class TeamManageScene : MonoBehaviour, IScene
{
    public TeamManageSceneUI sceneUI { get; private set; }
    public TeamManageSceneManager sceneMgr { get; private set; }
    public TeamManageSceneProtocol sceneProtocol { get; private set; }
    /// <summary>
    /// Reports Lobby while no manager exists, for example after Destroy has cleared it.
    /// </summary>
    public TeamManageSubScene.Type curSceneType { get { return sceneMgr != null ? sceneMgr.currentScene : TeamManageSubScene.Type.Lobby; } }

    void Start()
    {
        AppScene.Push(this);

        Initialize();
    }

    void OnDestroy()
    {
        Destroy();
    }

    /// <summary>
    /// The current sub-scene or the manager's own stack gets the first chance to handle the press.
    /// If neither handles it, this is the only app scene and the sub-scene stack holds at most one
    /// entry, a non-lobby screen goes to the lobby. Otherwise it returns false and the press is
    /// left to the caller.
    /// </summary>
    public bool OnBack()
    {
        if (sceneMgr.OnBack() == true) { return true; }   // first step.
        if (Singleton<AppScene>.Inst.stackCount <= 1 && sceneMgr.stackCount <= 1 && sceneMgr.currentScene != TeamManageSubScene.Type.Lobby)
        {
            sceneMgr.Change(TeamManageSubScene.Type.Lobby, true);
            return true;
        }
        return false;                                       // last step.
    }
    /// <summary>
    /// The int is cast directly to TeamManageSubScene.Type, so it must match that enum's numeric
    /// values.
    /// </summary>
    public bool OnMove(int subScene)
    {
        if (sceneMgr == null) { return false; }

        sceneMgr.Change((TeamManageSubScene.Type)subScene);

        return true;
    }
    //---------------------------------------------------------------------------------------------
    // init / destroy
    //---------------------------------------------------------------------------------------------
    bool Initialize()
    {
        // The manager must exist before the UI is wired, because the UI's scene buttons are
        // pointed at sceneMgr.Change.
        sceneProtocol = new TeamManageSceneProtocol();
        if (sceneProtocol.Initialize(this) == false) { }

        sceneMgr = new TeamManageSceneManager();
        if (sceneMgr.Initialize(this) == false) { }

        sceneUI = MainUI.ActiveUI<TeamManageSceneUI>(UI.TeamManageScene, new UIResc("TeamManage/TeamManageSceneUI"), true, false);
        if (null != sceneUI)
        {
            sceneUI.onClickScene = sceneMgr.Change;
        }

        if (Singleton<TutorialManager>.Inst.CurrentTutorial != TutorialInfoTBL.TYPE.NONE)
        {
            TutorialUI.Open(sceneMgr);
        }

        // Opens the sub-scene type held in AppScene; the bottom bar below then reads curSceneType
        // after this change.
        sceneMgr.Change((TeamManageSubScene.Type)Singleton<AppScene>.Inst.subSceneType, true);

        MainTopUI.Active(true);
        MainBottomUI.Active(MainBottomUI.Type.Default, TeamManage.Utility.GetCurrSceneName(curSceneType));

        // 상점에서 돌아올시 갱신이 필요한 화면일 경우 갱신 시켜야 합니다.
        RefreshUI.Register("TeamManageScene", RefreshType.Shop_Close, Refresh);

        return true;
    }

    /// <summary>
    /// Unregisters the refresh first; Refresh dereferences sceneMgr, which is set to null a few
    /// steps later.
    /// </summary>
    void Destroy()
    {
        // 상점에서 돌아올시 갱신이 필요한 화면일 경우 갱신 시켜야 합니다.
        RefreshUI.Remove("TeamManageScene");

        if (sceneProtocol != null) { sceneProtocol.Destroy(); sceneProtocol = null; }
        if (sceneMgr != null) { sceneMgr.Destroy(); sceneMgr = null; }

        if (sceneUI != null)
        {
            sceneUI = null;
            MainUI.CleanUIs();
        }
        MainTopUI.Active(false);
    }
    //---------------------------------------------------------------------------------------------
    // event
    //---------------------------------------------------------------------------------------------
    public void Refresh()
    {
        Refresh(0);
    }

    /// <summary>
    /// Each branch casts the manager's current object to the class registered for that type and
    /// skips the call if the cast gives null. refreshType is used only by the staff inventory,
    /// which reads it as its own RefreshType; the overload without arguments passes 0.
    /// </summary>
    public void Refresh(int refreshType)
    {
        switch (curSceneType)
        {
            case TeamManageSubScene.Type.Lobby:
                TeamManageLobbyScene lobbyScene = sceneMgr.currentObject as TeamManageLobbyScene;
                if (lobbyScene != null) { lobbyScene.Refresh(); }
                break;
            case TeamManageSubScene.Type.Roster_A:
            case TeamManageSubScene.Type.Roster_B:
                TeamManageRosterScene rosterScene_A = sceneMgr.currentObject as TeamManageRosterScene;
                if (rosterScene_A != null) { rosterScene_A.Apply(); }
                break;
            case TeamManageSubScene.Type.PlayerInven:
                PlayerInvenScene playerInvenScene = sceneMgr.currentObject as PlayerInvenScene;
                if (playerInvenScene != null) { playerInvenScene.Apply(); }
                break;
			case TeamManageSubScene.Type.PlayerTrade:
				PlayerTradeScene playerTradeScene = sceneMgr.currentObject as PlayerTradeScene;
				if(playerTradeScene != null) { playerTradeScene.Apply(); }
				break;
			case TeamManageSubScene.Type.PlayerUpgrade:
            case TeamManageSubScene.Type.PlayerEnchant:
            case TeamManageSubScene.Type.PlayerTraining:
            case TeamManageSubScene.Type.PlayerLimitBreak:
                PlayerUpgradeScene playerUpgradeScene = sceneMgr.currentObject as PlayerUpgradeScene;
                if (playerUpgradeScene != null) { playerUpgradeScene.Apply(); }
                break;
            case TeamManageSubScene.Type.PlayerAwaken:
                PlayerUpgradeScene playerAwakenScene = sceneMgr.currentObject as PlayerUpgradeScene;
                if (playerAwakenScene != null) { playerAwakenScene.Apply(); }
                break;
            case TeamManageSubScene.Type.EquipManage:
			case TeamManageSubScene.Type.PlayerEquip:
			case TeamManageSubScene.Type.EquipUpgrade:
			case TeamManageSubScene.Type.TeamUniform:
                EquipManageScene equipManageScene = sceneMgr.currentObject as EquipManageScene;
                if (equipManageScene != null) { equipManageScene.Refresh(); }
                break;
            case TeamManageSubScene.Type.StaffManage:
            case TeamManageSubScene.Type.StaffExpup:
                StaffManageScene staffManageScene_0 = sceneMgr.currentObject as StaffManageScene;
                if (staffManageScene_0 != null) { staffManageScene_0.Adjust(); }
                break;
            case TeamManageSubScene.Type.StaffTranscent:
            case TeamManageSubScene.Type.StaffTraining:
                StaffManageScene staffManageScene_1 = sceneMgr.currentObject as StaffManageScene;
                if (staffManageScene_1 != null) { staffManageScene_1.Adjust(); }
                break;
            case TeamManageSubScene.Type.StaffUpgrade:
                StaffManageScene staffManageScene_2 = sceneMgr.currentObject as StaffManageScene;
                if (staffManageScene_2 != null) { staffManageScene_2.Adjust(); }
                break;
            case TeamManageSubScene.Type.StaffInven:
                StaffInvenScene staffInvenScene = sceneMgr.currentObject as StaffInvenScene;
                if (staffInvenScene != null) { staffInvenScene.Refresh((StaffInvenScene.RefreshType)refreshType); }
                break;
            default:
                break;
        }
    }
}
