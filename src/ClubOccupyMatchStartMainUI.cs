/*
 * Drives the main panel of an occupation match start screen. It shows both teams with a
 * starting-pitcher card, the occupation round number, the remaining occupation time, the stadium
 * name and the opponent's win reward points. Init resets the state. Apply must run after match
 * data is loaded: ApplyTeam fills both TeamInfo blocks, and ApplyMatchInfo resolves the user's
 * Occupy from the stadium their club submitted to. After that, Update refreshes the remaining-time
 * label every frame from that Occupy. RefreshVersusTimer is called from outside to drive the
 * separate control timer.
 */
using UnityEngine;
using System;

public class ClubOccupyMatchStartMainUI : UIBase
{
    private enum UIs
    {
        TitleText,
        RemainTimeText,
        SubmitWeekText,
        StadiumPointText,
    }

    [SerializeField]
    Unit.StringUIs          unit_Strings;

    [SerializeField]
    UILabel                 label_RemainTime;

    [SerializeField]
    UILabel                 label_WeeklyNo;

    [SerializeField]
    UILabel                 label_WinnerPoint;

    [SerializeField]
    UILabel                 label_StadiumName;      // 점령중인 구장 이름

    [SerializeField]
    GameObject              prefab_Card;

    [SerializeField]
    TeamInfo                ui_AwayTeam;

    [SerializeField]
    TeamInfo                ui_HomeTeam;

    [SerializeField]
    ControlTimerUI          ui_ControlTimer;

    public ClubManager      clubMgr             { get { return Singleton<ClubManager>.Inst; } }
    public Club.OccupyManager    occupyMgr      { get { return clubMgr.occupyMgr; } }
    public Match.DataManager matchMgr           { get { return occupyMgr.matchDataMgr; } }

    public float            startTime           { get; private set; }   // 해당 시간 이후 경기 시작
    public Club.Occupy      occupy              { get; private set; }   // 점령 정보


    #region Public

    public override void Init()
    {
        base.Init();

        if (null != ui_ControlTimer)
        {
            ui_ControlTimer.Init();
        }
        this.startTime = 5.0f;
        // With no Occupy set, the timer and round labels show "-" until Apply resolves one.
        this.occupy = null;

        ApplyString();
    }
    //------------------------------------------------------------------------------------
    public override void Clear()
    {
        // Dropping the Occupy here makes later Update calls show "-" in the time label.
        occupy = null;
        base.Clear();
    }
    //------------------------------------------------------------------------------------
    public void Update()
    {
        // Called by Unity every frame, so the remaining-time label counts down while the panel is
        // active.
        RefreshOccupyTimer();
    }
    //------------------------------------------------------------------------------------
    public void Apply()
    {
        ApplyTeam();
        ApplyMatchInfo();
    }

    #endregion

    #region Private

    private void ApplyTeam()
    {
        if (null != ui_AwayTeam)
        {
            ui_AwayTeam.ApplyTeamInfo(matchMgr.teamMgr.GetTeam(FieldType.Away), prefab_Card);
        }

        if (null != ui_HomeTeam)
        {
            ui_HomeTeam.ApplyTeamInfo(matchMgr.teamMgr.GetTeam(FieldType.Home), prefab_Card);
        }
    }

