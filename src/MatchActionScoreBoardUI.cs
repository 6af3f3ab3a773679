/*
 * Draws the match scoreboard: each team's symbol, score and connection marks, the inning with a
 * top/bottom highlight, ball/strike/out lamps, the occupied bases and the current pitcher's pitch
 * count. Nested serializable classes hold the widgets for each area; each has an Apply that writes
 * values and a Clear that drops the widget references. As an IGameStateUI it shows itself only
 * during the in-play states and fills every area through Apply when it enters one. The
 * "OnRefreshScoreBoard" event attached in Init calls Refresh, which updates the inning, count and
 * base areas but not the team scores. All values are read live from GameManager through
 * Match.Instance on each call.
 */
using UnityEngine;
using Match;


public class MatchActionScoreBoardUI : UIBase, IGameStateUI
{
    [System.Serializable]
    public class TeamScore
    {
        public Unit.TeamInfoUI unit_TeamInfo;   // 팀 정보
        public UILabel label_Score;             // 득점

        public OtherTeamInfoUI uiOtherTeamInfo;

        /// <summary>
        /// Returns at once for a null team. Both the symbol kind and the player-icon flag follow
        /// Config.isSYVIZO. isWatch goes to the user-team marker and also stops the other-team
        /// marks from being updated.
        /// </summary>
        public void Apply(Team team, int score, bool isWatch = false)
        {
            if (team == null) return;

            if (unit_TeamInfo != null)
            {
                var SymbolType = Config.isSYVIZO == true ? UnitEnum.TeamSymbol.SIMPLE_SYVIZO : UnitEnum.TeamSymbol.SIMPLE_OSEN;
                var isPlayerIcon = Config.isSYVIZO == true ? true : false;

                unit_TeamInfo.SetTeamSymbolFromTeamID(team.teamInfo.teamID, SymbolType, isPlayerIcon); // symbol
                unit_TeamInfo.SetTeamSymbolColorFromTeamID(team.teamInfo.teamID, 1.0f); // symbol color
                unit_TeamInfo.SetIsUserTeam(team.teamInfo.isUserTeam, isWatch); // user marker
            }

            if (label_Score != null)
            {
                UIUtil.SetLabel(label_Score, score.ToString());
            }

            // In a watched game the disconnect, view and AI marks are left as they were, not
            // recalculated.
            if (uiOtherTeamInfo != null && isWatch == false)
            {
                uiOtherTeamInfo.Apply(team);
            }
        }

        public void Clear()
        {
            unit_TeamInfo = null;
            label_Score = null;
        }

        /// <summary>
        /// Maps a status to an icon name: Disconnect gives "Disconnect", View gives "AI", the five
        /// active states give "Play", and any other status gives "None".
        /// </summary>
        private string GetPlayerStatusIconName(MatchPlayerStatus status)
        {
            switch (status)
            {
                case MatchPlayerStatus.Disconnect:
                    return "Disconnect";

                case MatchPlayerStatus.Init:
                case MatchPlayerStatus.Ready:
                case MatchPlayerStatus.Loading:
                case MatchPlayerStatus.Wait:
                case MatchPlayerStatus.Play:
                    return "Play";

                case MatchPlayerStatus.View:
                    return "AI";
            }

            return "None";
        }
    }

    // 접속 끊김 처리를 하기 위한 색상 변경을 하는데 현재 스크립트가 팀 정보 묶음으로 되어있어
    // 내부에 추가로 클래스를 만든다.
    [System.Serializable]
    public class OtherTeamInfoUI
    {
        public UISprite sprite_DisconnectMark;  // 투수나 타자가 아닌 사람들에게 표시될 연결 끊김 마크
        public UISprite sprite_ViewMark;        // 관전 중인 게임 마크
        public UILabel label_AI;                // 혼자 남아있을 때 표시하는 AI 텍스트


        /// <summary>
        /// Each widget is switched from the team's matchPlayerState. For an opponent in Disconnect,
        /// the disconnect mark and the AI label show and the label gets DISABLE_TEXT3. For View,
        /// the view mark and the AI label show in TEXT3. For Play, all three are hidden. The own
        /// team never shows any of them.
        /// </summary>
        public void Apply(Team team)
        {
            UIUtil.SetActive(sprite_DisconnectMark, IsDisconnectMark(team));
            UIUtil.SetActive(sprite_ViewMark, IsViewMark(team));
            UIUtil.SetActive(label_AI, IsActiveAI(team));
            UIUtil.SetColor(label_AI, GetAILabelColor(team));
        }

        private bool IsDisconnectMark(Team team)
        {
            // 자신은 무조건 표시하지 않는다.
            if (team.isMyTeam == true)
                return false;

            // 연결 끊김 상태가 아닐 때는 표시하지 않는다.
            if (team.matchPlayerState != MatchPlayerStatus.Disconnect)
                return false;

            return true;
        }

