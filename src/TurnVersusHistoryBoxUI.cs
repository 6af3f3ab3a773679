/*
 * Match history box for a turn match, with four tabs: match info, situation record, pitcher
 * records and batter records. Open activates the box through MainUI and fills it with Apply. Init
 * builds the three record panels from prefabs under their root objects, while the match-info panel
 * comes from the inspector. Apply first re-shows the current page, then pushes the same match data
 * into every panel. Each toggle handler plays a sound and calls Set, which hides all four views
 * and shows one. Only Set changes currPage, so Apply shows the last selected tab, starting with
 * info, the enum's zero value.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 관전 > 경기기록 UI (턴)
/// </summary>
public class TurnVersusHistoryBoxUI : UIBase
{
    #region classDefine
    enum Page
    {
        info,
        record,
        pitcherrecord,
        batterrecord,
    }
    #endregion

    #region UI
    [SerializeField]
    UILabel[] label;
    [SerializeField]
    UIToggle[] toggle;
    [SerializeField]
    TurnVersusMatchInfoUI uiMatchinfo;

    [SerializeField]
    GameObject goRoot_Situation;
    [SerializeField]
    MatchSituationRecordUI prefab_Situation;
    /// <summary>
    /// Created in Init from prefab_Situation. Set uses it without a null check, so Init must have
    /// run before any page change.
    /// </summary>
    public MatchSituationRecordUI uiSituationRec { get; set; }

    [SerializeField]
    GameObject goRoot_PitcherRec;
    [SerializeField]
    MatchPlayerRecordListUI prefab_PitcherRec;
    public MatchPlayerRecordListUI uiPitcherRec { get; set; }

    [SerializeField]
    GameObject goRoot_BatterRec;
    [SerializeField]
    MatchPlayerRecordListUI prefab_BatterRec;
    public MatchPlayerRecordListUI uiBatterRec { get; set; }
    #endregion

    // 현재 상태
    Page currPage;

    // 열기 (관전 > 경기, 턴 경기)
    public static TurnVersusHistoryBoxUI Open(TeamRecord records, TeamRecord otherRec, Match.GameResult gameResult, Match.TeamInfo AwayteamInfo, Match.TeamInfo HometeamInfo, bool IsGameEnd)
    {
        // Apply runs only when activation returned a box; on null the caller gets null back and
        // nothing is filled.
        TurnVersusHistoryBoxUI ui = MainUI.ActiveUI<TurnVersusHistoryBoxUI>(UI.TurnVersusHistoryBoxUI, new UIResc("TurnVersus/TurnVersusHistoryBoxUI"), true, false);
        if (ui != null)
            ui.Apply(records, otherRec, gameResult, AwayteamInfo, HometeamInfo, IsGameEnd);
        return ui;
    }

    /// <summary>
    /// Sets the four tab captions by string id. label needs at least four entries, or this throws
    /// an IndexOutOfRangeException.
    /// </summary>
    public void Start()
    {
        // Labelling
        UIUtil.SetLabel(label[0], 915038);
        UIUtil.SetLabel(label[1], 911300);
        UIUtil.SetLabel(label[2], 911301);
        UIUtil.SetLabel(label[3], 911302);
    }

    #region UI:Override
    public override void Init()
    {
        base.Init();

        // 기록 UI 생성
        uiSituationRec = MakeUI<MatchSituationRecordUI>(goRoot_Situation, new UIResc("Match/MatchSituationRecordUI", prefab_Situation));
        uiPitcherRec = MakeUI<MatchPlayerRecordListUI>(goRoot_PitcherRec, new UIResc("Match/MatchPitcherRecordUI", prefab_PitcherRec));
        uiBatterRec = MakeUI<MatchPlayerRecordListUI>(goRoot_BatterRec, new UIResc("Match/MatchBatterRecordUI", prefab_BatterRec));
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        // Plays the cancel sound, then hides the box through OnClose before returning true.
        AppSound.PlayUISound(UIEffectSound.Cancel);

        OnClose();
        return true;
    }
    #endregion

    public void Apply(TeamRecord teamRec, TeamRecord otherRec, Match.GameResult gameResult, Match.TeamInfo AwayteamInfo, Match.TeamInfo HometeamInfo, bool IsGameEnd)
    {
        // Restores the last selected tab before data is pushed. Set needs uiMatchinfo and all
        // three record panels to be non-null, even though the blocks below check each one.
        Set(currPage);

        // 경기정보 
        if (null != uiMatchinfo)
        {
            uiMatchinfo.Apply(gameResult, AwayteamInfo, HometeamInfo, IsGameEnd);
        }

        // 상황기록
        if (null != uiSituationRec)
        {
            // Reads gameResult, AwayteamInfo and HometeamInfo directly, so none of them may be
            // null once the situation panel exists.
            uiSituationRec.Apply(gameResult.gameSituation, teamRec, otherRec, AwayteamInfo.teamName, HometeamInfo.teamName, false);
        }

        // 투수 기록
        if (null != uiPitcherRec)
        {
            List<PitcherRecord> pitcherRecods = new List<PitcherRecord>();
            // The ref parameter lets GatherPitcherRecord replace the list, which is why it is
            // checked for null before sorting.
            teamRec.GatherPitcherRecord(ref pitcherRecods);
            if (pitcherRecods != null)
            {
                // Sorts by PitcherRecord.CompareByPotision. Init is called on the panel before
                // every Apply, including on repeated openings.
                pitcherRecods.Sort(PitcherRecord.CompareByPotision);
                uiPitcherRec.Init();
                uiPitcherRec.Apply(pitcherRecods);
            }
            
        }

        // 타자 기록
        if (null != uiBatterRec)
        {
            List<BatterRecord> batterRecods = new List<BatterRecord>();
            teamRec.GatherBatterRecord(ref batterRecods);
            if (batterRecods != null)
            {
                // Batters follow the same gather, sort and Init-then-Apply sequence, ordered by
                // CompareByLineupNo.
                batterRecods.Sort(BatterRecord.CompareByLineupNo);
                uiBatterRec.Init();
                uiBatterRec.Apply(batterRecods);
            }
        }

        
    }

    // 닫기
    public void OnClose()
    {
        SetActive(false);
    }

    // 페이지 셋팅
    void Set(Page page)
    {
        // Every view is hidden first so that only the chosen one is visible after the switch.
        currPage = page;

        // ALL Root Off!
        uiSituationRec.SetActive(false);
        uiPitcherRec.SetActive(false);
        uiBatterRec.SetActive(false);
        uiMatchinfo.gameObject.SetActive(false);

        switch (page)
        {
            case Page.info:         // 경기정보
                uiMatchinfo.gameObject.SetActive(true);
                break;
            case Page.record:      // 경기기록
                uiSituationRec.SetActive(true);
                // The situation text is refreshed each time this tab is shown, not only when Apply
                // pushes data.
                uiSituationRec.RefreshTextUI();
                break;
            case Page.pitcherrecord:    // 투수기록
                uiPitcherRec.SetActive(true);
                break;
            case Page.batterrecord:     // 타자 기록
                uiBatterRec.SetActive(true);
                break;
        }
    }

    #region UI:EventHandler
    // 경기정보
    public void OnToggle_MatchInfo()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        Set(Page.info);
    }

    // 경기기록 체크
    public void OnToggle_MatchRecord()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        Set(Page.record);
    }

    // 투수기록 체크
    public void OnToggle_PitcherRecord()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        Set(Page.pitcherrecord);
    }

    // 타자기록 체크
    public void OnToggle_BatterRecord()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        Set(Page.batterrecord);
    }
    #endregion
}
