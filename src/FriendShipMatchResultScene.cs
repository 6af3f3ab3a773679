/// <summary>
/// 업체 친선전 결과 화면을 뿌려주는 객체입니다.
/// </summary>

using UnityEngine;

/// <summary>
/// Result sub-scene for a friendly match. It steps through the pages in Page order and skips any
/// page that fails to show.
/// </summary>
public class FriendShipMatchResultScene : VersusSubScene {
    FriendShipMatchResultSceneUI matchResultUI;

    /// <summary>
    /// Once true, the RewardPick page is skipped in both directions.
    /// </summary>
    bool isRewardPick = false;
    /// <summary>
    /// Starts at Max; Enter forces the first page anyway.
    /// </summary>
    Page currPage = Page.Max;

    public FriendShipMatchResultScene(VersusScene root) : base(root, VersusSubScene.Type.FriendShipResult) {
    }

    // 현재 화면
    public Page resultPage {
        get { return currPage; }
    }

    public override void Enter() {
        base.Enter();

        matchResultUI = sceneUI.ActiveFriendResultUI();
        if (null != matchResultUI) {
            // 기록 화면-1
            matchResultUI.uiResultView.onClickNext = OnNextPage;
            matchResultUI.uiResultView.onClickSomething = OnClickSomething;
            matchResultUI.uiResultView.onClickGameRecord = OnClickGameRecord;

            // 포상 선택
            matchResultUI.uiRewardPick.onClickNext = OnNextPage;
            matchResultUI.uiRewardPick.onPickItem = OnPickItem;

            // 포상 획득
            matchResultUI.uiRewardView.onClickNext = OnNextPage;

            // 선수 성장
            matchResultUI.uiResultGrow.onClickNext = OnNextPage;
            matchResultUI.uiResultGrow.onClickGrow = OnClickPlayerGrow;

            matchResultUI.uiResultView.onClickExit = OnClickExit;
        }

        // 보상 선택 상태 확인
        isRewardPick = (versusMgr.status == Versus.eStatus.FriendlyResultEx) ? true : false;

        OnChangePage(Page.ResultView, true);

        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(912238));

        AppSound.StopBGMSound();
        AppSound.PlayRandomBGM();
    }

    public override void Exit() {
        matchResultUI = null;
        sceneUI.InactiveFriendResultUI();

        // 소모성 재화(돈, GP) 갱신
        MainTopUI.RefreshMyMoney();

        base.Exit();
    }


    public override bool OnBack() {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        OnPrevPage();

        return true;
    }

    // 이전 화면
    public void OnPrevPage() {
        // From RewardView (2) the previous page is RewardPick (1), which becomes ResultView (0)
        // once a reward is picked. From ResultView the previous page is None, so message 910978
        // shows for 3 seconds and the page stays.
        Page prev = (Page)((int)currPage - 1);
        if (prev == Page.None) {
            MessageUI.Active(910978, 3.0f);
            return;
        }

        // 보상 선택 획득
        if (prev == Page.RewardPick && isRewardPick) {
            prev = (Page)((int)prev - 1);
        }

        OnChangePage(prev, false, false);
    }


    // 다음 화면
    public void OnNextPage() {
        // From ResultGrow (3) the next page is Max, so the status is reset and the main menu
        // loads. From ResultView with a reward picked, the next page skips to RewardView.
        Page next = (Page)((int)currPage + 1);
        if (next == Page.Max) {
            versusMgr.OnStatus(Versus.eStatus.None);
            AppScene.Load(SceneType.MainMenuScene);
            return;
        }

        // 보상 선택 획득
        if (next == Page.RewardPick && isRewardPick) {
            next = (Page)((int)next + 1);
        }

        OnChangePage(next, false, true);
    }

    // 화면 전환
    void OnChangePage(Page page, bool forced = false, bool next = true) {
        if (currPage == page && forced == false)
            return;

        currPage = page;

        bool activeResult = false;
        switch (page) {
            case Page.ResultView:
                activeResult = matchResultUI.ActiveResultView(versusMgr);
                break;

            case Page.RewardPick:
                activeResult = matchResultUI.ActiveRewardPick(versusMgr);
                break;

            case Page.RewardView:
                activeResult = matchResultUI.ActiveRewardView(versusMgr);
                break;

            case Page.ResultGrow:
                activeResult = matchResultUI.ActiveResultGrow(versusMgr);
                break;
        }


        // 결과 활성화에 실패한 화면에 대한 처리
        if (activeResult == false) {
            if (next == true) 
                OnNextPage();
            else 
                OnPrevPage();
        }
        
    }

    // 기록 화면-1
    void OnClickSomething() {

    }

    void OnClickGameRecord() {
        Match.GameResult result = versusMgr.matchDataMgr.gameResult;
        Match.TeamInfo away = versusMgr.matchDataMgr.teamMgr.awayTeam;
        Match.TeamInfo home = versusMgr.matchDataMgr.teamMgr.homeTeam;
        // v gets the user team's record and h the other team's, whichever side the user played on,
        // while the team names are passed away first and home second.
        TeamRecord v = home.isUserTeam ? result.homeTeamRecord : result.awayTeamRecord;
        TeamRecord h = home.isUserTeam ? result.awayTeamRecord : result.homeTeamRecord;

        VersusMatchRecordBoxUI GameRecordUI = VersusMatchRecordBoxUI.Open(result.gameSituation, v, h, away.teamName, home.teamName);
    }

    // 포상 보상 선택
    void OnPickItem() {
        // 다음(t914442) 버튼 활성화
        isRewardPick = true;
        matchResultUI.uiRewardPick.SetActiveButtonNext(true);

        versusMgr.OnStatus(Versus.eStatus.FriendlyResultEx);
    }

    // 선수 성장 - 선수 상세 내용
    void OnClickPlayerGrow(int uID) {
        // Returns without doing anything if the card cannot be found.
        PlayerBase playerData = Manage.Utility.FindPlayerCard(uID);
        if (playerData == null)
            return;

        PlayerDetailBoxUI ui = PlayerDetailBoxUI.Open(playerData, null, PlayerDetailBoxUI.Type.Ability);
        if (null != ui) {
        }
    }

    // 선수 성장 - 장착 버튼 클릭
    void OnClickEquip(int uID) {
        AppScene.Load(SceneType.TeamManageScene, 10);
    }

    // 선수 성장 - 추천 가격 버튼 클릭
    void OnClickPrice(int uID) {
        Auction.App.Utility.SearchPlayerOtherScene(uID);
    }

    // 선수 성장 - 선수 계약 연장 버튼 클릭
    void OnClickContract(int uID) {
        Manage.App.Recharter.OnRecharterPlayer(uID);
    }

    // 선수 성장 - 스킬 변경 버튼 클릭
    void OnClickSkill(int uID) {
        Manage.App.PlayerSkill.OnPlayerSkillChange(uID);
    }

    // 나가기 버튼 클릭
    void OnClickExit() {
        // Leaves the same way as finishing the last page: the status is reset and the main menu
        // loads.
        versusMgr.OnStatus(Versus.eStatus.None);
        AppScene.Load(SceneType.MainMenuScene);
    }


    // 결과 페이지
    public enum Page {
        None = -1,
        ResultView,
        RewardPick,
        RewardView,
        ResultGrow,
        Max,
    }
}
