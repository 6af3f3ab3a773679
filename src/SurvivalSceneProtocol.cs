/*
 * Routes the survival mode's server packets to handlers and wraps each outgoing survival request
 * as a call into GProtocol. Initialize binds the protocol to a SurvivalScene and registers
 * OnRecvMessage with the NetworkManager, and Destroy hands the receiver back to GlobalProtocol;
 * packet types not handled here also fall through to GlobalProtocol. Each receive handler parses
 * through GProtocol and then branches on result.server: 0 moves or refreshes the sub-scene through
 * sceneMgr or opens UI, other listed codes show a message and may leave for the game mode scene,
 * and most handlers log unlisted codes. Matching runs through E_VERSUS_MATCHING, OnEnterVersus,
 * OnSend_R_USER_JOIN and A_USER_JOIN in that order, switching to the match server connection and
 * its AX receiver.
 */
using System;
using UnityEngine;
using Net;

public class SurvivalSceneProtocol : IProtocol
{
    static NetworkCallBack.OnRecvMessage onRecvMessage;

    #region override members

    /// <summary>
    /// Set only by Initialize and cleared by Destroy. sceneUI and sceneMgr dereference it, so any
    /// handler that reaches sceneMgr throws a NullReferenceException if it runs before Initialize
    /// succeeds or after Destroy.
    /// </summary>
    SurvivalScene scene { get; set; }

    SurvivalSceneUI sceneUI { get { return scene.sceneUI; } }
    SurvivalSceneManager sceneMgr { get { return scene.sceneMgr; } }

