/*
 * Fills the widgets of a versus matching screen from match data. It covers a shared header with
 * the title, season week, play type, stadium and countdown, plus one panel set per team.
 * VersusMatchingTeamUI drives each team: Init clears the survival lose markers, and Apply pushes
 * team and mode data into the top, middle, bottom, card and survival sub-panels, hiding either the
 * bottom panel or the survival panel depending on the mode. SwitchInfo later swaps the middle
 * panel for the player card. The middle panel keeps the team given to Apply, so StartOverall must
 * follow Apply.
 */
using System;

using UnityEngine;

using Random = UnityEngine.Random;


[Serializable]
public class VersusMatchingCommonUI
{
    public UISprite sprite_title;
    public UILabel label_title;
    public UILabel label_week;
    public UILabel label_playtype;
    public UILabel label_ground;
    public UILabel label_time;

    /// <summary>
    /// Fills the header in a fixed order: stadium, play type, title, then week. ApplyTitle decides
    /// whether the week label is visible, but ApplyWeek still writes its text in every mode.
    /// </summary>
    public void Apply(VersusInfo vsInfo, VersusDescInfo vsDesc, int ground)
    {
        ApplyGround(ground);
        ApplyPlayType(vsInfo);
        ApplyTitle(vsInfo);
        ApplyWeek(vsDesc);
    }

    /// <summary>
    /// The cast truncates toward zero, so 9.7 seconds shows "9" and 0.4 shows "0".
    /// </summary>
    public void ApplyTime(float sec)
    {
        UIUtil.SetLabel(label_time, ((int)sec).ToString());
    }

    void ApplyWeek(VersusDescInfo vsDesc)
    {
        // The week label shows the season number from vsDesc, formatted through the ui_fun_158
        // string.
        UIUtil.SetLabel(label_week, Manage.Utility.GetStringFormat(EString.ui_fun_158, vsDesc.seasonNo));
    }

    void ApplyTitle(VersusInfo vsInfo)
    {
        // The week label is visible only for modes other than Friendly and Survival.
        UIUtil.SetActive(label_week, vsInfo.modeType != Versus.eModeType.Friendly && vsInfo.modeType != Versus.eModeType.Survival);

        if (vsInfo.modeType == Versus.eModeType.Survival)
        {
            UIUtil.SetSprite(sprite_title, "RANK_NAME_004");
            UIUtil.SetLabel(label_title, EString.match_survival_mode_title);
        }
        else if (vsInfo.modeType == Versus.eModeType.Friendly)
        {
            UIUtil.SetSprite(sprite_title, "RANK_NAME_003");
            UIUtil.SetLabel(label_title, EString.UEditorDic_SaisonChampionship_100059);
        }
        else
        {
            // Modes other than Survival and Friendly choose the title by balance type. Challenger
            // and Demotion get their own sprite and text, and every other balance falls through to
            // the default pair.
            switch (vsInfo.GetBalance())
            {
                case Versus.eBalanceType.Challenger:
                    UIUtil.SetSprite(sprite_title, "RANK_NAME_001");
                    UIUtil.SetLabel(label_title, EString.ui_fun_33);
                    break;

                case Versus.eBalanceType.Demotion:
                    UIUtil.SetSprite(sprite_title, "RANK_NAME_002");
                    UIUtil.SetLabel(label_title, EString.ui_fun_34);
                    break;

                default:
                    UIUtil.SetSprite(sprite_title, "RANK_NAME_003");
                    UIUtil.SetLabel(label_title, EString.ui_fun_35);
                    break;
            }
        }
    }

    void ApplyGround(int ground)
    {
        UIUtil.SetLabel(label_ground, GetStadiumName(ground));
    }

    void ApplyPlayType(VersusInfo p)
    {
        // The play type label is hidden in Survival, but its text is still set below. A play type
        // other than Play or Simul leaves the label's previous text in place.
        UIUtil.SetActive(label_playtype, p.modeType != Versus.eModeType.Survival);

        switch (p.playType)
        {
            case Match.PlayType.Play:
                UIUtil.SetLabel(label_playtype, EString.ui_fun_13);
                break;

            case Match.PlayType.Simul:
                UIUtil.SetLabel(label_playtype, EString.ui_fun_12);
                break;
        }
    }