        private bool IsViewMark(Team team)
        {
            // 자신은 무조건 표시하지 않는다.
            if (team.isMyTeam == true)
                return false;

            // 관전 중인 상태가 아닐 때는 표시하지 않는다.
            if (team.matchPlayerState != MatchPlayerStatus.View)
                return false;

            return true;
        }

        /// <summary>
        /// The AI label shows for an opponent that is either disconnected or viewing, so it appears
        /// alongside whichever of the two marks is on.
        /// </summary>
        private bool IsActiveAI(Team team)
        {
            // 자신은 무조건 표시하지 않는다.
            if (team.isMyTeam == true)
                return false;

            switch (team.matchPlayerState)
            {
                case MatchPlayerStatus.Disconnect:
                case MatchPlayerStatus.View:
                    return true;
                   
                default:
                    return false;
            }    
        }

        /// <summary>
        /// The color is set even while the label is hidden. A status outside the listed cases falls
        /// back to white.
        /// </summary>
        private Color GetAILabelColor(Team team)
        {
            switch (team.matchPlayerState)
            {
                case MatchPlayerStatus.Disconnect:
                    return ContentsColorTBL.GetColor(ContentsColorTBL.TYPE.DISABLE_TEXT3);

                case MatchPlayerStatus.Init:
                case MatchPlayerStatus.Ready:
                case MatchPlayerStatus.Loading:
                case MatchPlayerStatus.Wait:
                case MatchPlayerStatus.Play:
                case MatchPlayerStatus.View:
                    return ContentsColorTBL.GetColor(ContentsColorTBL.TYPE.TEXT3);
            }

            return Color.white;
        }
    }

    [System.Serializable]
    public class InningInfo
    {
        public UISprite sprite_TopInning;   // 초 or 말 아이콘
        public UISprite sprite_BotInning;   // 초 or 말 아이콘
        public UILabel label_Inning;        // 이닝
        public UIToggle[] toggle_Balls;     // 볼
        public UIToggle[] toggle_Strikes;   // 스트라이크
        public UIToggle[] toggle_Outs;      // 아웃

        /// <summary>
        /// Each lamp group lights its first count entries. For example, with bCount 2,
        /// toggle_Balls[0] and [1] are set on and the rest off. A count larger than the array
        /// lights all of them, and zero or a negative count lights none.
        /// </summary>
        public void Apply(int inning, bool bTopInning, int bCount, int sCount, int oCount)
        {
            // 이닝
            if (label_Inning != null)
            {
                UIUtil.SetLabel(label_Inning, inning);
            }

            // 초 or 말
            if (sprite_TopInning != null && sprite_BotInning != null)
            {
                // Color_07 marks the half being played and Color_08 the other. Both sprites must
                // be assigned, or neither is recolored.
                UIUtil.SetColor(sprite_TopInning, bTopInning ? CustomColor.Color_07 : CustomColor.Color_08);
                UIUtil.SetColor(sprite_BotInning, !bTopInning ? CustomColor.Color_07 : CustomColor.Color_08);
            }

            // 볼
            ApplyCount(ref toggle_Balls, bCount);

            // 스트라이크
            ApplyCount(ref toggle_Strikes, sCount);

            // 아웃
            ApplyCount(ref toggle_Outs, oCount);
        }

        private void ApplyCount(ref UIToggle[] toggles, int count)
        {
            if (toggles != null)
            {
                for (int i = 0; i < toggles.Length; i++)
                {
                    if (toggles[i] != null)
                    {
                        // An index below count turns the lamp on. Null entries are skipped without
                        // shifting the lamps after them.
                        toggles[i].Set(i < count, true);
                    }
                }
            }
        }

        public void Clear()
        {
            sprite_TopInning = null;
            sprite_BotInning = null;
            label_Inning = null;
            toggle_Balls = null;
            toggle_Strikes = null;
            toggle_Outs = null;
        }
    }

    [System.Serializable]
    public class BaseInfo
    {
        public UILabel label_BallCount;     // 투수가 던진 볼 수
        public UIToggle[] toggle_Bases;     // 주자의 위치

        /// <summary>
        /// toggle_Bases[0], [1] and [2] are first, second and third base. When the array is
        /// assigned it must hold at least three elements, because those indices are read without a
        /// length check.
        /// </summary>
        public void Apply(bool bFB, bool bSB, bool bTB, int ballCount)
        {
            if (label_BallCount != null)
            {
                UIUtil.SetLabel(label_BallCount, ballCount.ToString());
            }

            if (toggle_Bases != null)
            {
                if (toggle_Bases[0] != null)
                {
                    toggle_Bases[0].Set(bFB, true);
                }

                if (toggle_Bases[1] != null)
                {
                    toggle_Bases[1].Set(bSB, true);
                }

                if (toggle_Bases[2] != null)
                {
                    toggle_Bases[2].Set(bTB, true);
                }
            }
        }

        public void Clear()
        {
            label_BallCount = null;
            toggle_Bases = null;
        }
    }


