/*
 * Owns the five child UIs of the result scene in slots indexed by the UI enum. Init creates them
 * all and then hides them. Each public Active* method hides everything, shows the top title for
 * its page, applies data to that one page, and reports whether the page is shown.
 * SeasonMatchResultScene uses a false result to skip the page. Slot order here is independent of
 * SeasonMatchResultScene.Page; ResultGrow is slot 2 here but page 3 there.
 */
using UnityEngine;

public class SeasonMatchResultSceneUI : UIManager
{
    public enum UI
    {
        SeasonTitle,
        ResultView,
        ResultGrow,
        RewardPick,
        RewardView,

        Max
    }


    public SeasonMatchTopTitleUI uiTopTitle { get; private set; } = null;
    public SeasonMatchResultViewUI uiResultView { get; private set; } = null;
    public SeasonMatchRewardPickUI uiRewardPick { get; private set; } = null;
    public SeasonMatchRewardViewUI uiRewardView { get; private set; } = null;
    public SeasonMatchResultGrowUI uiResultGrow { get; private set; } = null;

    public override void Init()
    {
        // The slot array must be sized to UI.Max (5) before base.Init and the Active calls that
        // fill it.
        NewBases((int)UI.Max);
        base.Init();

        uiTopTitle = this.Active<SeasonMatchTopTitleUI>((int)UI.SeasonTitle, new UIResc("SeasonMatchTopTitleUI"));
        uiResultView = this.Active<SeasonMatchResultViewUI>((int)UI.ResultView, new UIResc("SeasonMatchResultViewUI"));
        uiRewardPick = this.Active<SeasonMatchRewardPickUI>((int)UI.RewardPick, new UIResc("SeasonMatchRewardPickUI"));
        uiRewardView = this.Active<SeasonMatchRewardViewUI>((int)UI.RewardView, new UIResc("SeasonMatchRewardViewUI"));
        uiResultGrow = this.Active<SeasonMatchResultGrowUI>((int)UI.ResultGrow, new UIResc("SeasonMatchResultGrowUI"));

        // All pages start hidden; the scene shows one at a time through the Active* methods.
        SetActiveAll(false);
    }

    public override void Clear()
    {
        uiTopTitle = null;
        uiResultView = null;
        uiRewardPick = null;
        uiRewardView = null;
        uiResultGrow = null;
        base.Clear();
    }


    /// <summary>
    /// The title is shown even when the page that follows fails to apply. Callers ignore this
    /// return value.
    /// </summary>
    private bool ActiveTopTitle(SeasonManager seasonMgr, SeasonMatchResultScene.Page page)
    {
        if (null != uiTopTitle)
        {
            uiTopTitle.SetActive(true);
            uiTopTitle.Apply(seasonMgr, page);
            return true;
        }
        return false;
    }

    /// <summary>
    /// The page is made visible only after Apply succeeds, so a missing result leaves it hidden and
    /// reports false.
    /// </summary>
    public bool ActiveResultView(SeasonManager seasonMgr)
    {
        SetActiveAll(false);
        ActiveTopTitle(seasonMgr, SeasonMatchResultScene.Page.ResultView);

        if (null != uiResultView)
        {
            if (uiResultView.Apply(seasonMgr))
            {
                uiResultView.SetActive(true);
                return true;
            }

        }

        return false;
    }

    /// <summary>
    /// Requires the user's match play and its matchReward. A failed Apply on the pick UI leaves the
    /// page hidden.
    /// </summary>
    public bool ActiveRewardPick(SeasonManager seasonMgr)
    {
        SetActiveAll(false);
        ActiveTopTitle(seasonMgr, SeasonMatchResultScene.Page.RewardPick);

        if (null != uiRewardPick)
        {
            var mp = seasonMgr.GetUserMatchPlay();
            if (mp != null)
            {
                if (mp.matchReward != null)
                {
                    if (uiRewardPick.Apply(mp.matchReward))
                    {
                        uiRewardPick.SetActive(true);
                        return true;
                    }
                }
            }
        }

        return false;
    }


    /// <summary>
    /// This page is activated before Apply and counts as shown whenever the UI exists, whatever
    /// Apply does.
    /// </summary>
    public bool ActiveRewardView(SeasonManager seasonMgr)
    {
        SetActiveAll(false);
        ActiveTopTitle(seasonMgr, SeasonMatchResultScene.Page.RewardView);

        if (null != uiRewardView)
        {
            uiRewardView.SetActive(true);
            uiRewardView.Apply(seasonMgr);
            return true;
        }

        return false;
    }

    /// <summary>
    /// An empty addExpList makes the grow UI's Apply return false, so this page is skipped.
    /// </summary>
    public bool ActiveResultGrow(SeasonManager seasonMgr)
    {
        SetActiveAll(false);
        ActiveTopTitle(seasonMgr, SeasonMatchResultScene.Page.ResultGrow);

        if (null != uiResultGrow)
        {
            var mp = seasonMgr.GetUserMatchPlay();
            if (mp != null)
            {
                if (mp.matchReward != null)
                {
                    if (uiResultGrow.Apply(mp.matchReward))
                    {
                        uiResultGrow.SetActive(true);
                        return true;
                    }
                }
            }
        }

        return false;
    }

}