    private void ApplyMatchInfo()
    {
        // Occupy is null when the user has no club. Otherwise it is whatever At returns for the
        // club's submitted stadium ID. The timer and round labels both handle a null result by
        // showing "-".
        occupy                  = (null == occupyMgr.myClub ? null : occupyMgr.At(occupyMgr.myClub.submitStadiumID));

        // Must follow the assignment above, because both calls read the Occupy just resolved.
        RefreshOccupyTimer();
        ApplyTurningCount();

        if (null != label_StadiumName)
        {
            // Shows "-" when the user has no club, like the timer and round number.
            UIUtil.SetLabel(label_StadiumName, (null == occupyMgr.myClub ? "-" : Manage.Utility.GetStringFormat(970366, Club.Utility.GetStadiumName(occupyMgr.myClub.submitStadiumID))));
        }

        if (null != label_WinnerPoint)
        {
            Club.OccupyUser     opUser  = null;

            // The reward shown is the opponent's. If the user's side is home, the away team's
            // player is looked up in the away club's party, and the other way round otherwise.
            if (occupyMgr.matchInfo.IsHomeTeam())
            {
                opUser      = occupyMgr.matchInfo.awayClub.party.At(matchMgr.teamMgr.awayTeam.userCode);
            }
            else
            {
                opUser      = occupyMgr.matchInfo.homeClub.party.At(matchMgr.teamMgr.homeTeam.userCode);
            }

            // A missing opponent still shows 0 points. The error is logged only after the label is
            // set.
            UIUtil.SetLabel(label_WinnerPoint, Manage.Utility.GetStringFormat(970710, (null != opUser ? opUser.rewardPoint.win : 0)) );

            if(opUser == null )
            {
                Debug.LogError("User null !!" );
            }
        }
    }
    private void ApplyString()
    {
        Unit.StringUIs.SetLabel(unit_Strings, (int)UIs.TitleText            , 970106);
        Unit.StringUIs.SetLabel(unit_Strings, (int)UIs.RemainTimeText       , 970360);// 남은 시간
        Unit.StringUIs.SetLabel(unit_Strings, (int)UIs.SubmitWeekText       , 970361);// 점령 차시
        Unit.StringUIs.SetLabel(unit_Strings, (int)UIs.StadiumPointText     , 970362);// 구장 점령 보상 포인트
    }

	private	void	ApplyTurningCount()
	{
		if (null != label_WeeklyNo)
		{
			if (null != occupy)
			{
				UIUtil.SetLabel(label_WeeklyNo, Manage.Utility.GetStringFormat(970626, occupy.turningCount));
			}
			else
			{
				UIUtil.SetLabel(label_WeeklyNo, "-");
			}
		}
	}
    //------------------------------------------------------------------------------------
    private void RefreshOccupyTimer()
    {
        if (null != label_RemainTime)
        {
            if (null != occupy)
            {
                // occupy.ingTimer is turned into a countdown string, which is then placed into the
                // 970647 format.
                string strTimer = Club.Utility.ToExpireTimerString(occupy.ingTimer);
                UIUtil.SetLabel(label_RemainTime, Manage.Utility.GetStringFormat(970647, strTimer));
            }
            else
            {
                UIUtil.SetLabel(label_RemainTime, "-");
            }
        }
    }

    public void RefreshVersusTimer(float time)
    {
        if (null == ui_ControlTimer)
        {
            return;
        }

        // The control timer receives the value as given; this panel does not store or clamp it.
        ui_ControlTimer.Apply(time);
    }

    #endregion

    //------------------------------------------------------------------------------------
    [Serializable]
    public class TeamInfo
    {
        public GameObject               root_CardObject;
        public Unit.TeamInfoUI          unit_TeamInfo;

        /// <summary>
        /// Hidden from the Inspector because the card is created at runtime by AttachCard rather
        /// than assigned.
        /// </summary>
        [HideInInspector]
        public PlayerCardUI             item_CardUI;

        //------------------------------------------------------------------------------------
        public void ApplyTeamInfo(Match.TeamInfo teamInfo, GameObject prefab)
        {
            ApplyTeamInfo(teamInfo);
            // The card shows the team's starting pitcher.
            AttachCard(prefab, teamInfo.startPitcher);
        }

        public void AttachCard(GameObject prefab, PlayerBase playerBase)
        {
            // The card prefab is instantiated under root_CardObject only once. Later calls reuse
            // the same card and only re-apply the player. Without a root object no card is made
            // and nothing is applied.
            if (null == item_CardUI && null != root_CardObject)
            {
                item_CardUI = UIUtil.GetPrefab<PlayerCardUI>(root_CardObject, prefab);
            }

            if (null != item_CardUI)
            {
                item_CardUI.Apply(playerBase);
            }
        }
        //------------------------------------------------------------------------------------
        public void ApplyTeamInfo(Match.TeamInfo teamInfo)
        {
            if (null == unit_TeamInfo || null == teamInfo)
            {
                return;
            }

            unit_TeamInfo.Apply(teamInfo, false);
        }
    }
}
