/*
 * Renders one game-mode card on the lobby select screen from lobby data and passes taps on it
 * upward. Apply records the mode and dispatches to one mode setter, which fills the title, grade
 * icons and up to three title/value rows. Apply then calls OnRelease so the card starts in its
 * unpressed colours. Each row goes through SetDescInfo: under Config.isCYVERA the whole "title :
 * value" text is built as the title and the value is left empty; otherwise title and value are set
 * separately. Season and Survival cards can keep re-rendering themselves through one-second
 * coroutines that call their setter again. The On* handlers play a sound and hand a fixed mode to
 * onClickAction.
 */
using System.Collections;
using UnityEngine;

#region 텍스트
    // 901005 선발 진동
    // 901006 대전
    // 901007 시즌
    // 901008 홈런
    // 901009 '최대'
    // 901010 '최대' 등급
    // 901014 '현재' 등급
    // 901015 '최대' 승급기록
    // 901016 순위
    // 901017 누적 보상
    // 901019 " {0}일 " ( d )
    // 901020 " {0}시간 " ( h )
    // 901021 " {0}분 " ( m ) 
    // 901022 {0}승 {1}패 {2}무
    // 901023 {0}승 {1}패
    // 901038 없음
    // 901039 {0} {1}라운드 {2}승 {3}패 {4}무 중
    // 901058 {0} {1}라운드 {2}승 {3}패 {4}무 중
    // 901067 측정 불가
    // 913042 Versus Rank Grade
    // 913043 Versus Rank Grade
    // 913044 배치 중
    // 913050 {0} 위
    // 913051 {0} Gold
	// 913073 {0} : {1}
	// 913074 {0} : {1}
    // 917001 Survivor Mode
    // 917208 Pass + Current Winning Streak
    // 917209 Time Remaining : {0}
    // 917210 Winning Streak : {0}
    // 917211 Loss Count : {0}
    // 917212 Time Expired
    // 917219 Survivor mode selection Pass purchasing
    // 970688 Winning Streak : {0}
    // 970690 Loss Count : {0}
#endregion 텍스트

public class GameModeItemUI : UIBase
{
    /// <summary>
    /// Assigned by GameModeSelectUI.Apply. The On* handlers invoke it without a null check, so a
    /// card has to be applied before it is tapped.
    /// </summary>
    public System.Action<GameModeSelectUI.BTN, object> onClickAction = null;
    [SerializeField] UILabel label_Title = null;
    /// <summary>
    /// RefreshUIByMouseClickEvent turns on exactly one of these two entries at a time.
    /// </summary>
    [SerializeField] UISprite[] sprite_Background = null; // 0:Normal 1:Press
    [SerializeField] UISprite sprite_GradeIcon = null;
    [SerializeField] UISprite sprite_GradeIcon_S = null;
    [SerializeField] UISprite sprite_HomerunIcon = null;
    [SerializeField] RankGradeIconUI uiRankGradeIcon = null;
    /// <summary>
    /// Init, SetDescInfo and RefreshUIByMouseClickEvent all index rows 0 to 2, so this array and
    /// label_Desc need at least three entries each.
    /// </summary>
    [SerializeField] UILabel[] label_DescTitle = null; // 0:Default 1:Active 2:HomerunPoint
    [SerializeField] UILabel[] label_Desc = null; // 0:Default 1:Active 2:HomerunPoint
    [SerializeField] GameObject go_EventGroup = null;
    [SerializeField] NoticeMarkUI ui_NoticeMark = null;
    [SerializeField] GameObject go_SeasonNewLevelGroup = null;
    [SerializeField] UILabel label_SeasonNewLevelTitle = null;
    [SerializeField] UILabel label_SurvivalWinCount = null;
    [SerializeField] UILabel label_SurvivalRemain = null;
    [SerializeField] bool isVersus = false;
    /// <summary>
    /// Holds MAX until Apply first runs.
    /// </summary>
    GameModeSelectUI.BTN btnType = GameModeSelectUI.BTN.MAX;

    /// <summary>
    /// Hides all three rows and the homerun icon. After that, a row becomes visible only when a
    /// setter fills it through SetDescInfo, or when a Versus setter turns on row 0 directly.
    /// </summary>
    public override void Init()
    {
        for (int i = 0; i < 3; ++i)
        {
            UIUtil.SetActive(label_DescTitle[i], false);
            UIUtil.SetActive(label_Desc[i], false);
        }

        ActiveHomerunModeIcon(false);
    }

