/*
 * Drives the pre-match waiting screen of a season using the shared SeasonManager singleton. Init
 * finds the away and home team panels and their tooltips by child name. Apply and Refresh then
 * fill the team cards, the stadium name, the condition and stamina warning counts, and the roster
 * label from the manager's current data. In an event season, ApplyEvent re-runs itself every
 * second through one stored coroutine, and some seconds after the season expires it fires
 * onSeasonExitTimeEnd once. Roster, lineup and recovery actions are not carried out here: they go
 * to the public delegates for the owner to handle, or lead to a scene load.
 */
using Season;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 시즌 대기 상태 UI
/// </summary>
public class SeasonMatchWaitingStateUI : UIBase, SeasonStateInfoUI.IAction
{
    /// <summary>
    /// Set in Init only when a child named "AwayTeamInfo" exists; otherwise it stays null and
    /// ApplyTeamInfo skips the away side.
    /// </summary>
    public SeasonMatchWaitingTeamInfo uiAwayTeam { get; private set; }
    public SeasonMatchWaitingTeamInfo uiHomeTeam { get; private set; }

    [SerializeField] private UILabel label_PlayBall;
    [SerializeField] private UILabel label_GroundTitle;
    [SerializeField] private UILabel label_Ground;
    [SerializeField] private UILabel label_CompareTitle;
    [SerializeField] private UILabel label_Rank;
    [SerializeField] private GameObject goEventTimer;
    /// <summary>
    /// Shows either the formatted remaining time or the expiry text. Its container goEventTimer is
    /// active only during event seasons.
    /// </summary>
    [SerializeField] private UILabel lable_EventTimer;
    [SerializeField] private UILabel label_ConditionInfo;
    [SerializeField] private UILabel label_StaminaInfo;
    [SerializeField] private GameObject prefab_CardItem;

    [SerializeField] SeasonMatchMissionUI          uiMatchMission         = null;
    [SerializeField] private RosterSelectBoxUI     uiRosterSelectBox      = null;
    [SerializeField] private UIButton              button_Roster;

    private ToolTip uiAwayToolTip;
    private ToolTip uiHomeToolTip;

    /// <summary>
    /// Taken from the Team found for each side in ApplyTeamInfo. When FindTeam returns null, the
    /// previous value is kept.
    /// </summary>
    private int awayTeamLeague = 0;
    private int homeTeamLeague = 0;

    /// <summary>
    /// Counts the ApplyEvent passes made after the season has expired. This class never resets it,
    /// so the exit callback can only be reached once per instance.
    /// </summary>
    private int expireCount = 0;
    /// <summary>
    /// Holds the single pending timer so that ApplyEvent can stop it before it schedules another;
    /// at most one timer is pending at a time.
    /// </summary>
    private Coroutine timerCoroutine = null;


    /// <summary>
    /// Looks up the singleton on every access instead of caching it.
    /// </summary>
    SeasonManager seasonMgr
    {
        get { return Singleton<SeasonManager>.Inst; }
    }

    public dgOnChangePlayRoster onRosterChange;
    public System.Action<List<int>, int> onRecoveryStamina;
    public System.Action<List<int>, int> onRecoveryCondition;
    /// <summary>
    /// Set back to null right after it is invoked in ApplyEvent, so each assignment fires at most
    /// once.
    /// </summary>
    public dgOnUIEvent onSeasonExitTimeEnd;


