/*
 * Holds the five friendly-result panels in slots indexed by the UI enum and creates them all
 * hidden. Each Active* method hides everything, shows the title for that page, then shows and
 * fills one panel. It returns false when it cannot, and the result scene uses that to skip the
 * page.
 */
using UnityEngine;

public class FriendShipMatchResultSceneUI : UIManager {
    public FriendShipMatchTitleUI uiMatchTitle { get; set; }
    public FriendShipMatchResultViewUI uiResultView { get; set; }
    public FriendShipMatchRewardPickUI uiRewardPick { get; set; }
    public FriendShipMatchRewardViewUI uiRewardView { get; set; }
    public FriendShipMatchResultGrowUI uiResultGrow { get; set; }

    /// <summary>
    /// The values are slot indices and are not the page order the scene uses; Max sets the slot
    /// count.
    /// </summary>
    public enum UI {
        MatchTitle,
        ResultView,
        ResultGrow,
        RewardPick,
        RewardView,
        Max,
    }

    public override void Init() {
        // The slots must be allocated before any Active call fills them.
        this.NewBases((int)UI.Max);

        uiMatchTitle = Active<FriendShipMatchTitleUI>((int)UI.MatchTitle, new UIResc("FriendShipMatchTitleUI"));
        uiResultView = Active<FriendShipMatchResultViewUI>((int)UI.ResultView, new UIResc("FriendShipMatchResultViewUI"));
        uiRewardPick = Active<FriendShipMatchRewardPickUI>((int)UI.RewardPick, new UIResc("FriendShipMatchRewardPickUI"));
        uiRewardView = Active<FriendShipMatchRewardViewUI>((int)UI.RewardView, new UIResc("FriendShipMatchRewardViewUI"));
        uiResultGrow = Active<FriendShipMatchResultGrowUI>((int)UI.ResultGrow, new UIResc("FriendShipMatchResultGrowUI"));

        // Everything stays hidden until the scene picks a page.
        SetActiveAll(false);
    }

    public override void Clear() {
        base.Clear();
    }

    #region // 매치 결과 UI Active
    // 상단 타이틀
    public bool ActiveTopTitle(VersusManager versusMgr, UI type) {
        // The title's result does not affect whether the page itself counts as shown.
        if (null != uiMatchTitle) {
            uiMatchTitle.SetActive(true);
            uiMatchTitle.Apply(versusMgr, type);
            return true;
        }
        return false;
    }

    // 기록 화면-1
    public bool ActiveResultView(VersusManager versusMgr) {
        SetActiveAll(false);
        ActiveTopTitle(versusMgr, UI.ResultView);
        if (null != uiResultView) {
            uiResultView.SetActive(true);
            uiResultView.Apply(versusMgr);
            return true;
        }
        return false;
    }

    // 포상 선택 화면
    public bool ActiveRewardPick(VersusManager versusMgr) {
        SetActiveAll(false);
        ActiveTopTitle(versusMgr, UI.RewardPick);
        Match.GameReward reward = versusMgr.matchDataMgr.gameReward;
        // Fails when there is no reward or the pick panel's Apply rejects it, so the scene then
        // skips this page.
        if (null != reward && null != uiRewardPick && uiRewardPick.Apply(reward)) {
            uiRewardPick.SetActive(true);

            return true;
        }
        return false;
    }

    // 포상 획득 화면
    public bool ActiveRewardView(VersusManager versusMgr) {
        SetActiveAll(false);
        ActiveTopTitle(versusMgr, UI.RewardView);
        if (null != uiRewardView) {
            uiRewardView.SetActive(true);
            uiRewardView.Apply(versusMgr);
            return true;
        }
        return false;
    }

    // 선수 성장 화면
    public bool ActiveResultGrow(VersusManager versusMgr) {
        SetActiveAll(false);
        ActiveTopTitle(versusMgr, UI.ResultGrow);
        Match.GameReward reward = versusMgr.matchDataMgr.gameReward;
        // The reward is passed even when it is null; the grow panel's Apply returns false only
        // when its growth module was not created.
        if (null != uiResultGrow && uiResultGrow.Apply(reward)) {
            uiResultGrow.SetActive(true);
            return true;
        }
        return false;
    }
    #endregion
}