    /// <summary>
    /// Any type without a case, including MAX, leaves the card content as it was, but the colours
    /// are still reset at the end.
    /// </summary>
    public void Apply(GameModeSelectUI.BTN type, Net.GameModeLobbyInfo info)
    {
        btnType = type;

        switch (type)
        {
            case GameModeSelectUI.BTN.TurnVersus:
                SetTurnVersusMode(info.turnVersusInfo);
                break;
            case GameModeSelectUI.BTN.VersusSimul:
                SetVersusSimul(info.versusInfo);
                break;
            case GameModeSelectUI.BTN.VersusAction:
                SetVersusAction(info.versusInfo);
                break;
            case GameModeSelectUI.BTN.Season:
                SetSeasonMode();
                break;
            case GameModeSelectUI.BTN.Homerun:
                SetHomerunMode(info.homerunInfo);
                break;
            case GameModeSelectUI.BTN.Survival:
                SetSurvivalMode(info.survivalLobbyInfo);
                break;
            default: break;
        }

        // Runs after the setter, so the card always shows its unpressed look once new content is
        // in place.
        OnRelease();
    }

    /// <summary>
    /// Reads SeasonManager's own lobbyInfo rather than the info passed to Apply. If the manager or
    /// its lobbyInfo is missing, the method returns and the card keeps its previous content.
    /// </summary>
    void SetSeasonMode()
    {
        SeasonManager seasonMgr = Singleton<SeasonManager>.Inst;
        if (seasonMgr == null)
            return;

        Season.SeasonLobbyInfo info = seasonMgr.lobbyInfo;
        if (info == null)
            return;

        //* 시즌 최대 승급
        SetTitle(901007);

        // 현재 등급
        SeasonSettingDifficult currDiff = null;

        // Row 0 shows the current grade. The "none" text 901038 with the N_RANK_LIVE icon appears
        // when btLevel is 0, when no difficulty data exists for the level, or when the series is
        // Reset. Only a found difficulty outside Reset shows its own name and icon.
        if (0 < info.btLevel)
        {
            currDiff = Season.Utility.GetSeasonDifficultData(info.btLevel);

            if (currDiff != null)
            {
                string strGradeIcon = "N_RANK_LIVE";

                // Under Reset, the difficulty that was found is ignored: the row reads "none" and
                // strGradeIcon keeps N_RANK_LIVE.
                if (info.btSeriesType == (int)SeasonSeries.Reset) // 시즌 재개시전
                {
                    if (Config.isCYVERA)
                        SetDescInfo(0, Manage.Utility.GetStringFormat(913073, Manage.Utility.GetString(901014), Manage.Utility.GetString(901038)), string.Empty);
                    else
                        SetDescInfo(0, 901014, Manage.Utility.GetString(901038));
                }
                else
                {
                    if (Config.isCYVERA)
                        SetDescInfo(0, Manage.Utility.GetStringFormat(913073, Manage.Utility.GetString(901014), Manage.Utility.GetString(currDiff.nameStringID)), string.Empty);
                    else
                        SetDescInfo(0, 901014, Manage.Utility.GetString(currDiff.nameStringID));

                    strGradeIcon = currDiff.difficultIconName;
                }

                SetGradeIcon(strGradeIcon);
                // Every season branch passes "-" for the sub icon.
                SetGradeIcon_S("-");
            }
            else
            {
                if (Config.isCYVERA)
                    SetDescInfo(0, Manage.Utility.GetStringFormat(913073, Manage.Utility.GetString(901014), Manage.Utility.GetString(901038)), string.Empty);
                else
                    SetDescInfo(0, 901014, Manage.Utility.GetString(901038));

                SetGradeIcon("N_RANK_LIVE");
                SetGradeIcon_S("-");
            }
        }
        else
        {
            if (Config.isCYVERA)
                SetDescInfo(0, Manage.Utility.GetStringFormat(913073, Manage.Utility.GetString(901014), Manage.Utility.GetString(901038)), string.Empty);
            else
                SetDescInfo(0, 901014, Manage.Utility.GetString(901038));

            SetGradeIcon("N_RANK_LIVE");
            SetGradeIcon_S("-");
        }

        // 최대 승급 기록
        if (info.btSeriesType == (int)SeasonSeries.Reset) // 시즌 재개시전
        {
            // Row 1 is the best promotion record. Before the series restarts, it reads as zero
            // wins, losses and draws through GetRankInfo.
            if (Config.isCYVERA)
                SetDescInfo(1, Manage.Utility.GetStringFormat(913073, Manage.Utility.GetString(901015), GetRankInfo(0, 0, 0)), string.Empty);
            else
                SetDescInfo(1, 901015, GetRankInfo(0, 0, 0));
        }
        else if (2 <= info.btSeriesType) // 포스트시즌 시리즈.
        {
            // Series types 2 and above are post-season. The series name ID is chosen from the
            // series type and the user's team league.
            string nPostSeasonSeriesTypeNameID = Season.App.Utility.GetPostSeasonSeriseTypeNameID((SeasonSeries)((int)info.btSeriesType), Singleton<SeasonManager>.Inst.userTeamLeague);

            // Rounds are stored from zero and shown from one: btRound 2 appears as round 3. The
            // CYVERA and non-CYVERA layouts use different format IDs.
            string strDesc = Manage.Utility.GetStringFormat((Config.isCYVERA) ? 901039 : 901058, nPostSeasonSeriesTypeNameID, info.btRound + 1, info.btWin, info.btLose, info.btDraw);

            if (Config.isCYVERA)
                SetDescInfo(1, Manage.Utility.GetStringFormat(913073, Manage.Utility.GetString(901015), strDesc), string.Empty);
            else
                SetDescInfo(1, 901015, strDesc);
        }
        else
        {
            // Regular series case. For example, btWin 12, btLose 8 and btDraw 1 fill 901022 with
            // 12, 8 and 1 outside CYVERA, while under CYVERA 901023 receives only 12 and 8.
            if (Config.isCYVERA)
                SetDescInfo(1, Manage.Utility.GetStringFormat(913073, Manage.Utility.GetString(901015), GetRankInfo(info.btWin, info.btLose, info.btDraw)), string.Empty);
            else
                SetDescInfo(1, 901015, GetRankInfo(info.btWin, info.btLose, info.btDraw));
        }

        // isEvent is a numeric flag, and only the value 1 shows the event group.
        SetEvnetInfo((info.isEvent == 1) ? true : false);

        // Each Apply of the Season card calls SetDateGroup, which schedules its own repeats.
        SetDateGroup();
    }

