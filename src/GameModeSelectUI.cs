/*
 * Holds the six mode cards together with the event, friendly-match and integrated-record buttons.
 * Cards are indexed by BTN value: uiGameModeItemList[i] is initialised and filled as mode (BTN)i,
 * and its taps are routed to onClickAction. Under Config.isCYVERA, index 4 (Homerun) is skipped in
 * both Init and Apply.
 */
using UnityEngine;

public class GameModeSelectUI : UIBase
{
    /// <summary>
    /// Order matters: values 0 to 5 index uiGameModeItemList and are cast back from the loop
    /// counter. MAX stands for no mode.
    /// </summary>
    public enum BTN
    {
        Season,
        TurnVersus,
        VersusSimul,
        VersusAction,
        Homerun,
        Survival,

        MAX,
    }

    [SerializeField] GameModeItemUI[] uiGameModeItemList = null;
    [SerializeField] GameObject go_EventGroup = null;
    [SerializeField] UILabel label_Friend = null;
    [SerializeField] UILabel label_Event = null;

    public System.Action<BTN, object> onClickAction = null;

    #region Unity Functions

    // 초기화
    public override void Init()
    {
        base.Init();

        // The loop runs to 6, so the list must hold at least six entries. Null slots are skipped.
        for (int i = 0; i < 6; i++)
        {
            // MLB에서는 홈런 모드 미오픈으로 생성안함
            if (Config.isCYVERA && i == 4)
                continue;

            if (uiGameModeItemList[i] != null)
                uiGameModeItemList[i].Init();
        }

        UIUtil.SetActive(go_EventGroup, false);
        UIUtil.SetLabel(label_Event, 900923);   // 900923. 이벤트 진행 중
        UIUtil.SetLabel(label_Friend, 913054);  //913054 나와 친구의 승부
        UIUtil.SetLabel(transform, "LabelGx_IntegrationMove", 940025);  // 940025 통합전적
    }

    #endregion

    public override bool Shuts()
    {
        return base.Shuts();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(Net.GameModeLobbyInfo info)
    {
        for (int i = 0; i < 6; i++)
        {
            // MLB에서는 홈런 모드 미오픈으로 생성안함
            if (Config.isCYVERA && i == 4)
                continue;

            if (uiGameModeItemList[i] != null)
            {
                uiGameModeItemList[i].Apply((BTN)i, info);
                uiGameModeItemList[i].onClickAction = OnClickAction;
            }
        }

        SetEventGroup(info);
    }

    /// <summary>
    /// The banner shows when the turn-versus, homerun, versus action, versus simulation or season
    /// lobby is flagged as an event. Survival is not checked. The season flag comes from
    /// SeasonManager rather than from info.
    /// </summary>
    void SetEventGroup(Net.GameModeLobbyInfo info)
    {
        bool isSsnEvent = false;

        SeasonManager seasonMgr = Singleton<SeasonManager>.Inst;
        if (seasonMgr != null)
            isSsnEvent = (seasonMgr.lobbyInfo.isEvent == 1) ? true : false;

        bool isActive =
            (info.turnVersusInfo.isEvent == 1)
            || (info.homerunInfo.isEvent == 1)
            || info.versusInfo.isActionEvent == 1 || info.versusInfo.isSimulEvent == 1
            || isSsnEvent;

        UIUtil.SetActive(go_EventGroup, isActive);
    }

    public void OnClickAction(BTN btn, object obj)
    {
        if (onClickAction != null) onClickAction(btn, obj);
    }

    public void OnClickEvent()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // Requests the event popup data with argument 0.
        Net.GProtocol.OnSend_R_EVENT_POPUP_INFO(0);
    }

    // 친선대결
    public void OnClickFriendlyVersus()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        AppScene.Load(SceneType.FriendScene);
    }

    // 통합기록
    public void OnClickIntegrationRecord()
    {
        AppScene.Load(SceneType.IntegrationRecordScene);
    }
}
