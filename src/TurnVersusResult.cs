/*
 * MatchResult sub-scene that shows the result UI after a turn-versus match. Enter activates the
 * scene's result UI, wires its Next, Grade Info and Game Record buttons to this class, and forces
 * the result page to render. Exit hides the UI again. The object is created once by the scene
 * manager and reused, so currPage keeps its value across visits.
 */
using Manage;
public class TurnVersusResult : TurnVersusSubScene
{
    /// <summary>
    /// Only ResultView is a real page. None and Max are bounds, and Max is the starting value of
    /// currPage.
    /// </summary>
    public enum Page
    {
        None       = -1,
        ResultView = 0,

        Max,
    }

    private TurnVersusResultUI          matchResultUI   = null;
    private Page                        currPage        = Page.Max;
    public TurnVersusResult.Page resultPage { get { return currPage; } }

    public            TurnVersusResult(TurnVersusScene root, bool bRootScene, bool bBackScene) : 
        base(root, TurnVersusSubScene.Type.MatchResult, bRootScene, bBackScene)
    {
    }

    /// <summary>
    /// The callbacks are wired only if the cast to TurnVersusResultUI succeeds. OnChangePage still
    /// runs either way, and it calls into matchResultUI without a check.
    /// </summary>
    public override void Enter()
    {
        base.Enter();

        AppScene.Change((int)sceneType);
        
        matchResultUI = sceneUI.ActiveUI(TurnVersusSubScene.Type.MatchResult) as TurnVersusResultUI;

        if(null != matchResultUI)
        {
            matchResultUI.uiResultView.onClickNext      = OnNextPage;
            matchResultUI.uiResultView.onClickGradeInfo = OnClickGradeInfo;
            matchResultUI.uiResultView.onClickGameRecord = OnClickGameRecord;
        }

        // The page is forced because currPage still holds ResultView from an earlier visit.
        // Without force, a second Enter would return early and show stale data.
        OnChangePage(Page.ResultView, true);

        MainBottomUI.Active(MainBottomUI.Type.Default, Utility.GetString(915050), null);//Versus
    }

    public override void Exit()
    {
        sceneUI.InActiveUI(TurnVersusSubScene.Type.MatchResult);
        matchResultUI = null;
        
        base.Exit();
    }

    /// <summary>
    /// Asks the scene to change state to MatchResult and reports the back press as handled, so the
    /// back key never falls through to the default handling.
    /// </summary>
    public override bool OnBack()
    {
        scene.StateChange(TurnVersusSubScene.Type.MatchResult);
        return true;
    }

    private void OnNextPage()
    {
        scene.StateChange(TurnVersusSubScene.Type.Main);
    }

    /// <summary>
    /// The call returns early when the page is unchanged, unless force is set. currPage is updated
    /// before the page is built.
    /// </summary>
    private void OnChangePage(TurnVersusResult.Page page, bool force = false)
    {
        if(currPage == page && !force) return;

        currPage = page;

        switch(page)
        {
            case Page.ResultView:
        {
            bool bResult = matchResultUI.ActiveResultView(turnVsMgr);
            if(!bResult)
            {
                
            }
        }
        break;
        }
    }

    private void OnClickGradeInfo()
    {
        TurnVersusGradeInfoBoxUI.Open();
    }

    /// <summary>
    /// The user's own record is always passed first and the opponent's second. So if the user is
    /// the away team, awayTeamRecord goes first; otherwise homeTeamRecord goes first. The final
    /// true takes the place where the match-info path passes isMatchEnd.
    /// </summary>
    private void OnClickGameRecord()
    {
        if(turnVsMgr.matchDataMgr.teamMgr.awayTeam.isUserTeam)
            TurnVersusHistoryBoxUI.Open(turnVsMgr.matchDataMgr.gameResult.awayTeamRecord, turnVsMgr.matchDataMgr.gameResult.homeTeamRecord,
                turnVsMgr.matchDataMgr.gameResult, turnVsMgr.matchDataMgr.teamMgr.awayTeam, turnVsMgr.matchDataMgr.teamMgr.homeTeam, true);
        else
            TurnVersusHistoryBoxUI.Open(turnVsMgr.matchDataMgr.gameResult.homeTeamRecord, turnVsMgr.matchDataMgr.gameResult.awayTeamRecord,
                turnVsMgr.matchDataMgr.gameResult, turnVsMgr.matchDataMgr.teamMgr.awayTeam, turnVsMgr.matchDataMgr.teamMgr.homeTeam, true);
    }
}
