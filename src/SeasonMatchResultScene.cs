/*
 * Runs the post-match sequence in the season flow as a linear page index: ResultView, RewardPick,
 * RewardView, ResultGrow. Enter wires every child page's callbacks to this scene and opens
 * ResultView. OnNextPage and OnPrevPage step the index, jumping over RewardPick once a reward has
 * been picked. OnChangePage keeps stepping in the same direction when a page reports it has
 * nothing to show. Stepping past ResultGrow calls scene.OnNextRound, and stepping before
 * ResultView shows a message instead. The remaining handlers open popups for other matches, the
 * game record, missions and player detail.
 */
using UnityEngine;
using System.Collections.Generic;

public class SeasonMatchResultScene : SeasonSubScene
{
    /// <summary>
    /// Pages are contiguous from ResultView = 0 to ResultGrow = 3. Navigation uses integer plus and
    /// minus one and treats None and Max as the ends.
    /// </summary>
    public enum Page
    {
        None = -1,

        ResultView,
        RewardPick,
        RewardView,
        ResultGrow,

        Max
    }


    private SeasonMatchResultSceneUI matchResultUI = null;
    private Page currPage = Page.None;
    /// <summary>
    /// True once the reward pick is done. It makes navigation skip RewardPick in both directions.
    /// </summary>
    private bool isRewardPickEnd = false;


    public SeasonMatchResultScene(SeasonScene root)
        : base(root, Type.MatchResult)
    {
    }

    public Page resultPage
    {
        get { return currPage; }
    }

    public override void Enter()
    {
        AppSound.PlayRandomBGM();
        base.Enter();

        seasonMgr.RefreshAwardPlayers(false);

        // Every child page's next button routes to OnNextPage, so page order is decided only here.
        matchResultUI = sceneUI.ActiveMatchResultUI();
        if (null != matchResultUI)
        {
            matchResultUI.uiResultView.onClickNext = OnNextPage;
            matchResultUI.uiResultView.onClickOtherMatchRecord = OnClickOtherMatchResult;
            matchResultUI.uiResultView.onClickGameRecord = OnClickGameRecord;

            matchResultUI.uiRewardPick.onClickNext = OnNextPage;
            matchResultUI.uiRewardPick.onPickItem = OnPickItem;

            matchResultUI.uiRewardView.onClickNext = OnNextPage;
            matchResultUI.uiRewardView.onClickMatchMission = OnClickMatchMissionReward;
            matchResultUI.uiRewardView.onClickSeasonMission = OnClickSeasonMissionReward;

            matchResultUI.uiResultGrow.onClickNext = OnNextPage;
            matchResultUI.uiResultGrow.onClickGrow = OnClickPlayerGrow;
        }


        // Re-entering after a pick, with status MatchResultEx, keeps the pick page skipped.
        isRewardPickEnd = (seasonMgr.status == SeasonStatus.MatchResultEx) ? true : false;
        // force is needed because currPage survives between visits and may already equal
        // ResultView, which would otherwise make OnChangePage return without rebuilding the page.
        OnChangePage(Page.ResultView, true);

        seasonMgr.isOpenRoster = false;

    }

    /// <summary>
    /// The reference is dropped before the UI is deactivated. The top bar's money display is then
    /// refreshed on leaving.
    /// </summary>
    public override void Exit()
    {
        matchResultUI = null;
        sceneUI.InactiveMatchResultUI();
        MainTopUI.RefreshMyMoney();
        base.Exit();
    }

