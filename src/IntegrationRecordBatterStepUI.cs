using VersusModeType = Versus.eModeType;
using Utility = Manage.Utility;
using Integration.Record;
using UnityEngine;

/// <summary>
/// 통합 랭킹 타자 항목 UI.
/// </summary>
public class IntegrationRecordBatterStepUI : IntegrationPlayerRecordListGroupUI, IState
{
    /// <summary> 모드명 타이틀 라벨. </summary>
    [SerializeField]
    private UILabel         label_ModeTitle = null;

    /// <summary> 모드 내 제일 잘한 선수 정보를 표시하는 UI. </summary>
    [SerializeField]
    private BestPlayerUI uiBestGroup = null;

    /// <summary>
    /// 가이드 정보 (TIP UI)
    /// </summary>
    [SerializeField]
    private GuideMarkUI uiGuide = null;


    #region IState

    /// <summary>
    /// 상태 진입시 동작 핸들러.
    /// </summary>
    public System.Action onEnterEvent = null;
    #endregion IState


    // 전체 기록 정보. (홈런더비 제외.)
    // 모드 타입. 
    public ModeRecordInfo   modeInfo { get; private set; }
    /// <summary>
    /// Falls back to Season when no mode is set, so the move button and guide have a default.
    /// </summary>
    public IntegrationRecordSubScene.Type   modeType { get { return (modeInfo != null) ? modeInfo.modeType : IntegrationRecordSubScene.Type.Season; } }

    public IntegrationRecRanking recRanking { get {  return (modeInfo != null) ? modeInfo.recRanking : null; } }

    // 베스트 기록
    public IRecord   bestRecord { get; private set; }
    /// <summary>
    /// False when the ranking list is empty or has not been applied yet.
    /// </summary>
    public bool     isValidBest { get { return null != bestRecord; } }

    /// <summary>
    /// 초기화 처리.
    /// </summary>
    public override void Init()
    {
        base.Init();

        // 고정 텍스트 세팅.
        SetStaticUI();
    }

    /// <summary>
    /// 적용 핸들러. 
    /// 전체 데이터 셋 대비 해당 모드값 데이터 셋만 추출해서 적용하는 방식을 한다.
    /// </summary>
    public void Apply(SetInfo setInfo)
    {
        //  모드 정보.
        Apply(setInfo.GetModeRecordInfo());
    }

    /// <summary>
    /// 적용 핸들러. 
    /// 현재 모드에 필요한 데이터 정보로 매핑하는 방식을 한다.
    /// </summary>
    public void Apply(ModeRecordInfo mode)
    {
        // 모드 정보 지정.
        modeInfo = mode;

        // 각 타입 별로 제목 라벨을 지정.
        SetModeTitle();

        // The title sets a default sort type when none is chosen, so it must run before the list
        // is fetched.
        RefreshRecordTitle();
        RefreshRecordList();

        // 하단 모드 이동 버튼 이름을 표시.
        SetMoveGameModeName();
        SetGuideString();
    }