    #region organize
    /// <summary>
    /// Returns null when the stadium id has no table entry, so the ground label receives null in
    /// that case.
    /// </summary>
    string GetStadiumName(int stadiumID)
    {
        StadiumData stadium = Manage.Utility.GetStadiumData(stadiumID);
        if (stadium == null)
            return null;

        return stadium.name;
    }
    #endregion
}

/// <summary>
/// Groups the panels for one team. The top, middle, bottom, card and team-info panels are used
/// without null checks in Apply, so they must all be assigned.
/// </summary>
[Serializable]
public class VersusMatchingTeamUI
{
    public VersusMatchingTeamTopUI uiTop;
    public VersusMatchingTeamMiddleUI uiMiddle;
    public VersusMatchingTeamBottomUI uiBottom;
    public VersusMatchingTeamPlayerCardUI uiCard;
    public SurvivalMatchingTeamUI uiSurvival;
    public Unit.TeamInfoUI uiTeamInfo;

    public void Init()
    {
        // The survival panel is optional here; Init prepares it only when it is assigned.
        if (uiSurvival != null)
        {
            uiSurvival.Init();
        }
    }

    public void Apply(Match.TeamInfo teamInfo, VersusInfo vsInfo)
    {
        uiTeamInfo.Apply(teamInfo);

        uiTop.Apply(teamInfo, vsInfo);
        uiMiddle.Apply(teamInfo);

        // Survival shows the survival panel and hides the ranking bottom panel. Every other mode
        // fills the bottom panel and hides the survival panel.
        switch (vsInfo.modeType)
        {
            case Versus.eModeType.Survival:
                uiSurvival.Apply(teamInfo);

                uiBottom.SetActive(false);

                break;

            default:
                uiBottom.Apply(teamInfo, vsInfo);

                uiSurvival.SetActive(false);

                break;
        }

        // The card is filled now but stays hidden until SwitchInfo shows it in place of the middle
        // panel.
        uiCard.Apply(teamInfo, vsInfo);
        uiCard.Switch(false);
    }

    public void SwitchInfo()
    {
        // Apply does not re-show the middle panel, so after this call the card stays the visible
        // one.
        uiMiddle.Switch(false);
        uiCard.Switch(true);
    }

    public void StartOverall()
    {
        // Relies on uiMiddle having received the team through Apply.
        uiMiddle.StartOverall();
    }
}

[Serializable]
public class VersusMatchingTeamTopUI
{
    public UILabel label_teamType;

    public UISprite sprite_MyTeam;

    public UILabel label_teamName;

    public UILabel label_clubName;
    public UISprite sprite_Club;

    public UILabel label_price;

    public UISprite sprite_BountyBG;
    public UISprite sprite_BG;

    public UILabel label_survivalTeamName;
    public GameObject survivalGroup;
    public GameObject versusGroup;

    public void Apply(Match.TeamInfo teamInfo, VersusInfo vsInfo)
    {
        // A Home field type gets one label, and any other field type gets the other.
        UIUtil.SetLabel(label_teamType, (teamInfo.fieldType == FieldType.Home) ? EString.ui_fun_160 : EString.ui_fun_159);
        UIUtil.SetActive(sprite_MyTeam, teamInfo.isUserTeam);

        UIUtil.SetLabel(label_teamName, teamInfo.teamName);

        // Survival moves the team name lower (y -50) than other modes (y -35). The x value of 114
        // stays the same.
        SetLabelPos(vsInfo.modeType == Versus.eModeType.Survival ? true : false);

        Match.UserInfo user = teamInfo.userInfo;

        // Exactly one of the two groups is active: the survival group in Survival mode, the versus
        // group otherwise.
        UIUtil.SetActive(survivalGroup, vsInfo.modeType == Versus.eModeType.Survival ? true : false);
        UIUtil.SetActive(versusGroup, vsInfo.modeType != Versus.eModeType.Survival ? true : false);

        UIUtil.SetLabel(label_price, Manage.Utility.GetMoneyText(user.teamPrice), null);

        // The club icon is shown only for a member level other than None. Without a club, the club
        // name label gets the ui_fun_180 fallback text instead.
        UIUtil.SetActive(sprite_Club, (user.clubAuthLevel != ClubMemberLevel.None));

        if (user.clubAuthLevel != ClubMemberLevel.None)
        {
            Club.Utility.SetAuthImage(sprite_Club, user.clubAuthLevel);
            UIUtil.SetLabel(label_clubName, user.clubName);
        }
        else
        {
            UIUtil.SetLabel(label_clubName, EString.ui_fun_180);
        }

        SetBountySprite(teamInfo, vsInfo);
    }

