/*
 * Result screen for a turn-versus match. Init fills four fixed captions, and Apply passes the away
 * team, the home team and the game result from the manager to each result group the base class
 * provides. The three click handlers forward button presses to delegates that the owning sub-scene
 * sets after the UI is activated.
 */
using UnityEngine;
public class TurnVersusMatchResultViewUI : MatchResultGroupUI
{
    #region Component
    [SerializeField] private Unit.StringUIs stringUIs;


    #endregion Component

    #region Property
    public dgOnUIEvent onClickGradeInfo { get; set; } = null;

    public dgOnUIEvent onClickGameRecord { get; set; } = null;

    public dgOnUIEvent onClickNext { get; set; } = null;

    #endregion Property

    #region Interface

    public override void Init()
    {
        base.Init();

        // Set Static UIs.
        StaticUIs();
    }

    public override void Clear()
    {
        base.Clear();
    }
    #endregion Interface

    #region Callback
    private void StaticUIs()
    {
        Unit.StringUIs.SetLabel(stringUIs, 0, 915009);//Next
        Unit.StringUIs.SetLabel(stringUIs, 1, 915029);//Grade Info
        Unit.StringUIs.SetLabel(stringUIs, 2, 912058);//Game Record
        Unit.StringUIs.SetLabel(stringUIs, 3, 900081);//Result popup
    }

    /// <summary>
    /// Each group is filled only when its isValid flag is set, so a prefab without one of the
    /// groups still works. The result and score boards take both teams in away-then-home order.
    /// </summary>
    public void Apply(TurnVersusManager turnVsMgr)
    {
        Match.TeamInfo awayTeamInfo     = turnVsMgr.matchDataMgr.teamMgr.awayTeam;
        Match.TeamInfo homeTeamInfo     = turnVsMgr.matchDataMgr.teamMgr.homeTeam;
        Match.GameResult gameResult     = turnVsMgr.matchDataMgr.gameResult;

        bool bWatch                     = turnVsMgr.matchDataMgr.isWatch;

        if (groupResultBoard.isValid)
        {
            groupResultBoard.uiObject.Apply(awayTeamInfo, homeTeamInfo, gameResult.gameScore, null, bWatch);
        }

        if (groupScoreBoard.isValid)
        {
            groupScoreBoard.uiObject.Apply(awayTeamInfo, homeTeamInfo, gameResult.gameScore);
        }
        
        if (groupPitcherRec.isValid)
        {
            // The pitcher record is told whether the home team is the user's team, so it can pick
            // which side's pitchers to show.
            groupPitcherRec.uiObject.Apply(gameResult, homeTeamInfo.isUserTeam);
        }

        if (groupVersusGrade.isValid)
        {
            groupVersusGrade.uiObject.Apply(turnVsMgr);
        }
    }

    /// <summary>
    /// Each handler checks its delegate first, so a button pressed before a delegate is assigned
    /// does nothing.
    /// </summary>
    public void OnClickGradeInfo()
    {
        if(onClickGradeInfo != null) onClickGradeInfo();
    }

    public void OnClickGameRecord()
    {
        if(onClickGameRecord != null) onClickGameRecord();
    }

    public void OnClickNext()
    {
        if(onClickNext != null) onClickNext();
    }

    #endregion Callback
}
