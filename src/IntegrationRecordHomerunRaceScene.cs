using Integration.Record;

/// <summary>
/// 통합 기록실 - 홈런 랭킹 화면 컨텐츠 레이아웃(화면 구성 및 객체 생성) 클래스.
/// </summary>
public class IntegrationRecordHomerunRaceScene : IntegrationRecordSubScene
{
    public IntegrationRecordHomerunRaceScene(IntegrationRecordScene root, Type type, bool bRootScene, bool bBackScene) : base(root, type, bRootScene, bBackScene)
    {
    }

    // UIs.
    public IntegrationRecordHomerunRaceSceneUI uiHomerun { get; private set; }

    #region State Func Region           =======================================================================

    /// <summary>
    /// 상태를 진입하면 화면 레이아웃 구성 및 초기 데이터 셋팅.
    /// </summary>
    public override void Enter()
    {
        base.Enter();
        // The scene is changed before the UI is activated, so the UI belongs to the new scene.
        AppScene.Change((int)sceneType);

        uiHomerun = sceneUI.ActiveRecordHomerunRaceSceneUI();
        if (null != uiHomerun)
        {
            uiHomerun.Apply(setInfo);
            // The data is applied now and again on enter, which refreshes it after any enter
            // animation.
            uiHomerun.onEnterEvent = ApplyHomerun;
        }

        Initialize();
    }

    public override void Execute()
    {
        base.Execute();
    }

    public override void Exit()
    {
        // The reference is cleared first so a late ApplyHomerun call does nothing after exit.
        uiHomerun = null;

        if (null != sceneUI)
        {
            sceneUI.InactiveRecordHomerunRaceSceneUI();
        }

        base.Exit();
    }

    /// <summary>
    /// 하드웨어 키 > BACK 키 입력시 화면 구성 및 처리.
    /// </summary>
    /// <returns></returns>
    public override bool OnBack()
    {
        // Returning false leaves back-key handling to the caller.
        return false;
    }

    #endregion State Func Region        =======================================================================

    /// <summary>
    /// 홈런 화면 컨텐츠 초기화.
    /// </summary>
    /// <returns></returns>
    private bool Initialize()
    {
        return true;
    }

    public void ApplyHomerun()
    {
        if (null != uiHomerun)
        {
            uiHomerun.Apply(setInfo);
        }
    }
}