    void SetLabelPos(bool isSurvival)
    {
        if (isSurvival)
        {
            label_teamName.gameObject.transform.localPosition = new Vector3(114.0f, -50.0f);
        }
        else
        {
            label_teamName.gameObject.transform.localPosition = new Vector3(114.0f, -35.0f);
        }
    }

    /// <summary>
    /// Looks up a bounty tier from the mode, the fixed argument 2 and the user's current streak. A
    /// match swaps the plain background for the bounty background, using the sprite named by
    /// colorString. No match restores the plain background.
    /// </summary>
    void SetBountySprite(Match.TeamInfo teamInfo, VersusInfo vsInfo)
    {
        if (teamInfo == null || vsInfo == null)
            return;
        VersusBountyRewardData rewardData = VersusBountyRewardTBL.GetData(vsInfo.modeType, 2, teamInfo.userInfo.nowSuccessive);
        if (rewardData != null)
        {
            UIUtil.SetActive(sprite_BG, false);
            UIUtil.SetActive(sprite_BountyBG, true);
            UIUtil.SetSprite(sprite_BountyBG, rewardData.colorString);
        }
        else
        {
            UIUtil.SetActive(sprite_BG, true);
            UIUtil.SetActive(sprite_BountyBG, false);
        }
    }
}

[Serializable]
public class VersusMatchingTeamBottomUI
{
    public UILabel label_class;

    public UILabel label_ranking;

    public UILabel label_point;

    public UISprite sprite_Class;
    public UISprite sprite_Class_s;

    public GameObject goWinning;
    public UILabel label_winning;

    public GameObject root;

    public void Apply(Match.TeamInfo teamInfo, VersusInfo vsInfo)
    {
        // Ranking points are formatted through GetMoneyText before being placed into the
        // ui_fun_183 format.
        UIUtil.SetLabel(label_point, Manage.Utility.GetStringFormat(EString.ui_fun_183, Manage.Utility.GetMoneyText(teamInfo.userInfo.nowRankingPoint)));

        // Only a positive ranking is shown as a number. A ranking of zero or below shows the
        // ui_fun_195 text.
        if (teamInfo.userInfo.nowRanking > 0)
        {
            UIUtil.SetLabel(label_ranking, Manage.Utility.GetStringFormat(EString.ui_fun_191, Manage.Utility.GetMoneyText(teamInfo.userInfo.nowRanking)));
        }
        else
        {
            UIUtil.SetLabel(label_ranking, EString.ui_fun_195);
        }

        SetClassIcon(vsInfo.modeType, vsInfo.playType, teamInfo.userInfo.nowRanking, teamInfo.userInfo.nowRankingPoint);

        // The streak badge appears from two wins upward. A streak of 1 hides it and leaves the old
        // label text.
        UIUtil.SetActive(goWinning, teamInfo.userInfo.nowSuccessive > 1);
        if (teamInfo.userInfo.nowSuccessive > 1)
            UIUtil.SetLabel(label_winning, Manage.Utility.GetStringFormat(EString.ui_fun_155, teamInfo.userInfo.nowSuccessive));
    }

    /// <summary>
    /// Converts mode and play type into the table's mode key, then picks the class row by ranking
    /// points. If no row matches, the class label and both icons keep whatever they showed before.
    /// </summary>
    void SetClassIcon(Versus.eModeType mode, Match.PlayType playType, int ranking, int rankPoint)
    {
        Versus.eModeType versusMode = Versus.Utility.ConvertModeType(mode, playType);
        VersusUserGroupPointData data = VersusUserGroupPointTBL.GetData(versusMode, rankPoint);

        if (data != null)
        {
            UIUtil.SetLabel(label_class, data.classNameStringID);

            // When the large emblem cannot be set, its sprite is hidden; this method has no path
            // that shows it again. The small mark is set regardless of that result.
            if (!Manage.Utility.SetGradeEmblemAtlas(sprite_Class, data.classIcon, UnitEnum.IconSize.IconSize_64))
            {
                UIUtil.SetActive(sprite_Class, false);
            }

            Manage.Utility.SetGradeEmblemAtlas(sprite_Class_s, data.classMark_S, UnitEnum.IconSize.IconSize_64);
        }
    }