    /// <summary>
    /// Shows the new-level event countdown from SeasonManager's lobbyInfo, and returns silently
    /// under the same missing-data conditions as SetSeasonMode.
    /// </summary>
    void SetDateGroup()
    {
        SeasonManager seasonMgr = Singleton<SeasonManager>.Inst;
        if (seasonMgr == null)
            return;

        Season.SeasonLobbyInfo info = seasonMgr.lobbyInfo;
        if (info == null)
            return;

        // This first visibility setting can be overridden in the else branch below once startDate
        // has passed.
        UIUtil.SetActive(go_SeasonNewLevelGroup, info.isEventSeasonLevel);

        if (info.isEventSeasonLevel)
        {
            // Before startDate expires, the label counts down to it with 911235. Afterwards it
            // counts down to startLimitDate with 911236, and the group hides once that date has
            // also expired.
            if (info.startDate.isExpire == false)
            {
                UIUtil.SetLabel(label_SeasonNewLevelTitle, Manage.Utility.GetStringFormat(911235, Manage.Utility.ToExpireTimerStringStyle2(ref info.startDate)));
            }
            else
            {
                UIUtil.SetActive(go_SeasonNewLevelGroup, (info.startLimitDate.isExpire == false));
                UIUtil.SetLabel(label_SeasonNewLevelTitle, Manage.Utility.GetStringFormat(911236, Manage.Utility.ToExpireTimerStringStyle2(ref info.startLimitDate)));
            }

            // Each run schedules the next one a second later, so the label keeps ticking until
            // startLimitDate expires or isEventSeasonLevel turns false.
            if (info.startLimitDate.isExpire == false)
                StartCoroutine(doUpdateTimer(1.0f));
        }
    }

