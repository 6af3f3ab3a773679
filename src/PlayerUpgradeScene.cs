/*
 * Runs the player upgrade screen as a sub-scene that switches among four child screens (enchant,
 * training, awaken, limit break) and keeps at most one of them entered as state. Enter binds the
 * tab callbacks of PlayerUpgradeSceneUI, clears the active child and picks the starting tab from
 * sceneMgr.currentScene. Every tab click goes through ChangeState, which exits the old child,
 * enters the new one and syncs the tab toggle. The type field records the open tab and routes
 * Apply, Adjust and price updates, while the two result refresh methods look at state instead.
 * Exit closes the active child before hiding the UI.
 */
using UnityEngine;

public class PlayerUpgradeScene : TeamManageSubScene
{
    /// <summary>
    /// The four children are built once here with both flags false and reused on every Enter;
    /// switching tabs only changes which one is entered.
    /// </summary>
    public PlayerUpgradeScene(TeamManageScene root, bool bRootScene, bool bBackScene)
        : base(root, Type.PlayerUpgrade, bRootScene, bBackScene)
    {
        enchantScene = new PlayerEnchantScene(root, false, false);
        trainingScene = new PlayerTrainingScene(root, false, false);
        awakenScene = new PlayerAwakenScene(root, false, false);
        limitBreakScene = new PlayerLimitBreakScene(root, false, false);
    }

    //------------------------------------------------------------------------------
    // Scene State
    //------------------------------------------------------------------------------

    /// <summary>
    /// 강화 화면
    /// </summary>
    public PlayerEnchantScene enchantScene;

    /// <summary>
    /// 훈련 화면
    /// </summary>
    public PlayerTrainingScene trainingScene;

    /// <summary>
    /// 각성 화면
    /// </summary>
    public PlayerAwakenScene awakenScene;

    /// <summary>
    /// 한계 돌파 화면
    /// </summary>
    public PlayerLimitBreakScene limitBreakScene;

    /// <summary>
    /// 현재 활성화된 장면들
    /// </summary>
    private IState state;

    /// <summary>
    /// Open tab, or None when no child is active; each OnClick handler returns early when its tab
    /// already matches this value.
    /// </summary>
    private TeamManage.PlayerUpgrade.SceneState type;


    //------------------------------------------------------------------------------
    // UI
    //------------------------------------------------------------------------------

    /// <summary>
    /// 화면
    /// </summary>
    public PlayerUpgradeSceneUI uiUpgradeScene {get;private set;}  ///< UI 바인드에 사용

    #region Scene

    public override void Enter()
    {
        base.Enter();

        uiUpgradeScene = sceneUI.ActivePlayerUpgradeUI();

        if (null != uiUpgradeScene)
        {
            uiUpgradeScene.onBackScene  = OnBack;

            uiUpgradeScene.onClickEnchant = OnClickEnchant;
            uiUpgradeScene.onClickTraining = OnClickTraining;
            uiUpgradeScene.onClickAwaken = OnClickAwaken;
            uiUpgradeScene.onClickLimitBreak = OnClickLimitBreak;
        }

        // Exit does not reset type, so it is set to None here; otherwise re-entering on the tab
        // used last time would hit that handler's early return and the child would never be
        // entered. Clearing state keeps ChangeState from exiting a child that Exit already closed.
        state = null;
        type = TeamManage.PlayerUpgrade.SceneState.None;

        // PlayerUpgrade itself and PlayerEnchant both open the enchant tab; any other value opens
        // no tab and leaves type at None.
        switch (sceneMgr.currentScene)
        {
            case TeamManageSubScene.Type.PlayerUpgrade :    OnClickEnchant();   break;
            case TeamManageSubScene.Type.PlayerEnchant :    OnClickEnchant();   break;
            case TeamManageSubScene.Type.PlayerTraining :   OnClickTraining();  break;
            case TeamManageSubScene.Type.PlayerAwaken :     OnClickAwaken();    break;
            case TeamManageSubScene.Type.PlayerLimitBreak : OnClickLimitBreak();break;
        }

        // 로비 정보가 있는지 요청 필요
        sceneProtocol.OnSend_R_MANAGE_LOBBY_INFO();
    }

    public override void Exit()
    {
        if (null != state)
        {
            state.Exit();
            state = null;
        }

        uiUpgradeScene = null;

        sceneUI.InactivePlayerUpgradeUI();

        RefreshUI.Remove();
        base.Exit();
    }

    /// <summary>
    /// Always returns false; the UI's back button is bound to this in Enter.
    /// </summary>
    public override bool OnBack()
    {
        return false;
    }