    public void SetActive(bool isActive)
    {
        root.SetActive(isActive);
    }
}

[Serializable]
public class VersusMatchingTeamMiddleUI
{
    public GameObject goThis;

    public UILabel label_pitcherTitle;
    public UILabel label_pitcherOVR;

    public UILabel label_batterTitle;
    public UILabel label_batterOVR;

    /// <summary>
    /// The team tier decides which effect is shown: element i is active only when the tier's uID
    /// equals i + 1.
    /// </summary>
    public GameObject[] go_EffTeamOverall;

    public UILabel label_Overall;

    public UISprite sprite_Overall;

    /// <summary>
    /// Stored by Apply and read by StartOverall, which has no other source for the team.
    /// </summary>
    Match.TeamInfo teamInfo;

    public void Apply(Match.TeamInfo info)
    {
        teamInfo = info;
        UIUtil.SetLabel(label_pitcherTitle, EString.ui_fun_178);
        UIUtil.SetLabel(label_batterTitle, EString.ui_fun_179);

        // Resets the bar and all three numbers to zero, so the later count-up starts from zero.
        sprite_Overall.fillAmount = 0.0f;

        UIUtil.SetLabel(label_pitcherOVR, "0");
        UIUtil.SetLabel(label_Overall, "0");
        UIUtil.SetLabel(label_batterOVR, "0");
    }

    public void Switch(bool bActive)
    {
        UIUtil.SetActive(goThis, bActive);
    }

    /// <summary>
    /// Computes the pitcher, batter and whole-team totals, each passed through GetLimitStat. Each
    /// total animates only if TeamOVRShowTBL has a tier for it, so a missing tier leaves that
    /// widget at zero.
    /// </summary>
    public void StartOverall()
    {
        int pitcherOVR = Manage.Utility.GetLimitStat(teamInfo.GetLineupTotalOverall(true));
        int batterOVR = Manage.Utility.GetLimitStat(teamInfo.GetLineupTotalOverall(false));
        int totalOVR = Manage.Utility.GetLimitStat(teamInfo.GetLineupTotalOverall());

        // 팀 전체 OVR
        TeamOVRShowData teamData = TeamOVRShowTBL.GetData(totalOVR);
        if (teamData != null)
        {
            UITweenNumber uiOVR = label_Overall.GetComponent<UITweenNumber>();

            // The bar fills as the total divided by 150; for example, a total of 90 gives 0.6.
            sprite_Overall.fillAmount = totalOVR / 150.0f;

            // The count-up lasts longer for higher totals. For example, with a table minimum of
            // 40, a maximum of 100 and a total of 70, the ratio is 0.5, giving 1.25 seconds.
            // Mathf.Lerp clamps the ratio, so out-of-range totals stay within 0.5 to 2.0 seconds.
            float fRatio = Ratio(GameCommonTBL.GetData(GameCommonData.DefaultStatMin), GameCommonTBL.GetData(GameCommonData.DefaultStatMax), totalOVR);
            uiOVR.SetPlayTime(Mathf.Lerp(0.5f, 2.0f, fRatio));
            uiOVR.Set(totalOVR);

            // The label and the bar share the tier's color.
            UIUtil.SetColor(label_Overall, ContentsColorTBL.GetColor(teamData.colorID));
            UIUtil.SetColor(sprite_Overall, ContentsColorTBL.GetColor(teamData.colorID));

            for (int i = 0; i < go_EffTeamOverall.Length; i++)
            {
                UIUtil.SetActive(go_EffTeamOverall[i], teamData.uID == i + 1);
            }
        }

        // 투수진 OVR
        TeamOVRShowData pitcherData = TeamOVRShowTBL.GetData(pitcherOVR);
        if (pitcherData != null)
        {
            UITweenNumber uiOVR = label_pitcherOVR.GetComponent<UITweenNumber>();

            float fRatio = Ratio(GameCommonTBL.GetData(GameCommonData.DefaultStatMin), GameCommonTBL.GetData(GameCommonData.DefaultStatMax), pitcherOVR);
            // Pitcher and batter numbers use a shorter range, 0.5 to 1.5 seconds, than the team
            // total.
            uiOVR.SetPlayTime(Mathf.Lerp(0.5f, 1.5f, fRatio));
            uiOVR.Set(pitcherOVR);

            UIUtil.SetColor(label_pitcherOVR, ContentsColorTBL.GetColor(pitcherData.colorID));
        }

        // 타선 OVR
        TeamOVRShowData batterData = TeamOVRShowTBL.GetData(batterOVR);
        if (batterData != null)
        {
            UITweenNumber uiOVR = label_batterOVR.GetComponent<UITweenNumber>();

            float fRatio = Ratio(GameCommonTBL.GetData(GameCommonData.DefaultStatMin), GameCommonTBL.GetData(GameCommonData.DefaultStatMax), batterOVR);
            uiOVR.SetPlayTime(Mathf.Lerp(0.5f, 1.5f, fRatio));
            uiOVR.Set(batterOVR);

            UIUtil.SetColor(label_batterOVR, ContentsColorTBL.GetColor(batterData.colorID));
        }
    }

