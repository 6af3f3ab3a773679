/*
 * Keeps the match score board, the ball/strike/out indicators and the opponent connection markers
 * current during play. Init registers Refresh with the game interface under "OnRefreshScoreBoard"
 * and does a full Apply. Later updates come through that delegate or OnEnter and refresh only
 * scores, counts and markers. isRepositionNow makes the board reset its position on the first
 * Apply or Refresh, and again after each ChangeInningEnd state.
 */
using UnityEngine;

public class GameSimulScoreBoardUI : UIBase , Match.IGameStateUI {

    [System.Serializable]
    public class OtherTeamInfoUI
    {
        public UISprite sprite_DisconnectMark = null;
        public UISprite sprite_ViewMark = null;
        public UILabel label_AI = null;

        /// <summary>
        /// Marks appear only for a team that is not the user's own. Disconnect shows the disconnect
        /// mark, View shows the view mark, and either state shows the AI label.
        /// </summary>
        public void Apply(Match.Team team)
        {
            UIUtil.SetActive(sprite_DisconnectMark, IsDisconnectMark(team));
            UIUtil.SetActive(sprite_ViewMark, IsViewMark(team));
            UIUtil.SetActive(label_AI, IsActiveAI(team));
            UIUtil.SetColor(label_AI, GetAILabelColor(team));
        }

        bool IsDisconnectMark(Match.Team team)
        {
            if (team.isMyTeam) return false;

            if (team.matchPlayerState != Match.MatchPlayerStatus.Disconnect) return false;

            return true;
        }

        bool IsViewMark(Match.Team team)
        {
            if (team.isMyTeam) return false;

            if (team.matchPlayerState != Match.MatchPlayerStatus.View) return false;

            return true;
        }