    /// <summary>
    /// Waits, then re-renders the date group. The coroutine runs on this MonoBehaviour, so Unity
    /// stops it if the card's GameObject is destroyed or deactivated.
    /// </summary>
    IEnumerator doUpdateTimer(float fSecond)
    {
        yield return new WaitForSeconds(fSecond);
        SetDateGroup();
    }

    /// <summary>
    /// The grade is looked up from the active point. Row 0 shows the maximum turn count, row 1 the
    /// maximum grade name, and row 2 is blanked.
    /// </summary>
    void SetTurnVersusMode(Net.TurnVersusLobbyInfo info)
    {
        //* 선발 진동 액티브 포인트 등급
        SetTitle(901005);

        TurnVersusActivePointGrade grade = TurnVersusActivePointGradeTBL.GetDataByPoint(info.nActivePoint);
        // When no grade matches the point, the main icon gets an empty name and the sub icon gets
        // "-".
        SetGradeIcon((grade != null) ? grade.MainGradeIcon : string.Empty);
        SetGradeIcon_S((grade != null) ? grade.SubGradeIcon : "-");

        if (Config.isCYVERA)
            SetDescInfo(0, Manage.Utility.GetStringFormat(913073, Manage.Utility.GetString(901009), info.btTurnCount.ToString()), string.Empty);
        else
            SetDescInfo(0, 901009, info.btTurnCount.ToString());

        // Falls back to the "none" string when no grade matches, like the icon lines above.
        string strGradeName = (grade != null) ? Manage.Utility.GetString(grade.GradeName) : Manage.Utility.GetString(901038);
        if (Config.isCYVERA)
            SetDescInfo(1, Manage.Utility.GetStringFormat(913073, Manage.Utility.GetString(901010), strGradeName), string.Empty);
        else
            SetDescInfo(1, 901010, strGradeName);

        // Row 2 is made visible with an empty title and value rather than hidden.
        SetDescInfo(2, string.Empty, string.Empty);

        SetEvnetInfo((info.isEvent == 1) ? true : false);
    }

    /// <summary>
    /// One rank point drives both the grade lookup and the accumulated-reward figure in row 2.
    /// </summary>
    void SetVersusSimul(Net.VersusLobbyInfo info)
    {   //* 시뮬 모델링(라이브)
        SetTitle(901006);

        int rankPoint = info.nSimulRankPoint;
        VersusUserGroupPointData data = VersusUserGroupPointTBL.GetData(Versus.eModeType.Simulation, rankPoint);
        // When no grade data matches the point, the rank icon and rows 0 and 1 keep whatever they
        // showed before. Only row 2 and the event flag are updated.
        if (data != null)
        {
            uiRankGradeIcon.Apply(data, 0);


            // 등급.
            UIUtil.SetActive(label_DescTitle[0], true);
            UIUtil.SetLabel(label_DescTitle[0], 913043);

            // Row 0's value shows 913044 only while a match of this same mode is in progress;
            // otherwise the label is hidden and emptied.
            bool isActive = (info.isPlaying && info.modeType == Versus.eModeType.Simulation) ? true : false;
            UIUtil.SetActive(label_Desc[0], isActive);
            UIUtil.SetLabel(label_Desc[0], (isActive) ? Manage.Utility.GetString(913044) : string.Empty);

            // A positive ranking fills 913050 (for example 37 gives "37 위"). Zero or below shows
            // 901067.
            if (0 < info.simulRanking)
            {
                if (Config.isCYVERA)
                    SetDescInfo(1, Manage.Utility.GetStringFormat(913073, Manage.Utility.GetString(901016), Manage.Utility.GetStringFormat(913050, info.simulRanking)), string.Empty);
                else
                    SetDescInfo(1, 901016, Manage.Utility.GetStringFormat(913050, info.simulRanking));
            }
            else
            {
                if (Config.isCYVERA)
                    SetDescInfo(1, Manage.Utility.GetStringFormat(913073, Manage.Utility.GetString(901016), Manage.Utility.GetString(901067)), string.Empty);
                else
                    SetDescInfo(1, 901016, Manage.Utility.GetString(901067));
            }
        }

        // Row 2 passes the rank point through GetMoneyText into 913051. Under CYVERA this row uses
        // the 913074 pairing format instead of 913073.
        if (Config.isCYVERA)
            SetDescInfo(2, Manage.Utility.GetStringFormat(913074, Manage.Utility.GetString(901017), Manage.Utility.GetStringFormat(913051, Manage.Utility.GetMoneyText(rankPoint))), string.Empty);
        else
            SetDescInfo(2, 901017, Manage.Utility.GetStringFormat(913051, Manage.Utility.GetMoneyText(rankPoint)));

        SetEvnetInfo((info.isSimulEvent == 1) ? true : false);
    }