    #region orgazine

    /// <summary>
    /// Gives pos as a fraction of the distance from min to max. Values outside that span go below 0
    /// or above 1; for example, min 40, max 100 and pos 130 give 1.5, which the Lerp callers clamp.
    /// </summary>
    float Ratio(float min, float max, float pos)
    {
        float dist = max - min;
        return (pos - min) / dist;
    }

    #endregion
}

[Serializable]
public class VersusMatchingTeamPlayerCardUI
{
    [SerializeField]
    private GameObject goThis;

    [SerializeField]
    private GameObject prefab_CardItem;
    [SerializeField]
    private GameObject goCardRoot;

    // 바운티
    [SerializeField]
    private GameObject go_Bounty;
    [SerializeField]
    private UILabel label_Bounty;
    [SerializeField]
    private UILabel label_Stop;
    [SerializeField]
    private UILabel label_Moeny;
    [SerializeField]
    private UILabel label_Gold;

    private FrontCardItem uiCardItem;

    public void Apply(Match.TeamInfo teamInfo, VersusInfo vsInfo)
    {
        // The card item comes from the card root and prefab on every Apply, and is then filled
        // with the team's starting pitcher.
        uiCardItem = UIUtil.GetPrefab<FrontCardItem>(goCardRoot, prefab_CardItem);

        if (uiCardItem != null)
        {
            uiCardItem.Apply(teamInfo.startPitcher); 
        }

        // 바운티
        if (teamInfo != null && vsInfo != null)
        {
            // The fixed texts are set before the bounty lookup, so they are in place even when the
            // bounty group ends up hidden.
            StaticString();
            SetBountyString(teamInfo, vsInfo);
        }
    }

    public void Switch(bool bActive)
    {
        UIUtil.SetActive(goThis, bActive);
    }

    private void StaticString()
    {
        UIUtil.SetLabel(label_Stop, EString.bounty_stop);
        UIUtil.SetLabel(label_Gold, EString.bounty_gold);
    }
    private void SetBountyString(Match.TeamInfo teamInfo, VersusInfo vsInfo)
    {
        // Uses the same tier lookup as the top panel's background, so the bounty group and the
        // bounty background appear together.
        VersusBountyRewardData rewardData = VersusBountyRewardTBL.GetData(vsInfo.modeType, 2, teamInfo.userInfo.nowSuccessive);
        UIUtil.SetActive(go_Bounty, (rewardData != null ? true : false));
        if (rewardData != null)
        {
            UIUtil.SetLabel(label_Bounty, Manage.Utility.GetStringFormat(EString.bounty_infomation, teamInfo.userInfo.nowSuccessive));
            // The expected reward range is shown in units of rewardData.unit. For example, a
            // costMin of 5000 with a unit of 1000 shows 5.
            UIUtil.SetLabel(label_Moeny, Manage.Utility.GetStringFormat(EString.bounty_expect_infomation, rewardData.costMin / rewardData.unit, rewardData.costMax / rewardData.unit));
        }
    }
}

[Serializable]
public class SurvivalMatchingTeamUI
{
    [SerializeField]
    private UILabel label_Win;
    [SerializeField]
    private UILabel label_WinCount;
    [SerializeField]
    private UILabel label_Lose;
    [SerializeField]
    private UILabel labal_LoseCount;
    [SerializeField]
    private UILabel label_Rank;
    [SerializeField]
    private GameObject root;
    [SerializeField]
    private UIGrid uiGrid;
    [SerializeField]
    private SurvivalLoseUI[] loseUI;

