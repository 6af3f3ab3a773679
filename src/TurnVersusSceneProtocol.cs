/// <summary>
/// Routes turn-versus network traffic for the scene. Initialize makes OnRecvMessage the receive
/// callback, and Destroy hands reception back to GlobalProtocol. Each OnSend method passes a
/// request to Net.GProtocol. The matching OnRecv method parses the reply through Net.GProtocol and
/// then acts on the scene, such as refreshing Main, opening popups, changing sub-scene or starting
/// the match. Match data is shared through the TurnVersusManager singleton, which the parsers fill
/// before these handlers read it.
/// </summary>
public class TurnVersusSceneProtocol : IProtocol
{
    private TurnVersusScene scene { get; set; }

    private TurnVersusSceneUI sceneUI           { get { return scene.sceneUI;       } }
    private TurnVersusSceneManager sceneMgr     { get { return scene.sceneMgr;      } }

    NetworkManager              netMgr          { get { return Singleton<NetworkManager>.Inst; } }
    DataGlobalProtocol          globalProtocol  { get { return Singleton<DataGlobalProtocol>.Inst; } }

    static TurnVersusManager     turnVsMgr       { get { return Singleton<TurnVersusManager>.Inst; } }

    /// <summary>
    /// Returns false and logs an error when the object is not a TurnVersusScene, and in that case
    /// it registers no callback.
    /// </summary>
    public bool Initialize(IScene obj)
    {
        scene = obj as TurnVersusScene;
        if (null == scene)
        {
            Debug.LogError("[PROTOCOL] Turnversus scene object failed!");
            return false;
        }

        // From here on, every incoming packet comes through OnRecvMessage until Destroy replaces
        // it.
        netMgr.CallBackRecv(OnRecvMessage);

        return true;
    }

    /// <summary>
    /// Restores the global receiver so that packets arriving after this scene is gone are not sent
    /// to a cleared scene reference.
    /// </summary>
    public void Destroy()
    {
        scene = null;
        
        //recv 재설정.
        netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
    }
    //================================================================================================//
    public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
    {
        // Five turn-versus packet types are handled here. Any other type goes to GlobalProtocol,
        // so shared messages still work while this scene owns reception.
        switch (pType)
        {
            case PROTOCOL_TYPE.A_TURNVERSUS_USER_INFO:                  OnRecv_A_TURNVERSUS_USER_INFO(reader);              break;
            case PROTOCOL_TYPE.E_TURNVERSUS_REWARD:                     OnRecv_E_TURNVERSUS_REWARD(reader);                 break;

            case PROTOCOL_TYPE.A_TURNVERSUS_MATCH_INFO:                 OnRecv_A_TURNVERSUS_MATCH_INFO(reader);             break;
            case PROTOCOL_TYPE.A_TURNVERSUS_MATCH_PLAY:                 OnRecv_A_TURNVERSUS_MATCH_PLAY(reader);             break;
            
            case PROTOCOL_TYPE.A_TURNVERSUS_MATCH_PUSH:                 OnRecv_A_TURNVERSUS_MATCH_PUSH(reader);             break;

            default:
                GlobalProtocol.OnRecvMessage(pType, reader);
                break;
        }
    }

    //================================================================================================//
    #region Retest
    public void OnSend_R_TURNVERSUS_USER_INFO()
    {
        // Clears the cached MatchInfoEx entries before the user info is requested again, so that
        // no entry from before the request remains.
        turnVsMgr.ClearMatchInfoEx();

        Net.GProtocol.OnSend_R_TURNVERSUS_USER_INFO();
    }

    /// <summary>
    /// On success it looks up the Main sub-scene and refreshes it. The result of the cast is not
    /// null-checked, so Main must be registered.
    /// </summary>
    public void OnRecv_A_TURNVERSUS_USER_INFO(PacketRead reader)
    {
        Net.Result retPacket = Net.GProtocol.OnRecv_A_TURNVERSUS_USER_INFO(reader);
        if(retPacket.isOK)
        {
            TurnVersusMain main = scene.sceneMgr.Find(TurnVersusSubScene.Type.Main) as TurnVersusMain;
            main.Refresh();
        }
    }

    /// <summary>
    /// The grade result box opens only on success. The money display refreshes on every reward
    /// packet, even one that fails.
    /// </summary>
    public void OnRecv_E_TURNVERSUS_REWARD(PacketRead reader)
    {
        Net.Result retPacket = Net.GProtocol.OnRecv_E_TURNVERSUS_REWARD(reader);
        if(retPacket.isOK)
        {
            TurnVersusGradeResultBoxUI.Open();
        }

        //My money
        MainTopUI.RefreshMyMoney();
    }

    public void OnSend_R_TURNVERSUS_MATCH_INFO(uint matchIDx)
    {
        Net.GProtocol.OnSend_R_TURNVERSUS_MATCH_INFO(matchIDx);
    }