    /// <summary>
    /// Mirrors SetVersusSimul, using the action rank point, ranking and event flag, and 913042 as
    /// the row 0 title.
    /// </summary>
    void SetVersusAction(Net.VersusLobbyInfo info)
    {
        //* 액션 모델링(라이브)
        SetTitle(901006);

        int rankPoint = info.nActionRankPoint;
        VersusUserGroupPointData data = VersusUserGroupPointTBL.GetData(Versus.eModeType.Action, rankPoint);
        if (data != null)
        {
            uiRankGradeIcon.Apply(data, 0);


            // 등급.
            UIUtil.SetActive(label_DescTitle[0], true);
            UIUtil.SetLabel(label_DescTitle[0], 913042);

            bool isActive = (info.isPlaying && info.modeType == Versus.eModeType.Action) ? true : false;
            UIUtil.SetActive(label_Desc[0], isActive);
            UIUtil.SetLabel(label_Desc[0], (isActive) ? Manage.Utility.GetString(913044) : string.Empty);

            if (0 < info.actionRanking)
            {
                if (Config.isCYVERA)
                    SetDescInfo(1, Manage.Utility.GetStringFormat(913073, Manage.Utility.GetString(901016), Manage.Utility.GetStringFormat(913050, info.actionRanking)), string.Empty);
                else
                    SetDescInfo(1, 901016, Manage.Utility.GetStringFormat(913050, info.actionRanking));
            }
            else
            {
                if (Config.isCYVERA)
                    SetDescInfo(1, Manage.Utility.GetStringFormat(913073, Manage.Utility.GetString(901016), Manage.Utility.GetString(901067)), string.Empty);
                else
                    SetDescInfo(1, 901016, Manage.Utility.GetString(901067));
            }
        }


        // 누적 보상
        if (Config.isCYVERA)
            SetDescInfo(2, Manage.Utility.GetStringFormat(913074, Manage.Utility.GetString(901017), Manage.Utility.GetStringFormat(913051, Manage.Utility.GetMoneyText(rankPoint))), string.Empty);
        else
            SetDescInfo(2, 901017, Manage.Utility.GetStringFormat(913051, Manage.Utility.GetMoneyText(rankPoint)));

        SetEvnetInfo((info.isActionEvent == 1) ? true : false);
    }

    /// <summary>
    /// This setter has no CYVERA branch: every row uses the separate title/value form.
    /// GameModeSelectUI skips this card's Apply when Config.isCYVERA is set. Row 0 is blanked, and
    /// both grade icons get "-" while the homerun icon is shown.
    /// </summary>
    void SetHomerunMode(Net.HomerunLobbyInfo info)
    {
        //* 홈런 모델링(미확정)
        SetTitle(901008);

        SetGradeIcon("-");
        SetGradeIcon_S("-");
        ActiveHomerunModeIcon(true);

        SetDescInfo(0, string.Empty, string.Empty);

        if (0 < info.nRank)
            SetDescInfo(1, 901016, Manage.Utility.GetStringFormat(913050, info.nRank));
        else
            SetDescInfo(1, 901016, Manage.Utility.GetString(901067));


        SetDescInfo(2, 901017, Manage.Utility.GetStringFormat(913051, Manage.Utility.GetMoneyText(info.nPoint)));

        SetEvnetInfo((info.isEvent == 1) ? true : false);
    }

