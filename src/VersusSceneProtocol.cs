/*
 * Routes the versus-mode traffic of the lobby connection and of a separate match server to the
 * versus scene, and sends the matching requests. Initialize registers two receive callbacks on the
 * shared NetworkManager. Unmatched protocol types fall through to GlobalProtocol. Matchmaking runs
 * from a join request, through a matching notice that connects to the match server, to a join
 * answer that starts the match. A status notice then loads the game scene, and a result notice
 * switches to a result sub-scene. Packet parsing is left to Net.GProtocol; the handlers here act
 * on its Result codes and refresh whichever sub-scene is current.
 */
using System;
using System.Collections.Generic;


/// <summary>
/// Holds the owning VersusScene and reaches its UI and sub-scene manager through it, so every
/// handler sees whichever sub-scene is current when its packet arrives.
/// </summary>
public class VersusSceneProtocol : IProtocol
{
	/// <summary>
	/// Set only by Initialize and cleared by Destroy. The sceneUI and sceneMgr properties read
	/// through it, so they need a successful Initialize first.
	/// </summary>
	VersusScene scene { get; set; }
	VersusSceneUI sceneUI { get { return scene.sceneUI; } }
	VersusSceneManager sceneMgr { get { return scene.sceneMgr; } }

	/// <summary>
	/// Singleton lookups run again on each access instead of being cached, so each property returns
	/// whatever instance the Singleton holds at the time of the call.
	/// </summary>
	NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }
	DataGlobalProtocol globalProtocol { get { return Singleton<DataGlobalProtocol>.Inst; } }
    static UserBase userBase { get { return Singleton<UserBase>.Inst; } }
    static VersusManager versusMgr { get { return Singleton<VersusManager>.Inst; } }
    static Match.DataManager matchMgr { get { return versusMgr.matchDataMgr; } }

	/// <summary>
	/// Each typed accessor returns the current sub-scene object only while sceneMgr is in the
	/// matching state, and null otherwise. Handlers null-check them so a late packet after a state
	/// change does nothing to the UI. For example, with state VersusSimul, modeScene is non-null
	/// and mainScene is null.
	/// </summary>
	VersusMainScene mainScene { get { return (sceneMgr.currentState == VersusSubScene.Type.VersusMain) ? sceneMgr.currentObject as VersusMainScene : null; } }
	VersusModeScene modeScene { get { return (sceneMgr.currentState == VersusSubScene.Type.VersusAction || sceneMgr.currentState == VersusSubScene.Type.VersusSimul) ? sceneMgr.currentObject as VersusModeScene : null; } }
    VersusMatchStartScene startScene { get { return (sceneMgr.currentState == VersusSubScene.Type.MatchStart) ? sceneMgr.currentObject as VersusMatchStartScene : null; } }
    VersusMatchResultScene resultScene { get { return (sceneMgr.currentState == VersusSubScene.Type.MatchResult) ? sceneMgr.currentObject as VersusMatchResultScene : null; } }
    FriendShipMatchMain friendMatchScene { get { return (sceneMgr.currentState == VersusSubScene.Type.FriendShipMain) ? sceneMgr.currentObject as FriendShipMatchMain : null; } }

	public VersusSceneProtocol()
	{
	}

	public bool Initialize(IScene obj)
	{
		// If obj is not a VersusScene, the cast gives null, and the method returns false before
		// either receive callback is registered.
		scene = obj as VersusScene; if (null == scene) { Debug.LogError("[PROTOCOL] versus scene object failed!"); return false; }
		//apply events

		netMgr.CallBackRecv(this.OnRecvMessage);
        // From here on, both lobby packets and match-server (AX) packets are routed to this
        // instance's two dispatchers.
        netMgr.CallBackRecvAx(this.OnRecvMessageAX);
        
		return true;
	}

	public void Destroy()
	{
		// Only the main receive callback is pointed back at GlobalProtocol.OnRecvMessage; the AX
		// callback registration is not changed here.
		scene = null;
		//remove events
        netMgr.CallBackRecv(new NetworkCallBack.OnRecvMessage(GlobalProtocol.OnRecvMessage));
	}

	public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{
        // Each versus or exercise packet type maps to one handler. The comment on each case gives
        // the meaning of that packet.
        switch (pType)
        {
            case PROTOCOL_TYPE.A_VERSUS_INFO: //versus 모드별 정보 답변. 모드 별 정보는 랭크업시에도 받아옴
                OnRecv_A_VERSUS_INFO(reader);
                break;
            case PROTOCOL_TYPE.A_VERSUS_PLAYER_RECORD: //versus 유져 승무패 레코드 답변
                OnRecv_A_VERSUS_PLAYER_RECORD(reader);
                break;
            case PROTOCOL_TYPE.A_VERSUS_TICKET: //versus 입장권 소유량 답변
                OnRecv_A_VERSUS_TICKET(reader);
                break;
            case PROTOCOL_TYPE.A_VERSUS_RANKING_USER: //versus 유져 랭킹 답변
                OnRecv_A_VERSUS_RANKING_USER(reader);
                break;
            case PROTOCOL_TYPE.A_VERSUS_JOIN: //versus 참가 신청 요청 답변
                OnRecv_A_VERSUS_JOIN(reader);
                break;
            case PROTOCOL_TYPE.A_VERSUS_CANCEL: //versus 참가 신청 요청한 상태 취소 요청 답변
                OnRecv_A_VERSUS_CANCEL(reader);
                break;
            case PROTOCOL_TYPE.E_VERSUS_CANCEL: //versus 참가 신청 요청한 상태 취소 알림
                OnRecv_E_VERSUS_CANCEL(reader);
                break;
            case PROTOCOL_TYPE.E_VERSUS_MATCHING: //versus 매칭 완료 신호
                OnRecv_E_VERSUS_MATCHING(reader);
                break;
            case PROTOCOL_TYPE.E_VERSUS_MATCHSTART: //versus 모드 모든 유져들이 완료해서 versus 서버에서 알림 준 경우 게임 서버 돌입 알림
                OnRecv_E_VERSUS_MATCHSTART(reader);
                break;
            case PROTOCOL_TYPE.A_TEAMCARD_RECHARTER:  //선수카드 재충전 응답
                OnRecv_A_TEAMCARD_RECHARTER(reader);
                break;
            case PROTOCOL_TYPE.A_VERSUS_HISTORY:         //프렌들리 매치 전적 응답
                OnRecv_A_VERSUS_HISTORY(reader);
                break;
            case PROTOCOL_TYPE.E_VERSUS_WEEKLY_REWARD:    //주간 팀 보상
                OnRecv_E_VERSUS_WEEKLY_REWARD(reader);
                break;
            case PROTOCOL_TYPE.E_VERSUS_WEEKLY_REWARD_EX: //주간 팀 보상 (승경쟁모드)
                OnRecv_E_VERSUS_WEEKLY_REWARD_EX(reader);
                break;
            case PROTOCOL_TYPE.E_EXERCISE_PLAYER_INFO:      //참가자 정보
                OnRecv_E_EXERCISE_PLAYER_INFO(reader);
                break;
            case PROTOCOL_TYPE.E_EXERCISE_READY:            //준비완료
                OnRecv_E_EXERCISE_READY(reader);
                break;
            case PROTOCOL_TYPE.E_EXERCISE_START:            //경기시작
                OnRecv_E_EXERCISE_START(reader);
                break;
            case PROTOCOL_TYPE.A_EXERCISE_PLAYER_EXIT:      //나감 A
                OnRecv_A_EXERCISE_PLAYER_EXIT(reader);
                break;
            case PROTOCOL_TYPE.E_EXERCISE_PLAYER_EXIT:      //나감 B
                OnRecv_E_EXERCISE_PLAYER_EXIT(reader);
                break;
            case PROTOCOL_TYPE.E_EXERCISE_MATCH_INFO:       //경기정보
                OnRecv_E_EXERCISE_MATCH_INFO(reader);
                break;  
		    // Any type not listed here is forwarded to GlobalProtocol, so shared lobby packets are
		    // still processed while the versus scene is active.
		    default:
			    GlobalProtocol.OnRecvMessage(pType, reader);
            break;
        }
    }

	public void OnRecvMessageAX (PROTOCOL_TYPE_AX pType, PacketRead reader)
	{
        // Dispatches packets from the match server, which OnEnterVersus connects to as
        // SERVER_TYPE.ASERVER.
        switch (pType)
        {
            case PROTOCOL_TYPE_AX.A_USER_JOIN:            //versus 모드 서버에 입장 답변
                OnRecv_A_USER_JOIN(reader);
                break;
            case PROTOCOL_TYPE_AX.E_PLAYER_STATUS:        //versus 모드 서버에 입장한 유져의 상태가 갱신된 경우 알림 (Entered, Loading)
                OnRecv_E_PLAYER_STATUS(reader);
                break;
            case PROTOCOL_TYPE_AX.E_MATCH_STATUS:         //versus 모드 서버에 입장한 유져들의 상태가 갱신되어 보내는 알림 (Loading, Ready)
                OnRecv_E_MATCH_STATUS(reader);
                break;
            case PROTOCOL_TYPE_AX.E_MATCH_LATENCY:        //versus 모드 서버에 입장한 유져들의 지연시간 확인
                OnRecv_E_MATCH_LATENCY(reader);
                break;
            case PROTOCOL_TYPE_AX.E_MATCH_GAME_RESULT:    //versus 모드 서버에서 경기가 종료됐을 때 보상을 보내는 답변 알림 
                OnRecv_E_MATCH_GAME_RESULT(reader);
                break;            
            default:
			    // Unhandled match-server packet types fall back to GlobalProtocol's AX handler.
			    GlobalProtocol.OnRecvMessageAx(pType, reader);                 
            break;
        }
    }

    public void OnSend_R_VERSUS_INFO(Versus.eModeType modeType)
    {
        Net.GProtocol.OnSend_R_VERSUS_INFO(modeType);
    }

    /// <summary>
    /// On server code 0, refreshes the current sub-scene if it implements VersusMode.IRefresh.
    /// Other codes are only logged.
    /// </summary>
    public void OnRecv_A_VERSUS_INFO(PacketRead reader)
    {
        Net.Result result = Net.GProtocol.OnRecv_A_VERSUS_INFO(reader);
        switch (result.server)
        {
            case 0://success
                {
                    // The as-cast skips sub-scenes that don't implement IRefresh, so this works
                    // whichever versus sub-scene is showing.
                    VersusMode.IRefresh mode = sceneMgr.currentObject as VersusMode.IRefresh;
                    if (mode != null)
                    {
                        mode.Refresh();
                    }                   
                }
                break;
            default:
                Debug.LogWarningFormat("#Network : OnRecv_A_VERSUS_INFO Error {0}", result.ToString());
                break;
        }
    }

    public void OnRecv_E_VERSUS_WEEKLY_REWARD(PacketRead reader)
    {
        Versus.eModeType modeType;
        // The parser reports which mode the reward belongs to through modeType. Nothing happens
        // unless the Result is OK.
        if (Net.GProtocol.OnRecv_E_VERSUS_WEEKLY_REWARD(reader, out modeType).isOK)
        {
            // Uses the global AppScene.scene rather than this instance's scene field, so the
            // refresh is skipped when the active scene is not a VersusScene.
            VersusScene vs = AppScene.scene as VersusScene;
            if (null != vs)
            {
                VersusMode.IRefresh mode = vs.sceneMgr.currentObject as VersusMode.IRefresh;
                if (mode != null)
                {
                    mode.Refresh();
                }                                
            }

            // Opens the weekly reward box only if that mode's info exists. SetPrevResult(false) is
            // called right after opening, on the same info object.
            VersusInfo info = versusMgr.GetVersusInfo(modeType);
            if (info != null)
            {
                VersusWeeklyRewardBoxUI.Open(info);                
                info.SetPrevResult(false);
            }

            MainTopUI.RefreshMyMoney();
        }
    }

    public void OnRecv_E_VERSUS_WEEKLY_REWARD_EX(PacketRead reader)
    {
        // Unlike the other handlers, this one reads the packet directly. It expects a single
        // 64-bit point value and applies it via Point_Change after InitPrevExchange.
        long point = reader.ReadInt64();

        userBase.InitPrevExchange();
        userBase.Point_Change(point);
        MainTopUI.RefreshMyMoney();
    }
   
    /// <summary>
    /// Remembers which rank tab was requested. The request packet carries only playType and
    /// rankType, so the answer handler reads this field to choose the tab to open.
    /// </summary>
    public Versus.eRankKind eKind = Versus.eRankKind.Max;
    public void OnSene_R_VERSUS_RANKING_USER(Match.PlayType playType, Versus.eRankType rankType, int pageNumber)
    {
        // The page number is cast straight to Versus.eRankKind, so page numbers must line up with
        // that enum's values.
        eKind = (Versus.eRankKind)pageNumber;
        Net.GProtocol.OnSene_R_VERSUS_RANKING_USER(playType, rankType);
    }

    void OnRecv_A_VERSUS_RANKING_USER(PacketRead reader)
    {
        Debug.LogWarning("A_VERSUS_RANKING_USER");

        // Only result.server 0 is handled. Other codes are only logged, so no box opens.
        Versus.UserRankList pInfo = null;
        Net.Result result = Net.GProtocol.OnRecv_A_VERSUS_RANKING_USER(reader, out pInfo);
        switch (result.server)
        {
            case 0://success
                {
                    // OpenRank uses the eKind saved by the last ranking request, and the returned
                    // box is wired back to this protocol. Tab changes, history clicks and lineup
                    // views from the box then issue new requests through this same instance.
                    VersusHistoryBoxUI ui = VersusHistoryBoxUI.OpenRank(pInfo,eKind);
                    if (null != ui)
                    {
                        ui.onChangeRankTab = OnSene_R_VERSUS_RANKING_USER;
                        ui.onClickHistory = OnSend_R_VERSUS_HISTORY;
                        ui.onLineupView = OnSend_R_USER_LINEUP;
                    }
                }
                break;
            default:
                Debug.LogWarningFormat("#Network : OnRecv_A_VERSUS_RANKING_USER Error {0}", result.ToString());
                break;
        }
    }

    public void OnSend_R_VERSUS_PLAYER_RECORD()
    {
        Net.GProtocol.OnSend_R_VERSUS_PLAYER_RECORD();
    }

    /// <summary>
    /// Static, so it reaches the scene through AppScene.scene instead of the instance field. On an
    /// OK result it refreshes the current sub-scene if it implements IRefresh.
    /// </summary>
    public static void OnRecv_A_VERSUS_PLAYER_RECORD(PacketRead reader)
    {
        Net.Result result = Net.GProtocol.OnRecv_A_VERSUS_PLAYER_RECORD(reader);
        if (result.isOK)
        {
            VersusScene vs = AppScene.scene as VersusScene;
            if (null != vs)
            {
                VersusMode.IRefresh mode = vs.sceneMgr.currentObject as VersusMode.IRefresh;
                if (mode != null)
                {
                    mode.Refresh();
                }                
            }
        }
    }

    //reward
    public static void OnRecv_E_VERSUS_REWARD_RESULT(PacketRead reader)
    {   
        // Also static and handled like the player record, with one difference: on success it also
        // refreshes the money display in the top bar.
        Net.Result result = Net.GProtocol.OnRecv_E_VERSUS_REWARD_RESULT(reader);
        if (result.isOK)
        {
            VersusScene vs = AppScene.scene as VersusScene;
            if (null != vs)
            {
                VersusMode.IRefresh mode = vs.sceneMgr.currentObject as VersusMode.IRefresh;
                if (mode != null)
                {
                    mode.Refresh();
                }    
            }
            MainTopUI.RefreshMyMoney();
        }
    }

    /// <summary>
    /// Sends the client's current ticket count with the request.
    /// </summary>
    public void OnSene_R_VERSUS_TICKET(int currentTicketCount)
    {
        Net.GProtocol.OnSene_R_VERSUS_TICKET(currentTicketCount);
    }

    void OnRecv_A_VERSUS_TICKET(PacketRead reader)
    {
        Net.Result result = Net.GProtocol.OnRecv_A_VERSUS_TICKET(reader);
        switch (result.server)
        {
            case 0://success
                {
                    // Only a current VersusAction or VersusSimul sub-scene updates its ticket
                    // display. Otherwise the success is not shown.
                    if (null != modeScene)
                    {
                        modeScene.UpdateTicketInfo();
                    }
                }
                break;
            default: Debug.LogErrorFormat("#Network : A_VERSUS_TICKET error({0})", result.ToString()); break;
        }
    }

    public void OnSend_R_VERSUS_HISTORY(Versus.eModeType modeType)
    {
        Net.GProtocol.OnSend_R_VERSUS_HISTORY(modeType);
    }
    
    void OnRecv_A_VERSUS_HISTORY(PacketRead reader)
    {
        Versus.eModeType modeType;
        // Only server code 0 is handled. With any other code, nothing opens and nothing is logged.
        Net.Result result = Net.GProtocol.OnRecv_A_VERSUS_HISTORY(reader, out modeType);
        switch (result.server)
        {
            case 0://success
                {
                    // The record box gets the same three callbacks as the rank box, so both views
                    // can switch between each other and open lineups.
                    VersusHistoryBoxUI ui = VersusHistoryBoxUI.OpenRecord(modeType);
                    ui.onChangeRankTab = OnSene_R_VERSUS_RANKING_USER;
                    ui.onClickHistory = OnSend_R_VERSUS_HISTORY;
                    ui.onLineupView = OnSend_R_USER_LINEUP;
                }
                break;
        }
    }

    public void OnSend_R_USER_LINEUP(int userIndex, byte userDivision)
    {
        // The content type defaults to UserView and becomes VersusAction or VersusSimul only when
        // that sub-scene is current. The request then goes through DataGlobalProtocol.
        LineupView.ContentsType contensType = LineupView.ContentsType.UserView;

        switch (sceneMgr.currentState)
        {
            case VersusSubScene.Type.VersusAction: contensType = LineupView.ContentsType.VersusAction; break;
            case VersusSubScene.Type.VersusSimul: contensType = LineupView.ContentsType.VersusSimul; break;
        }

        globalProtocol.OnSend_R_USER_LINEUP(userIndex, userDivision, true, contensType);
    }

    void OnRecv_A_USER_LINEUP(PacketRead reader)
    {
        UserTeamInfo myLineupInfo = null;
        // myLineupInfo is filled through the ref parameter. The content type is picked as in
        // OnSend_R_USER_LINEUP, from the state at the time the answer arrives.
        Net.Result result = Net.GProtocol.OnRecv_A_USER_LINEUP(reader, ref myLineupInfo);
        if (result.isOK)
        {
            LineupView.ContentsType contensType = LineupView.ContentsType.UserView;

            switch (sceneMgr.currentState)
            {
                case VersusSubScene.Type.VersusAction: contensType = LineupView.ContentsType.VersusAction; break;
                case VersusSubScene.Type.VersusSimul: contensType = LineupView.ContentsType.VersusSimul; break;
            }

            UserLineupViewBoxUI lineupBoxUI = UserLineupViewBoxUI.Open(contensType);
            if (lineupBoxUI != null)
            {
                // Applies the received lineup to the opened box with 1 as the first argument, then
                // calls SetActiveByFriendButton on it.
                lineupBoxUI.ApplyLineup(1, myLineupInfo);
                lineupBoxUI.SetActiveByFriendButton();
            }
        }
    }

    public void OnSend_R_VERSUS_JOIN(VersusSetInfo sInfo)
    {
        Net.GProtocol.OnSend_R_VERSUS_JOIN(sInfo);
    }

    void OnRecv_A_VERSUS_JOIN(PacketRead reader)
    {
        // Code 0 shows nothing and leaves the waiting box open for the matching notice. Codes 1,
        // 2, 3 and 5 open an Ok message box, code 4 shows a brief message, and any other code
        // shows the generic error with the code number.
        Net.Result result = Net.GProtocol.OnRecv_A_VERSUS_JOIN(reader);
        switch (result.server)
        {
            case 0:
                //success
                break;
            case 1:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 912041);// 선수를 선택해주세요.
                break;
            case 2:                
                // Uses mainScene, which is null unless the VersusMain sub-scene is current. Error
                // code 2 arriving elsewhere opens the box without the shop callback.
                MessageBoxUI.Open(MsgType.Ok, null != mainScene ? mainScene.OnMsgItemShop : (dgMsgInvoke)null, NotiType.Notification, 912011, 912042);// 구매, 입장권이 부족합니다.
                break;
            case 3:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 912043);// 출전 가능한 사령탑이 부족합니다.
                break;
            case 4:
                MessageUI.Active(912044);// 서버 인원이 가득차습니다.
                break;
            case 5: //버프아이템 없음
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 912113);// 사용가능한 버프 아이템이 없습니다.
                break;
            default:
                {
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, string.Format(Manage.Utility.GetString(912045), result.server)); // error (%d)
                }
                break;
        }

        // The waiting box closes only for positive codes. A zero or negative code leaves it open;
        // a negative code still shows the generic error first.
        if (result.server > 0)
        {
            VersusMatchWaitingBoxUI.Close();
        }
    }

    public void OnSend_R_VERSUS_CANCEL()
    {
        Net.GProtocol.OnSend_R_VERSUS_CANCEL();
    }

    void OnRecv_A_VERSUS_CANCEL(PacketRead reader)
    {
        // Code 0 just closes the waiting box. Codes 1 and 2 close it and show a brief cancel-error
        // message. Any other code opens a message box with the code and leaves the waiting box
        // open.
        Net.Result result = Net.GProtocol.OnRecv_A_VERSUS_CANCEL(reader);
        switch (result.server)
        {
            case 0://success
                VersusMatchWaitingBoxUI.Close();                     
                break;
            case 1:
            case 2:
                VersusMatchWaitingBoxUI.Close();
                MessageUI.Active(string.Format(Manage.Utility.GetString(912046), result.server));    // cancel error (%d)
                break;
            default:                
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, string.Format(Manage.Utility.GetString(912046), result.server)); // cancel error (%d)
                break;
        }
    }

    void OnRecv_E_VERSUS_CANCEL(PacketRead reader)
    {
        Debug.LogWarning("E_VERSUS_CANCEL");

        // This is the server-initiated cancel. The waiting box is closed only when the parse
        // succeeds, and result.server is put into the message text.
        Net.Result result = Net.GProtocol.OnRecv_E_VERSUS_CANCEL(reader);
        if (result.isOK)
        {
            VersusMatchWaitingBoxUI.Close();
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, string.Format(Manage.Utility.GetString(912051), result.server)); // server cancel (%d)
        }
    }

    void OnRecv_E_VERSUS_MATCHING(PacketRead reader)
    {
        int value = 0;
        // Acts only when the parse succeeds. A value of 0 enters the match server at once. Any
        // other value asks the user with an OkCancel box whose answer goes to OnEnterVersus.
        if (Net.GProtocol.OnRecv_E_VERSUS_MATCHING(reader, out value).isOK)
        {
            if (0 == value)//success
            {
                OnEnterVersus(MsgID.Ok);
            }
            else
            {
                // If the user picks Cancel, OnEnterVersus loads the main menu instead of
                // connecting.
                MessageBoxUI.Open(MsgType.OkCancel, OnEnterVersus, notiType: NotiType.Notification, msg: Manage.Utility.GetString(912074));// 구버전. 입장 할지 선택                
            }
        }
    }

    void OnEnterVersus(MsgID id)
    {
        // Ok points the ASERVER entry at the match server address held by VersusManager. It then
        // connects and sends the join request from the connect callback. Any other answer returns
        // to the main menu.
        if(id == MsgID.Ok)
        {
            // The server info must be updated before ConnectToServerEx, because the connection
            // uses the ASERVER entry set here.
            Singleton<NetworkManager>.Inst.UpdateServerInfo(SERVER_TYPE.ASERVER, versusMgr.matchNetIP, versusMgr.matchNetPort);
            // A메인서버 연결 시도
            Singleton<NetworkManager>.Inst.ConnectToServerEx(OnSend_R_USER_JOIN, SERVER_TYPE.ASERVER); // 대전모드 서버 입장 요청
            // Registers the AX receive callback again, so match-server packets on the new
            // connection reach OnRecvMessageAX.
            netMgr.CallBackRecvAx(new NetworkCallBack.OnRecvMessageAx(OnRecvMessageAX));
        }
        else
        {
            AppScene.Load(SceneType.MainMenuScene,true);
        }
    }

    void OnRecv_E_VERSUS_MATCHSTART(PacketRead reader)
    {
        // The parse result is checked, but nothing else happens on success.
        if(Net.GProtocol.OnRecv_E_VERSUS_MATCHSTART(reader).isOK)
        {
        }
    }
    #region Recharter
    /// <summary>
    /// Sends the list of team card uIDs to recharge.
    /// </summary>
    public void OnSend_R_TEAMCARD_RECHARTER(System.Collections.Generic.List<int> uIDs)
    {
        Net.GProtocol.OnSend_R_TEAMCARD_RECHARTER(uIDs);
    }

    void OnRecv_A_TEAMCARD_RECHARTER(PacketRead reader)
    {
        Net.RecharterResultInfo resultInfo = null;
        // This answer is parsed through DataGlobalProtocol rather than Net.GProtocol. resultInfo
        // is filled by ref but not used here.
        Net.Result result = Singleton<DataGlobalProtocol>.Inst.OnRecv_A_TEAMCARD_RECHARTER(reader, ref resultInfo);
        if (result.isOK)
        {
            MainTopUI.RefreshMyMoney();
            MessageUI.Active(912054, 1.5f); // Recharter 완료
        }
        else
        {
            // On failure, the whole Result is formatted into the localized message, not just the
            // server code.
            MessageUI.Active(string.Format(Manage.Utility.GetString(925253), result),1.5f);   // 재충전 불가                              
        }
    }

    #endregion

    #region NEW.MATCH.SERVER
    //ax.MatchServer
    public void OnSend_R_USER_JOIN(NetworkResult result)
    {
        // Called back by ConnectToServerEx. If the match-server connection failed, the user is
        // told and sent to the main menu, and no join request is sent.
        if (false == result.bResult)
        {
            Debug.LogError("##Network connect failed!!");
            MessageUI.Active(912104); // server conn failed
            AppScene.Load(SceneType.MainMenuScene, true);
            return;
        }

        // The join request carries the service PID, the build version name and the market as a
        // byte, followed by two zero arguments.
        Net.GProtocol.OnSend_R_USER_JOIN(Singleton<ServiceModule>.Inst.GetPID(),
                                            BuildConfig.VersionName,
                                            (byte)BuildConfig.buildMarket,
                                            0,
                                            0
                                            );
    }

    void OnRecv_A_USER_JOIN(PacketRead reader)
    {
        // The waiting box closes first, whatever result follows.
        VersusMatchWaitingBoxUI.Close();

        Net.Result result = Net.GProtocol.OnRecv_A_USER_JOIN(reader);
        // Code 0 continues by match status. Codes 1 and 2 both show the same message and go to the
        // action or simulation sub-scene by the current mode. Any other code only has the waiting
        // box closed.
        switch (result.server)
        {
            case 0:
                Debug.LogError("대전모드 입장 상태 : " + versusMgr.matchStatus);
                // Init or Buff means the match has not started, so the match start sub-scene is
                // shown. Any other status means a match already in progress, so the game scene
                // loads directly.
                switch (versusMgr.matchStatus)
                {
                    case Match.MatchStatus.Init:
                    case Match.MatchStatus.Buff:
                        sceneMgr.ChangeState(VersusSubScene.Type.MatchStart, true);

                        //분석 로그 : VersusMatchStart
                        Match.TeamInfo HomeTeam = versusMgr.matchDataMgr.teamMgr.homeTeam;
                        Match.TeamInfo AwayTeam = versusMgr.matchDataMgr.teamMgr.awayTeam;

                        Log.LogStringUtility SynergyList = new Log.LogStringUtility();
                        int occupyID = 0;

                        if (HomeTeam != null && AwayTeam != null)
                        {
                            // The synergy IDs and occupied stadium logged come from the home team
                            // when its bPlay flag is set, and from the away team otherwise. If
                            // either team is null, the log gets an empty synergy list and stadium
                            // 0.
                            if (HomeTeam.bPlay)
                            {
                                occupyID = HomeTeam.occupyStadiumID;
                                for (int i = 0; i < HomeTeam.synergyIDs.Count; i++)
                                    SynergyList.Add("VersusSynergyList", HomeTeam.synergyIDs[i]);
                            }
                            else
                            {
                                occupyID = AwayTeam.occupyStadiumID;
                                for (int i = 0; i < AwayTeam.synergyIDs.Count; i++)
                                    SynergyList.Add("VersusSynergyList", AwayTeam.synergyIDs[i]);
                            }
                        }

                        // InitPrevExchange is called before the start log is sent, as the
                        // end-of-match handler does before its log.
                        VersusInfo vInfo = versusMgr.GetVersusInfo(versusMgr.curModeType);
                        userBase.InitPrevExchange();

                        // Game kind is logged as 3 for Survival and 2 otherwise, and matching kind
                        // as 2 for Friendly and 1 otherwise. For example, a Friendly match is
                        // logged as game kind 2, matching kind 2.
                        Log.LogSystem.OnSend_VersusMatchStart_Log((vInfo.modeType == Versus.eModeType.Survival ? 3 : 2), //게임종류
                                                            (vInfo.modeType == Versus.eModeType.Friendly ? 2 : 1), //매칭종류
                                                            0,  //매칭인원
                                                            (int)vInfo.inningType, //게임이닝
                                                            vInfo.playType, //게임타입
                                                            (int)versusMgr.matchID, //매칭키
                                                            vInfo.playRoster, //선수분배
                                                            vInfo.nowRankPoint, //경쟁모드랭킹                                
                                                            vInfo.setInfo.btActionType, //S/P여부(랜덤일 때 확정된 종류) : 1-S, 2-P
                                                            (int)vInfo.GetBalance(true), //밸런스버튼여부(밸런스 사용시 '1'이길 제외하고는 다 '0'입니다)
                                                            SynergyList.ToString("VersusSynergyList", Log.LogStringUtility.StringFormat.Comma),//시너지ID
                                                            occupyID //점령경기장ID                                
                        );
                        break;
                    // This branch does the same scene switch as a Ready match status: it loads the
                    // game scene, stops the background music and hides the top bar.
                    default:
                        {
                            Debug.LogError("재접속 됨 게임시작!!");
                            AppScene.Load(SceneType.GamePlayScene, false);
                            AppSound.StopBGMSound();
                            MainTopUI.Active(false);
                        }
                        break;
                }
                break;

            case 1://연습
                MessageUI.Active(912053);
                if (versusMgr.curModeType == Versus.eModeType.Simulation)
                    sceneMgr.ChangeState(VersusSubScene.Type.VersusSimul, true);
                else
                    sceneMgr.ChangeState(VersusSubScene.Type.VersusAction, true);
                // Codes 1 and 2 take the same path; only the case labels differ.
                break;
            case 2://연습 이탈 재입장
                MessageUI.Active(912053);
                if (versusMgr.curModeType == Versus.eModeType.Simulation)
                    sceneMgr.ChangeState(VersusSubScene.Type.VersusSimul, true);
                else
                    sceneMgr.ChangeState(VersusSubScene.Type.VersusAction, true);
                break;
        }
    }

    void OnRecv_E_PLAYER_STATUS(PacketRead reader)
    {
        // The player status is parsed, but nothing else happens on success.
        if (Net.GProtocol.OnRecv_E_PLAYER_STATUS(reader).isOK)
        {
        }
    }

    public void OnSend_N_MATCH_STATUS(Match.MatchStatus matchStatusType)
    {
        Net.GProtocol.OnSend_N_MATCH_STATUS(matchStatusType);
    }

    void OnRecv_E_MATCH_STATUS(PacketRead reader)
    {
        Match.MatchStatus matchStatus = Match.MatchStatus.Init;
        if (Net.GProtocol.OnRecv_E_MATCH_STATUS(reader, out matchStatus).isOK)
        {
            // Only Ready acts. It loads the game scene, stops the background music and hides both
            // the top and bottom bars. Other statuses are parsed and ignored.
            switch (matchStatus)
            {
                case Match.MatchStatus.Ready:
                    Debug.LogError("게임시작!!");
                    AppScene.Load(SceneType.GamePlayScene, false);                    
                    AppSound.StopBGMSound();
                    MainTopUI.Active(false);
                    MainBottomUI.InActive();
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// 돌입 후 PlayTime중에 평가와 버프아이템 사용
    /// </summary>
    public bool OnSend_N_MATCH_BUFFITEM()
    {
        // Returns whether the send's Result is OK, so callers can tell if the buff item request
        // went out.
        return (Net.GProtocol.OnSend_N_MATCH_BUFFITEM().isOK) ? true : false;
    }

    void OnRecv_E_MATCH_LATENCY(PacketRead reader)
    {
        uint curTime = 0, matchEnterTime = 0;
        // Replies to each latency probe by echoing the received curTime straight back, so the
        // server can measure the round trip. matchEnterTime is read but not used.
        if (Net.GProtocol.OnRecv_E_MATCH_LATENCY(reader, out curTime, out matchEnterTime).isOK)
        {
            Net.GProtocol.OnSend_N_MATCH_LATENCY(curTime);
        }
    }

    /// <summary>
    /// Same send as the echo in the latency handler, wrapped as a private method.
    /// </summary>
    void OnSend_N_MATCH_LATENCY(uint uTime)
    {
        Net.GProtocol.OnSend_N_MATCH_LATENCY(uTime);
    }

    void OnRecv_E_MATCH_GAME_RESULT(PacketRead reader)
    {
        Net.VersusMatchResult matchResult = new Net.VersusMatchResult();

        // matchResult is filled through the ref parameter. The team lookups below run even when
        // the Result is not OK.
        Net.Result result = Net.GProtocol.OnRecv_E_MATCH_GAME_RESULT(reader, ref matchResult);

        int away_teamid = 0;
        int occID = 0;

        // If the away team is the user's team, the stadium comes from the away team and the
        // opponent ID is the home team ID. Otherwise both are the other way round. The result is
        // logged as away_teamid, which is the opponent's team ID.
        if (matchMgr.teamMgr.awayTeam.isUserTeam)
        {
            occID = matchMgr.teamMgr.awayTeam.occupyStadiumID;
            away_teamid = matchMgr.teamMgr.homeTeamID;
        }
        else
        {
            occID = matchMgr.teamMgr.homeTeam.occupyStadiumID;
            away_teamid = matchMgr.teamMgr.awayTeamID;
        }

        

        // Logging and the result screen switch happen only on an OK result. On failure, the match
        // sub-scene stays as it is.
        if (result.isOK)
        {
            //분석 로그 : VersusMatchEnd
            userBase.InitPrevExchange();

            PlayerDraftTokenInfo dtInfo = Singleton<PlayerDraftManager>.Inst.tokenInfo;

            //선수뽑기권 추가 로그
            Log.LogStringUtility WinStreakReward = new Log.LogStringUtility();
            // The win streak reward and the streak-stopping reward are stored under separate keys
            // and logged as two hyphen-joined strings.
            WinStreakReward.Add("WinStreakReward", matchResult.rewardInfo.winStreakItemID, matchResult.rewardInfo.winStreakItemCount);
            WinStreakReward.Add("WantedReward", matchResult.rewardInfo.stopWinStreakItemID, matchResult.rewardInfo.stopWinStreakCount);

            // The score is the rank point change. For example, oldRankPoint 1000 and nowRankPoint
            // 1030 log 30; a loss can give a negative value.
            Log.LogSystem.OnSend_VersusMatchEnd_Log(matchResult.btGameMode, //게임종류
                                                (int)matchResult.playTime.TotalMinutes, //플레이시간
                                                (int)versusMgr.matchID, //매칭키       
                                                ((matchResult.vsInfo.modeType == Versus.eModeType.Friendly) ? 2 : 1).ToString(), //매칭종류
                                                (int)matchResult.vsInfo.inningType, //게임이닝
                                                matchResult.vsInfo.playType, 
                                                matchResult.result.ToString(), //결과
                                                matchResult.vsInfo.nowSuccessiveCount, //최고연승
                                                matchResult.vsInfo.playRoster,//선수분배
                                                away_teamid,
                                                (matchResult.vsInfo.nowRankPoint-matchResult.vsInfo.oldRankPoint), //점수
                                                matchResult.vsInfo.nowRankPoint, //경쟁모드랭킹
                                                (int)matchResult.vsInfo.GetBalance(false),//밸런스사용여부(유저-밸런스버튼/ai-밸런스여부)
                                                (int)matchResult.vsInfo.modeType, //게임모드(대전모드타입)
                                                occID,
                                                dtInfo.prevToken, dtInfo.getToken, dtInfo.remainToken,
                                                matchResult.enemyUserKey,
                                                matchResult.enemyWinSteak,
                                                WinStreakReward.ToString("WinStreakReward", Log.LogStringUtility.StringFormat.Hyphen),
                                                WinStreakReward.ToString("WantedReward", Log.LogStringUtility.StringFormat.Hyphen)
                                                );

            //매치 로그에서 보상이 피스일 경우 따로 로그를 남겨줍니다.  
            Match.GameReward matchReward = matchResult.rewardInfo;
            // A piece reward gets its own log. When the picked item's effect category is
            // PlayerPiece, its itemCount is treated as a player ID.
            if (matchReward != null)
            {
                ItemTBLData tempItemTBL = Manage.Utility.GetItemData(matchReward.pickItem.itemID);
                if (tempItemTBL != null && tempItemTBL.effectCategory == ITEM_EFFECT_CATEGORY.PlayerPiece)
                {
                    string wayType = "2";
                    // The extra log is sent only if PlayerTBL has a row for that ID.
                    PlayerData tempTable = PlayerTBL.GetData((int)matchReward.pickItem.itemCount);
                    if (tempTable != null)
                    {
                        userBase.InitPrevExchange();

                        Log.LogStringUtility PiecePlayerUID = new Log.LogStringUtility();
                        PiecePlayerUID.Add("PiecePlayerUID", (int)matchReward.pickItem.itemCount);

                        Log.LogSystem.OnSend_PlayerPiece_Get_Log(PiecePlayerUID.ToString("PiecePlayerUID", Log.LogStringUtility.StringFormat.Comma),
                                                                        wayType);
                    }
                }
            }

            // Friendly matches go to the FriendShipResult sub-scene and all others to MatchResult,
            // both with false as the second argument.
            if (matchResult.vsInfo.modeType == Versus.eModeType.Friendly)
            {
                // 친선전은 FriendShipResultRequest서버로 보냈으므로
                // 로비서버에게 따로 보상을 받을 필요가 없음
                sceneMgr.ChangeState(VersusSubScene.Type.FriendShipResult, false);
            }
            else
                sceneMgr.ChangeState(VersusSubScene.Type.MatchResult, false);
        }
    }
    #endregion

    /// <summary>
    /// 참가자 정보전송(선수정보)
    /// </summary>
    public void OnSend_N_EXERCISE_PLAYER_INFO(byte btRosterNum, int btPitcherIndex)
    {
        // Sends the roster number and pitcher index of the exercise match participant.
        Net.GProtocol.OnSend_N_EXERCISE_PLAYER_INFO(btRosterNum, btPitcherIndex);
    }
    void OnRecv_E_EXERCISE_PLAYER_INFO(PacketRead reader)
    {
        // Participant, ready and match info notices each refresh the friendship match sub-scene,
        // if it is current, once the parse succeeds.
        if (Net.GProtocol.OnRecv_E_EXERCISE_PLAYER_INFO(reader).isOK)
        {
            if(null != friendMatchScene)
            {
                friendMatchScene.Refresh();
            }
        }
    }

    /// <summary>
    /// 준비 완료 보내기
    /// </summary>
    public void OnSend_N_EXERCISE_READY(byte btReady)
    {
        Net.GProtocol.OnSend_N_EXERCISE_READY( btReady);
    }
    void OnRecv_E_EXERCISE_READY(PacketRead reader)
    {
        byte btbtReady;
        // The ready flag read here is not used; the refresh redraws from whatever state the parse
        // stored.
        if (Net.GProtocol.OnRecv_E_EXERCISE_READY(reader,out btbtReady).isOK)
        {
            if(null != friendMatchScene)
            {
                friendMatchScene.Refresh();
            }
        }
    }

    /// <summary>
    /// 경기시작 보내기
    /// </summary>
    public void OnSend_N_EXERCISE_START()
    {
        Net.GProtocol.OnSend_N_EXERCISE_START();
    }
    void OnRecv_E_EXERCISE_START(PacketRead reader)
    {
        // The start notice is parsed, but nothing else happens on success.
        if (Net.GProtocol.OnRecv_E_EXERCISE_START(reader).isOK)
        {
        }
    }

    /// <summary>
    /// 경기정보 보내기
    /// </summary>
    public void OnSend_N_EXERCISE_MATCH_INFO(int nStadiumID,
                                                            byte btVersusType,
                                                            byte btActionType,
                                                            byte btMatchInning)
    {
        // Forwards stadium, versus type, action type and inning count unchanged.
        Net.GProtocol.OnSend_N_EXERCISE_MATCH_INFO(nStadiumID,
                                                                btVersusType,
                                                                btActionType,
                                                                btMatchInning);
    }
    public void OnRecv_E_EXERCISE_MATCH_INFO(PacketRead reader)
    {
        if (Net.GProtocol.OnRecv_E_EXERCISE_MATCH_INFO(reader).isOK)
        {
            if(null != friendMatchScene)
            {
                friendMatchScene.Refresh();
            }
        }
    }

    /// <summary>
    /// 나감 (A -> 내가)
    /// </summary>
    public void OnSend_R_EXERCISE_PLAYER_EXIT()
    {
        Net.GProtocol.OnSend_R_EXERCISE_PLAYER_EXIT();
    }
    void OnRecv_A_EXERCISE_PLAYER_EXIT(PacketRead reader)
    {
        // The parse result is not checked. The versus status is reset to None and the sub-scene's
        // own-exit path runs, even if parsing failed.
        Net.GProtocol.OnRecv_A_EXERCISE_PLAYER_EXIT(reader);                
        Singleton<VersusManager>.Inst.OnStatus(Versus.eStatus.None);
        if(null != friendMatchScene)
        {
            friendMatchScene.OnExit();
        }
    }

    /// <summary>
    /// 나감 (E -> 타유저)
    /// </summary>
    /// <param name="reader"></param>
    void OnRecv_E_EXERCISE_PLAYER_EXIT(PacketRead reader)
    {
        // Another user's exit also resets the status to None, unchecked. It then calls outPlayer
        // instead of OnExit on the current friendship match sub-scene.
        Net.GProtocol.OnRecv_E_EXERCISE_PLAYER_EXIT(reader);
        Singleton<VersusManager>.Inst.OnStatus(Versus.eStatus.None);

        if (null != friendMatchScene)
        {
            friendMatchScene.outPlayer();
        }
    }

    public void OnSend_R_FRIEND_REQUEST(string friendName)
    {

        // Sends a friend request by name.
        Net.GProtocol.OnSend_R_FRIEND_REQUEST(friendName);
    }
}
