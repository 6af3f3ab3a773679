/*
 * Team-management scene UI manager that owns one panel slot per UIType and opens or closes each
 * sub-screen panel on request. Init sizes the slot table from UIType.Max before the base manager
 * initializes. Every Active method passes its slot index and a prefab path to the base Active<T>,
 * logs an error if that yields null, and returns the result either way, so callers must check for
 * null. Each Inactive method hands the same slot index to the base Inactive<T>. Scene switches are
 * not decided here: ChangeScene forwards the request to whatever onClickScene delegate the owner
 * assigned.
 */
using UnityEngine;

public class TeamManageSceneUI : UIManager
{
    /// <summary>
    /// Scene-switch callback signature. bForce defaults to false, and ChangeScene ignores the bool
    /// result.
    /// </summary>
    public delegate bool dgClickSceneType(TeamManageSubScene.Type tabType, bool bForce = false);
    /// <summary>
    /// Stays null until an owner assigns it; while it is null, ChangeScene does nothing.
    /// </summary>
    public dgClickSceneType onClickScene = null;

    /// <summary>
    /// Each member's integer value is the slot index used by the Active and Inactive methods, so
    /// reordering members changes which slot each panel occupies.
    /// </summary>
    public enum UIType
	{
        // lobby
        Lobby,
        // roster A/B
        RosterLineup,
        PlayerInven,
        PlayerTrade,
        PlayerUpgrade,
        PlayerEnchant,
        PlayerTraining,

        //[장비]
        EquipManage,
        PlayerEquip,
        EquipCombine,
        EquipUpgrade,
        TeamUniform,

        //[스탭]
        StaffInven,
        StaffManage,
        StaffGrowth,
        StaffUpgrade,
        StaffTranscent,
        StaffTraining,
		StaffRosterLineup,

        //[각성]
        PlayerAwaken,
        PlayerLimitBreak,
		
		/// <summary>
		/// Must stay last because Init passes its value as the slot count; a member placed after it
		/// would not be counted in the size handed to NewBases.
		/// </summary>
		Max
	}