    /// <summary>
    /// Back never leaves the scene directly. It steps one page back or, on the first page, shows a
    /// message, and reports the key as handled.
    /// </summary>
    public override bool OnBack()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        OnPrevPage();
        return true;
    }

    public void OnPrevPage()
    {
        // Example: from RewardView (2), one step back gives RewardPick (1), which becomes
        // ResultView (0) when isRewardPickEnd is set. From ResultView (0) the result is None, so
        // message 910978 is shown.
        var page = (Page)((int)currPage - 1);
        if (page != Page.None)
        {
            if (isRewardPickEnd)
            {
                if (page == Page.RewardPick)
                {
                    page = Page.RewardPick - 1;
                }
            }

            Debug.LogFormat("[SEASON] result page{0} -> {1} Change!", currPage, page);
            OnChangePage(page, false, false);
        }
        else
        {
            MessageUI.Active(910978, 3);
        }
    }

    public void OnNextPage()
    {
        // Example: from ResultView (0), one step forward gives RewardPick (1), which becomes
        // RewardView (2) after a pick. From ResultGrow (3) the result is Max, so the next round
        // starts.
        var page = (Page)((int)currPage + 1);
        if (page != Page.Max)
        {
            if (isRewardPickEnd)
            {
                if (page == Page.RewardPick)
                {
                    page = Page.RewardPick + 1;
                }
            }

            Debug.LogFormat("[SEASON] result page{0} -> {1} Change!", currPage, page);
            OnChangePage(page, false, true);
        }
        else
        {
            scene.OnNextRound(true);
        }
    }

    /// <summary>
    /// Marks the pick done and re-enables the next button, which SeasonMatchRewardPickUI.Apply had
    /// hidden. It then moves the season status to MatchResultEx, so a later Enter also skips the
    /// pick page.
    /// </summary>
    private void OnPickItem()
    {
        isRewardPickEnd = true;
        matchResultUI.uiRewardPick.SetActiveButtonNext(true);
        seasonMgr.OnStatus(SeasonStatus.MatchResultEx);


        // Each draft flag on the user's match reward queues its own mission notice, and both can
        // fire together.
        var userMatchplay = seasonMgr.GetUserMatchPlay();
        if (userMatchplay.matchReward.draftFullGauge)
        {
            //드래프트 게이지 가득참.
            Singleton<MissionNoticeManager>.Inst.AddDraft(MissionNoticeType.eDraftGageFull);
        }
        if (userMatchplay.matchReward.draftTokenFull)
        {
            //드래프트 토큰 한도에 도달.
            Singleton<MissionNoticeManager>.Inst.AddDraft(MissionNoticeType.eDraftDayFull);
        }

    }

    /// <summary>
    /// A request for the current page is ignored unless force is set. currPage is updated before
    /// activation, so a page that returns false is skipped by stepping on from it. Example: moving
    /// forward onto ResultGrow with an empty addExpList makes ActiveResultGrow return false,
    /// OnNextPage then reaches Max, and the next round starts.
    /// </summary>
    private void OnChangePage(Page page, bool force = false, bool next = true)
    {
        if (currPage == page && !force)
        {
            return;
        }

        currPage = page;

        bool bActive = false;
        switch (page)
        {
            case Page.ResultView: bActive = matchResultUI.ActiveResultView(seasonMgr); break;
            case Page.RewardPick: bActive = matchResultUI.ActiveRewardPick(seasonMgr); break;
            case Page.RewardView: bActive = matchResultUI.ActiveRewardView(seasonMgr); break;
            case Page.ResultGrow: bActive = matchResultUI.ActiveResultGrow(seasonMgr); break;
        }

        if(!bActive)
        {
            if(next)
            {
                OnNextPage();
            }
            else
            {
                OnPrevPage();
            }
        }
    }


    /// <summary>
    /// Collects finished matches of this round that do not involve the user, and keeps those whose
    /// home team's group is in the user's league. The box opens only when at least one match
    /// qualifies.
    /// </summary>
    private void OnClickOtherMatchResult()
    {
        var userTeamLeague = seasonMgr.userTeamLeague;

        var lResult = new List<SeasonMatchOtherRecordBoxUI.Result>();

        var matchPlaying = seasonMgr.GetMatchPlaying();
        if (matchPlaying != null)
        {
            foreach (var mp in matchPlaying.roundMatches)
            {
                if (!mp.isUserMatch && mp.IsExitsResult())
                {
                    var result = new SeasonMatchOtherRecordBoxUI.Result();
                    result.awayTeamNo = Manage.Utility.GetTeamNoFromTeamID(mp.awayTeamID);
                    result.homeTeamNo =  Manage.Utility.GetTeamNoFromTeamID(mp.homeTeamID);
                    result.awayScore = mp.matchResult.awayScore;
                    result.homeScore = mp.matchResult.homeScore;
                    result.winPitcherID = mp.matchResult.winPitcherUID;
                    result.losePitcherID = mp.matchResult.losePitcherUID;

                    // The league check looks only at the home team's group data.
                    var teamGroupData = Manage.Utility.GetTeamGroupData(result.homeTeamNo);
                    if(userTeamLeague == teamGroupData.teamLeague)
                    {
                        lResult.Add(result);
                    }

                }
            }

        }

        if (0 < lResult.Count)
        {
            var mBox = SeasonMatchOtherRecordBoxUI.Open(lResult, seasonMgr.roundNumber);
            if (null != mBox)
            {

            }
        }
    }

    /// <summary>
    /// The user's record and the opponent's record are chosen by whether the home team is the
    /// user's team, while the names passed are always away first and then home.
    /// </summary>
    private void OnClickGameRecord()
    {
        var matchPlay = seasonMgr.GetUserMatchPlay();

        var awayTeam = matchPlay.awayTeam;
        var homeTeam = matchPlay.homeTeam;

        var gameSituation = matchPlay.matchResult.gameSituation;
        
        var myTeamRec = homeTeam.isUserTeam
                                                            ? matchPlay.matchResult.homeTeamRecord
                                                            : matchPlay.matchResult.awayTeamRecord;

        var yourTeamRec = homeTeam.isUserTeam
                                                    ? matchPlay.matchResult.awayTeamRecord
                                                    : matchPlay.matchResult.homeTeamRecord;


        // Team names follow the isCYVERA config: English when set, Korean otherwise.
        var language = Config.isCYVERA ? UnitEnum.Language.English : UnitEnum.Language.Korean;


        // Without a game situation no record box opens.
        if (gameSituation != null)
        {
            var mBox = SeasonMatchRecordBoxUI.Open(
                                                                            gameSituation,
                                                                            myTeamRec,
                                                                            yourTeamRec,
                                                                            Manage.Utility.GetTeamNameFromID(awayTeam.teamID,
                                                                                                                                            language,
                                                                                                                                            UnitEnum.Length.Full),
                                                                            Manage.Utility.GetTeamNameFromID(homeTeam.teamID,
                                                                                                                                            language,
                                                                                                                                            UnitEnum.Length.Full),
                                                                            false
                                                                           );
            if(null != mBox)
            {

            }
        }

    }

    private void OnClickMatchMissionReward()
    {
        var mBox = SeasonMatchMissionBoxUI.Open(SeasonMatchMissionBoxUI.Type.Result, seasonMgr.matchMission, seasonMgr.seasonLevel);
        if(null != mBox)
        {

        }
    }

    private void OnClickSeasonMissionReward()
    {
        var mBox = SeasonMatchSeasonMissionBoxUI.Open(seasonMgr.missionMgr);
        if (null != mBox)
        {

        }
    }

    /// <summary>
    /// Unknown unit IDs are ignored. A found card opens the player detail on the Ability tab.
    /// </summary>
    private void OnClickPlayerGrow(int uID)
    {
        var pCard = Manage.Utility.FindPlayerCard(uID);
        if (pCard == null)
        {
            return;
        }

        var pBox = PlayerDetailBoxUI.Open(
                                                                        pCard,
                                                                        null,
                                                                        PlayerDetailBoxUI.Type.Ability,
                                                                        0,
                                                                        0
                                                                        );
        if (null != pBox)
        {

        }
    }

    /// <summary>
    /// The uID argument is not used; the scene is loaded with the fixed arguments shown.
    /// </summary>
    private void OnClickEquip(int uID)
    {
        AppScene.Load(SceneType.TeamManageScene, 10, true);
    }
    private void OnClickPrice(int uID)
    {
        Auction.App.Utility.SearchPlayerOtherScene(uID);
    }
    private void OnClickContract(int uID)
    {
        Manage.App.Recharter.OnRecharterPlayer(uID);
    }
    private void OnClickSkill(int uID)
    {
        Manage.App.PlayerSkill.OnPlayerSkillChange(uID);
    }


}
