/// <summary>
/// 게임 업체 친선전, 관전 메인 화면
/// </summary>

using System;
using System.Text;
using UnityEngine;
using Match;
using Versus;

/// <summary>
/// Lobby sub-scene for a friendly match. It links the lobby UI's events to handlers that update
/// VersusManager's friendly settings and send exercise packets through sceneProtocol.
/// </summary>
public class FriendShipMatchMain : VersusSubScene {
    FriendShipMatchMainUI ui;

    public FriendShipMatchMain(VersusScene root) : base(root, VersusSubScene.Type.FriendShipMain) {
    }

    public override void Enter() {
        base.Enter();

        // All the delegates are set before ui.Apply, because Apply copies onRoasterChange into the
        // bottom panel when it runs.
        AppScene.Change((int)sceneType);
        ui = sceneUI.ActiveFriendMainUI();
        ui.onRoasterChange = OnClickRosterChange;
        ui.onMatchStart = OnMatchStart;
        ui.onSpChange = OnClickSpChange;
        ui.onGroundChange = OnGroundChange;
        ui.onModeChange = OnModeChange;
        ui.Apply();

        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(912201));
    }

    public override void Exit() {
        sceneUI.InactiveFriendMainUI();

        // ui is cleared here, so Refresh must not be called after Exit.
        ui = null;

        base.Exit();
    }

    public override bool OnBack() {
        // Sends the exit packet and returns true, so the back press is used up without changing
        // scene here.
        sceneProtocol.OnSend_R_EXERCISE_PLAYER_EXIT();


        AppSound.PlayUISound(UIEffectSound.Cancel);
        return true;
    }

    public void Refresh() {
        ui.Refresh();
    }

    /// <summary>
    /// The box's callback OnMsg ignores which button was pressed and goes back through
    /// AppScene.Back(false).
    /// </summary>
    public void outPlayer() {
        MessageBoxUI.Open(MsgType.Ok, OnMsg, NotiType.Notification, 0, 912217);

    }

    public void OnMsg(MsgID id) {
        OnExit();
    }

    public void OnExit() {
        AppScene.Back(false);
    }

    void OnClickRosterChange() {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        MessageBoxUI.Open(MsgType.OkCancel, OnApplyPlayRoster, NotiType.Question, 911150, 911151);
    }

    /// <summary>
    /// starter is 0 to 4 from the UI's onSp1 to onSp5; it is sent with the current play roster.
    /// </summary>
    void OnClickSpChange(int starter) {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (Singleton<VersusManager>.Inst.vsFriendly.vsMatchInfo.awayTeam.isPlayTeam) {
            sceneProtocol.OnSend_N_EXERCISE_PLAYER_INFO((byte)Singleton<VersusManager>.Inst.vsFriendly.playRoster, starter);
        }
        else {
            sceneProtocol.OnSend_N_EXERCISE_PLAYER_INFO((byte)Singleton<VersusManager>.Inst.vsFriendly.playRoster, starter);
        }
    }

    /// <summary>
    /// Runs only on Ok. It takes the team marked isPlayTeam, checking away first, stores
    /// GetChangeRoster of that team's roster in btRosterNum, then sends playRoster with that team's
    /// current starter.
    /// </summary>
    void OnApplyPlayRoster(MsgID id) {
        if (id != MsgID.Ok) {
            return;
        }

        VersusInfo vsInfo = Singleton<VersusManager>.Inst.vsCurrent;
        Versus.MatchInfo matchInfo = vsInfo.vsMatchInfo;
        if (matchInfo.awayTeam.isPlayTeam) {
            vsInfo.setInfo.btRosterNum = (byte)Manage.Utility.GetChangeRoster(matchInfo.awayTeam.roster);
            sceneProtocol.OnSend_N_EXERCISE_PLAYER_INFO((byte)vsInfo.playRoster, vsInfo.vsMatchInfo.awayTeam.starter);

        }
        else {
            vsInfo.setInfo.btRosterNum = (byte)Manage.Utility.GetChangeRoster(matchInfo.homeTeam.roster);
            sceneProtocol.OnSend_N_EXERCISE_PLAYER_INFO((byte)vsInfo.playRoster, vsInfo.vsMatchInfo.homeTeam.starter);
        }
    }

    void OnGroundChange(int index) {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        // Stores the stadium locally, then resends the current versus type, action type and
        // inning, so only the stadium changes.
        Singleton<VersusManager>.Inst.vsFriendly.setInfo.nStadiumID = index;
        sceneProtocol.OnSend_N_EXERCISE_MATCH_INFO(index, Singleton<VersusManager>.Inst.vsFriendly.setInfo.btVersusType, Singleton<VersusManager>.Inst.vsFriendly.setInfo.btActionType, Singleton<VersusManager>.Inst.vsFriendly.setInfo.btMatchInning);
    }

    void OnModeChange(int inning, int rule, int playtype) {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        // The argument positions match OnGroundChange: playtype goes in the versus-type slot, rule
        // in the action-type slot and inning last. FullCount's (9,1,0) therefore sends stadium, 0,
        // 1, 9.
        sceneProtocol.OnSend_N_EXERCISE_MATCH_INFO(Singleton<VersusManager>.Inst.vsFriendly.setInfo.stadiumID, (byte)playtype, (byte)rule, (byte)inning);
    }

    void OnMatchStart(bool IsHost) {
        AppSound.PlayUISound(UIEffectSound.Ok);
        // The host starts the match; a guest only signals ready with value 1.
        if (IsHost) {
            sceneProtocol.OnSend_N_EXERCISE_START();
        }
        else {
            sceneProtocol.OnSend_N_EXERCISE_READY(1);
        }
    }
}
