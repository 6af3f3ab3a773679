/*
 * Fills the match result panels inherited from MatchResultGroupUI with the teams and GameResult
 * held by OccupyManager's matchDataMgr. Each panel is applied only when its group reports itself
 * valid. The club occupy panel also receives a 0/1/2 code from GetResult, computed from the scores
 * and whether the user's team was home. Button presses reach the owning scene through
 * onClickGameRecord and onClickNext.
 */
using System;
using Club;
using Unit;
using Match;

public class ClubOccupyMatchResultViewUI : MatchResultGroupUI
{
    #region EDITOR
    [UnityEngine.SerializeField]
    protected StringUIs                 stringUIs;
    #endregion    // EDITOR

    #region DELEGATE
    public Action                       onClickGameRecord;

    public Action                       onClickNext;
    #endregion // DELEGATE

    #region OVERRIDE
    public override void Init()
    {
        base.Init();
        // The fixed labels at slots 0 and 1 of stringUIs are set once here, not on each Apply.
        StringUIs.SetLabel( this.stringUIs, 0,       970670, null );
        StringUIs.SetLabel( this.stringUIs, 1,       970671, null );
    }

    public override void Clear()
    {
        // Delegates are dropped before base cleanup, so a cleared view keeps no references to the
        // handlers that were wired to it.
        onClickGameRecord   = null;
        onClickNext         = null;
        base.Clear();
    }
    #endregion // OVERRIDE

    #region BASE
    /// <summary>
    /// Always returns true; panels whose groups are not valid are skipped, not reported.
    /// </summary>
    public bool Apply(OccupyManager occupyMgr)
    {
        Match.TeamInfo awayTeam             = occupyMgr.matchDataMgr.teamMgr.awayTeam;
        Match.TeamInfo homeTeam             = occupyMgr.matchDataMgr.teamMgr.homeTeam;
        Match.GameResult matchResult        = occupyMgr.matchDataMgr.gameResult;
        bool isUserHome                     = homeTeam.isUserTeam;

        if( this.groupResultBoard.isValid )
        {
            //팀 승패 계산
            this.groupResultBoard.uiObject.Apply( awayTeam, homeTeam, matchResult.gameScore, null, false);
        }

        if( this.groupScoreBoard.isValid )
        {
            this.groupScoreBoard.uiObject.Apply( awayTeam, homeTeam, matchResult.gameScore, false);
        }

        if( this.groupPitcherRec.isValid )
        {
            // 선발 승무패
            this.groupPitcherRec.uiObject.Apply( matchResult, homeTeam.isUserTeam);
        }

        if( this.groupClubOccupyResult.isVaild )
        {
            this.groupClubOccupyResult.uiObject.Apply( occupyMgr.matchInfo.resultInfo, GetResult( matchResult.awayScore, matchResult.homeScore, isUserHome ));
        }

        return true;
    }

    /// <summary>
    /// 0 : 승리, 1 : 동점, 2 : 패배
    /// </summary>
    int GetResult( int awayScore, int homeScore, bool isHome )
    {
        // res is away minus home. For example, away 3 and home 1 give res 2, which returns 0 when
        // isHome is true and 2 when it is false. Away 1 and home 3 give -2, which returns 2 and 0
        // respectively.
        int res = awayScore - homeScore;
        // 동점
        if( 0 == res )
            return 1;

        if( isHome )
            return 0 < res ? 0 : 2;

        return 0 < res ? 2 : 0;
    }
    #endregion // BASE

    #region CALLBACK
    public void OnClickGameRecord()
    {
        if( null != onClickGameRecord )
            onClickGameRecord();
    }

    public void OnClickNext()
    {
        if( null != onClickNext )
            onClickNext();
    }
    #endregion  // CALLBACK

}