    public void OnClickModeMove()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // Modes not listed leave the button without any action.
        switch (modeType)
        {
            case IntegrationRecordSubScene.Type.Season:
                AppScene.Load(SceneType.SeasonScene);
                break;
            case IntegrationRecordSubScene.Type.HomerunRace:
                AppScene.Load(SceneType.HomerunScene);
                break;
            case IntegrationRecordSubScene.Type.VersusAction:
                AppScene.Load(SceneType.VersusScene, (int)VersusModeType.Action);
                break;
            case IntegrationRecordSubScene.Type.VersusSimul:
                AppScene.Load(SceneType.VersusScene, (int)VersusModeType.Simulation);
                break;
        }
    }

    /// <summary>
    /// 모드 제목을 지정.
    /// </summary>
    private void SetModeTitle()
    {
        if (modeInfo != null)
        {
            // The localized mode name is inserted into format string 940019; an unknown mode
            // inserts an empty string.
            UIUtil.SetLabel(label_ModeTitle, Utility.GetStringFormat(940019, GetModeName(modeInfo.modeType)));
        }
    }

    private string GetModeName(IntegrationRecordSubScene.Type modeType)
    {
        switch (modeType)
        {
            case IntegrationRecordSubScene.Type.Season      :   return Utility.GetString(940001);
            case IntegrationRecordSubScene.Type.VersusAction:   return Utility.GetString(940002);
            case IntegrationRecordSubScene.Type.VersusSimul :   return Utility.GetString(940003);
            case IntegrationRecordSubScene.Type.HomerunRace :   return Utility.GetString(940004);
        }

        return string.Empty;
    }

    /// <summary>
    /// 베스트 항목에 데이터 표시.
    /// </summary>
    private void SetBestRecord(System.Collections.Generic.List<BatterRecord> records)
    {
        // Reset first so an empty or null list clears the previous best entry.
        bestRecord = null;
        if (records != null && 0 < records.Count)
        {
            // The ranking comes back in descending order, so element 0 is the best before any
            // reversal.
            bestRecord = records[0];
        }
        
        if (uiBestGroup != null)
        {
            uiBestGroup.Apply(bestRecord);
        }
    }

    /// <summary>
    /// 하단 모드 이동 버튼의 이름을 지정.
    /// 각 모드별 SetMoveGameModeName로 보딩 되어야 할때 이런 식으로 처리 함.
    /// </summary>
    private void SetMoveGameModeName()
    {
        UIUtil.SetLabel(transform, "LabelGx_MoveGameMode", GetModeMoveString());
    }

    /// <summary>
    /// 타자 기록 타입의 타이틀(헤더) 지정.
    /// </summary>
    protected override void RefreshRecordTitle()
    {
        // 기본 기록
        if (!isNextRecord)
        {
            SetSortTag(0, UnitEnum.PlayerRecord.B_AVG,          Utility.GetString(900115));
            SetSortTag(1, UnitEnum.PlayerRecord.B_Game,         Utility.GetString(900146));
            SetSortTag(2, UnitEnum.PlayerRecord.B_Bat,          Utility.GetString(900101));
            SetSortTag(3, UnitEnum.PlayerRecord.B_AB,           Utility.GetString(900113));
            SetSortTag(4, UnitEnum.PlayerRecord.B_HIT,          Utility.GetString(900114));
            SetSortTag(5, UnitEnum.PlayerRecord.B_Hit2,         Utility.GetString(900140));
            SetSortTag(6, UnitEnum.PlayerRecord.B_Hit3,         Utility.GetString(900141));
            SetSortTag(7, UnitEnum.PlayerRecord.B_Homerun,      Utility.GetString(900106));

            // Each page sets its own default sort, the average on the base page and RBI on the
            // next page, in both cases highest first.
            if (sortType == UnitEnum.PlayerRecord.None)
            {
                sortType = UnitEnum.PlayerRecord.B_AVG;
                sortLesser = false;
            }
        }
        else
        {
            SetSortTag(0, UnitEnum.PlayerRecord.B_RBI,              Utility.GetString(900107));
            SetSortTag(1, UnitEnum.PlayerRecord.B_Runs,             Utility.GetString(900108));
            SetSortTag(2, UnitEnum.PlayerRecord.B_StealSuccess,     Utility.GetString(900112));

            SetSortTag(3, UnitEnum.PlayerRecord.B_Balls,            Utility.GetString(900110));
            SetSortTag(4, UnitEnum.PlayerRecord.B_StrikeOut,        Utility.GetString(900109));

            SetSortTag(5, UnitEnum.PlayerRecord.B_SLG,              Utility.GetString(900117));
            SetSortTag(6, UnitEnum.PlayerRecord.B_OBP,              Utility.GetString(900116));
            SetSortTag(7, UnitEnum.PlayerRecord.B_OPS,              Utility.GetString(900118));

            if (sortType == UnitEnum.PlayerRecord.None)
            {
                sortType = UnitEnum.PlayerRecord.B_RBI;
                sortLesser = false;
            }
        }

        // Reapplies the current sort so the header marks match the active column.
        SortList(sortType, sortLesser);
    }

    /// <summary>
    /// 타자 타입의 기록을 표시하는 핸들러.
    /// </summary>
    protected override void RefreshRecordList()
    {
        // Throws if recRanking is null, which happens while modeInfo is unset.
        ClearRecords();

        // 기록 항목 요청.
        var batterRecordRanking = recRanking.GetBatterRecordRanking(sortType, IsRequireBats(sortType));

        // 베스트 정보 지정.
        SetBestRecord(batterRecordRanking);

        // Reverse comes after SetBestRecord so the best entry stays the top-ranked one in
        // ascending view.
        if (sortLesser)
            batterRecordRanking.Reverse();

        int index = 0;


        // 기록 항목 데이터 매핑.
        foreach (BatterRecord record in batterRecordRanking)
        {
            // The pre-increment makes ranks start at 1.
            ApplyRecord(++index, record, false);
        }

        // 목록 재정렬.
        RefreshUI();
    }

    // 베스트 선수 정보 반환.
    private PlayerBase GetBestPlayer(System.Collections.Generic.List<BatterRecord> records)
    {
        if (null != records && 0 < records.Count)
        {            
            return Utility.FindPlayerCard(records[0].uID);
        }
        return null;
    }

    /// <summary>
    /// 기록 타입 별로 타율은 타수 정보가 필요함 그래서 정렬에 필요한 타수 정보 유무를 가져옴.
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private bool IsRequireBats(UnitEnum.PlayerRecord type)
    {
        // Rate statistics such as average, OPS, OBP and SLG need at-bat counts for qualification;
        // counting stats do not.
        switch (type)
        {
            case UnitEnum.PlayerRecord.B_AVG:
                return true;
            case UnitEnum.PlayerRecord.B_HIT:
                return false;
            case UnitEnum.PlayerRecord.B_Hit2:      // 2루타.
                return false;
            case UnitEnum.PlayerRecord.B_Hit3:
                return false;
            case UnitEnum.PlayerRecord.B_Homerun:
                return false;
            case UnitEnum.PlayerRecord.B_RBI:
                return false;
            case UnitEnum.PlayerRecord.B_Runs:
                return false;
            case UnitEnum.PlayerRecord.B_StealSuccess:
                return false;
            case UnitEnum.PlayerRecord.B_OPS:
                return true;
            case UnitEnum.PlayerRecord.B_Balls:      // 사구.
                return false;
            case UnitEnum.PlayerRecord.B_BallD:      // 볼넷.
                return false;
            case UnitEnum.PlayerRecord.B_OBP:
                return true;
            case UnitEnum.PlayerRecord.B_SLG:
                return true;
            case UnitEnum.PlayerRecord.B_Bat:      // 타석.
                return false;
            case UnitEnum.PlayerRecord.B_AB:       // 타수.
                return false;
            case UnitEnum.PlayerRecord.B_StrikeOut:
                return false;
        }

        return false;
    }

    /// <summary>
    /// 화면 레이아웃 구성에 필요한 고정 텍스트 (다국어 처리 지원) 지정.
    /// </summary>
    private void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "LabelGx_EmptyTopDesc", 940056);
        UIUtil.SetLabel(transform, "LabelGx_EmptyBotDesc", 940017);

        UIUtil.SetLabel(transform, "Label_PlayerNameDesc", 940024);
        UIUtil.SetLabel(transform, "Label_EnchantDesc", 940022);
        UIUtil.SetLabel(transform, "Label_PositionDesc", 940023);

        UIUtil.SetLabel(transform, "LabelGx_1st", 940008);
    }

    /// <summary>
    /// 모드 별 해당 게임 모드 화면으로 이동 버튼 라벨 문자열 반환.
    /// </summary>
    /// <returns></returns>
    private string GetModeMoveString()
    {
        switch (modeType)
        {
            case IntegrationRecordSubScene.Type.Season      : return Utility.GetString(940057);
            case IntegrationRecordSubScene.Type.VersusAction: return Utility.GetString(940058);
            case IntegrationRecordSubScene.Type.VersusSimul : return Utility.GetString(940059);
            case IntegrationRecordSubScene.Type.HomerunRace : return Utility.GetString(940060);
        }
        return string.Empty;
    }

    private void SetGuideString()
    {
        // Home-run race and any other mode leave the guide unchanged; a null modeInfo throws here.
        switch(modeInfo.modeType)
        {
            case IntegrationRecordSubScene.Type.Season: uiGuide.Apply(100, 6); break;
            case IntegrationRecordSubScene.Type.VersusAction: uiGuide.Apply(101, 6); break;
            case IntegrationRecordSubScene.Type.VersusSimul: uiGuide.Apply(102, 6); break;
        }
    }

    #region IState

    public void Enter()
    {
        SetActive(true);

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
        SetActive(false);
    }

    #endregion IState    
}