    [SerializeField]
    private TeamScore item_AwayTeam;  // 원정 팀 정보
    [SerializeField]
    private TeamScore item_HomeTeam;  // 홈 팀 정보
    [SerializeField]
    private InningInfo item_Innings;  // 이닝
    [SerializeField]
    private BaseInfo item_Bases;      // 루상 정보

    private GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    private PlayerManager playerMgr { get { return gameMgr.playerMgr; } }
    private GameInfo    gameInfo { get { return gameMgr.gameInfo; } }
    private GameScore   gameScore { get { return gameMgr.gameInfo.gameScore; } }
    private Team        awayTeam { get { return gameMgr.awayTeam; } }
    private Team        homeTeam { get { return gameMgr.homeTeam; } }
    /// <summary>
    /// Read on each call from the defense team, so the pitch count shown belongs to whoever is
    /// pitching at that moment.
    /// </summary>
    private Player      pitcher { get { return gameMgr.defenseTeam.pitcher; } }

    #region 함수
    public override void Init()
    {
        base.Init();
        gameMgr.gameInterface.AttachDelegate("OnRefreshScoreBoard", this.Refresh);
    }

    public override void Clear()
    {
        if (item_AwayTeam != null)
        {
            item_AwayTeam.Clear();
            item_AwayTeam = null;
        }

        if (item_HomeTeam != null)
        {
            item_HomeTeam.Clear();
            item_HomeTeam = null;
        }

        if (item_Innings != null)
        {
            item_Innings.Clear();
            item_Innings = null;
        }

        if (item_Bases != null)
        {
            item_Bases.Clear();
            item_Bases = null;
        }

        base.Clear();
    }

    /// <summary>
    /// Full redraw, including both teams' symbols and scores; the watch flag comes from gameMgr.
    /// </summary>
    public void Apply()
    {
        if (item_AwayTeam != null)
        {
            item_AwayTeam.Apply(awayTeam, gameScore.awayScore, gameMgr.isWatch);
        }

        if (item_HomeTeam != null)
        {
            item_HomeTeam.Apply(homeTeam, gameScore.homeScore, gameMgr.isWatch);
        }

        if (item_Innings != null)
        {
            // Only InningType.Top counts as the top half; every other value highlights the bottom
            // sprite.
            bool isTop = gameScore.inningType == InningType.Top ? true : false;
            item_Innings.Apply(gameScore.inning, isTop, gameInfo.ballCount, gameInfo.strikeCount, gameInfo.outCount);
        }

        if (item_Bases != null)
        {
            playerMgr.IsEmptyRunner();
            // A base shows occupied when PlayerManager returns a player for that runner position.
            item_Bases.Apply(playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B) != null ? true : false,
                             playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B) != null ? true : false,
                             playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B) != null ? true : false,
                             pitcher.playerBase.pitchCount);
        }
    }

    /// <summary>
    /// Same as the inning and base part of Apply. Score and team marks only change when Apply runs,
    /// which happens in OnEnter.
    /// </summary>
    public void Refresh()
    {
        if (item_Innings != null)
        {
            bool isTop = gameScore.inningType == InningType.Top ? true : false;
            item_Innings.Apply(gameScore.inning, isTop, gameInfo.ballCount, gameInfo.strikeCount, gameInfo.outCount);
        }

        if (item_Bases != null)
        {
            playerMgr.IsEmptyRunner();
            item_Bases.Apply(playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B) != null ? true : false,
                             playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B) != null ? true : false,
                             playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B) != null ? true : false,
                             pitcher.playerBase.pitchCount);
        }
    }

    /// <summary>
    /// This params form lets Refresh be attached to the "OnRefreshScoreBoard" delegate; the
    /// arguments are ignored.
    /// </summary>
    public void Refresh(params System.Object[] args)
    {
        Refresh();
    }

    #endregion

    #region Interface
    /// <summary>
    /// In a hidden state Apply is skipped, so the board only redraws fully when it enters a visible
    /// state.
    /// </summary>
    public void OnEnter(StateType state)
    {
        SetActive(state);

        if (!isActive)
            return;

        Apply();
    }

    public void OnUpdate(StateType state)
    {
    }

    public void OnExit(StateType state)
    {
    }

    /// <summary>
    /// The board shows only during the in-play states, and even then it stays hidden during an
    /// intentional walk. For example, PitchAndSteal with isIBB true gives false, and any unlisted
    /// state such as ChangeInning also gives false.
    /// </summary>
    public void SetActive(StateType state)
    {
        bool active = false;
        switch (state)
        {
            // 게임 중
            case StateType.PitchAndSteal:
            case StateType.ThrowWait:
            case StateType.ThrowStart:
            case StateType.Throw:
            case StateType.Hit:
            case StateType.ThrowEnd:
            case StateType.Hold:
            case StateType.Control:
            case StateType.ControlEnd:
            case StateType.TurnEnd:
                active = (gameInfo.isIBB || gameInfo.turnResult == TurnResult.IntentionalWalk) ? false : true;
                break;
        }
        SetActive(active);
    }
    #endregion
}
