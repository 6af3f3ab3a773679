using UnityEngine;

/// <summary>
/// 통합 기록실 - 홈런 랭킹 컨텐츠 화면.
/// </summary>
public class IntegrationRecordHomerunRaceSceneUI : UIBase, IState
{
    /// <summary>
    /// 베스트 기록 항목 묶음. (활성)
    /// </summary>
    [SerializeField]
    private GameObject   goActiveGroup = null;

    /// <summary>
    /// 베스트 기록 항목 묶음. (비활성)
    /// </summary>
    [SerializeField]
    private GameObject   goEmptyGroup = null;

    [SerializeField]
    private UIGrid       uiGrid = null;

    /// <summary>
    /// 베스트 기록 선수 정보 UI.
    /// </summary>
    [SerializeField]
    private BestHomerunRecordPlayerItemUI[] uiBestGroup = null;

    #region IState

    /// <summary>
    /// 상태 진입시 동작 핸들러.
    /// </summary>
    public System.Action onEnterEvent = null;
    #endregion IState


    public override void Init()
    {
        base.Init();

        // 베스트 기록 이닛 처리.
        if (uiBestGroup != null && 0 < uiBestGroup.Length)
        {
            for (int i = 0; i < uiBestGroup.Length; i++)
            {
                // Items with no Init call could misbehave when Apply runs.
                uiBestGroup[i].Init();
            }
        }

        UIUtil.SetLabel(transform, "LabelGx_EmptyDesc",  940030);
        UIUtil.SetLabel(transform, "LabelGx_MoveGameMode", 940065);
    }

    /// <summary>
    /// 홈런 랭킹 화면 데이터(선수기록) 표시.
    /// </summary>
    /// <param name="setInfo"></param>
    public void Apply(Integration.Record.SetInfo setInfo)
    {
        // 베스트 기록 매핑 처리.
        if (uiBestGroup != null && 0 < uiBestGroup.Length)
        {
            // Relies on uiBestGroup having at least 4 items, in the order points, distance, home
            // runs, combo; fewer throws.
            int index = 0;

            uiBestGroup[index++].Apply(setInfo.integRecordMgr.homerunInfo.lstPoints);   // 홈런 랭킹 : 포인트 (최고기록)
            uiBestGroup[index++].Apply(setInfo.integRecordMgr.homerunInfo.lstDistances); //홈런 랭킹 : 총비거리 (최고기록)
            uiBestGroup[index++].Apply(setInfo.integRecordMgr.homerunInfo.lstHomeruns);  // 홈런 랭킹 : 홈런 총개수(최고기록)
            uiBestGroup[index++].Apply(setInfo.integRecordMgr.homerunInfo.lstCombos);    // 홈런 랭킹 : 콤보   (최고기록)
        }

        if (null != uiGrid)
        {
            // Repositioning after apply lays out items that changed size or visibility.
            uiGrid.Reposition();
        }

        // 데이터 활성 유무에 따라 컨텐츠 화면 비활성 처리.
        UIUtil.SetActive(goActiveGroup, setInfo.integRecordMgr.homerunInfo.isValid);
        // Both groups are toggled together so exactly one of them is visible.
        UIUtil.SetActive(goEmptyGroup, !setInfo.integRecordMgr.homerunInfo.isValid);
    }

    public void OnClickMove()
    {
        AppScene.Load(SceneType.HomerunScene);
    }

    public void Enter()
    {
        // 화면 진입 핸들러. (주로 화면 진입후 에니메이션 구현 및 사용자 입력 조건 처리 등..)
        if (onEnterEvent != null)
        {
            onEnterEvent();
        }
    }

    public void Execute()
    {
    }

    public void Exit()
    {
    }
}