    /// <summary>
    /// Any child that is missing leaves its field null, and the later methods check for that
    /// instead of failing.
    /// </summary>
    public override void Init()
    {
        base.Init();

        var goAwayTeam = GameObjectUtil.FindChildByName(base.gameObject, "AwayTeamInfo");
        if (null != goAwayTeam)
            uiAwayTeam = new SeasonMatchWaitingTeamInfo(goAwayTeam, prefab_CardItem);

        var goHomeTeam = GameObjectUtil.FindChildByName(base.gameObject, "HomeTeamInfo");
        if (null != goHomeTeam)
            uiHomeTeam = new SeasonMatchWaitingTeamInfo(goHomeTeam, prefab_CardItem);

        uiAwayToolTip = GameObjectUtil.FindChildComponentByName<ToolTip>(transform, "AwayToolTip");
        uiHomeToolTip = GameObjectUtil.FindChildComponentByName<ToolTip>(transform, "HomeToolTip");

        SetDefaultUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void SetDefaultUI()
    {
        UIUtil.SetLabel(label_PlayBall, 911025);//"PLAY BALL");
        UIUtil.SetLabel(label_CompareTitle, 911023);//"COMPARE");
        UIUtil.SetLabel(label_Rank, 900151);// "RANK");
        UIUtil.SetLabel(label_GroundTitle, 911225);// "GROUND");
    }

    /// <summary>
    /// Does the same work as Refresh, and also rebuilds the roster select box hidden and opens the
    /// lineup view when seasonMgr.isOpenRoster is set.
    /// </summary>
    public void Apply()
    {
        ApplyEvent();
        ApplyTeamInfo(uiAwayTeam, FieldType.Away, seasonMgr);
        ApplyTeamInfo(uiHomeTeam, FieldType.Home, seasonMgr);
        SetRosterConditionInfo();
        SetRosterStaminaInfo();
        SetRoster(seasonMgr.playRoster);
        // Rebuilding the box here makes it show the current playRoster and wires its callback
        // before it is first opened.
        SetRosterSelectBox(false);

        if (seasonMgr.isOpenRoster)
            OnLineupView();
    }

    /// <summary>
    /// Leaves out the select-box rebuild and the lineup auto-open, so it can be called again and
    /// again without popping up the lineup view.
    /// </summary>
    public void Refresh()
    {
        ApplyEvent();
        ApplyTeamInfo(uiAwayTeam, FieldType.Away, seasonMgr);
        ApplyTeamInfo(uiHomeTeam, FieldType.Home, seasonMgr);
        SetRosterConditionInfo();
        SetRosterStaminaInfo();
        SetRoster(seasonMgr.playRoster);
    }


    /// <summary>
    /// Waits and then calls ApplyEvent again, which decides whether to schedule the next tick. The
    /// loop is ApplyEvent, then this coroutine, then ApplyEvent.
    /// </summary>
    IEnumerator doUpdateTimer(float fSecond)
    {
        yield return new WaitForSeconds(fSecond);
        ApplyEvent();
    }

    private void ApplyEvent()
    {
        // Apply and Refresh can both call ApplyEvent while a tick is pending. Without stopping
        // that tick first, two loops would each keep rescheduling.
        if (timerCoroutine != null)
        {
            StopCoroutine(timerCoroutine);
            timerCoroutine = null;
        }

        UIUtil.SetActive(goEventTimer, seasonMgr.seasonInfo.isEventSeason);
        // When the season is not an event season, the timer is hidden and no coroutine is left
        // running.
        if (seasonMgr.seasonInfo.isEventSeason == false)
            return;

        if (seasonMgr.seasonInfo.isExpireSeason == false)
        {
            // The label is rebuilt from remainTime on every one-second tick.
            UIUtil.SetLabel(lable_EventTimer, Manage.Utility.GetStringFormat(911228, seasonMgr.seasonInfo.remainTime));
            timerCoroutine = StartCoroutine(doUpdateTimer(1f));
        }
        else
        {
            UIUtil.SetLabel(lable_EventTimer, 911227);
            // The check happens before the increment. Passes that see 0 to 5 reschedule, so the
            // callback fires on the seventh expired pass, about six seconds after expiry if only
            // ticks call this. After that, no tick is scheduled again.
            if (expireCount++ > 5)
            {
                if( onSeasonExitTimeEnd != null )
                {
                    onSeasonExitTimeEnd();
                    onSeasonExitTimeEnd = null;
                }
            }
            else
            {
                timerCoroutine = StartCoroutine(doUpdateTimer(1f));
            }
        }
    }

    /// <summary>
    /// Returns false when the panel or the match team data is missing. Apply and Refresh ignore the
    /// result.
    /// </summary>
    private bool ApplyTeamInfo(SeasonMatchWaitingTeamInfo uiTeam, FieldType type, SeasonManager seasonMgr)
    {
        if (uiTeam == null)
            return false;

        var teamInfo = seasonMgr.matchDataMgr.teamMgr.GetTeam(type);
        if (null == teamInfo)
            return false;

        // The ground label is derived only from the home team's teamID.
        if (type == FieldType.Home)
        {
            int stadiumID = Season.Utility.GetSeasonMatchStadiumID(teamInfo.teamID, null);
            UIUtil.SetLabel(label_Ground, Manage.Utility.GetStadiumName(stadiumID));
        }

        // FindTeam may return null. In that case the panel skips the pitcher record and the rank
        // label.
        uiTeam.ApplyTeamInfo(teamInfo, seasonMgr.teamMgr.FindTeam(teamInfo.teamID));
        // bPlay is passed as isUser, so the tooltip is hidden on whichever side has bPlay set.
        ApplyToolTip(type, teamInfo.bPlay);

        Team team = seasonMgr.teamMgr.FindTeam(teamInfo.teamID);
        if (null != team) {
            if (type == FieldType.Away) {
                awayTeamLeague = team.league;
            } else {
                homeTeamLeague = team.league;
            }
        }

        return true;
    }

    /// <summary>
    /// Both cases set the same string and differ only in the tooltip they target. Any other field
    /// type does nothing.
    /// </summary>
    private void ApplyToolTip(FieldType type, bool isUser)
    {
        switch (type)
        {
            case FieldType.Away:
                {
                    if (null != uiAwayToolTip)
                    {
                        // The tooltip is never shown under CYVERA config. Otherwise it is shown only
                        // on the side that is not the user's team.
                        UIUtil.SetActive(uiAwayToolTip, Config.isCYVERA ? false : !isUser);
                        uiAwayToolTip.SetString(Manage.Utility.GetString(911212));
                    }
                }
                break;
            case FieldType.Home:
                {
                    if (null != uiHomeToolTip)
                    {
                        UIUtil.SetActive(uiHomeToolTip, Config.isCYVERA ? false : !isUser);
                        uiHomeToolTip.SetString(Manage.Utility.GetString(911212));
                    }
                }
                break;
        }
    }

    /// <summary>
    /// During an all-star or home run derby match, the count is forced to 0 whatever the warning
    /// count is.
    /// </summary>
    private void SetRosterConditionInfo()
    {
        int count        = Season.Utility.GetWarningConditionPlayerCount();
        bool bEventMatch = seasonMgr.isPlayAllStar || seasonMgr.isPlayHRDerby;

        if (bEventMatch)
            count = 0;

        UIUtil.SetLabel(label_ConditionInfo, Manage.Utility.GetStringFormat(911019, count));
    }

    private void SetRosterStaminaInfo()
    {
        int count        = Season.Utility.GetWarningStaminaPitcherCount();
        bool bEventMatch = seasonMgr.isPlayAllStar || seasonMgr.isPlayHRDerby;

        if (bEventMatch)
            count = 0;

        UIUtil.SetLabel(label_StaminaInfo, Manage.Utility.GetStringFormat(911020, count));
    }

    /// <summary>
    /// Only 1 shows "A". Every other value, including 0, shows "B".
    /// </summary>
    public void SetRoster(int roster)
    {
        string rosterName = string.Empty;

        if (roster == 1)
            rosterName = "A";
        else
            rosterName = "B";

        UIUtil.SetButton(button_Roster, true, Manage.Utility.GetStringFormat(912017, rosterName), CustomColor.Color_19);
    }

    /// <summary>
    /// Init and the callback assignment run again on every call, so opening the box also resets it
    /// to the current playRoster.
    /// </summary>
    private void SetRosterSelectBox(bool bActive)
    {
        if (uiRosterSelectBox != null)
        {
            uiRosterSelectBox.Init();
            uiRosterSelectBox.Apply(seasonMgr.playRoster);
            uiRosterSelectBox.onSelectRoster = OnClick_SelectRoster;
            uiRosterSelectBox.SetActive(bActive);
        }
    }

    public void OnClick_RosterBoxOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (uiRosterSelectBox != null)
        {
            SetRosterSelectBox(true);
        }
    }