        bool IsActiveAI(Match.Team team)
        {
            if (team.isMyTeam) return false;

            switch (team.matchPlayerState)
            {
                case Match.MatchPlayerStatus.Disconnect:
                case Match.MatchPlayerStatus.View:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The color ignores isMyTeam. Disconnect maps to the red table color, the listed live
        /// states map to the white table color, and any other state gets plain Color.white.
        /// </summary>
        Color GetAILabelColor(Match.Team team)
        {
            switch (team.matchPlayerState)
            {
                case Match.MatchPlayerStatus.Disconnect:
                    return ContentsColorTBL.GetColor(ContentsColorTBL.ColorKey.COLORKEY_RED_001);
                case Match.MatchPlayerStatus.Init:
                case Match.MatchPlayerStatus.Ready:
                case Match.MatchPlayerStatus.Loading:
                case Match.MatchPlayerStatus.Wait:
                case Match.MatchPlayerStatus.Play:
                case Match.MatchPlayerStatus.View:
                    return ContentsColorTBL.GetColor(ContentsColorTBL.ColorKey.COLORKEY_WHITE_001);
                default:
                    return Color.white;
            }
        }
    };

    [SerializeField]
    MatchScoreBoardUI match_ScoreBoardUI = null;

    [SerializeField]
    GameInningInfoUI game_InningInfoUI = null;

    [SerializeField]
    OtherTeamInfoUI ui_awayOtherTeamInfo = null;

    [SerializeField]
    OtherTeamInfoUI ui_homeOtherTeamInfo = null;

    /// <summary>
    /// Starts true so the first Apply or Refresh resets the board, is set again on entering
    /// ChangeInningEnd, and is cleared after each reposition.
    /// </summary>
    bool isRepositionNow = true;

    Match.GameManager gameMgr {
        get { return Match.Instance.gameMgr; }
    }

    Match.GameInfo gameInfo {
        get { return gameMgr.gameInfo; }
    }

    Match.GameScore gameScore {
        get { return gameInfo.gameScore; }
    }

    Match.Team awayTeam {
        get { return gameMgr.awayTeam; }
    }

    Match.Team homeTeam {
        get { return gameMgr.homeTeam; }
    }

    public override void Init()
    {
        base.Init();

        gameMgr.gameInterface.AttachDelegate("OnRefreshScoreBoard" , Refresh);
        if(null != match_ScoreBoardUI ) {
            match_ScoreBoardUI.isViewRepos = false;
        }

        Apply();
    }



    /// <summary>
    /// UI갱신.
    /// </summary>
    public void Apply() {
        // Team info, score and watch mode go to the board first. The pending reposition runs next,
        // and the team symbols are set last from the team IDs.
        if(null != match_ScoreBoardUI ) {
            match_ScoreBoardUI.Apply(awayTeam.teamInfo , homeTeam.teamInfo , gameScore , gameMgr.isWatch);
            if(isRepositionNow) {
                Reposition();
                isRepositionNow = false;
            }            
            // The symbol type is 1 when Config.isCYVERA is set and 0 otherwise, and is4BSet is the
            // opposite of isCYVERA.
            bool is4BSet = Config.isCYVERA ? false : true;
            match_ScoreBoardUI.unit_awayTeamInfo.SetTeamSymbolFromTeamID(awayTeam.teamInfo.teamID , (UnitEnum.TeamSymbol)(Config.isCYVERA ? 1 : 0) , is4BSet);
            match_ScoreBoardUI.unit_homeTeamInfo.SetTeamSymbolFromTeamID(homeTeam.teamInfo.teamID , (UnitEnum.TeamSymbol)(Config.isCYVERA ? 1 : 0) , is4BSet);
        }

        if(null != game_InningInfoUI ) {
            game_InningInfoUI.Apply(gameInfo.ballCount , gameInfo.strikeCount , gameInfo.outCount);
        }

        // Opponent markers are updated only when not watching; while watching they keep whatever
        // state they last had.
        if (null != ui_awayOtherTeamInfo && gameMgr.isWatch == false)
        {
            ui_awayOtherTeamInfo.Apply(awayTeam);
        }

        if (null != ui_homeOtherTeamInfo && gameMgr.isWatch == false)
        {
            ui_homeOtherTeamInfo.Apply(homeTeam);
        }
    }

    /// <summary>
    /// 스코어보드UI의 점수만 갱신.
    /// </summary>
    public void Refresh() {
        if(null != match_ScoreBoardUI ) {
            // Unlike Apply, this skips team info and symbols and updates only the scores through
            // RefreshScore. The count and marker updates match Apply.
            match_ScoreBoardUI.RefreshScore( gameScore , false );
            if(isRepositionNow) {
                Reposition();
                isRepositionNow = false;
            }
        }
        if(null != game_InningInfoUI ) {
            game_InningInfoUI.Apply(gameInfo.ballCount , gameInfo.strikeCount , gameInfo.outCount);
        }
        if (null != ui_awayOtherTeamInfo && gameMgr.isWatch == false)
        {
            ui_awayOtherTeamInfo.Apply(awayTeam);
        }

        if (null != ui_homeOtherTeamInfo && gameMgr.isWatch == false)
        {
            ui_homeOtherTeamInfo.Apply(homeTeam);
        }
    }

    /// <summary>
    /// Matches the delegate registered in Init; the arguments are ignored.
    /// </summary>
    public void Refresh(object[] args) {
        Refresh();
    }

    public void Reposition() {
        if(null != match_ScoreBoardUI ) {
            match_ScoreBoardUI.ResetPosition();
            match_ScoreBoardUI.SetDrag(1.0f,1.0f);
        }
    }

    #region UIGameState Implemnet public - Method

    public void OnEnter(Match.StateType state ) {
        
        // Refresh runs before the ChangeInningEnd check, and that state does not activate the
        // board. The flag set below is therefore used by the next Refresh or Apply, not this one.
        SetActive( state );
        if(isActive ) {
            Refresh();
        }
        
        if(state == Match.StateType.ChangeInningEnd ) {
            isRepositionNow = true;
        }
    }


    public void OnUpdate(Match.StateType state ) {
        
    }


    public void OnExit(Match.StateType state ) {

    }

    /// <summary>
    /// 상태에 맞춰 Active설정.
    /// </summary>
    /// <param name="state"></param>
    public void SetActive(Match.StateType state ) {
        bool bActive = false;

        switch(state) {
            case Match.StateType.PitcherAdmission :
            case Match.StateType.BatterAdmission :
            case Match.StateType.PitchAndSteal :
            case Match.StateType.ThrowWait:
            case Match.StateType.ThrowStart:
            case Match.StateType.Throw:
            case Match.StateType.Hit:
            case Match.StateType.ThrowEnd:
            case Match.StateType.Hold:
            case Match.StateType.Control:
            case Match.StateType.ControlEnd:
            case Match.StateType.ChangePlayer : 
                bActive = true;
                break;

            // TurnEnd keeps the current visibility, so the board stays as it was in the previous
            // state. Every unlisted state, including ChangeInning and Pause, hides it.
            case Match.StateType.TurnEnd: bActive = isActive; break;
        }

        SetActive( bActive );
    }

    #endregion UIGameInterface implement public -Method
}