    /// <summary>
    /// These resolve the singleton on each access instead of caching it.
    /// </summary>
    SurvivalManager survivalMgr { get { return Singleton<SurvivalManager>.Inst; } }
    VersusManager versusMgr { get { return Singleton<VersusManager>.Inst; } }
    NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }

    /// <summary>
    /// Yields the current sub-scene object only while sceneMgr reports Main and the object really
    /// is a SurvivalMainScene. In every other case it is null, so callers must check it before use.
    /// </summary>
    SurvivalMainScene mainScene
    {
        get
        {
            return (sceneMgr.currentScene == SurvivalSubScene.Type.Main) ? sceneMgr.currentObject as SurvivalMainScene : null;
        }
    }

    /// <summary>
    /// Same rule for the Select sub-scene. It is re-evaluated on each access, so reading it right
    /// after sceneMgr.Change reflects whatever Change has made current by then.
    /// </summary>
    SurvivalSelectScene selectScene
    {
        get
        {
            return (sceneMgr.currentScene == SurvivalSubScene.Type.Select) ? sceneMgr.currentObject as SurvivalSelectScene : null;
        }
    }

    /// <summary>
    /// Returns false and registers nothing when obj is not a SurvivalScene, so the previously
    /// registered receiver keeps getting packets.
    /// </summary>
    public bool Initialize(IScene obj)
    {
        scene = obj as SurvivalScene;
        if (null == scene)
        {
            Debug.LogError("[PROTOCOL] survival scene object failed!");
            return false;
        }

        // Registered only after scene is known, because the handlers reached through OnRecvMessage
        // use sceneMgr, which reads it.
        netMgr.CallBackRecv(OnRecvMessage);
        return true;
    }

    public void Destroy()
    {
        // Cleared before the global receiver is restored. The AX receiver set in OnEnterVersus is
        // not touched here.
        scene = null;
        netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
    }
    #endregion

    #region NetWork
    /// <summary>
    /// Entry point for main-server packets while this protocol is registered. The two common versus
    /// cancel types are mapped to the survival cancel handlers, which close the survival waiting
    /// box.
    /// </summary>
    public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
    {
        switch (pType)
        {
            // 서바이벌 -------------------------------------
            case PROTOCOL_TYPE.A_SURVIVAL_INFO:                         OnRecv_A_SURVIVAL_INFO(reader); break;

            case PROTOCOL_TYPE.A_SURVIVAL_TEAMSELECT_START:             OnRecv_A_SURVIVAL_TEAMSELECT_START(reader); break;
            case PROTOCOL_TYPE.A_SURVIVAL_TEAMSELECT_CHOICE:            OnRecv_A_SURVIVAL_TEAMSELECT_CHOICE(reader); break;
            case PROTOCOL_TYPE.A_SURVIVAL_PLAYERSELECT_START:           OnRecv_A_SURVIVAL_PLAYERSELECT_START(reader); break;
            case PROTOCOL_TYPE.A_SURVIVAL_PLAYERSELECT_CHOICE:          OnRecv_A_SURVIVAL_PLAYERSELECT_CHOICE(reader); break;
            case PROTOCOL_TYPE.A_SURVIVAL_BATTER_SWAP_START:            OnRecv_A_SURVIVAL_BATTER_SWAP_START(reader); break;
            case PROTOCOL_TYPE.A_SURVIVAL_BATTER_SWAP:                  OnRecv_A_SURVIVAL_BATTER_SWAP(reader); break;
            case PROTOCOL_TYPE.A_SURVIVAL_BATTER_SWAP_FINISH:           OnRecv_A_SURVIVAL_BATTER_SWAP_FINISH(reader); break;
            case PROTOCOL_TYPE.A_SURVIVAL_LINEUP_INFO:                  OnRecv_A_SURVIVAL_LINEUP_INFO(reader); break;
            case PROTOCOL_TYPE.A_SURVIVAL_JOIN:                         OnRecv_A_SURVIVAL_JOIN(reader); break;
            case PROTOCOL_TYPE.E_VERSUS_MATCHING:                       OnRecv_E_VERSUS_MATCHING(reader); break;
            case PROTOCOL_TYPE.E_SURVIVAL_SEASON_REWARD:                OnRecv_E_SURVIVAL_SEASON_REWARD(reader); break;
            case PROTOCOL_TYPE.A_SURVIVAL_RESTART:                      OnRecv_A_SURVIVAL_RESTART(reader); break;
            case PROTOCOL_TYPE.A_SURVIVAL_PREMIUM_GOODS:                OnRecv_A_SURVIVAL_PREMIUM_GOODS(reader); break;
            case PROTOCOL_TYPE.A_SURVIVAL_WIN_REWARD_RECV:              OnRecv_A_SURVIVAL_WIN_REWARD_RECV(reader); break;

            // 대전 공통 ----------------
            case PROTOCOL_TYPE.A_VERSUS_CANCEL:                         OnRecv_A_SURVIVAL_CANCEL(reader); break;
            case PROTOCOL_TYPE.E_VERSUS_CANCEL:                         OnRecv_E_SURVIVAL_CANCEL(reader); break;
            
            // Anything else goes to GlobalProtocol, so shared packets are still handled while this
            // receiver is registered.
            default:
                GlobalProtocol.OnRecvMessage(pType, reader);
                break;
        }
    }

    /// <summary>
    /// Receiver for the match server connection, registered in OnEnterVersus. Unlisted types go to
    /// GlobalProtocol.OnRecvMessageAx.
    /// </summary>
    public void OnRecvMessageAX(PROTOCOL_TYPE_AX pType, PacketRead reader)
    {
        switch (pType)
        {
            // 대전 공통 ----------------
            case PROTOCOL_TYPE_AX.A_USER_JOIN:                          OnRecv_A_USER_JOIN(reader); break;

            case PROTOCOL_TYPE_AX.E_PLAYER_STATUS:                      OnRecv_E_PLAYER_STATUS(reader); break;
            case PROTOCOL_TYPE_AX.E_MATCH_STATUS:                       OnRecv_E_MATCH_STATUS(reader); break;

            default:
                GlobalProtocol.OnRecvMessageAx(pType, reader);
                break;
        }
    }
    #endregion

    #region Survial

    public void OnSend_R_SURVIVAL_INFO()
    {
        GProtocol.OnSend_R_SURVIVAL_INFO();
    }

    /// <summary>
    /// GProtocol parses the packet first, so survivalMgr.isLobby is read after that parse. On
    /// success it picks Lobby when the flag is true and Main otherwise.
    /// </summary>
    public void OnRecv_A_SURVIVAL_INFO(PacketRead reader)
    {
        Result result = GProtocol.OnRecv_A_SURVIVAL_INFO(reader);
        switch (result.server)
        {
            case 0:
                if (survivalMgr.isLobby)
                    sceneMgr.Change(SurvivalSubScene.Type.Lobby, true);
                else
                    sceneMgr.Change(SurvivalSubScene.Type.Main, true);
                break;

            default:
                Debug.LogErrorFormat("#Network : OnRecv_A_SURVIVAL_INFO Error {0}", result.ToString());
                break;
        }
    }

    // 다음 스테이지 라인업 선택 진입
    public void OnSend_R_SURVIVAL_TEAMSELECT_START()
    {
        GProtocol.OnSend_R_SURVIVAL_TEAMSELECT_START();
    }

    public void OnRecv_A_SURVIVAL_TEAMSELECT_START(PacketRead reader)
    {
        Result result = GProtocol.OnRecv_A_SURVIVAL_TEAMSELECT_START(reader);
        switch (result.server)
        {
            case 0:
            {
                    // Changes only when Select is not already current, so a repeated start packet
                    // does not rebuild the Select sub-scene.
                    if (sceneMgr.currentScene != SurvivalSubScene.Type.Select)
                        sceneMgr.Change(SurvivalSubScene.Type.Select, true);

                    // If Change has not made a SurvivalSelectScene current, the handler returns
                    // here and ApplyState is skipped. This return leaves the whole method, not
                    // just the switch.
                    if (selectScene == null)
                        return;

                    selectScene.ApplyState();
                    break;
            }

            // Shows the end notice and loads the game mode scene, which leaves the survival scene
            // entirely.
            case 1: // 서바이벌 종료
                {
                    MessageUI.Active(917061);
                    AppScene.Load(SceneType.GameModeScene);
                    break;
                }

            default:
                Debug.LogErrorFormat("#Network : OnRecv_A_SURVIVAL_TEAMSELECT_START Error {0}", result.ToString());
                break;
        }
    }

    // 팀 선택
    public void OnSend_R_SURVIVAL_TEAMSELECT_CHOICE(byte teamID)
    {
        GProtocol.OnSend_R_SURVIVAL_TEAMSELECT_CHOICE(teamID);
    }

    /// <summary>
    /// Unlike the start handlers, this one never switches sub-scene. A choice reply that arrives
    /// outside Select is dropped by the null check, and inside Select it calls Apply rather than
    /// ApplyState.
    /// </summary>
    public void OnRecv_A_SURVIVAL_TEAMSELECT_CHOICE(PacketRead reader)
    {
        Result result = GProtocol.OnRecv_A_SURVIVAL_TEAMSELECT_CHOICE(reader);
        switch (result.server)
        {
            case 0:
                {
                    if (selectScene == null)
                        return;

                    selectScene.Apply();
                    break;
                }

            case 1: // 서바이벌 종료
                {
                    MessageUI.Active(917061);
                    AppScene.Load(SceneType.GameModeScene);
                    break;
                }

            default:
                Debug.LogErrorFormat("#Network : OnRecv_A_SURVIVAL_TEAMSELECT_CHOICE Error {0}", result.ToString());
                break;
        }
    }

    // 개별 선수 선택 화면 진입
    public void OnSend_R_SURVIVAL_PLAYERSELECT_START()
    {
        GProtocol.OnSend_R_SURVIVAL_PLAYERSELECT_START();
    }

    /// <summary>
    /// Same flow as the team select start, with its own end message.
    /// </summary>
    public void OnRecv_A_SURVIVAL_PLAYERSELECT_START(PacketRead reader)
    {
        Result result = GProtocol.OnRecv_A_SURVIVAL_PLAYERSELECT_START(reader);
        switch (result.server)
        {
            case 0:
                {
                    if (sceneMgr.currentScene != SurvivalSubScene.Type.Select)
                        sceneMgr.Change(SurvivalSubScene.Type.Select, true);

                    if (selectScene == null)
                        return;

                    selectScene.ApplyState();
                    break;
                }

            case 1: // 서바이벌 종료
                {
                    MessageUI.Active(917062);
                    AppScene.Load(SceneType.GameModeScene);
                    break;
                }

            default:
                Debug.LogErrorFormat("#Network : OnRecv_A_SURVIVAL_PLAYERSELECT_START Error {0}", result.ToString());
                break;
        }
    }

    // 개별 선수 선택 1회
    public void OnSend_R_SURVIVAL_PLAYERSELECT_CHOICE(byte selectSlot)
    {
        GProtocol.OnSend_R_SURVIVAL_PLAYERSELECT_CHOICE(selectSlot);
    }

    /// <summary>
    /// Makes sure Select is current, then calls Refresh. Code 2 only shows a notice and keeps the
    /// player on the select screen, whereas code 1 leaves for the game mode scene.
    /// </summary>
    public void OnRecv_A_SURVIVAL_PLAYERSELECT_CHOICE(PacketRead reader)
    {
        Result result = GProtocol.OnRecv_A_SURVIVAL_PLAYERSELECT_CHOICE(reader);
        switch (result.server)
        {
            case 0:
                {
                    if (sceneMgr.currentScene != SurvivalSubScene.Type.Select)
                        sceneMgr.Change(SurvivalSubScene.Type.Select, true);

                    if (selectScene == null)
                        return;

                    selectScene.Refresh();
                    break;
                }

            case 1: // 서바이벌 종료
                {
                    MessageUI.Active(917062);
                    AppScene.Load(SceneType.GameModeScene);
                    break;
                }

            case 2:
                {
                    MessageUI.Active(917063);
                    break;
                }

            default:
                Debug.LogErrorFormat("#Network : OnRecv_A_SURVIVAL_PLAYERSELECT_CHOICE Error {0}", result.ToString());
                break;
        }
    }

    // 선수 선택 스테이지 선수 교체 화면 진입 알림
    public void OnSend_R_SURVIVAL_BATTER_SWAP_START()
    {
        GProtocol.OnSend_R_SURVIVAL_BATTER_SWAP_START();
    }

    /// <summary>
    /// Same flow as the other start handlers: make sure Select is current, then call ApplyState.
    /// </summary>
    public void OnRecv_A_SURVIVAL_BATTER_SWAP_START(PacketRead reader)
    {
        Result result = GProtocol.OnRecv_A_SURVIVAL_BATTER_SWAP_START(reader);
        switch (result.server)
        {
            case 0:
                {
                    if (sceneMgr.currentScene != SurvivalSubScene.Type.Select)
                        sceneMgr.Change(SurvivalSubScene.Type.Select, true);

                    if (selectScene == null)
                        return;

                    selectScene.ApplyState();
                    break;
                }

            case 1: // 서바이벌 종료
                {
                    MessageUI.Active(917064);
                    AppScene.Load(SceneType.GameModeScene);
                    break;
                }

            default:
                Debug.LogErrorFormat("#Network : OnRecv_A_SURVIVAL_BATTER_SWAP_START Error {0}", result.ToString());
                break;
        }
    }

    // 선수교체 진행 
    public void OnSend_R_SURVIVAL_BATTER_SWAP(int destPlayerID, byte destIdx, int srcPlayerID, byte srcIdx)
    {
        // Forwards both player IDs and slot indexes unchanged, destination pair first and then
        // source pair.
        GProtocol.OnSend_R_SURVIVAL_BATTER_SWAP(destPlayerID, destIdx, srcPlayerID, srcIdx);
    }

    /// <summary>
    /// Success refreshes the Select sub-scene. Codes 2 and 3 show notices and leave the screen as
    /// it is; only code 1 leaves the scene.
    /// </summary>
    public void OnRecv_A_SURVIVAL_BATTER_SWAP(PacketRead reader)
    {
        Result result = GProtocol.OnRecv_A_SURVIVAL_BATTER_SWAP(reader);
        switch (result.server)
        {
            case 0:
                {
                    if (sceneMgr.currentScene != SurvivalSubScene.Type.Select)
                        sceneMgr.Change(SurvivalSubScene.Type.Select, true);

                    if (selectScene == null)
                        return;

                    selectScene.Refresh();
                    break;
                }

            case 1: // 서바이벌 종료
                {
                    MessageUI.Active(917064);
                    AppScene.Load(SceneType.GameModeScene);
                    break;
                }
            case 2:
                {
                    MessageUI.Active(917065);
                    break;
                }
            case 3:
                {
                    MessageUI.Active(917066);
                    break;
                }

            default:
                Debug.LogErrorFormat("#Network : OnRecv_A_SURVIVAL_BATTER_SWAP Error {0}", result.ToString());
                break;
        }
    }

    // 선수 교체 완료(선수교체 스테이지 종료)
    public void OnSend_R_SURVIVAL_BATTER_SWAP_FINISH()
    {
        GProtocol.OnSend_R_SURVIVAL_BATTER_SWAP_FINISH();
    }

    /// <summary>
    /// Ends the swap stage by calling Apply on the Select sub-scene, after switching to it if
    /// needed.
    /// </summary>
    public void OnRecv_A_SURVIVAL_BATTER_SWAP_FINISH(PacketRead reader)
    {
        Result result = GProtocol.OnRecv_A_SURVIVAL_BATTER_SWAP_FINISH(reader);
        switch (result.server)
        {
            case 0: // 성공
                {
                    if (sceneMgr.currentScene != SurvivalSubScene.Type.Select)
                        sceneMgr.Change(SurvivalSubScene.Type.Select, true);

                    if (selectScene == null)
                        return;

                    selectScene.Apply();
                    break;
                }

            case 1: // 서바이벌 종료
                {
                    MessageUI.Active(917064);
                    AppScene.Load(SceneType.GameModeScene);
                    break;
                }

            default:
                Debug.LogErrorFormat("#Network : OnRecv_A_SURVIVAL_BATTER_SWAP_FINISH Error {0}", result.ToString());
                break;
        }
    }

    // 라인업 정보 최신화
    public void OnSend_R_SURVIVAL_LINEUP_INFO()
    {
        GProtocol.OnSend_R_SURVIVAL_LINEUP_INFO();
    }

    /// <summary>
    /// The same lineup reply feeds two screens. Outside Select it opens a lineup view box from
    /// survivalMgr's lineup, rank and play info plus the user's team name. Inside Select it
    /// reapplies state and sends the survival start log. Code 1 only shows a notice and, unlike
    /// code 1 in the other handlers, stays in the scene.
    /// </summary>
    public void OnRecv_A_SURVIVAL_LINEUP_INFO(PacketRead reader)
    {
        Result result = GProtocol.OnRecv_A_SURVIVAL_LINEUP_INFO(reader);
        switch (result.server)
        {
            case 0:
                {
                    if (sceneMgr.currentScene != SurvivalSubScene.Type.Select)
                    {
                        SurvivalViewLineupBoxUI.Open(survivalMgr.lineupInfo, survivalMgr.rankInfo, survivalMgr.playInfo.teamID, Singleton<UserBase>.Inst.TeamName);
                    }
                    else
                    {
                        if (selectScene == null)
                            return;

                        selectScene.ApplyState();

                        // 서바이벌 라인업 정보 로그 전송
                        int enCountMax = 1;
                        // Player IDs are gathered under one key, pitchers first and then batters,
                        // and are later joined with commas for the log.
                        Log.LogStringUtility logUtil = new Log.LogStringUtility();
                        foreach(var info in survivalMgr.lineupInfo.lstPitcher)
                            logUtil.Add("SurvivalLineupPlayerIDs", info.playerID);

                        foreach (var info in survivalMgr.lineupInfo.lstBatter)
                        {
                            logUtil.Add("SurvivalLineupPlayerIDs", info.playerID);
                            // Because enCountMax starts at 1, it ends as the highest batter
                            // enchant but never below 1. Batters at 0, 3 and 2 give 3; all batters
                            // at 0 give 1. Pitchers add only their IDs and do not affect it.
                            enCountMax = enCountMax < info.playerEnchant ? info.playerEnchant : enCountMax;
                        }
                        // Sends season, team, the comma-joined IDs, the top enchant, play count,
                        // best win count and rank, all read from survivalMgr after GProtocol
                        // parsed the reply.
                        Log.LogSystem.OnSend_SurvivalStart(survivalMgr.playInfo.season, survivalMgr.playInfo.teamID, logUtil.ToString("SurvivalLineupPlayerIDs", Log.LogStringUtility.StringFormat.Comma), enCountMax, survivalMgr.playInfo.playCount, survivalMgr.rankInfo.bestWinCount, survivalMgr.rankInfo.rank);
                    }
                    break;
                }
            case 1: // 서바이벌 종료
                {
                    MessageUI.Active(917067);
                    break;
                }

            default:
                Debug.LogErrorFormat("#Network : OnRecv_A_SURVIVAL_LINEUP_INFO Error {0}", result.ToString());
                break;
        }
    }

    // 게임 시작, 대전 입장
    public void OnSend_R_SURVIVAL_JOIN()
    {
        GProtocol.OnSend_R_SURVIVAL_JOIN();
    }

    public void OnRecv_A_SURVIVAL_JOIN(PacketRead reader)
    {
        Result result = GProtocol.OnRecv_A_SURVIVAL_JOIN(reader);

        // Any positive code closes the survival waiting box before the switch. Success leaves it
        // open, and a negative code also leaves it open and is only logged by the default branch.
        if (0 < result.server) // 실패
        {
            SurvivalMatchWaitingBoxUI.Close(); // 대기 메시지 박스 닫기
        }

        switch (result.server)
        {
            case 0: // 성공
                break;
            case 4: // 서바이벌 종료
                {
                    MessageUI.Active(917068);
                    break;
                }

            case 5: // 진행중이던 경기 종료
                {
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 917069);
                    break;
                }
            // Codes 1 to 3 and any code above 5 end up here, after the box has already been
            // closed.
            default:
                Debug.LogErrorFormat("#Network : OnRecv_A_SURVIVAL_JOIN Error {0}", result.ToString());
                break;
        }
    }

    // 대전 매칭 완료
    void OnRecv_E_VERSUS_MATCHING(PacketRead reader)
    {
        // Overwritten by the out parameter. Nothing happens unless the parse reports OK.
        int matchingKind = 0;
        if (GProtocol.OnRecv_E_VERSUS_MATCHING(reader, out matchingKind).isOK)
        {
            // Kind 0 enters at once by calling OnEnterVersus as if Ok had been pressed. Any other
            // kind asks with an Ok/Cancel box whose callback is OnEnterVersus, so Cancel sends the
            // player to the main menu.
            if (matchingKind == 0)
            {
                OnEnterVersus(MsgID.Ok);    // 일정 시간이 지나서 바로 입장 알림
            }
            else
            {
                MessageBoxUI.Open(MsgType.OkCancel, OnEnterVersus, NotiType.Notification, null, Manage.Utility.GetString(912074) /* 선택 시간이 종료 되어 대전에 참가합니다? */);
            }
        }
    }

    /// <summary>
    /// Order matters here. The A server address is set from versusMgr's match IP and port before
    /// connecting, and OnSend_R_USER_JOIN is passed as the connect callback. The AX receiver is
    /// registered last. Any answer other than Ok loads the main menu instead.
    /// </summary>
    void OnEnterVersus(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            Singleton<NetworkManager>.Inst.UpdateServerInfo(SERVER_TYPE.ASERVER, versusMgr.matchNetIP, versusMgr.matchNetPort);
            Singleton<NetworkManager>.Inst.ConnectToServerEx(OnSend_R_USER_JOIN, SERVER_TYPE.ASERVER);
            netMgr.CallBackRecvAx(OnRecvMessageAX);
        }
        else
        {
            AppScene.Load(SceneType.MainMenuScene, true);
        }
    }

    /// <summary>
    /// Receives the connect outcome. On failure it shows a notice, loads the main menu and sends
    /// nothing.
    /// </summary>
    public void OnSend_R_USER_JOIN(NetworkResult result)
    {
        if (!result.bResult)
        {
            Debug.LogError("##Network connect failed!!");
            MessageUI.Active(912104);
            AppScene.Load(SceneType.MainMenuScene, true);
            return;
        }

        // Sends the user PID, the build version name and the market cast to byte, followed by two
        // zero arguments.
        GProtocol.OnSend_R_USER_JOIN(Singleton<ServiceModule>.Inst.GetPID(), BuildConfig.VersionName, (byte)BuildConfig.buildMarket, 0, 0);
    }

    // 대전모드 입장!!
    void OnRecv_A_USER_JOIN(PacketRead reader)
    {
        // Closed before the result is read, so the versus waiting box goes away on every outcome.
        VersusMatchWaitingBoxUI.Close(); // 대전 매칭 대기중 박스 닫기

        switch (GProtocol.OnRecv_A_USER_JOIN(reader).server)
        {
            case 0: // 대전입장
                Debug.LogError("대전모드 입장 상태 : " + versusMgr.matchStatus);
                // Init and Buff count as a fresh start, which logs and then enters the versus
                // scene. Any other status is treated as a reconnect and goes straight to the game
                // play scene.
                switch (versusMgr.matchStatus)
                {
                    case Match.MatchStatus.Init:
                    case Match.MatchStatus.Buff:
                        // 대전 시작 로그 전송
                        Match.TeamInfo homeTeamInfo = versusMgr.matchDataMgr.teamMgr.homeTeam;
                        Match.TeamInfo awayTeamInfo = versusMgr.matchDataMgr.teamMgr.awayTeam;
                        Log.LogStringUtility logSynergy = new Log.LogStringUtility();
                        // Stays 0, with an empty synergy list, when either team info is missing.
                        int stadiumID = 0;
                            
                        if (homeTeamInfo != null && awayTeamInfo != null)
                        {
                            // Logs the stadium and synergies of the side whose bPlay is set: home
                            // if home's flag is true, otherwise away.
                            if (homeTeamInfo.bPlay) // home 공격
                            {
                                stadiumID = homeTeamInfo.occupyStadiumID;
                                for (int i = 0; i < homeTeamInfo.synergyIDs.Count; ++i)
                                    logSynergy.Add("VersusSynergyList", homeTeamInfo.synergyIDs[i]);
                            }
                            else
                            {
                                stadiumID = awayTeamInfo.occupyStadiumID;
                                for (int i = 0; i < awayTeamInfo.synergyIDs.Count; ++i)
                                    logSynergy.Add("VersusSynergyList", awayTeamInfo.synergyIDs[i]);
                            }
                        }

                        // 대전 시작 로그 전송
                        VersusInfo info = versusMgr.GetVersusInfo(versusMgr.curModeType);
                        // The first two values come from the mode: 3 for Survival and 2 otherwise,
                        // then 2 for Friendly and 1 otherwise. The match ID is cast to int.
                        Log.LogSystem.OnSend_VersusMatchStart_Log(info.modeType == Versus.eModeType.Survival ? 3 : 2, info.modeType == Versus.eModeType.Friendly ? 2 : 1, 0, (int)info.inningType, info.playType, (int)versusMgr.matchID,
                                                                   info.playRoster, info.nowRankPoint, info.setInfo.btActionType, (int)info.GetBalance(true), logSynergy.ToString("VersusSynergyList", Log.LogStringUtility.StringFormat.Comma),
                                                                  stadiumID);

                        // 대전 시뮬 시작 (콜드 스타트)
                        versusMgr.OnStatus(Versus.eStatus.MatchStart);
                        // The status is set to MatchStart before the versus scene loads.
                        AppScene.Load(SceneType.VersusScene, 5/*들어갈 well의 방 인덱스*/, true);
                        break;
                    default: // 재접속
                        Debug.LogError("재접속 됨 게임시작!!");
                        // The reconnect path skips both the start log and the MatchStart status.
                        AppScene.Load(SceneType.GamePlayScene);
                        AppSound.StopBGMSound();	// 배경음 종료
                        MainTopUI.Active(false, -1);
                        break;
                }
                break;

            // Codes 1 and 2 show the same notice. Any other code does nothing beyond the box close
            // above.
            case 1:
                MessageUI.Active(912053, 1f);
                break;

            case 2:
                MessageUI.Active(912053, 1f);
                break;
        }
    }

    // 대전 입장 취소
    public void OnSend_R_SURVIVAL_CANCEL()
    {
        // Survival cancel uses the generic versus cancel request.
        GProtocol.OnSend_R_VERSUS_CANCEL();
    }

    /// <summary>
    /// Code 0 closes the waiting box silently, and codes 1 and 2 close it and show a notice
    /// carrying the code. Any other code keeps the box open and shows an Ok box instead; for
    /// example, code 7 formats 7 into the cancel-failed text.
    /// </summary>
    void OnRecv_A_SURVIVAL_CANCEL(PacketRead reader)
    {
        var result = GProtocol.OnRecv_A_VERSUS_CANCEL(reader);
        switch (result.server)
        {
            case 0:
                SurvivalMatchWaitingBoxUI.Close(); // 대전 매칭 대기중 박스 닫기
                break;
            case 1:
            case 2:
                SurvivalMatchWaitingBoxUI.Close(); // 대전 매칭 대기중 박스 닫기
                MessageUI.Active(string.Format(Manage.Utility.GetString(912046) /* 취소 실패(에러 코드 {0}) */, result.server), 1f);
                break;

            default:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, string.Format(Manage.Utility.GetString(912046) /* 취소 실패(에러 코드 {0}) */, result.server));
                return;
        }
    }

    /// <summary>
    /// Server-sent cancel. Only when the parse reports OK does it close the waiting box and show
    /// the timeout text with result.server.
    /// </summary>
    void OnRecv_E_SURVIVAL_CANCEL(PacketRead reader)
    {
        Debug.LogWarning("E_SURVIVAL_CANCEL");
        var result = GProtocol.OnRecv_E_VERSUS_CANCEL(reader);
        if (result.isOK)
        {
            SurvivalMatchWaitingBoxUI.Close(); // 대전 매칭 대기중 박스 닫기
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, string.Format(Manage.Utility.GetString(912051) /* 시간초과(에러 코드 {0}) */, result.server));
        }
    }

    // 대전 유저 상태 변경
    void OnRecv_E_PLAYER_STATUS(PacketRead reader)
    {
        if (GProtocol.OnRecv_E_PLAYER_STATUS(reader).isOK)
        {

        }
    }
    
    // 대전 매치 상태 변경 보내기
    public void OnSend_N_MATCH_STATUS(Match.MatchStatus matchStatusType)
    {
        // Forwards the status unchanged.
        GProtocol.OnSend_N_MATCH_STATUS(matchStatusType);
    }
    
    // 대전 매치 상태 변경
    void OnRecv_E_MATCH_STATUS(PacketRead reader)
    {
        Match.MatchStatus eType = Match.MatchStatus.Init;
        // Only Ready acts: it loads the game play scene, stops the background music and hides the
        // top and bottom UI. Other statuses are parsed and ignored.
        if (GProtocol.OnRecv_E_MATCH_STATUS(reader, out eType).isOK)
        {          
            switch (eType)
            {
                case Match.MatchStatus.Ready:
                    Debug.LogError("게임시작!!");
                    AppScene.Load(SceneType.GamePlayScene);
                    AppSound.StopBGMSound();	// 배경음 종료
                    MainTopUI.Active(false, -1);
                    MainBottomUI.InActive();
                    break;
            }
        }
    }

    /// <summary>
    /// The reward box is built from survivalMgr's previous rank and remaining rewards. The log
    /// instead uses the parsed info's reward lists, previous win count and rank, joined with
    /// hyphens. info is read only on success.
    /// </summary>
    public void OnRecv_E_SURVIVAL_SEASON_REWARD(PacketRead reader)
    {
        SurvivalEndInfo info = null;
        Result result = GProtocol.OnRecv_E_SURVIVAL_SEASON_REWARD(reader, out info);
        switch (result.server)
        {
            case 0: // 성공
                {
                    SurvivalRankRewardBoxUI.Open(survivalMgr.prevRankInfo, survivalMgr.lstRemainReward);

                    // 서바이벌 보상 지급 로그 전송
                    Log.LogStringUtility logUtil = new Log.LogStringUtility();
                    foreach(var item in info.lstRewardInfo)
                        logUtil.Add("SurvivalRankReward", item.itemID, item.itemCount);

                    foreach (var item in info.lstRemainReward)
                        logUtil.Add("SurvivalRemainReward", item.itemID, item.itemCount);

                    Log.LogSystem.OnSend_SurvivalEnd(survivalMgr.playInfo.season, survivalMgr.playInfo.playCount, info.prevWinCount, info.prevRankNo, logUtil.ToString("SurvivalRankReward", Log.LogStringUtility.StringFormat.Hyphen)
                                                                                , logUtil.ToString("SurvivalRemainReward", Log.LogStringUtility.StringFormat.Hyphen));
                    break;
                }

            default:
                Debug.LogErrorFormat("#Network : OnRecv_E_SURVIVAL_SEASON_REWARD Error {0}", result.ToString());
                break;
        }
    }
    #endregion

    public void OnSend_R_SURVIVAL_RESTART()
    {
        GProtocol.OnSend_R_SURVIVAL_RESTART();
    }

    /// <summary>
    /// Success sends the restart log, refreshes the shown money and returns to the Lobby sub-scene.
    /// Codes 1 to 3 only show notices.
    /// </summary>
    public void OnRecv_A_SURVIVAL_RESTART(PacketRead reader)
    {
        Result result = GProtocol.OnRecv_A_SURVIVAL_RESTART(reader);
        switch (result.server)
        {
            case 0: // 성공
                 // 서바이벌 재시작 로그 전송
                Log.LogSystem.OnSend_SurvivalReStart(survivalMgr.playInfo.season, survivalMgr.playInfo.restartCurrCount);

                MainTopUI.RefreshMyMoney();
                sceneMgr.Change(SurvivalSubScene.Type.Lobby, false);
                break;

            case 1: // 재시작 불가
                MessageUI.Active(917070);
                break;

            case 2: // 패자부활권 부족
                MessageUI.Active(917071);
                break;

            case 3: // 서바이벌 종료
                MessageUI.Active(917072);
                break;

            default:
                Debug.LogErrorFormat("#Network : OnRecv_A_SURVIVAL_RESTART Error {0}", result.ToString());
                break;
        }
    }

    public void OnSend_R_SURVIVAL_PREMIUM_GOODS()
    {
        GProtocol.OnSend_R_SURVIVAL_PREMIUM_GOODS();
    }

    public void OnRecv_A_SURVIVAL_PREMIUM_GOODS(PacketRead reader)
    {
        GoodsData goods;
        Result result = GProtocol.OnRecv_A_SURVIVAL_PREMIUM_GOODS(reader, out goods);
        switch (result.server)
        {
            case 0: // 성공
                {
                    // If the popup is already active, a repeated reply updates it through Refresh
                    // rather than calling Open again.
                    bool isActiveUI = MainUI.IsActiveUI(UI.SurvivalRewardPopupUI);
                    if (isActiveUI)
                    {
                        SurvivalRewardPopupUI.Refresh(survivalMgr.premiumRewardInfo, goods);
                    }
                    else
                    {
                        var info = SurvivalRewardPopupUI.Open(survivalMgr.premiumRewardInfo, goods);
                    }
                    break;
                }

            // Shows the end notice and closes the popup, whether it was open or not.
            case 1: // 서바이벌 종료
                {
                    MessageUI.Active(917073);
                    SurvivalRewardPopupUI.Close();
                    break;
                }

            default:
                Debug.LogErrorFormat("#Network : OnRecv_A_SURVIVAL_PREMIUM_GOODS Error {0}", result.ToString());
                break;
        }
    }

    /// <summary>
    /// Passes the premium flag byte through unchanged.
    /// </summary>
    public void OnSend_R_SURVIVAL_WIN_REWARD_RECV(byte IsPremium)
    {
        GProtocol.OnSend_R_SURVIVAL_WIN_REWARD_RECV(IsPremium);
    }

    public void OnRecv_A_SURVIVAL_WIN_REWARD_RECV(PacketRead reader)
    {
        SurvivalVictoryCountRewardInfo info = null;
        Result result = GProtocol.OnRecv_A_SURVIVAL_WIN_REWARD_RECV(reader, out info);
        switch (result.server)
        {
            case 0: // 성공
                // The notice and reward refresh run only while the Main sub-scene is current. The
                // reward log below is sent on every success.
                if (mainScene != null)
                {
                    MessageUI.Active(917058);
                    mainScene.RefreshReward();
                }

                {
                    Log.LogStringUtility logUtil = new Log.LogStringUtility();
                    foreach (var item in info.itemUnits)
                        logUtil.Add("SurvivalPlayReward", item.itemID, item.itemCount);

                    // 서바이벌 연승보상 지급 로그 전송
                    Log.LogSystem.OnSend_SurvivalPlayReward(survivalMgr.playInfo.season, info.rewardType, logUtil.ToString("SurvivalPlayReward", Log.LogStringUtility.StringFormat.Hyphen));
                }
                break;

            case 1: // 에러
                MessageUI.Active(917074);
                break;

            default:
                Debug.LogErrorFormat("#Network : OnRecv_A_SURVIVAL_WIN_REWARD_RECV Error {0}", result.ToString());
                break;
        }
    }
}