    /// <summary>
    /// Choosing the roster already in play only closes the box. Otherwise the value sent is derived
    /// from the current playRoster through GetChangeRoster, not from the roster argument.
    /// </summary>
    public void OnClick_SelectRoster(int roster)
    {
        if (uiRosterSelectBox != null)
        {
            uiRosterSelectBox.SetActive(false);
        }

        if (seasonMgr.playRoster == roster)
            return;

        OnChangePlayRoster(Manage.Utility.GetChangeRoster(seasonMgr.playRoster));
    }

    /// <summary>
    /// Does nothing when no listener is attached. The roster itself is never changed in this class.
    /// </summary>
    private void OnChangePlayRoster(int roster)
    {
        if (null != onRosterChange)
            onRosterChange(roster);
    }

    /// <summary>
    /// Blocked with a message while a match is playing. Otherwise it asks for confirmation and
    /// continues in OnChangeLineup.
    /// </summary>
    public void OnClick_ChangeLineup()
    {
        if (seasonMgr.seasonInfo.isMatchPlaying)
        {
            MessageUI.Active(911152, -1, true, false, null, true);
            return;
        }

        MessageBoxUI.Open(MsgType.OkCancel, OnChangeLineup, NotiType.Alert, 912097, 912098);
    }

    private void OnChangeLineup(MsgID id)
    {
        if( id == MsgID.Ok)
        {
            // The waiting overlay goes up before the scene load. Roster 1 passes 1 and any other
            // roster passes 2.
            WaitingUI.Active(true, true);
            if (seasonMgr != null)
                AppScene.Load( 
                    SceneType.TeamManageScene, 
                    seasonMgr.playRoster == 1 ? 1 : 2, 
                    false);
        }
    }

