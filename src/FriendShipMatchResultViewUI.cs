/*
 * Fills the first friendly result page. Players see the score and OK buttons and spectators see
 * only Exit. The result board, score board, pitcher record and team record groups are filled when
 * they are valid. Button clicks go out through delegates that the scene sets.
 */
using UnityEngine;
using System;
using Unit;
using Versus;
using Match;


public class FriendShipMatchResultViewUI : MatchResultGroupUI {
    [SerializeField]
    private StringUIs stringUIs;
    [SerializeField]
    private UIButton button_Score;  // 경기기록
    [SerializeField]
    private UIButton button_Ok;
    [SerializeField]
    private UIButton button_Exit; // 나가기

    public System.Action onClickSomething { get; set; }
    // 경기기록 버튼 클릭 이벤트
    public System.Action onClickGameRecord { get; set; }
    // 다음 버튼 클릭 이벤트
    public System.Action onClickNext { get; set; }
    // 나가기 버튼 클릭 이벤트
    public System.Action onClickExit { get; set; }

    public override void Init() {
        base.Init();

        StringUIs.SetLabel(stringUIs, 0, 0);
        StringUIs.SetLabel(stringUIs, 1, 910902);  // 경기기록
        StringUIs.SetLabel(stringUIs, 2, 900081);  // 확인
        StringUIs.SetLabel(stringUIs, 3, 972006);  // 나가기
    }

    public override void Clear() {
        base.Clear();
    }

    public void Apply(VersusManager versusMgr) {
        // Buttons follow isWatch: score and OK show for players, Exit shows for spectators.
        bool isWatch = versusMgr.matchDataMgr.isWatch;
        UIUtil.SetActive(button_Score, !isWatch);
        UIUtil.SetActive(button_Ok, !isWatch);
        UIUtil.SetActive(button_Exit, isWatch);

        // 승자, 패자, 타이틀 표시
        TeamInfo homeInfo = versusMgr.matchDataMgr.teamMgr.awayTeam;
        TeamInfo awayInfo = versusMgr.matchDataMgr.teamMgr.homeTeam;
        GameResult gameResult = versusMgr.matchDataMgr.gameResult;// GameResult 
        VersusInfo vsinfo = versusMgr.vsFriendly;

        if (groupResultBoard.isValid) {
            groupResultBoard.uiObject.Apply(homeInfo, awayInfo, gameResult.gameScore, null, isWatch);
        }

        if (groupScoreBoard.isValid) {
            groupScoreBoard.uiObject.Apply(homeInfo, awayInfo, gameResult.gameScore);
        }

        if (groupPitcherRec.isValid) {
            // awayInfo.isUserTeam here is true when teamMgr.homeTeam is the user's team.
            groupPitcherRec.uiObject.Apply(gameResult, awayInfo.isUserTeam);
        }

        if (groupMyTeamRec.isValid) {
            // Shows the home team record when teamMgr.homeTeam is the user's team and the away
            // record otherwise, under title 913024.
            groupMyTeamRec.uiObject.Apply(913024, awayInfo.isUserTeam ? gameResult.homeTeamRecord : gameResult.awayTeamRecord
                , isWatch);
        }
    }

    public void OnClickSomething() {
        // Each handler checks its delegate, so a button that is not wired does nothing.
        if (onClickSomething != null)
            onClickSomething();
    }

    // 경기기록 버튼 클릭
    public void OnClickGameRecord() {
        if (onClickGameRecord != null)
            onClickGameRecord();
    }

    // 다음으로 버튼 클릭
    public void OnClickNext() {
        if (onClickNext != null)
            onClickNext();
    }
    // 나가기 버튼 클릭(t972006)
    public void OnClickExit() {
        if (onClickExit != null)
            onClickExit();
    }
}
