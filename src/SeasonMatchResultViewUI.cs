/*
 * Result summary page. Apply checks the user's match data, fills each board group inherited from
 * MatchResultGroupUI, and records the match MVP when that player belongs to the user's team. The
 * next button opens the MVP box first when an MVP was recorded; that box's OK button then
 * continues to onClickNext. Without an MVP, the next button calls onClickNext directly.
 */
using UnityEngine;

public class SeasonMatchResultViewUI : MatchResultGroupUI
{
    [SerializeField] Unit.StringUIs stringUIs;

    public dgOnUIEvent onClickOtherMatchRecord { get; set; }
    public dgOnUIEvent onClickGameRecord { get; set; }
    public dgOnUIEvent onClickNext { get; set; }

    /// <summary>
    /// True only when the latest Apply found the MVP in the user's team.
    /// </summary>
    private bool isMVPUser { get { return (mvp != null) ? true : false; } }

    private PlayerBase mvp = null;
    private int roundNo = 0;
    private bool isAllStar = false;

    public override void Init()
    {
        base.Init();
        Unit.StringUIs.SetLabel(stringUIs, 0, 910903);
        Unit.StringUIs.SetLabel(stringUIs, 1, 912058);
        Unit.StringUIs.SetLabel(stringUIs, 2, 900081);
    }
    public override void Clear()
    {
        onClickOtherMatchRecord = null;
        onClickGameRecord = null;
        onClickNext = null;
        base.Clear();
    }

    public bool Apply(SeasonManager seasonMgr)
    {
        var matchPlay = seasonMgr.GetUserMatchPlay();

        // Missing data logs an error, pauses the editor through Debug.Break and returns false. The
        // scene then skips this page.
        if (matchPlay == null || matchPlay.matchResult == null)
        {
            Debug.LogError("!!!--ERROR--!!! [SEASON] match(a) result view.");
            Debug.Break();
            return false;
        }

        var awayTeam = matchPlay.awayTeam;
        var homeTeam = matchPlay.homeTeam;
        if (awayTeam == null || homeTeam == null)
        {
            Debug.LogError("!!!--ERROR--!!! [SEASON] match(b) result view.");
            Debug.Break();
            return false;
        }

        var matchResult = matchPlay.matchResult;

        // Each group is filled only when valid, so a layout may leave some boards out.
        if (groupResultBoard.isValid)
        {
            groupResultBoard.uiObject.Apply(awayTeam, homeTeam, matchResult.gameScore);
        }

        if (groupScoreBoard.isValid)
        {
            groupScoreBoard.uiObject.Apply(awayTeam, homeTeam, matchResult.gameScore);
        }

        if (groupPitcherRec.isValid)
        {
            groupPitcherRec.uiObject.Apply(matchPlay.matchResult, 
                                                            homeTeam.isUserTeam);
        }

        // The user's team record is chosen by whether the home team is the user's team.
        if (groupMyTeamRec.isValid)
        {
            groupMyTeamRec.uiObject.Apply(911315,
                                                        homeTeam.isUserTeam
                                                            ? matchResult.homeTeamRecord
                                                            : matchResult.awayTeamRecord
                                                       );
        }



        var matchPlaying = seasonMgr.GetMatchPlaying();

        // Reset on every Apply so a previous match's MVP does not carry over.
        mvp = null;
        roundNo = 0;
        isAllStar = matchPlay.isAllStar;


        if (matchPlaying != null)
        {
            if (matchPlaying.mvpRecord != null)
            {
                // The MVP subID is searched only in the user's team. When the home team is the
                // user's team, its result is written last and wins. If FindPlayer returns null, no
                // MVP box appears.
                if (matchPlay.awayTeam != null)
                {
                    if (matchPlay.awayTeam.isUserTeam)
                    {
                        mvp = matchPlay.awayTeam.FindPlayer(matchPlaying.mvpRecord.subID);
                        roundNo = matchPlaying.roundNumber;
                    }
                }

                if (matchPlay.homeTeam != null)
                {
                    if (matchPlay.homeTeam.isUserTeam)
                    {
                        mvp = matchPlay.homeTeam.FindPlayer(matchPlaying.mvpRecord.subID);
                        roundNo = matchPlaying.roundNumber;
                    }
                }


            }

        }


        // Button_Action_1 is hidden for all-star matches.
        UIUtil.SetActive(GameObjectUtil.FindChildByName(gameObject, "Button_Action_1"), !matchPlay.isAllStar);

        return true;
    }

    public void OnClickOtherMatchRecord()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (onClickOtherMatchRecord != null)
        {
            onClickOtherMatchRecord();
        }
    }

    public void OnClickGameRecord()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (onClickGameRecord != null)
        {
            onClickGameRecord();
        }
    }
    public void OnClickNext()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (isMVPUser)
        {
            OpenBoxMVP();
        }
        else if (onClickNext != null)
        {
            onClickNext();
        }
    }

    /// <summary>
    /// With no MVP this goes straight on to the next page.
    /// </summary>
    private void OpenBoxMVP()
    {
        if (mvp != null)
        {
            var ui = SeasonMatchResultMVPBoxUI.Open(mvp, roundNo, isAllStar, OnClickMVPOk);
            return;
        }

        OnClickMVPOk();
    }

    private void OnClickMVPOk()
    {
        if (onClickNext != null) onClickNext();
    }

}