    /// <summary>
    /// Branches on survivalState, where 0 means not started, 1 running, and 2 pass bought or lost
    /// (per the inline note). State 1 always schedules a re-render a second later; state 2 does so
    /// only while expireTime is unexpired; state 0 never does.
    /// </summary>
    void SetSurvivalMode(Net.SurvivalLobbyInfo info)
    {
        SetTitle(917001);
        // The event group is shown only in state 2.
        SetEvnetInfo(2 == info.survivalState);

        if (info.survivalState == 0) //  서바이벌 모드 상태. 0. 시작안함 1. 서바이벌 시작. 2. 패스 구매 하거나, 패배 상태.
        {
            UIUtil.SetActive(sprite_GradeIcon, false);

            UIUtil.SetActive(label_SurvivalRemain, false);
            // Row 0 carries only the pass purchase prompt, with an empty value.
            SetDescInfo(0, 917219, string.Empty);
        }
        else if (info.survivalState == 1)
        {
            UIUtil.SetActive(sprite_GradeIcon, false);

            UIUtil.SetActive(label_SurvivalRemain, true);

            // When the running period has ended, the counts are zeroed and the state is set to 2
            // on info itself. The tick scheduled below then renders it as state 2, finds
            // expireTime expired, shows 917212 and schedules nothing further.
            if (info.expireTime.isExpire == false)
                UIUtil.SetLabel(label_SurvivalRemain, Manage.Utility.GetStringFormat(917209, Manage.Utility.ToExpireTimerStringStyle2(ref info.expireTime)));
            else
            {
                info.nWinCount = info.nLoseCount = 0;
                info.survivalState = 2;
            }

            StartCoroutine(doUpdateTimer2(1.0f, info));

            SetDescInfo(0, 917208, string.Empty);
        }
        else if (info.survivalState == 2)
        {
            // The grade icon doubles as the win-streak badge and appears only after at least one
            // win.
            UIUtil.SetActive(sprite_GradeIcon, (info.nWinCount > 0));
            UIUtil.SetLabel(label_SurvivalWinCount, info.nWinCount.ToString());
            SetDescInfo(0, 970688, Manage.Utility.GetStringFormat(917210, info.nWinCount));
            SetDescInfo(1, 970690, Manage.Utility.GetStringFormat(917211, info.nLoseCount));

            UIUtil.SetActive(label_SurvivalRemain, true);

            // Re-render only while time remains. Once expired, the label switches to 917212 and
            // the ticking stops.
            if (info.expireTime.isExpire == false)
            {
                UIUtil.SetLabel(label_SurvivalRemain, Manage.Utility.GetStringFormat(917209, Manage.Utility.ToExpireTimerStringStyle2(ref info.expireTime)));

                StartCoroutine(doUpdateTimer2(1.0f, info));
            }
            else
                UIUtil.SetLabel(label_SurvivalRemain, 917212);
        }
    }

    /// <summary>
    /// Passes the same info back in, so a state change made in SetSurvivalMode carries over to the
    /// next render.
    /// </summary>
    IEnumerator doUpdateTimer2(float fSecond, Net.SurvivalLobbyInfo info)
    {
        yield return new WaitForSeconds(fSecond);
        SetSurvivalMode(info);
    }

    void SetTitle(int stringID)
    {
        UIUtil.SetLabel(label_Title, stringID);
    }

    void SetGradeIcon(string gradeIconName)
    {
        // Main grade icons always come from the 64-size emblem atlas.
        Manage.Utility.SetGradeEmblemAtlas(sprite_GradeIcon, gradeIconName, UnitEnum.IconSize.IconSize_64);
    }

    void SetGradeIcon_S(string gradeIconName)
    {
        // Modes without a sub icon pass "-". The sprite is activated in every case.
        UIUtil.SetSprite(sprite_GradeIcon_S, gradeIconName, true);
        UIUtil.SetActive(sprite_GradeIcon_S, true);
    }

    /// <summary>
    /// Looks up the title by string ID. It is the form used when the title does not need CYVERA
    /// formatting.
    /// </summary>
    void SetDescInfo(int index, int descTitleID, string desc)
    {
        SetDescInfo(index, Manage.Utility.GetString(descTitleID), desc);
    }

    /// <summary>
    /// Shows both labels of row index (0 to 2) and sets their text. This is the common path every
    /// setter uses to fill a row.
    /// </summary>
    void SetDescInfo(int index, string title, string desc)
    {
        UIUtil.SetActive(label_DescTitle[index], true);
        UIUtil.SetLabel(label_DescTitle[index], title);
        UIUtil.SetActive(label_Desc[index], true);
        UIUtil.SetLabel(label_Desc[index], desc, CustomColor.Color_22);
    }