    public override void Adjust()
    {
        // Only enchant, training and limit break forward the call; the awaken tab and None do
        // nothing.
        switch (type)
        {
            case TeamManage.PlayerUpgrade.SceneState.Enchant :
                if (null != enchantScene)
                    enchantScene.Adjust();
                break;
            case TeamManage.PlayerUpgrade.SceneState.Training :
                if (null != trainingScene)
                    trainingScene.Adjust();
                break;
            case TeamManage.PlayerUpgrade.SceneState.LimitBreak :
                if (null != limitBreakScene)
                    limitBreakScene.Adjust();
                break;
        }
    }

    #endregion Scene

    #region Apply

    public void Apply()
    {
        // While any tutorial runs, no child is redrawn.
        if (TutorialManager.Inst.CurrentTutorial != TutorialInfoTBL.TYPE.NONE)
            return;
        

        if (type == TeamManage.PlayerUpgrade.SceneState.Enchant)
            enchantScene.Apply();

        if (type == TeamManage.PlayerUpgrade.SceneState.Training)
            trainingScene.Apply();

        if (type == TeamManage.PlayerUpgrade.SceneState.Awaken)
            awakenScene.Apply();

        if (type == TeamManage.PlayerUpgrade.SceneState.LimitBreak)
            limitBreakScene.Apply();
    }

    /// <summary>
    /// Awaken takes the price through RefreshNextPrice; on the training tab or with None the price
    /// is dropped.
    /// </summary>
    public void Apply_NextPlayerPrice(long price)
    {
        switch (type)
        {
            case TeamManage.PlayerUpgrade.SceneState.Enchant :
                enchantScene.Apply_NextPlayerPrice(price);
                break;
            case TeamManage.PlayerUpgrade.SceneState.Awaken :
                awakenScene.RefreshNextPrice(price);
                break;
            case TeamManage.PlayerUpgrade.SceneState.LimitBreak :
                limitBreakScene.Apply_NextPlayerPrice(price);
                break;
        }
    }

    public void ApplyAwakenResult()
    {
        // Checks state rather than the awakenScene field, which this local hides, so the refresh
        // happens only while the awaken tab is open.
        PlayerAwakenScene awakenScene = state as PlayerAwakenScene;

        if (null != awakenScene)
            awakenScene.Refresh();
    }

    public void RefreshLimitBreakResult(bool bReset)
    {
        // Same rule: bReset reaches the limit break child only while it is the active state.
        PlayerLimitBreakScene limitScene = state as PlayerLimitBreakScene;

        if (null != limitScene)
            limitScene.Refresh(bReset);
    }

    #endregion Apply

    /// <summary>
    /// Does not check whether type already matches; the OnClick handlers filter that. Order
    /// matters: the old child exits before type changes, the new one enters after, and the UI
    /// toggle is updated last. The parameter hides the field, hence this.type.
    /// </summary>
    private void ChangeState(TeamManage.PlayerUpgrade.SceneState type)
    {
        if (null != state)
            state.Exit();

        this.type = type;

        switch (this.type)
        {
            case TeamManage.PlayerUpgrade.SceneState.Enchant:       state = enchantScene;       break;
            case TeamManage.PlayerUpgrade.SceneState.Training:      state = trainingScene;      break;
            case TeamManage.PlayerUpgrade.SceneState.Awaken:        state = awakenScene;        break;
            case TeamManage.PlayerUpgrade.SceneState.LimitBreak:    state = limitBreakScene;    break;
            default:                                                state = null;               break;
        }

        if (null != state)
            state.Enter();

        // 상단 UI 타이틀 토글 모양 변경을 위한 처리
        if (null != uiUpgradeScene)
            uiUpgradeScene.Apply(type);
    }

    #region Event

    private void OnClickEnchant()
    {
        if (type == TeamManage.PlayerUpgrade.SceneState.Enchant)
            return;

        ChangeState(TeamManage.PlayerUpgrade.SceneState.Enchant);
        Apply();
    }

    private void OnClickTraining()
    {
        if (type == TeamManage.PlayerUpgrade.SceneState.Training)
            return;

        ChangeState(TeamManage.PlayerUpgrade.SceneState.Training);

        // 캐시된 정보가 있으면 그걸로 다시 그린다.
        if (trainingMgr.isValid)
        {
            Apply();
        }
        else    // 아니라면 요청!
        {
            // Without valid cached training data a training info request is sent and Apply is not
            // called here, unlike the other tabs.
            sceneProtocol.OnSend_R_TRAINING_INFO();
        }
    }

    private void OnClickAwaken()
    {
        if (type == TeamManage.PlayerUpgrade.SceneState.Awaken)
            return;

        ChangeState(TeamManage.PlayerUpgrade.SceneState.Awaken);
        Apply();
    }

    private void OnClickLimitBreak()
    {
        if (type == TeamManage.PlayerUpgrade.SceneState.LimitBreak)
            return;

        ChangeState(TeamManage.PlayerUpgrade.SceneState.LimitBreak);
        Apply();
    }

    #endregion Event
}