    /// <summary>
    /// The parser writes the match ID into outMatchID, which starts at 0. The details are then read
    /// from the manager's MatchInfoEx cache rather than from the packet.
    /// </summary>
    public void OnRecv_A_TURNVERSUS_MATCH_INFO(PacketRead reader)
    {
        uint outMatchID = 0;
        Net.Result retPacket = Net.GProtocol.OnRecv_A_TURNVERSUS_MATCH_INFO(reader, ref outMatchID);
        if(retPacket.isOK)
        {
            TurnVersus.MatchInfoEx info = turnVsMgr.GetMatchInfoEx(outMatchID);
            if(info != null)
            {
                // Passes the user's record first and the opponent's second. The user's side is
                // found from awayTeamInfo.isUserTeam.
                if(info.awayTeamInfo.isUserTeam)
                    TurnVersusHistoryBoxUI.Open(info.matchResult.awayTeamRecord, info.matchResult.homeTeamRecord, 
                        info.matchResult, info.awayTeamInfo, info.homeTeamInfo, info.isMatchEnd);
                else
                    TurnVersusHistoryBoxUI.Open(info.matchResult.homeTeamRecord, info.matchResult.awayTeamRecord, 
                        info.matchResult, info.awayTeamInfo, info.homeTeamInfo, info.isMatchEnd);
            }
            else
            {
                // A successful reply with no cached entry logs an error and pauses the editor
                // player through Debug.Break.
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
            }
        }
    }

    public void OnSend_R_TURNVERSUS_MATCH_PLAY  (byte btIsMatching, byte btRosterNo, uint matchID)
    {
        Net.GProtocol.OnSend_R_TURNVERSUS_MATCH_PLAY(btIsMatching, btRosterNo, matchID);

        // After the request is sent, any cached MatchInfoEx for this match is removed.
        TurnVersus.MatchInfoEx info = turnVsMgr.GetMatchInfoEx(matchID);
        if(info != null)
        {
            turnVsMgr.RemoveMatchInfoEx(matchID);
        }
    }

    /// <summary>
    /// Handles the reply to a play request. On success it either enters the MatchStart countdown or
    /// starts the match at once, and it logs the start either way. On failure it shows an alert
    /// chosen by the result code.
    /// </summary>
    public void OnRecv_A_TURNVERSUS_MATCH_PLAY(PacketRead reader)
    {
        uint matchID = 0;
        Net.Result retPacket = Net.GProtocol.OnRecv_A_TURNVERSUS_MATCH_PLAY(reader, ref matchID);

        if(retPacket.isOK)
        {
            // The log treats the user's team as away and the AI team as home, whichever side the
            // user really plays.
            Match.TeamInfo awayTeamInfo = turnVsMgr.matchDataMgr.userTeamInfo;
            Match.TeamInfo homeTeamInfo = turnVsMgr.matchDataMgr.teamMgr.GetAITeam();

            TurnVersus.MatchInfo matchInfo = turnVsMgr.GetMatchInfo(matchID);
            Singleton<UserBase>.Inst.InitPrevExchange();
            // If the manager has no MatchInfo for this matchID, the MatchStart countdown runs and
            // scores of 0 and 0 are logged. Otherwise the match starts directly.
            if(matchInfo == null)
            {
                scene.StateChange(TurnVersusSubScene.Type.MatchStart);
                Log.LogSystem.OnSend_TuneVersusStart_Log(Singleton<UserBase>.Inst.TeamName, homeTeamInfo.teamName, homeTeamInfo.GetLineupTotalOverall(),
                    turnVsMgr.matchDataMgr.gameLoader.playInning, (int)turnVsMgr.matchDataMgr.gameLoader.playInningType, 0, 0,
                    awayTeamInfo.occupyStadiumID);
            }
            else
            {
                scene.OnMatchStart();
                // The user's score is logged first and the opponent's second. For example, with
                // isMyHome false, homeTeamScore 3 and awayTeamScore 5, the log gets 5 and then 3.
                Log.LogSystem.OnSend_TuneVersusStart_Log(Singleton<UserBase>.Inst.TeamName, homeTeamInfo.teamName, homeTeamInfo.GetLineupTotalOverall(),
                    turnVsMgr.matchDataMgr.gameLoader.playInning, (int)turnVsMgr.matchDataMgr.gameLoader.playInningType, matchInfo.isMyHome ? matchInfo.homeTeamScore : matchInfo.awayTeamScore,
                    !matchInfo.isMyHome ? matchInfo.homeTeamScore : matchInfo.awayTeamScore, awayTeamInfo.occupyStadiumID);
            }
        }
        else
        {
            // Codes 1 and 3 show the same message. Any code not listed shows nothing.
            switch(retPacket.code)
            {
                case 1: MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 915042); break; //Can't play, not match turn
                case 2: MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 915043); break; //Can't play, straight down 3times in a week
                case 3: MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 915042); break; //Can't play, not match turn
                case 4: MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 915044); break; //Can't play, You have already completed the event.
                case 5: MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 915045); break; //Can't play, not enough a water vessel.
                case 6: MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 915046); break; //Can't play, bets points have already reached the maximum.
            }
        }
    }

    public void OnSend_R_TURNVERSUS_MATCH_PUSH(uint matchID, int inningState)
    {
        Net.GProtocol.OnSend_R_TURNVERSUS_MATCH_PUSH(matchID, inningState);
    }

    /// <summary>
    /// Handles a pushed match outcome. The server field picks the message, and both known values
    /// then refresh the Main sub-scene. Any other value is ignored.
    /// </summary>
    public void OnRecv_A_TURNVERSUS_MATCH_PUSH(PacketRead reader)
    {
        Net.Result retPacket = Net.GProtocol.OnRecv_A_TURNVERSUS_MATCH_PUSH(reader);

        switch(retPacket.server)
        {
            case 0: MessageUI.Active(915088, -1.0f, true); TurnVersusMain main = scene.sceneMgr.Find(TurnVersusSubScene.Type.Main) as TurnVersusMain; main.Refresh(); break;//win
            case 1: MessageUI.Active(915089, -1.0f, true); TurnVersusMain main1 = scene.sceneMgr.Find(TurnVersusSubScene.Type.Main) as TurnVersusMain; main1.Refresh(); break;//lose
        }
    }
    #endregion
}