    /// <summary>
    /// The checks run in order: home run derby, all-star, then match playing. The first one that
    /// matches shows its message and stops. The sound plays even when the view is blocked.
    /// </summary>
    public void OnLineupView()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (seasonMgr.isPlayHRDerby)
        {
            MessageUI.Active(911733, -1, true, false, null, true);
            return;
        }

        if (seasonMgr.isPlayAllStar)
        {
            MessageUI.Active(911809, -1, true, false, null, true);
            return;
        }

        if (seasonMgr.seasonInfo.isMatchPlaying)
        {
            MessageUI.Active(911152, -1, true, false, null, true);
            return;
        }

        var uiLineupView = SeasonLineupViewBoxUI.Open(
                                                seasonMgr.playRoster,
                                                seasonMgr.matchDataMgr.userTeamInfo, seasonMgr.userTeam);
        if (null != uiLineupView)
        {
            // The lineup view's change button comes back through OnClick_ChangeLineup, so its
            // match-playing check and confirmation still apply.
            uiLineupView.onChangeLineup = OnClick_ChangeLineup;
            uiLineupView.onRecoveryCondition  = OnRecoveryCondition;
            uiLineupView.onRecoveryStamina    = OnRecoveryStamina;
        }
    }
    

    /// <summary>
    /// Only forwards the event; recovery is carried out by whoever subscribes to
    /// onRecoveryCondition.
    /// </summary>
    private void OnRecoveryCondition(List<int> uIDs, int _uID)
    {
        if (null != onRecoveryCondition)
            onRecoveryCondition(uIDs, _uID);
    }
    private void OnRecoveryStamina(List<int> uIDs, int _uID)
    {
        if (null != onRecoveryStamina)
            onRecoveryStamina(uIDs, _uID);
    }

    // ------------------------------------------------------------------ //

    /// <summary>
    /// 선수 정보
    /// </summary>
    public class SeasonMatchWaitingTeamInfo
    {
        /// <summary>
        /// Wraps one team's panel subtree. Its widgets are found by child name under the root and
        /// may each be null.
        /// </summary>
        public GameObject gameObject { get; private set; }
        public Transform transform { get { return (null != gameObject) ? gameObject.transform : null; } }

        public dgOnUIEventArg1 onPlayerDetail;
        private Unit.TeamInfoUI uiTeamInfo;
        private UILabel label_FieldType;
        private UISprite sprite_TeamColor;
        private UISprite sprite_MyTeam;
        private UILabel label_Rank;

        private DualCardItem uiCardItem;

        private Match.TeamInfo teamInfo;


        private Unit.PlayerRecordUI            uiPitcherRecord = null;


        public SeasonMatchWaitingTeamInfo(GameObject root, GameObject uiPrefab)
        {
            gameObject = root;

            var goCard = GameObjectUtil.FindChildByName(gameObject, "PlayerCard");
            if (null != goCard)
            {
                // The card is built from uiPrefab under the "PlayerCard" child. Click id 1 is
                // passed to OnClickCard.
                uiCardItem = UIUtil.GetPrefab<DualCardItem>(goCard, uiPrefab);
                if (uiCardItem != null)
                {
                    uiCardItem.ApplyClickEvent(OnClickCard, 1);
                }
            }

            uiTeamInfo = GameObjectUtil.FindChildComponentByName<Unit.TeamInfoUI>(transform, "TeamGroup");
            uiPitcherRecord = GameObjectUtil.FindChildComponentByName<Unit.PlayerRecordUI>(transform, "RecordGroup");
            label_FieldType = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Label_FieldType");
            sprite_TeamColor = GameObjectUtil.FindChildComponentByName<UISprite>(transform, "Sprite_TeamColor");
            sprite_MyTeam = GameObjectUtil.FindChildComponentByName<UISprite>(transform, "SpriteGx_MyTeam");
            label_Rank = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Label_Rank");
        }

        /// <summary>
        /// The badge depth is chosen from the card side before the flip: 5 while the card shows its
        /// front, 1002 otherwise.
        /// </summary>
        private void OnClickCard(int id)
        {
            sprite_MyTeam.GetComponent<UIWidget>().depth = uiCardItem.isFront ? 5 : 1002;
            uiCardItem.OnSwitch();
        }

        /// <summary>
        /// The starting pitcher is used both for the card and for the record panel.
        /// </summary>
        public void ApplyTeamInfo(Match.TeamInfo teamInfo, Team team)
        {
            this.teamInfo = teamInfo;

            if (null != uiCardItem)
            {
                uiCardItem.Apply(teamInfo.startPitcher);

                // The my-team badge shows only on the user's team panel.
                UIUtil.SetActive(sprite_MyTeam, teamInfo.isUserTeam);
            } 

            if (null != uiTeamInfo)
            {
                uiTeamInfo.Apply(teamInfo);
            }

            SetTeamColor(teamInfo.teamNo);
            SetPitcherRecordInfo(team, teamInfo.startPitcher);
            UIUtil.SetLabel(label_FieldType, GetFieldType(teamInfo.fieldType));
        }

        /// <summary>
        /// Any field type other than Away or Home shows "-".
        /// </summary>
        private string GetFieldType(FieldType eField)
        {
            switch (eField)
            {
                case FieldType.Away:    return Manage.Utility.GetString(900412); //"초";
                case FieldType.Home:    return Manage.Utility.GetString(900413); //"말";
            }
            return "-";
        }

        /// <summary>
        /// A missing team group or colour entry is tolerated, and in that case the previous colour
        /// is kept.
        /// </summary>
        void SetTeamColor(int teamNo)
        {
            TeamGroupData teamGroup = TeamGroupTBL.GetData(teamNo);
            if (teamGroup == null)
                return;
            TeamColorData colorData = TeamColorTBL.GetData(teamGroup.teamMainColorId);
            
            if(colorData != null)
                sprite_TeamColor.color = colorData.color;
        }

        /// <summary>
        /// When team is null, both the record panel and the rank label keep their previous content.
        /// </summary>
        private void SetPitcherRecordInfo(Team team, PlayerBase pitcher)
        {
            if (team != null)
            {
                IRecord record = Season.Utility.GetPlayerRecord(team.teamID, pitcher.uniqueID);

                if (uiPitcherRecord != null)
                {
                    uiPitcherRecord.Apply(record);
                }

                UIUtil.SetLabel(label_Rank, Manage.Utility.GetStringFormat(900414, team.ranking));
            }
        }
    }

    
}