    /// <summary>
    /// Resolved from the singleton on every access. playInfo can be null, and Reset handles that
    /// case.
    /// </summary>
    private SurvivalManager survivalMgr { get { return Singleton<SurvivalManager>.Inst; } }
    private Survival.PlayInfo playInfo { get { return survivalMgr.playInfo; } }

    /// <summary>
    /// A single lose marker. Its root controls visibility, and its foreground sprite is the checked
    /// mark set by SetLoseCheck.
    /// </summary>
    [Serializable]
    public class SurvivalLoseUI
    {
        [SerializeField]
        private GameObject root;
        [SerializeField]
        private UISprite sprite_Background;
        [SerializeField]
        private UISprite sprite_Foreground;
        public bool isVisible { get; private set; }
        public bool isActive { get; private set; }

        /// <summary>
        /// Stores the visibility flag and shows the background to match it, always clearing the
        /// checked mark.
        /// </summary>
        public void Initx(bool isVisible)
        {
            this.isVisible = isVisible;
            UIUtil.SetActive(sprite_Background, isVisible);
            UIUtil.SetActive(sprite_Foreground, false);
        }

        public void Init()
        {
            Reset();
        }

        public void Apply(bool isActive)
        {
            SetLoseCheck(isActive);
        }

        public void SetActive(bool isActive)
        {
            root.SetActive(isActive);
        }

        public void SetLoseCheck(bool active)
        {
            UIUtil.SetActive(sprite_Foreground, active);
        }

        private void Reset()
        {
            SetLoseCheck(false);
        }
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public void Init()
    {
        // Clears the check on every marker. A null or empty array is skipped.
        if (loseUI != null && 0 < loseUI.Length)
        {
            foreach (SurvivalLoseUI ui in loseUI)
            {
                ui.Init();
            }
        }
    }

    /// <summary>
    /// 정보를 보여준다.
    /// </summary>
    public void Apply(Match.TeamInfo teamInfo)
    {
        // Sets marker visibility to the lose cap first, then checks markers for the team's losses.
        // Reset changes only visibility, so checks made earlier stay until Init runs.
        Reset();

        if (teamInfo != null)
        {
            SetLoseUI(teamInfo.userInfo.survivalLoseCount);
            SetWinCount(teamInfo);
            StaticLabel();
        }
    }

    private void Reset()
    {
        if (loseUI != null && 0 < loseUI.Length)
        {
            // Without play info, every marker counts toward the cap. For example, a cap of 3 with
            // five markers shows the first three and hides the last two.
            int maxLose = (playInfo != null ? playInfo.maxLoseCount : loseUI.Length);
            int current = 0;

            foreach (SurvivalLoseUI ui in loseUI)
            {
                bool isVisible = (current < maxLose);

                ui.SetActive(isVisible);
                
                current++;
            }
        }
    }

    private void SetWinCount(Match.TeamInfo teamInfo)
    {
        UIUtil.SetLabel(label_WinCount, Manage.Utility.GetStringFormat(EString.survival_matching_win_count, teamInfo.userInfo.survivalWinCount));
        UIUtil.SetLabel(labal_LoseCount, Manage.Utility.GetStringFormat(EString.survival_matching_lose_count, teamInfo.userInfo.survivalLoseCount));
        UIUtil.SetLabel(label_Rank, Manage.Utility.GetStringFormat(EString.survival_matching_survival_rank, teamInfo.userInfo.survivalWinCount));
    }

    private void StaticLabel()
    {
        UIUtil.SetLabel(label_Win, EString.survival_matching_win_count_text);
        UIUtil.SetLabel(label_Lose, EString.survival_matching_lose_count_text);
    }

    /// <summary>
    /// Checks the first loseCount markers in array order; two losses check markers 0 and 1.
    /// loseCount must not exceed the number of markers, since every index below it is read.
    /// </summary>
    private void SetLoseUI(int loseCount)
    {
        for (int i = 0; i < loseCount; i++)
        {
            loseUI[i].Apply(true);   
        }

        // Repositions the grid afterwards, so the markers shown by Reset are laid out again.
        if (null != uiGrid)
        {
            uiGrid.Reposition();
        }
    }

    public void SetActive(bool isActive)
    {
        root.SetActive(isActive);
    }
}
