/*
 * Packet handler for the login scene. Initialize binds the scene and points both NetworkManager
 * receive callbacks at this object's dispatchers, and Destroy points them back at GlobalProtocol.
 * The dispatchers handle game account login, club connect and club user join, and forward
 * everything else to GlobalProtocol. The club flow runs in this order: OnSend_R_CLUB_CONNECT, then
 * the A_CLUB_CONNECT reply, then connecting to the club server, then OnSend_R_CLUB_USERJOIN and
 * its reply, and finally the main menu. Each club failure path also ends on the main menu.
 */
using System;

using UnityEngine;

/// <summary>
/// Login Scene에 대한 프로토콜 관리자
/// </summary>
public class LoginSceneProtocol : IProtocol 
{
    private LoginScene scene { get; set; }
    /// <summary>
    /// Both managers are read from their singletons on every access, not cached.
    /// </summary>
    private NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }
    private ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }

    public bool Initialize(IScene obj)
    {
        // The as cast yields null for any other scene type. In that case no callbacks are
        // registered and the call returns false.
        scene = obj as LoginScene;
        if (null == scene)
        {
            Debug.LogError("[PROTOCOL] Login scene object failed!");
            return false;
        }

        // Destroy makes the same two calls with the GlobalProtocol handlers, so any change here
        // must keep the pair matched.
        netMgr.CallBackRecv(OnRecvMessage);
        netMgr.CallBackRecvCx(OnRecvMessageCX);

        return true;
    }

    public void Destroy()
    {
        scene = null;

        // 네트워크 - 접속 결과 콜백 해제
        netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
        netMgr.CallBackRecvCx(GlobalProtocol.OnRecvMessageCX);
    }

    public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
    {
        switch (pType)
        {
            case PROTOCOL_TYPE.A_GAMEACCOUNT_LOGIN:
                OnRecv_A_GAMEACCOUNT_LOGIN(reader);
                break;
            // These explicit cases do the same as default and forward to GlobalProtocol.
            case PROTOCOL_TYPE.E_LOAD_GAMEINFO:
            case PROTOCOL_TYPE.E_LOAD_CARDINFO:
            case PROTOCOL_TYPE.E_LOAD_ITEMINFO:
                GlobalProtocol.OnRecvMessage(pType, reader);
                break;
            case PROTOCOL_TYPE.A_CLUB_CONNECT:
                OnRecv_A_CLUB_CONNECT(reader);
                break;
            default:
                GlobalProtocol.OnRecvMessage(pType, reader);
                break;
        }
    }

    public void OnRecvMessageCX(PROTOCOL_TYPE_CX pType, PacketRead reader)
    {
        switch (pType)
        {
            case PROTOCOL_TYPE_CX.A_CLUB_USERJOIN:
                OnRecv_A_CLUB_USERJOIN(reader);
                break;
            default:
                GlobalProtocol.OnRecvMessageCX(pType, reader);
                break;
        }
    }

    /// <summary>
    /// Sends the account login with identifiers and the game token from ServiceModule, the build
    /// version and market, and country, language and device model. It also sends the push settings
    /// and the local time as an OLE Automation date, which counts fractional days since 30 December
    /// 1899.
    /// </summary>
    public void OnSend_R_GAMEACCOUNT_LOGIN()
    {
        Net.GProtocol.OnSend_R_GAMEACCOUNT_LOGIN
        (
            Singleton<ServiceModule>.Inst.GetPID(),
            Singleton<ServiceModule>.Inst.GetUID(),
            Singleton<ServiceModule>.Inst.GetUDID(),
            Singleton<ServiceModule>.Inst.GetADID(),
            Singleton<ServiceModule>.Inst.GetGameToken(),
            BuildConfig.VersionName,
            (byte)BuildConfig.buildMarket,
            Singleton<ServiceModule>.Inst.GetJoinedCountryCode(),
            Singleton<ServiceModule>.Inst.GetLanguageCode(),
            Garlania.Analytics.DeviceModel,
            0,
            GameSetting.IsPushGame,
            GameSetting.IsPushNight,
            System.DateTime.Now.ToOADate()
        );
    }

    private void OnRecv_A_GAMEACCOUNT_LOGIN(PacketRead reader)
    {
        string md5 = string.Empty;
        // The parser fills md5 through the ref argument, and the security check below uses it.
        var pkt = Net.GProtocol.OnRecv_A_GAMEACCOUNT_LOGIN(reader, ref md5);

        switch ((Net.Result.Code)pkt.code)
        {
            // All four success codes take the same path; only the two recommend codes add the
            // message box.
            case Net.Result.Code.OK:
            case Net.Result.Code.OK_POINT:
            case Net.Result.Code.OK_RECOMMAND:
            case Net.Result.Code.OK_RECOMMAND_POINT:
                {
                    // The security check runs only when Config.isSecurity is set. The md5 from the
                    // reply is passed to the certificate call, and the result is sent back as an
                    // account verify.
                    if (Config.isSecurity)
                    {
                        // 보안 파일 체크 
                        // 게임 로그인 체크
                        string stringResponse = NmssSaUtility._NmssSaGetCertValue(md5);

                        Singleton<DataGlobalProtocol>.Inst.OnSend_N_GAMEACCOUNT_VERIFY(stringResponse);
                    }
                    if ((Net.Result.Code.OK_RECOMMAND == (Net.Result.Code)pkt.code) || (Net.Result.Code.OK_RECOMMAND_POINT == (Net.Result.Code)pkt.code))
                    {
                        // The Ok handler's branch is empty, so confirming only closes the box and
                        // login continues.
                        MessageBoxUI.Open
                            (
                                MsgType.Ok,
                                OnUpdateVersionRecommand,
                                NotiType.Alert,
                                null,
                                Manage.Utility.GetString(999045),
                                null,
                                null
                            );
                    }
                }
                break;
            case Net.Result.Code.LOGIN_NO_GAME_TOKEN:
                {
                    // Every failure case opens an alert and loads BreakScene. Only the must-update
                    // and maintenance cases pass true as the second Load argument.
                    MessageBoxUI.Open(MsgType.Ok, AppMaster.OnForceQuit, NotiType.Alert, null, Manage.Utility.GetString(991015));
                    AppScene.Load(SceneType.BreakScene);
                }
                break;
            case Net.Result.Code.LOGIN_EXPIRED_GAME_TOKEN:
                {
                    MessageBoxUI.Open(MsgType.Ok, AppMaster.OnForceQuit, NotiType.Alert, null, Manage.Utility.GetString(999028));
                    AppScene.Load(SceneType.BreakScene);
                }
                break;
            case Net.Result.Code.S_ERROR_MUSTUPDATE:
                {
                    MessageBoxUI.Open(MsgType.Ok, AppMaster.OnUpdateVersion, NotiType.Alert, null, LoginStateCDNCheck.marketConfig.mustUpdateMessage);
                    AppScene.Load(SceneType.BreakScene, true);
                }
                break;
            case Net.Result.Code.S_ERROR_MAINTENANCE:
                {
                    MessageBoxUI.Open(MsgType.Ok, AppMaster.OnForceQuit, NotiType.Alert, null, LoginStateCDNCheck.serverConfig.maintenanceMessage);
                    AppScene.Load(SceneType.BreakScene, true);
                }
                break;
            default:
                {
                    // The generic failure text appends the packet's string form in brackets.
                    MessageBoxUI.Open(MsgType.Ok, AppMaster.OnForceQuit, NotiType.Alert, null, string.Format("{0} [{1}]", Manage.Utility.GetString(991018), pkt));
                    AppScene.Load(SceneType.BreakScene);
                }
                break;
        }
        
    }

    private void OnUpdateVersionRecommand(MsgID id)
    {
        if (MsgID.Ok == id)
        {
        }
    }

    public void OnSend_R_CLUB_CONNECT()
    {
        // The waiting UI stays up until A_CLUB_CONNECT arrives, and the reply hides it before the
        // result is checked.
        WaitingUI.Active(true);

        Net.GProtocol.OnSend_R_CLUB_CONNECT();
    }

    private void OnRecv_A_CLUB_CONNECT(PacketRead reader)
    {
        var pkt = Net.GProtocol.OnRecv_A_CLUB_CONNECT(reader);

        WaitingUI.Active(false);

        // This switch reads pkt.server rather than pkt.code.
        switch ((Net.Result.Code)pkt.server)
        {
            case Net.Result.Code.OK:
                // On OK, the handler connects to the club server with OnCServerConnectResult as
                // the callback and then registers the CX receive callback again.
                netMgr.ConnectToServerEx(OnCServerConnectResult, SERVER_TYPE.CSERVER);

                netMgr.CallBackRecvCx(OnRecvMessageCX);
                break;
            default:
                {
                    // These three preparation calls and the main menu load match the non-club
                    // branch of LoginScene.OnEnterGame.
                    Singleton<UserBase>.Inst.InitPrevExchange();

                    Log.LogSystem.OnSend_Login_Log();

                    Singleton<ClubManager>.Inst.isFieldNotify = false;

                    AppScene.Load(SceneType.MainMenuScene);
                }
                break;
        }
    }

    /// <summary>
    /// 클럽 서버 접속 결과 함수 
    /// </summary>
    /// <param name="result">접속 결과</param>
    public void OnCServerConnectResult(NetworkResult result)
    {
        if(false == result.bResult)
        {
            // 접속 실패
            Debug.LogError("##Network connect failed!!");
            
            // A failed connection shows a message and still continues to the main menu.
            MessageUI.Active(912104, -1, true, false, null, true);

            Singleton<UserBase>.Inst.InitPrevExchange();

            Log.LogSystem.OnSend_Login_Log();

            Singleton<ClubManager>.Inst.isFieldNotify = false;

            AppScene.Load(SceneType.MainMenuScene);
        }
        else
        {
            // 유저 가입 프로토콜 전송
            OnSend_R_CLUB_USERJOIN();
        }
    }

    /// <summary>
    /// 클럽 인원 업무 
    /// 클럽 유저 가입 프로토콜
    /// </summary>
    public void OnSend_R_CLUB_USERJOIN()
    {
        // The join request uses the club key held by ClubManager along with the PID and build
        // info.
        Net.GProtocol.OnSend_R_CLUB_USERJOIN
        (
            Singleton<ServiceModule>.Inst.GetPID(),
            BuildConfig.VersionName,
            (byte)BuildConfig.buildMarket,
            clubMgr.clubBase.clubKey
        );
    }

    private void OnRecv_A_CLUB_USERJOIN(PacketRead reader)
    {
        var pkt = Net.GProtocol.OnRecv_A_CLUB_USERJOIN(reader);

        switch ((Net.Result.Code)pkt.code)
        {
            case Net.Result.Code.OK:
                break;
            default:
                // A failed join disconnects the club server. Either way the code below proceeds to
                // the main menu.
                netMgr.Disconnect(SERVER_TYPE.CSERVER);
                break;
        }

        Singleton<UserBase>.Inst.InitPrevExchange();

        Log.LogSystem.OnSend_Login_Log();

        Singleton<ClubManager>.Inst.isFieldNotify = false;

        AppScene.Load(SceneType.MainMenuScene);
    }
}