    public override void Init()
    {
        // Allocates the slot table before base.Init runs. With the current order Max is 21, giving
        // indices 0 (Lobby) through 20 (PlayerLimitBreak).
        NewBases((int)UIType.Max);

        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void ChangeScene(TeamManageSubScene.Type sceneType)
    {
        // The null check makes this a no-op before onClickScene is assigned. bForce stays at its
        // default false, and the returned bool is dropped.
        if (onClickScene != null)
        {
            onClickScene(sceneType);
        }
    }

    #region lobby
    public TeamManageLobbySceneUI ActiveLobbySceneUI()
    {
        // Uses the Lobby slot with prefab TeamManage/TeamManageLobbySceneUI. A null result is only
        // logged, not thrown, and is still returned.
        TeamManageLobbySceneUI ui = Active<TeamManageLobbySceneUI>((int)UIType.Lobby, new UIResc("TeamManage/TeamManageLobbySceneUI"));

        if (ui == null)
        {
            Debug.LogErrorFormat("[TEAM_MANAGE] RosterUI active is failed!");
        }

        return ui;
    }

    public TeamManageLobbySceneUI InactiveLobbySceneUI()
    {
        // Uses the same slot index and type as ActiveLobbySceneUI; keep the pair in step when
        // either one changes.
        return Inactive<TeamManageLobbySceneUI>((int)UIType.Lobby);
    }
    #endregion

    #region 로스터
    public TeamManageRosterSceneUI ActiveRosterLineupUI()
    {
        // The RosterLineup slot holds this roster screen. The error log is the only trace when
        // activation yields null.
        TeamManageRosterSceneUI ui = Active<TeamManageRosterSceneUI>((int)UIType.RosterLineup, new UIResc("TeamManage/TeamManageRosterSceneUI"));

        if(ui == null)
        {
            Debug.LogErrorFormat("[TEAM_MANAGE] RosterUI active is failed!");
        }

        return ui;
    }

    public TeamManageRosterSceneUI InactiveRosterLineupUI()
    {
        return Inactive<TeamManageRosterSceneUI>((int)UIType.RosterLineup);
    }
    #endregion

    #region 선수_창고
    public PlayerInvenSceneUI ActivePlayerInventoryUI()
    {
        // Uses the PlayerInven slot with prefab TeamManage/PlayerInvenSceneUI, following the same
        // log-and-return pattern.
        PlayerInvenSceneUI ui = Active<PlayerInvenSceneUI>((int)UIType.PlayerInven, new UIResc("TeamManage/PlayerInvenSceneUI"));

        if (ui == null)
		{
            Debug.LogErrorFormat("[TEAM_MANAGE] PlayerInvenSceneUI active is failed!");
		}

        return ui;
    }

    public PlayerInvenSceneUI InactivePlayerInventoryUI()
    {
        return Inactive<PlayerInvenSceneUI>((int)UIType.PlayerInven);
    }
	#endregion

    #region 선수_트레이드
    public PlayerTradeSceneUI ActivePlayerTradeUI()
    {
        // Uses the PlayerTrade slot; a caller receiving null must not go on to configure the trade
        // panel.
        PlayerTradeSceneUI ui = Active<PlayerTradeSceneUI>((int)UIType.PlayerTrade, new UIResc("TeamManage/PlayerTradeSceneUI"));

        if (ui == null)
        {
            Debug.LogErrorFormat("[TEAM_MANAGE] PlayerTradeUI active is failed!");
        }

        return ui;
    }

    public PlayerTradeSceneUI InactivePlayerTradeUI()
    {
        return Inactive<PlayerTradeSceneUI>((int)UIType.PlayerTrade);
    }
    #endregion

    #region 선수_업그레이드
    public PlayerUpgradeSceneUI ActivePlayerUpgradeUI()
    {
        // Uses the PlayerUpgrade slot, which is separate from PlayerEnchant and PlayerTraining
        // even though those share one title string in Utility.GetCurrSceneName.
        PlayerUpgradeSceneUI ui = Active<PlayerUpgradeSceneUI>((int)UIType.PlayerUpgrade, new UIResc("TeamManage/PlayerUpgradeSceneUI"));

        if (ui == null)
        {
            Debug.LogErrorFormat("[TEAM_MANAGE] PlayerUpgradeUI active is failed!");
        }

        return ui;
    }

    public PlayerUpgradeSceneUI InactivePlayerUpgradeUI()
    {
        return Inactive<PlayerUpgradeSceneUI>((int)UIType.PlayerUpgrade);
    }
    #endregion

    #region 선수 강화
    public PlayerEnchantSceneUI ActivePlayerEnchantUI()
    {
        // Uses the PlayerEnchant slot with prefab TeamManage/PlayerEnchantSceneUI.
        PlayerEnchantSceneUI ui = Active<PlayerEnchantSceneUI>((int)UIType.PlayerEnchant, new UIResc("TeamManage/PlayerEnchantSceneUI"));

        if (ui == null)
        {
            Debug.LogErrorFormat("[TEAM_MANAGE] PlayerEnchantSceneUI active is failed!");
        }

        return ui;
    }

    public PlayerEnchantSceneUI InactivePlayerEnchantUI()
    {
        return Inactive<PlayerEnchantSceneUI>((int)UIType.PlayerEnchant);
    }
    #endregion

    #region 선수 훈련소
    public TrainingSceneUI ActivePlayerTrainingUI()
    {
        // The slot is named PlayerTraining, but the panel type is TrainingSceneUI, loaded from
        // TeamManage/TrainingSceneUI.
        TrainingSceneUI ui = Active<TrainingSceneUI>((int)UIType.PlayerTraining, new UIResc("TeamManage/TrainingSceneUI"));

        if (ui == null)
        {
            Debug.LogErrorFormat("[TEAM_MANAGE] PlayerTrainingUI active is failed!");
        }

        return ui;
    }

    public TrainingSceneUI InactivePlayerTrainingUI()
    {
        return Inactive<TrainingSceneUI>((int)UIType.PlayerTraining);
    }
    #endregion

    #region 선수 각성
    public PlayerAwakenSceneUI ActivePlayerAwakenUI()
    {
        // This prefab sits one folder deeper, under TeamManage/PlayerAwaken/, unlike the other
        // player panels.
        PlayerAwakenSceneUI ui = Active<PlayerAwakenSceneUI>((int)UIType.PlayerAwaken, new UIResc("TeamManage/PlayerAwaken/PlayerAwakenSceneUI"));

        if (ui == null)
        {
            Debug.LogErrorFormat("[TEAM_MANAGE] PlayerAwakenSceneUI active is failed!");
        }

        return ui;
    }

    public PlayerAwakenSceneUI InactivePlayerAwakenUI()
    {
        return Inactive<PlayerAwakenSceneUI>((int)UIType.PlayerAwaken);
    }

    public PlayerLimitBreakSceneUI ActivePlayerLimitBreakUI()
    {
        // Uses the PlayerLimitBreak slot, index 20 in the current enum order, with a prefab
        // directly under TeamManage/.
        PlayerLimitBreakSceneUI ui = Active<PlayerLimitBreakSceneUI>((int)UIType.PlayerLimitBreak, new UIResc("TeamManage/PlayerLimitBreakSceneUI"));

        if (ui == null)
        {
            Debug.LogErrorFormat("[TEAM_MANAGE] PlayerAwakenSceneUI active is failed!");
        }

        return ui;
    }

    public PlayerLimitBreakSceneUI InactivePlayerLimitBreakUI()
    {
        return Inactive<PlayerLimitBreakSceneUI>((int)UIType.PlayerLimitBreak);
    }

    #endregion

    #region 스탭_매니지먼트
    public StaffManageSceneUI ActiveStaffManageSceneUI()
    {
        // Uses the StaffManage slot with prefab TeamManage/StaffManageSceneUI.
        StaffManageSceneUI ui = Active<StaffManageSceneUI>((int)UIType.StaffManage, new UIResc("TeamManage/StaffManageSceneUI"));

        if (ui == null)
        {
            Debug.LogErrorFormat("[TEAM_MANAGE] StaffManageSceneUI active is failed!");
        }

        return ui;
    }

    public StaffManageSceneUI InactiveStaffManageSceneUI()
    {
        return Inactive<StaffManageSceneUI>((int)UIType.StaffManage);
    }

    public StaffExpupSceneUI ActiveStaffExpupSceneUI()
    {
        // StaffExpupSceneUI lives in the StaffGrowth slot and loads from the TeamManage/Staff/
        // subfolder, so slot name and class name differ. Search by UIType.StaffGrowth when tracing
        // it.
        StaffExpupSceneUI ui = Active<StaffExpupSceneUI>((int)UIType.StaffGrowth, new UIResc("TeamManage/Staff/StaffExpupSceneUI"));

        if (ui == null)
        {
            Debug.LogErrorFormat("[TEAM_MANAGE] StaffGrowthUI active is failed!");
        }

        return ui;
    }

    public StaffExpupSceneUI InactiveStaffExpupSceneUI()
    {
        return Inactive<StaffExpupSceneUI>((int)UIType.StaffGrowth);
    }

    public StaffUpgradeSceneUI ActiveStaffUpgradeSceneUI()
    {
        // Uses the StaffUpgrade slot. Its prefab sits directly under TeamManage/, not in the Staff
        // subfolder.
        StaffUpgradeSceneUI ui = Active<StaffUpgradeSceneUI>((int)UIType.StaffUpgrade, new UIResc("TeamManage/StaffUpgradeSceneUI"));

        if (ui == null)
        {
            Debug.LogErrorFormat("[TEAM_MANAGE] StaffUpgradeSceneUI active is failed!");
        }

        return ui;
    }

    public StaffUpgradeSceneUI InactiveStaffUpgradeSceneUI()
    {
        return Inactive<StaffUpgradeSceneUI>((int)UIType.StaffUpgrade);
    }

    public StaffTranscentSceneUI ActiveStaffTranscentSceneUI()
    {
        // Also loads from the TeamManage/Staff/ subfolder, unlike the StaffUpgrade and
        // StaffTraining prefabs beside it.
        StaffTranscentSceneUI ui = Active<StaffTranscentSceneUI>((int)UIType.StaffTranscent, new UIResc("TeamManage/Staff/StaffTranscentSceneUI"));

        if (ui == null)
        {
            Debug.LogErrorFormat("[TEAM_MANAGE] StaffTranscentSceneUI active is failed!");
        }

        return ui;
    }

    public StaffTranscentSceneUI InactiveStaffTranscentSceneUI()
    {
        return Inactive<StaffTranscentSceneUI>((int)UIType.StaffTranscent);
    }

    public StaffTrainingSceneUI ActiveStaffTrainingSceneUI()
    {
        // Uses the StaffTraining slot, which is distinct from the player PlayerTraining slot.
        StaffTrainingSceneUI ui = Active<StaffTrainingSceneUI>((int)UIType.StaffTraining, new UIResc("TeamManage/StaffTrainingSceneUI"));

        if (ui == null)
        {
            Debug.LogErrorFormat("[TEAM_MANAGE] StaffTrainingSceneUI active is failed!");
        }

        return ui;
    }

    public StaffTrainingSceneUI InactiveStaffTrainingSceneUI()
    {
        return Inactive<StaffTrainingSceneUI>((int)UIType.StaffTraining);
    }
    #endregion

    #region 스탭_창고
    public StaffInvenSceneUI ActiveStaffInvenSceneUI()
    {
        // Uses the StaffInven slot with prefab TeamManage/StaffInvenSceneUI.
        StaffInvenSceneUI ui = Active<StaffInvenSceneUI>((int)UIType.StaffInven, new UIResc("TeamManage/StaffInvenSceneUI"));

        if (ui == null)
        {
            Debug.LogErrorFormat("[TEAM_MANAGE] StaffInvenSceneUI active is failed!");
        }

        return ui;
    }

    public StaffInvenSceneUI InactiveStaffInvenSceneUI()
    {
        return Inactive<StaffInvenSceneUI>((int)UIType.StaffInven);
    }
    #endregion

    #region 스탭_라인업
    public StaffRosterSceneUI ActiveStaffRosterSceneUI()
    {
        // The prefab name TeamManageStaffRosterSceneUI differs from the class StaffRosterSceneUI;
        // the slot is StaffRosterLineup.
        StaffRosterSceneUI ui = Active<StaffRosterSceneUI>((int)UIType.StaffRosterLineup, new UIResc("TeamManage/TeamManageStaffRosterSceneUI"));

        if (ui == null)
        {
            Debug.LogErrorFormat("[TEAM_MANAGE] StaffRosterSceneUI active is failed!");
        }

        return ui;
    }

    public StaffRosterSceneUI InactiveStaffRosterSceneUI()
    {
        return Inactive<StaffRosterSceneUI>((int)UIType.StaffRosterLineup);
    }
    #endregion

    #region 장비_창고
    public EquipManageSceneUI ActiveEquipManageUI()
    {
        // The equipment panels here load from the Equipment/ folder rather than TeamManage/.
        EquipManageSceneUI ui = Active<EquipManageSceneUI>((int)UIType.EquipManage, new UIResc("Equipment/EquipManageSceneUI"));

        if (ui == null)
        {
            Debug.LogErrorFormat("[TEAM_MANAGE] EquipManageUI active is failed!");
        }

        return ui;
    }

    public EquipManageSceneUI InactiveEquipManageUI()
    {
        return Inactive<EquipManageSceneUI>((int)UIType.EquipManage);
    }

    public TeamUniformSceneUI ActiveTeamUniformUI()
    {
        // Shares the TeamUniform slot with ActiveTeamUniformEquipmentSceneUI, which passes a
        // different type and prefab for the same index.
        TeamUniformSceneUI ui = Active<TeamUniformSceneUI>((int)UIType.TeamUniform, new UIResc("Equipment/TeamUniformSceneUI"));

        if(ui == null)
        {
            Debug.LogErrorFormat("[TEAM_MANAGE_EQUIP] TeamUniformSceneUI active is failed!");
        }

        return ui;
    }

    public TeamUniformSceneUI InactiveTeamUniformUI()
    {
        return Inactive<TeamUniformSceneUI>((int)UIType.TeamUniform);
    }
    #endregion

    #region 장비_선수_장착
    public PlayerEquipmentSceneUI ActivePlayerEquipmentSceneUI()
    {
        // Uses the PlayerEquip slot, which is separate from EquipManage, with prefab
        // Equipment/PlayerEquipmentSceneUI.
        PlayerEquipmentSceneUI ui = Active<PlayerEquipmentSceneUI>((int)UIType.PlayerEquip, new UIResc("Equipment/PlayerEquipmentSceneUI"));

        if (ui == null)
        {
            Debug.LogErrorFormat("[TEAM_MANAGE_EQUIP] PlayerEquipSceneUI active is failed!");
        }

        return ui;
    }

    public PlayerEquipmentSceneUI InactivePlayerEquipmentSceneUI()
    {
        return Inactive<PlayerEquipmentSceneUI>((int)UIType.PlayerEquip);
    }
    #endregion

    #region 장비_구단_보급품
    public TeamUniformEquipmentSceneUI ActiveTeamUniformEquipmentSceneUI()
    {
        // Uses the same TeamUniform index as ActiveTeamUniformUI, but with a different type and a
        // prefab under TeamManage/ instead of Equipment/.
        TeamUniformEquipmentSceneUI ui = Active<TeamUniformEquipmentSceneUI>((int)UIType.TeamUniform, new UIResc("TeamManage/TeamUniformEquipmentSceneUI"));

        if (ui == null)
        {
            Debug.LogErrorFormat("[TEAM_MANAGE_EQUIP] TeamUniformSceneUI active is failed!");
        }

        return ui;
    }

    public TeamUniformEquipmentSceneUI InactiveTeamUniformEquipmentSceneUI()
    {
        // Passes the TeamUniform slot, the same index InactiveTeamUniformUI uses.
        return Inactive<TeamUniformEquipmentSceneUI>((int)UIType.TeamUniform);
    }
    #endregion

    #region 장비_강화
    public EquipUpgradeSceneUI ActiveEquipUpgradeSceneUI()
    {
        // Uses the EquipUpgrade slot with prefab Equipment/EquipUpgradeSceneUI.
        EquipUpgradeSceneUI ui = Active<EquipUpgradeSceneUI>((int)UIType.EquipUpgrade, new UIResc("Equipment/EquipUpgradeSceneUI"));

        if (ui == null)
        {
            Debug.LogErrorFormat("[TEAM_MANAGE_EQUIP] EquipUpgradeSceneUI active is failed!");
        }

        return ui;
    }

    public EquipUpgradeSceneUI InactiveEquipUpgradeSceneUI()
    {
        return Inactive<EquipUpgradeSceneUI>((int)UIType.EquipUpgrade);
    }
    #endregion
}