    void SetEvnetInfo(bool isActive)
    {
        UIUtil.SetActive(go_EventGroup, isActive);
    }

    void ActiveHomerunModeIcon(bool isActive)
    {
        UIUtil.SetActive(sprite_HomerunIcon, isActive);
    }

    /// <summary>
    /// Returns only the largest non-zero unit. For example, 0 days, 5 hours and 30 minutes fills
    /// 901020 with 5. When days, hours and minutes are all zero, the result is the literal "1".
    /// </summary>
    string GetExpireTime(ExpireTimer timer)
    {
        string retString = string.Empty;

        if (0 < timer.days)
        {
            retString = Manage.Utility.GetStringFormat(901019, timer.days);
        }
        else if (0 < timer.hours)
        {
            retString = Manage.Utility.GetStringFormat(901020, timer.hours);
        }
        else if (0 < timer.minutes)
        {
            retString = Manage.Utility.GetStringFormat(901021, timer.minutes);
        }
        else
        {
            retString = "1";
        }

        return retString;
    }

    /// <summary>
    /// The CYVERA format has no draws. The draw count is passed in but not shown there.
    /// </summary>
    string GetRankInfo(int win, int lose, int draw)
    {
        string retString = string.Empty;

        if (Config.isCYVERA == false)
            retString = Manage.Utility.GetStringFormat(901022, win, lose, draw);
        else
            retString = Manage.Utility.GetStringFormat(901023, win, lose);

        return retString;
    }

    /// <summary>
    /// Swaps the normal and pressed background sprites and recolours the title and all three rows
    /// for the given state.
    /// </summary>
    void RefreshUIByMouseClickEvent(bool isPress)
    {
        UIUtil.SetActive(sprite_Background[0], (isPress) ? false : true);
        UIUtil.SetActive(sprite_Background[1], (isPress) ? true : false);

        // Pressed and unpressed swap colour entries 7 and 11 between the title and the row titles.
        // Row values use entry 22 when unpressed and 7 when pressed.
        label_Title.color = (!isPress) ? ContentsColorTBL.GetColor(7) : ContentsColorTBL.GetColor(11);

        // arrayIdx walks rows 0, 1 and 2 in turn; the three pairs below share one pattern.
        int arrayIdx = 0;
        label_DescTitle[arrayIdx].color = (!isPress) ? ContentsColorTBL.GetColor(11) : ContentsColorTBL.GetColor(7);
        label_Desc[arrayIdx++].color = (!isPress) ? ContentsColorTBL.GetColor(22) : ContentsColorTBL.GetColor(7);

        label_DescTitle[arrayIdx].color = (!isPress) ? ContentsColorTBL.GetColor(11) : ContentsColorTBL.GetColor(7);
        label_Desc[arrayIdx++].color = (!isPress) ? ContentsColorTBL.GetColor(22) : ContentsColorTBL.GetColor(7);

        label_DescTitle[arrayIdx].color = (!isPress) ? ContentsColorTBL.GetColor(11) : ContentsColorTBL.GetColor(7);
        label_Desc[arrayIdx++].color = (!isPress) ? ContentsColorTBL.GetColor(22) : ContentsColorTBL.GetColor(7);
    }

    public void OnPress()
    {
        RefreshUIByMouseClickEvent(true);
    }

    /// <summary>
    /// Apply also calls this, so a freshly filled card starts unpressed.
    /// </summary>
    public void OnRelease()
    {
        RefreshUIByMouseClickEvent(false);
    }

    /// <summary>
    /// Each handler passes its own fixed mode rather than btnType, with null data, so each card's
    /// button has to be wired to the handler matching its index.
    /// </summary>
    public void OnSeason()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        onClickAction(GameModeSelectUI.BTN.Season, null);
    }

    public void OnVersusSimul()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        onClickAction(GameModeSelectUI.BTN.VersusSimul, null);
    }

    public void OnVersusAction()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        onClickAction(GameModeSelectUI.BTN.VersusAction, null);
    }

    public void OnTurnVersus()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        onClickAction(GameModeSelectUI.BTN.TurnVersus, null);
    }

    public void OnHomerun()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        onClickAction(GameModeSelectUI.BTN.Homerun, null);
    }

    public void OnSurvival()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        onClickAction(GameModeSelectUI.BTN.Survival, null);
    }
}
