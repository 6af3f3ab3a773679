/*
 * Carries the club screens' network traffic in both directions. Initialize points the network
 * manager's two receive callbacks at OnRecvMessage (game server) and OnRecvMessageCx (club
 * server), and Destroy passes GlobalProtocol's handlers to the same calls, so the two must bracket
 * the scene's life. Each answer is dispatched by protocol type and read either field by field here
 * or through a GProtocol reader. The data lands in the ClubManager singleton (club base, members,
 * occupy manager, daily check), and then whichever sub-scene or box is showing is redrawn;
 * failures go through Report. Requests are either passed to GProtocol or written here with
 * PacketWriter, and two fields, registFieldIdx and topRankPageNO, carry a value from a request to
 * its answer.
 */
using UnityEngine;
using System.Collections.Generic;
using Net;

/// <summary>
/// Club Scene에 대한 프로토콜 관리자. Requests of the club screens go to the game server (club
/// connect, create, search, members, occupy war records, club shop) or to the club server
/// (community, chat, notices, occupy parties). Answers with a reader in GProtocol are read here and
/// the club screen is refreshed; everything else goes to GlobalProtocol.
/// </summary>
public class ClubSceneProtocol : IProtocol
{
    /// <summary>
    /// Set only by Initialize and cleared by Destroy. Every handler that touches the screen checks
    /// it for null, so a call made without a club scene only skips the screen update.
    /// </summary>
    ClubScene scene { get; set; }
    /// <summary>
    /// Both managers are looked up on every access instead of being cached, so each use sees the
    /// current singleton instance.
    /// </summary>
    NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }
    ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }

    #region IProtocol
    public bool Initialize(IScene obj)
    {
        // The as-cast yields null for any other scene type. Initialization then fails before any
        // callback is registered, so club packets are never routed to an object without a club
        // scene.
        scene = obj as ClubScene;
        if (null == scene)
        {
            Debug.LogError("[PROTOCOL] Club scene object failed!");
            return false;
        }

        // From here until Destroy, game-server packets arrive at OnRecvMessage and club-server
        // packets at OnRecvMessageCx.
        netMgr.CallBackRecv(OnRecvMessage);
        netMgr.CallBackRecvCx(OnRecvMessageCx);
        return true;
    }

    public void Destroy()
    {
        // Once the scene is cleared, any handler still called skips its scene-dependent refreshes
        // rather than touching a scene that is gone.
        scene = null;

        // Packet handling goes back to the global handlers, so packets that arrive outside the
        // club scene are still processed.
        netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
        netMgr.CallBackRecvCx(GlobalProtocol.OnRecvMessageCX);
    }
    #endregion

    void Refresh()
    {
        // Either the scene or its sub-scene manager may be null. In that case the refresh is
        // skipped.
        if (null != scene && null != scene.sceneMgr)
        {
            scene.RefreshUI();
        }
    }

    /// <summary>
    /// Most answers end here. A failed Result is logged with its label and shown to the user as
    /// message 970093 formatted with the server's code.
    /// </summary>
    void Report(string what, Result ret)
    {
        if (!ret.isOK)
        {
            Debug.LogWarningFormat("[CLUB] {0} : {1}", what, ret);
            MessageUI.Active(Manage.Utility.GetStringFormat(970093, ret.server), -1, true, false, null, true);
        }
        // The refresh runs on success too. Handlers that only store data still get the screen
        // redrawn by ending with Report.
        Refresh();
    }

    #region Receive
    /// <summary>
    /// Dispatch for game-server packets. A case either calls a handler below or runs a GProtocol
    /// reader inline, followed by Report and a box refresh. Any type not listed falls through to
    /// GlobalProtocol, so shared packets keep working inside the club scene.
    /// </summary>
    public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
    {
        switch (pType)
        {
            case PROTOCOL_TYPE.A_CLUB_CONNECT: OnRecv_A_CLUB_CONNECT(reader); break;
            // Create can be refused for lack of money (see ReportName). The top bar's money is
            // refreshed after the handler whatever the result.
            case PROTOCOL_TYPE.A_CLUB_CREATE: OnRecv_A_CLUB_CREATE(reader); MainTopUI.RefreshMyMoney(); break;
            case PROTOCOL_TYPE.E_CLUB_JOIN_FINISH: OnRecv_E_CLUB_JOIN_FINISH(reader); break;
            case PROTOCOL_TYPE.A_CLUB_QUIT: OnRecv_A_CLUB_QUIT(reader); break;
            case PROTOCOL_TYPE.E_CLUB_EXPELLED: OnRecv_E_CLUB_EXPELLED(reader); break;
            // The search list is handed over only when the reader produced an info object and the
            // current sub-scene is a ClubSearchScene. Any other sub-scene is skipped by the
            // null-conditional call, and Report has already run either way.
            case PROTOCOL_TYPE.A_CLUB_SEARCH: { GProtocol.SearchResultInfo info; Report("search", GProtocol.OnRecv_A_CLUB_SEARCH(reader, out info)); if (null != info && null != scene && null != scene.sceneMgr) (scene.sceneMgr.currentObject as ClubSearchScene)?.OnSearchResult(info.lstSearch); } break;
            // The last argument is how many of the main screen's loads this answer completes: my
            // club info completes 1.
            case PROTOCOL_TYPE.A_CLUB_MYCLUB_INFO: OnRecv_MainInfo("myclub", GProtocol.OnRecv_A_CLUB_MYCLUB_INFO(reader), 1); break;
            case PROTOCOL_TYPE.E_CLUB_OCCUPY_REWARD_RECV: OnRecv_E_CLUB_OCCUPY_REWARD_RECV(reader); break;
            // This event has no Report, so a failed read shows no message. After the reader runs,
            // the stadium in clubMgr.mainInfo.currOccupy becomes the submitted stadium, and then
            // the main scene is redrawn.
            case PROTOCOL_TYPE.E_CLUB_MYCLUB_INFO_OCCUPY: GProtocol.OnRecv_E_CLUB_MYCLUB_INFO_OCCUPY(reader); clubMgr.occupyMgr.SetSubmitStadium(clubMgr.mainInfo.currOccupy.stadiumID); ClubInterface.RefreshMainScene(); break;
            // Member sync completes 0 loads: it redraws the main screen without moving its load
            // counter.
            case PROTOCOL_TYPE.A_CLUB_MEMBER_SYNC: OnRecv_MainInfo("member sync", GProtocol.OnRecv_A_CLUB_MEMBER_SYNC(reader), 0); break;
            case PROTOCOL_TYPE.A_CLUB_MEMBER_LIST: OnRecv_A_CLUB_MEMBER_LIST(reader); break;
            case PROTOCOL_TYPE.A_CLUB_MONEY_DONATE: OnRecv_A_CLUB_MONEY_DONATE(reader); break;
            case PROTOCOL_TYPE.A_CLUB_OCCUPY_INFO: OnRecv_A_CLUB_OCCUPY_INFO(reader); break;
            // The buff box is refreshed whether or not the read succeeded.
            case PROTOCOL_TYPE.A_CLUB_BUFF_INFO: Report("buff info", GProtocol.OnRecv_A_CLUB_BUFF_INFO(reader)); ClubBuffBoxUI.Refresh(); break;
            // infos starts null and is filled by the reader through ref. The detail box opens only
            // on success, before Report gives its message and refresh.
            case PROTOCOL_TYPE.A_CLUB_MEMBER_INFO: { GProtocol.MemberWeeklyInfos infos = null; Result ret = GProtocol.OnRecv_A_CLUB_MEMBER_INFO(reader, ref infos); if (ret.isOK) ClubDetailMemberInfoBoxUI.Open(infos); Report("member info", ret); } break;
            case PROTOCOL_TYPE.A_CLUB_JOIN_SEND_INFO: { GProtocol.SearchResultInfo info; Report("join send info", GProtocol.OnRecv_A_CLUB_JOIN_SEND_INFO(reader, out info)); } break;
            case PROTOCOL_TYPE.A_CLUB_JOIN_RECV_INFO: OnRecv_A_CLUB_JOIN_RECV_INFO(reader); break;
            // The join request box is refreshed on every result. Only an accepted join also calls
            // ClubInterface.OnClubOnlineMember.
            case PROTOCOL_TYPE.A_CLUB_JOIN_RECV_CONFIRM: { int userIndex; Result ret = GProtocol.OnRecv_A_CLUB_JOIN_RECV_CONFIRM(reader, out userIndex); Report("join confirm", ret); ClubJoinRecvBoxUI.Refresh(); if (ret.isOK) ClubInterface.OnClubOnlineMember(); } break;
            case PROTOCOL_TYPE.A_CLUB_JOIN_RECV_DENY: Report("join deny", GProtocol.OnRecv_A_CLUB_JOIN_RECV_DENY(reader)); ClubJoinRecvBoxUI.Refresh(); break;
            case PROTOCOL_TYPE.A_CLUB_INVITE_RECV_INFO: { GProtocol.SearchResultInfo info; Report("invite recv info", GProtocol.OnRecv_A_CLUB_INVITE_RECV_INFO(reader, out info)); } break;
            case PROTOCOL_TYPE.A_CLUB_MEMBER_EXPEL: { string name; int userIndex; Report("expel", GProtocol.OnRecv_A_CLUB_MEMBER_EXPEL(reader, out name, out userIndex)); } break;
            case PROTOCOL_TYPE.A_CLUB_MEMBER_LEVEL_CHANGE: Report("level change", GProtocol.OnRecv_A_CLUB_MEMBER_LEVEL_CHANGE(reader)); break;
            // Match start and match end both move the club scene to the next step on success. A
            // failure keeps the current step and is reported.
            case PROTOCOL_TYPE.A_CLUB_OCCUPY_MATCH_END: OnMoveOccupy("occupy match end", GProtocol.OnRecv_A_CLUB_OCCUPY_MATCH_END(reader), ClubSceneState.OccupyMatchResult); break;
            case PROTOCOL_TYPE.A_CLUB_OCCUPY_MATCH_START: OnMoveOccupy("occupy match start", GProtocol.OnRecv_A_CLUB_OCCUPY_MATCH_START(reader), ClubSceneState.OccupyMatchStart); break;
            // The page number is not read from the answer. It is the one saved by
            // OnSend_R_CLUB_TOP_RANK, so the box shows the page of the most recent request. The
            // box is refreshed only when the reader produced an info object.
            case PROTOCOL_TYPE.A_CLUB_TOP_RANK: { GProtocol.Top100Info info; Report("top rank", GProtocol.OnRecv_A_CLUB_TOP_RANK(reader, out info)); if (null != info) ClubTopRankBoxUI.Refresh(new ClubTopRankBoxUI.SetInfo { lstRanker = info.lstRank, pageNO = topRankPageNO, myClubRank = info.myClubRanking }); } break;
            // The club shop is redrawn through the RefreshUI broadcast rather than a box call,
            // after Report.
            case PROTOCOL_TYPE.A_SHOP_CLUB_LIST: Report("club shop", GProtocol.OnRecv_A_SHOP_CLUB_LIST(reader)); RefreshUI.Action(RefreshType.Club_ShopRefresh); break;
            case PROTOCOL_TYPE.A_CLUB_OCCUPY_DETAIL: OnRecv_A_CLUB_OCCUPY_DETAIL(reader); break;
            case PROTOCOL_TYPE.A_CLUB_OCCUPY_REGIST: OnRecv_A_CLUB_OCCUPY_REGIST(reader); break;
            case PROTOCOL_TYPE.A_CLUB_ATTENDANCE_INFO: OnRecv_A_CLUB_ATTENDANCE_INFO(reader); break;
            case PROTOCOL_TYPE.A_CLUB_BUFF_SHOP_INFO: OnRecv_A_CLUB_BUFF_SHOP_INFO(reader); break;
            case PROTOCOL_TYPE.A_CLUB_BUFF_SHOP_BUY: OnRecv_A_CLUB_BUFF_SHOP_BUY(reader); break;
            case PROTOCOL_TYPE.A_CLUB_INFO_CHANGE: OnRecv_A_CLUB_INFO_CHANGE(reader); break;
            case PROTOCOL_TYPE.A_CLUB_MONEY_DONATE_INFO: OnRecv_A_CLUB_MONEY_DONATE_INFO(reader); break;
            case PROTOCOL_TYPE.A_CLUB_OCCUPY_RECORD_CLUB: OnRecv_A_CLUB_OCCUPY_RECORD_CLUB(reader); break;
            case PROTOCOL_TYPE.A_CLUB_OCCUPY_RECORD_I: OnRecv_A_CLUB_OCCUPY_RECORD_I(reader); break;
            case PROTOCOL_TYPE.A_CLUB_OCCUPY_RECORD_STADIUM: OnRecv_A_CLUB_OCCUPY_RECORD_STADIUM(reader); break;
            // Types without a case here still reach the global handler, so shared packets are
            // processed inside the club scene.
            default: GlobalProtocol.OnRecvMessage(pType, reader); break;
        }
    }

    /// <summary>
    /// Dispatch for club-server packets, shaped like OnRecvMessage. Some event packets (news feed,
    /// money, level up) are handled by GlobalProtocol first and then trigger club-specific redraws.
    /// </summary>
    public void OnRecvMessageCx(PROTOCOL_TYPE_CX pType, PacketRead reader)
    {
        switch (pType)
        {
            case PROTOCOL_TYPE_CX.A_CLUB_USERJOIN: OnRecv_A_CLUB_USERJOIN(reader); break;
            // Community completes two main-screen loads, since one answer brings both the news
            // feed and the notices.
            case PROTOCOL_TYPE_CX.A_CLUB_COMMUNITY_INFO: OnRecv_MainInfo("community", GProtocol.OnRecv_A_CLUB_COMMUNITY_INFO(reader), 2); break;
            case PROTOCOL_TYPE_CX.A_CLUB_REGIST_NOTICE: Report("notice", GProtocol.OnRecv_A_CLUB_REGIST_NOTICE(reader)); break;
            case PROTOCOL_TYPE_CX.E_CLUB_NOTICE: Report("notice", GProtocol.OnRecv_E_CLUB_NOTICE(reader)); RefreshUI.Action(RefreshType.Club_Notice); break;
            case PROTOCOL_TYPE_CX.A_CLUB_CHAT: Report("chat", GProtocol.OnRecv_A_CLUB_CHAT(reader)); break;
            case PROTOCOL_TYPE_CX.A_CLUB_ATTENDANCE_RECV: OnRecv_A_CLUB_ATTENDANCE_RECV(reader); break;
            // The chat event's result is not checked, and the live talk view is updated
            // regardless.
            case PROTOCOL_TYPE_CX.E_CLUB_CHAT: GProtocol.OnRecv_E_CLUB_CHAT(reader); ClubInterface.OnUpdateLiveTalk(); break;
            case PROTOCOL_TYPE_CX.A_CLUB_NEWSFEED_INFO: OnRecv_A_CLUB_NEWSFEED_INFO(reader); break;
            case PROTOCOL_TYPE_CX.E_CLUB_NEWSFEED: GlobalProtocol.OnRecvMessageCX(pType, reader); RefreshUI.Action(RefreshType.Club_NewsFeed); break;
            // A club money event redraws the shop popup's club points first, then the whole club
            // scene.
            case PROTOCOL_TYPE_CX.E_CLUB_MONEY: GlobalProtocol.OnRecvMessageCX(pType, reader); ClubShopPopupUI.Refresh_CP(); Refresh(); break;
            case PROTOCOL_TYPE_CX.E_CLUB_LEVEL_UP: GlobalProtocol.OnRecvMessageCX(pType, reader); Refresh(); break;   // the shop's level and points are redrawn by the global handler
            case PROTOCOL_TYPE_CX.A_CLUB_ONLINE_MEMBER: Report("online member", GProtocol.OnRecv_A_CLUB_ONLINE_MEMBER(reader)); break;
            case PROTOCOL_TYPE_CX.E_CLUB_NEW_MEMBERJOIN: Report("new member", GProtocol.OnRecv_E_CLUB_NEW_MEMBERJOIN(reader)); break;
            case PROTOCOL_TYPE_CX.E_CLUB_OTHER_MEMBER_EXPEL: Report("member expelled", GProtocol.OnRecv_E_CLUB_OTHER_MEMBER_EXPEL(reader)); break;
            case PROTOCOL_TYPE_CX.A_CLUB_BUFF_CHANGE_CONFIRM: Report("buff change", GProtocol.OnRecv_A_CLUB_BUFF_CHANGE_CONFIRM(reader)); ClubBuffBoxUI.Refresh(); break;
            case PROTOCOL_TYPE_CX.A_CLUB_OCCUPY_PARTY_LIST: OnRecv_A_CLUB_OCCUPY_PARTY_LIST(reader); break;
            // Only a successful read redraws, and only the occupy field scene when it is the one
            // showing. A failure is silent.
            case PROTOCOL_TYPE_CX.E_CLUB_OCCUPY_BLIND_OFF: { int fieldIdx, slotIdx; if (GProtocol.OnRecv_E_CLUB_OCCUPY_BLIND_OFF(reader, out fieldIdx, out slotIdx).isOK) (scene?.sceneMgr?.currentObject as ClubOccupyFieldScene)?.Refresh(); } break;
            // On success the opponent's club summary is derived from its party (OnPartyMatchClub)
            // before the field scene redraws. Report runs last, so a failure still gets its
            // message.
            case PROTOCOL_TYPE_CX.A_CLUB_OCCUPY_PARTYMATCH_INFO: { int fieldIdx, stadiumID; Result ret = GProtocol.OnRecv_A_CLUB_OCCUPY_PARTYMATCH_INFO(reader, out fieldIdx, out stadiumID); if (ret.isOK) { OnPartyMatchClub(); (scene?.sceneMgr?.currentObject as ClubOccupyFieldScene)?.Refresh(); } Report("party match info", ret); } break;
            case PROTOCOL_TYPE_CX.A_CLUB_OCCUPY_PARTY_DETAIL: OnRecv_A_CLUB_OCCUPY_PARTY_DETAIL(reader); break;
            // Server code 2 is the slot-taken case. OnSlotTaken asks for the field again using
            // registFieldIdx from the request, not the fieldIdx read here, and skips
            // OnPartyChanged and its Report.
            case PROTOCOL_TYPE_CX.A_CLUB_OCCUPY_PARTY_REGIST: { int fieldIdx, slotIdx; Result ret = GProtocol.OnRecv_A_CLUB_OCCUPY_PARTY_REGIST(reader, out fieldIdx, out slotIdx); if (ret.server == 2) OnSlotTaken(); else OnPartyChanged("party regist", ret, fieldIdx); } break;
            // Every party registration and change answer goes through OnPartyChanged with the
            // field index read from the answer. That field's party is then redrawn from the occupy
            // manager.
            case PROTOCOL_TYPE_CX.A_CLUB_OCCUPY_PARTY_REGIST_CANCLE: { int fieldIdx, slotIdx; OnPartyChanged("party regist cancel", GProtocol.OnRecv_A_CLUB_OCCUPY_PARTY_REGIST_CANCLE(reader, out fieldIdx, out slotIdx), fieldIdx); } break;
            // A successful change request also shows message 970679, after the situation box has
            // been refreshed.
            case PROTOCOL_TYPE_CX.A_CLUB_OCCUPY_PARTY_CHANGE_SEND: { int fieldIdx, slotIdx, userKey, registSec; Result ret = GProtocol.OnRecv_A_CLUB_OCCUPY_CHANGE_SEND(reader, out fieldIdx, out slotIdx, out userKey, out registSec); OnPartyChanged("party change", ret, fieldIdx); if (ret.isOK) MessageUI.Active(970679); } break;
            case PROTOCOL_TYPE_CX.A_CLUB_OCCUPY_PARTY_CHANGE_CANCLE: { int fieldIdx, slotIdx, userKey; OnPartyChanged("party change cancel", GProtocol.OnRecv_A_CLUB_OCCUPY_PARTY_CHANGE_CANCEL(reader, out fieldIdx, out slotIdx, out userKey), fieldIdx); } break;
            case PROTOCOL_TYPE_CX.A_CLUB_OCCUPY_PARTY_CHANGE_CONFIRM: { int fieldIdx, slotIdx, userKey, destFieldIdx; OnPartyChanged("party change confirm", GProtocol.OnRecv_A_CLUB_OCCUPY_PARTY_CHANGE_CONFIRM(reader, out fieldIdx, out slotIdx, out userKey, out destFieldIdx), fieldIdx); } break;
            case PROTOCOL_TYPE_CX.A_CLUB_OCCUPY_PARTY_CHANGE_DENY: { int fieldIdx, slotIdx, userKey; OnPartyChanged("party change deny", GProtocol.OnRecv_A_CLUB_OCCUPY_PARTY_CHANGE_DENY(reader, out fieldIdx, out slotIdx, out userKey), fieldIdx); } break;
            // Like the blind-off event: a successful read redraws the occupy field scene if it is
            // showing, and a failure is silent.
            case PROTOCOL_TYPE_CX.E_CLUB_OCCUPY_MATCH_END: if (GProtocol.OnRecv_E_CLUB_OCCUPY_MATCH_END(reader).isOK) (scene?.sceneMgr?.currentObject as ClubOccupyFieldScene)?.Refresh(); break;
            // The new match is followed up only when the read succeeds, the field scene is
            // showing, and the event's field matches the field in the club's current occupy info.
            // The follow-up request's answer then redraws the field scene.
            case PROTOCOL_TYPE_CX.E_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH: { int stadiumID, fieldIdx; if (GProtocol.OnRecv_E_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH(reader, out stadiumID, out fieldIdx).isOK && scene?.sceneMgr?.currentObject is ClubOccupyFieldScene && fieldIdx == clubMgr.mainInfo.currOccupy.fieldID) OnSend_R_CLUB_OCCUPY_PARTYMATCH_INFO(stadiumID); } break;
            // On success, match info is requested for the submitted stadium held by the occupy
            // manager, not for anything in the answer's info. Report follows in both cases.
            case PROTOCOL_TYPE_CX.A_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH: { GProtocol.LogOccupyPartyMatchInfo info; Result ret = GProtocol.OnRecv_A_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH(reader, out info); if (ret.isOK) OnSend_R_CLUB_OCCUPY_PARTYMATCH_INFO(clubMgr.occupyMgr.submitStadiumID); Report("new match", ret); } break;
            default: GlobalProtocol.OnRecvMessageCX(pType, reader); break;
        }
    }

    /// <summary>
    /// The club main screen shows once its four loads are in (ClubMainScene.loadCompleteCount):
    /// the club (소속), the members (구단원), and the community answer that brings both the news
    /// feed and the notices. A failed answer still ends its load.
    /// </summary>
    void OnRecv_MainInfo(string what, Result ret, int loads)
    {
        // A failure is only logged, with no message box as in Report. The load still counts below,
        // so the main screen can still finish loading.
        if (!ret.isOK)
        {
            Debug.LogWarningFormat("[CLUB] {0} : {1}", what, ret);
        }
        // The load counter lives on the main sub-scene. If another sub-scene is current, the count
        // is dropped and only the refresh below happens.
        ClubMainScene main = null != scene && null != scene.sceneMgr ? scene.sceneMgr.currentObject as ClubMainScene : null;
        if (null != main)
        {
            // My club info, the member list and community each arriving once give 1 + 1 + 2 = 4.
            // Member sync adds 0.
            main.loadDataCount += loads;
        }
        // Runs whether or not the counter moved.
        ClubInterface.RefreshMainScene();
    }

    /// <summary>
    /// A club's members: the club key, name and nation, then each member. The player's own club
    /// refreshes its member list (the player's entry stays the club manager's own object) and the
    /// members on line; another club's members open in the member box.
    /// </summary>
    void OnRecv_A_CLUB_MEMBER_LIST(PacketRead reader)
    {
        // The first byte is the result code. On failure nothing more is read and one main-screen
        // load is still completed, whichever club the list was for.
        Result ret = new Result(reader.ReadByte());
        if (!ret.isOK)
        {
            OnRecv_MainInfo("member list", ret, 1);
            return;
        }
        Club.ClubBase clubBase = new Club.ClubBase();
        clubBase.clubKey = reader.ReadInt32();
        clubBase.clubName = reader.ReadString();
        clubBase.nationNO = reader.ReadByte();
        // Whether the list is the player's own club decides everything below. The own club reuses
        // clubMgr.members, so objects held elsewhere survive; another club gets a fresh Users
        // collection that is only handed to the member box.
        bool mine = clubBase.clubKey == clubMgr.clubBase.clubKey;
        Club.Users users = mine ? clubMgr.members : new Club.Users();
        List<int> keys = new List<int>();
        // The member count is a single byte, so at most 255 members are read. Every field of each
        // member must be read in this exact order to stay aligned with the packet.
        int count = reader.ReadByte();
        for (int i = 0; i < count; ++i)
        {
            Club.User user = new Club.User();
            user.clubKey = clubBase.clubKey;
            user.userKey = reader.ReadInt32();
            user.userName = reader.ReadString();
            user.teamNO = reader.ReadByte();
            user.nationNO = reader.ReadByte();
            user.divisionNo = reader.ReadByte();
            user.authLevel = (ClubMemberLevel)reader.ReadByte();
            user.overall = reader.ReadByte();
            user.accExp = reader.ReadInt64();
            user.weekEXP = reader.ReadInt64();
            user.prevWeekExp = reader.ReadInt64();
            user.donateMoney = reader.ReadInt64();
            // The join date is converted from the packet's int to local time. lastLoginTime on the
            // next line keeps the raw int.
            user.joinDate = Club.Utility.GetLocalTime(reader.ReadInt32());
            user.lastLoginTime = reader.ReadInt32();
            // Any non-zero byte counts as logged in. This flag alone builds the online list below.
            user.isLogin = 0 != reader.ReadByte();
            user.btFriend = reader.ReadByte();
            user.btVersusPlay = reader.ReadByte();
            user.btVersusType = reader.ReadByte();
            // rank is the 1-based position in the packet's order: the third member read gets rank
            // 3.
            user.rank = i + 1;
            // The user's own row, matched by the login's key (the club's login load gives myMemberInfo
            // its key only when the team was in a club at login, not in the session it made or joined one).
            if (mine && null != clubMgr.myMemberInfo && Singleton<UserBase>.Inst.nUserKey == user.userKey)
            {
                // After CopyTo, the list holds clubMgr.myMemberInfo itself instead of the new
                // object, so code holding myMemberInfo and the member list share one entry.
                clubMgr.myMemberInfo.CopyTo(user);
                user = clubMgr.myMemberInfo;
            }
            users.Add(user);
            // keys records every member key in this answer and is passed to users.Clean for the
            // player's own club.
            keys.Add(user.userKey);
        }
        if (mine)
        {
            users.Clean(keys);
            // The member count comes from the collection after Clean, not from the packet's count
            // byte.
            clubMgr.clubBase.curMemberCnt = (uint)users.Count;
            // The online list is cleared and rebuilt from the members flagged isLogin, so it
            // matches this answer alone.
            clubMgr.online.Clear();
            clubMgr.online.AddRange(users.FindAll(u => u.isLogin));
            // The player's own club counts as one main-screen load. Another club's list never
            // touches the counter, except through the failure path above.
            OnRecv_MainInfo("member list", ret, 1);
        }
        else
        {
            // The count goes on the temporary ClubBase built from the packet, which opens the
            // member box together with the temporary Users.
            clubBase.curMemberCnt = (uint)users.Count;
            ClubMemberBoxUI.Open(new ClubMemberBoxUI.SetInfo { clubBase = clubBase, clubUsers = users });
        }
    }

    /// <summary>
    /// A donation taken: the team's money and diamonds after it, then the club's points and exp.
    /// The box closes and the club's point shows anew.
    /// </summary>
    void OnRecv_A_CLUB_MONEY_DONATE(PacketRead reader)
    {
        // The rest of the packet is read only on success. Money, cash, club point and club exp
        // follow as four Int64 values in this order.
        Result ret = new Result(reader.ReadByte());
        if (ret.isOK)
        {
            UserBase userBase = Singleton<UserBase>.Inst;
            long money = reader.ReadInt64();
            long cash = reader.ReadInt64();
            // InitPrevExchange comes before the point and cash changes; keep that order when
            // editing.
            userBase.InitPrevExchange();
            userBase.Point_Change(money);
            userBase.Cash_Change(cash);
            clubMgr.clubBase.clubPoint = reader.ReadInt64();
            clubMgr.clubBase.clubExp = reader.ReadInt64();
            MainTopUI.RefreshMyMoney();
            // The donate box closes only on success; a failure leaves it open while Report shows
            // the message.
            ClubDonateBoxUI.Close();
            ClubInterface.RefreshClubPoint();
        }
        // Report runs in both cases, which also gives the scene its refresh after a successful
        // donation.
        Report("donate", ret);
    }

    /// <summary>
    /// The occupy war: its state, the stadium the club signed up for, then each stadium (id, the
    /// club holding it with its name and emblem, weeks held, seconds to the war's start and end, the
    /// clubs signed up for it).
    /// The war screen opens from the club main screen, or shows anew.
    /// </summary>
    void OnRecv_A_CLUB_OCCUPY_INFO(PacketRead reader)
    {
        // On failure nothing more is read and the stored occupy list is kept as it was.
        Result ret = new Result(reader.ReadByte());
        if (!ret.isOK)
        {
            Report("occupy info", ret);
            return;
        }
        Club.OccupyManager occupyMgr = clubMgr.occupyMgr;
        occupyMgr.SetState((Club.OccupyState)reader.ReadByte());
        // The submitted stadium id is read here but applied after the loop, once the list holds
        // this answer's stadiums.
        int submitStadiumID = reader.ReadInt32();
        // The list is cleared before reading, so stadiums from an earlier answer never remain. A
        // count of 0 leaves it empty.
        occupyMgr.lstOccupy.Clear();
        int count = reader.ReadByte();
        for (int i = 0; i < count; ++i)
        {
            Club.Occupy occupy = new Club.Occupy();
            occupy.stadiumID = reader.ReadInt32();
            occupy.occupiedClub.clubBase.clubKey = reader.ReadInt32();
            occupy.occupiedClub.clubBase.clubName = reader.ReadString();
            occupy.occupiedClub.clubBase.emblemKey = reader.ReadInt32();
            occupy.turningCount = reader.ReadInt32();
            occupy.startTime = reader.ReadInt32();
            occupy.ingTime = reader.ReadInt32();
            occupy.joinCount = reader.ReadInt32();
            // SetStadium runs after every field of the entry has been read and before the entry is
            // added.
            occupy.SetStadium();
            occupyMgr.Add(occupy);
        }
        occupyMgr.SetSubmitStadium(submitStadiumID);
        // When this answer arrives on the main sub-scene, it opens the occupy main screen.
        // Anywhere else it only redraws.
        if (null != scene && null != scene.sceneMgr && scene.sceneMgr.currentState == ClubSubScene.Type.Main)
        {
            ClubInterface.OnMoveSubScene(ClubSceneState.OccupyMain);
        }
        else
        {
            Refresh();
        }
    }

    /// <summary>An occupy match answer taken: the club screen moves on to the match's next step.</summary>
    void OnMoveOccupy(string what, Result ret, ClubSceneState next)
    {
        // A success moves on without calling Report, so no extra refresh runs. A failure keeps the
        // step and gets Report's message and refresh.
        if (ret.isOK) ClubInterface.OnMoveSubScene(next);
        else Report(what, ret);
    }

    /// <summary>The fields of the club's occupy war: the situation box opens on them from the screen showing.</summary>
    void OnRecv_A_CLUB_OCCUPY_PARTY_LIST(PacketRead reader)
    {
        // The reader stores the party list. The current sub-scene is fetched once, so all three
        // casts below test the same object.
        Result ret = GProtocol.OnRecv_A_CLUB_OCCUPY_PARTY_LIST(reader);
        object current = scene?.sceneMgr?.currentObject;
        // At most one cast can match. The situation opens from the main, occupy main or occupy
        // field scene and from no other sub-scene.
        if (ret.isOK)
        {
            (current as ClubMainScene)?.OnOpenSituation();
            (current as ClubOccupyMainScene)?.OnOpenSituation();
            (current as ClubOccupyFieldScene)?.OnOpenSituation();
        }
        Report("party list", ret);
    }

    /// <summary>A page of the news feed (1: the last page): the community box shows it.</summary>
    void OnRecv_A_CLUB_NEWSFEED_INFO(PacketRead reader)
    {
        Result ret = GProtocol.OnRecv_A_CLUB_NEWSFEED_INFO(reader);
        // Server code 1 marks the last page and is treated as success. For example, code 1 sets
        // isLastPage true and Report gets Result.OK, so no error shows. A plain success sets
        // isLastPage false. Any other failure leaves the flag as it was and is reported.
        bool last = ret.server == 1;
        ClubCommunityBoxUI.SetInfo info = ClubCommunityBoxUI.GetSetInfo();
        if (null != info && (ret.isOK || last)) info.isLastPage = last;
        Report("newsfeed", last ? Result.OK : ret);
        RefreshUI.Action(RefreshType.Club_NewsFeed);
    }

    /// <summary>The club a field plays against comes with its party alone: its members, their overall and
    /// its field's rank stand for its club's.</summary>
    void OnPartyMatchClub()
    {
        Club.OccupyMatch info = clubMgr.occupyMgr.matchInfo;
        // IsHomeTeam being true selects awayClub; otherwise homeClub is the one filled in.
        Club.OccupyMatchClub other = info.IsHomeTeam() ? info.awayClub : info.homeClub;
        int overall = 0;
        foreach (Club.OccupyUser user in other.party.users) overall += user.overall;
        other.clubBase.curMemberCnt = (uint)other.party.users.Count;
        // Both member counts are set to the party size, so the opponent shows as a full club of
        // its party.
        other.clubBase.maxMemberCnt = (byte)other.party.users.Count;
        // The overall is the integer mean of the party's values: members at 70, 75 and 81 give 226
        // / 3 = 75. An empty party gives 0 instead of dividing by zero.
        other.clubBase.overall = (byte)(other.party.users.Count > 0 ? overall / other.party.users.Count : 0);
        other.clubBase.ranking = other.field.rank;
    }

    /// <summary>The members of a field: the situation box lists them, an empty slot with its register button.</summary>
    void OnRecv_A_CLUB_OCCUPY_PARTY_DETAIL(PacketRead reader)
    {
        int fieldIdx;
        Club.OccupyParty party;
        Result ret = GProtocol.OnRecv_A_CLUB_OCCUPY_PARTY_DETAIL(reader, out fieldIdx, out party);
        if (ret.isOK)
        {
            // Every member is given the club's submitted stadium before the box opens.
            foreach (Club.OccupyUser user in party.users) user.stadiumID = clubMgr.occupyMgr.submitStadiumID;
            // The box's field comes from the occupy manager's own club at the answer's field
            // index.
            ClubOccupySituationBoxUI.Open(party.users, clubMgr.occupyMgr.myClub.At_Field(fieldIdx));
        }
        Report("party detail", ret);
    }

    /// <summary>A registration or a change of places taken: the situation box shows the field again.</summary>
    void OnPartyChanged(string what, Result ret, int fieldIdx)
    {
        if (ret.isOK)
        {
            Club.OccupyParty party = clubMgr.occupyMgr.myClub.At_Party(fieldIdx);
            // A field with no party shows as an empty list rather than passing null to the box.
            ClubOccupySituationBoxUI.Refresh(null != party ? party.users : new List<Club.OccupyUser>(), fieldIdx);
        }
        Report(what, ret);
    }

    /// <summary>The slot tapped was taken by another member meanwhile: the person is told so, and the
    /// field's party shows anew.</summary>
    void OnSlotTaken()
    {
        MessageUI.Active(970623);
        // The field asked for is the last one a registration was sent for, kept by
        // OnSend_R_CLUB_OCCUPY_PARTY_REGIST.
        OnSend_R_CLUB_OCCUPY_PARTY_DETAIL(registFieldIdx);
    }

    /// <summary>An occupy war has ended: its result effect shows (the stadium, the club's rank and points),
    /// and a tap on it opens the reward box (the stadium's holder, the club's rank and the team's points,
    /// with their rewards).</summary>
    void OnRecv_E_CLUB_OCCUPY_REWARD_RECV(PacketRead reader)
    {
        GProtocol.OccupyReward reward;
        // The effect opens only after a successful read; a failure is silent. The lambda captures
        // reward, so a tap on the effect opens the box with the same data.
        if (GProtocol.OnRecv_E_CLUB_OCCUPY_REWARD_RECV(reader, out reward).isOK)
            EffClubOccupyResult.Open(reward, () => ClubOccupyResultRewardBoxUI.Open(reward));
    }

    /// <summary>A page of the teams asking to join: the join request box opens on it, or shows it anew.</summary>
    void OnRecv_A_CLUB_JOIN_RECV_INFO(PacketRead reader)
    {
        byte pageNO;
        Result ret = GProtocol.OnRecv_A_CLUB_JOIN_RECV_INFO(reader, out pageNO);
        if (ret.isOK)
        {
            ClubJoinRecvBoxUI.SetInfo setInfo = new ClubJoinRecvBoxUI.SetInfo { pageNO = pageNO, waitingCount = clubMgr.joinRecvCount, waitingUsers = clubMgr.waitingUsers };
            // Set after the initializer because maxPageNO is read from the filled object. With
            // maxPageNO 3, page 1 gives 3 <= 2, not last, and page 2 gives 3 <= 3, last.
            setInfo.isLastPage = setInfo.maxPageNO <= pageNO + 1;
            ClubJoinRecvBoxUI.Open(setInfo);
        }
        Report("join recv info", ret);
    }

    /// <summary>
    /// Evaluated on each access. It is null unless the scene and its manager exist and the current
    /// sub-scene is an occupy main scene.
    /// </summary>
    ClubOccupyMainScene occupyScene { get { return null != scene && null != scene.sceneMgr ? scene.sceneMgr.currentObject as ClubOccupyMainScene : null; } }

    /// <summary>
    /// One stadium of the occupy war: its id, the clubs signed up for it, the war's week, and the
    /// club holding it (key, name, emblem; key 0 when none). The stadium shows on the war screen.
    /// </summary>
    void OnRecv_A_CLUB_OCCUPY_DETAIL(PacketRead reader)
    {
        Result ret = new Result(reader.ReadByte());
        if (!ret.isOK)
        {
            Report("occupy detail", ret);
            return;
        }
        // An id not in the list gets a throwaway Occupy. The remaining fields are still read in
        // order, and the screen shows it without it being added to the list.
        Club.Occupy occupy = clubMgr.occupyMgr.At(reader.ReadInt32()) ?? new Club.Occupy();
        occupy.joinCount = reader.ReadInt32();
        occupy.turningCount = reader.ReadInt32();
        occupy.occupiedClub.clubBase.clubKey = reader.ReadInt32();
        occupy.occupiedClub.clubBase.clubName = reader.ReadString();
        occupy.occupiedClub.clubBase.emblemKey = reader.ReadInt32();
        // Success does not call Report, so only the stadium is redrawn, not the whole scene.
        if (null != occupyScene) occupyScene.Refresh_Stadium(occupy);
    }

    /// <summary>
    /// The club is signed up for a stadium: its id, the clubs signed up for it now, and the club's
    /// points after the fee. The war screen shows the sign-up and the stadium list its count.
    /// </summary>
    void OnRecv_A_CLUB_OCCUPY_REGIST(PacketRead reader)
    {
        Result ret = new Result(reader.ReadByte());
        if (ret.isOK)
        {
            Club.OccupyManager occupyMgr = clubMgr.occupyMgr;
            int stadiumID = reader.ReadInt32();
            int joinCount = reader.ReadInt32();
            clubMgr.clubBase.clubPoint = reader.ReadInt64();
            // A successful sign-up sets the local state to ReceiveOk and the submitted stadium
            // without waiting for a new occupy info answer.
            occupyMgr.SetState(Club.OccupyState.ReceiveOk);
            occupyMgr.SetSubmitStadium(stadiumID);
            Club.Occupy occupy = occupyMgr.At(stadiumID);
            // Only a stadium already in the list gets the new count. An unknown id still updates
            // the state, stadium and points.
            if (null != occupy) occupy.joinCount = joinCount;
            if (null != occupyScene) occupyScene.Refresh();
            // The stadium redraw needs both the occupy screen and a known stadium, and it comes
            // after the screen's general refresh.
            if (null != occupyScene && null != occupy) occupyScene.Refresh_Stadium(occupy);
            return;
        }
        if (ret.server == 2) MessageUI.Active(970210);   // too few club points
        else Report("occupy regist", ret);
    }

    /// <summary>Today's attendance: month, day, whether the team has checked in, and how many members have.</summary>
    void OnRecv_A_CLUB_ATTENDANCE_INFO(PacketRead reader)
    {
        Result ret = new Result(reader.ReadByte());
        if (ret.isOK)
        {
            Club.DailyCheck dailyCheck = clubMgr.dailyCheck;
            dailyCheck.month = reader.ReadByte();
            dailyCheck.day = reader.ReadByte();
            // Any non-zero byte counts as checked in today.
            dailyCheck.isCheck = 0 != reader.ReadByte();
            dailyCheck.clearMemCount = reader.ReadInt32();
            // Apply runs only after all four fields are set.
            dailyCheck.Apply();
            ClubInterface.RefreshMainScene();
            // The attendance info button shows the day's gift and the members checked in of all.
            List<ItemUnitEx> gift = new List<ItemUnitEx>();
            // A gift is listed only when the daily check marks it valid. With neither valid, the
            // dialog opens with an empty list.
            if (dailyCheck.isVaildExp) gift.Add(new ItemUnitEx(dailyCheck.expUID, dailyCheck.expCount));
            if (dailyCheck.isVaildReward) gift.Add(new ItemUnitEx(dailyCheck.rewardUID, dailyCheck.rewardCount));
            // The caption is string 970103 followed by checked-in over total members: 7 of 20
            // reads as the text then 7/20. The dialog opens on every successful answer.
            MessageItemBoxUI.OpenDialog(gift, null, null, MsgType.Ok, null, NotiType.Notification,
                string.Format("{0} {1}/{2}", Manage.Utility.GetString(970103), dailyCheck.clearMemCount, clubMgr.clubBase.curMemberCnt));
        }
        Report("attendance info", ret);
    }

    /// <summary>
    /// The day's check-in taken by the club server: month, day, the members checked in, then the
    /// club's points and exp with the day's reward. The activity menu turns to the attendance info.
    /// </summary>
    void OnRecv_A_CLUB_ATTENDANCE_RECV(PacketRead reader)
    {
        Result ret = new Result(reader.ReadByte());
        if (ret.isOK)
        {
            Club.DailyCheck dailyCheck = clubMgr.dailyCheck;
            dailyCheck.month = reader.ReadByte();
            dailyCheck.day = reader.ReadByte();
            dailyCheck.clearMemCount = reader.ReadInt32();
            // This packet has no check flag: receiving it means the team has checked in, so
            // isCheck is set true here.
            dailyCheck.isCheck = true;
            dailyCheck.Apply();
            // Club points and exp come after the daily check fields; keep this read order.
            clubMgr.clubBase.clubPoint = reader.ReadInt64();
            clubMgr.clubBase.clubExp = reader.ReadInt64();
            ClubInterface.RefreshClubPoint();
            ClubInterface.RefreshMainScene();
        }
        Report("attendance", ret);
    }

    /// <summary>
    /// The buff shop: the club's points, then each buff on sale (buff id, its item, the price in
    /// club points, the club level it needs). They become the club item goods the buff box lists.
    /// </summary>
    void OnRecv_A_CLUB_BUFF_SHOP_INFO(PacketRead reader)
    {
        Result ret = new Result(reader.ReadByte());
        if (ret.isOK)
        {
            GoodsManager goodsMgr = Singleton<GoodsManager>.Inst;
            // The club's points come before the goods list in the packet.
            clubMgr.clubBase.clubPoint = reader.ReadInt64();
            // All club item goods are removed before the new ones are added, so a buff no longer
            // on sale disappears. A count of 0 leaves the category empty.
            goodsMgr.RemoveGoods(GoodsCategory.ClubItem);
            int count = reader.ReadByte();
            for (int i = 0; i < count; ++i)
            {
                // Each buff becomes goods bought with ClubGold, with one slot selling a single
                // unit at the packet's price.
                GoodsData goods = new GoodsData { category = GoodsCategory.ClubItem, buyMethod = GoodsBuyMethod.ClubGold };
                goods.goodsID = reader.ReadInt32();
                goods.itemUID = reader.ReadInt32();
                int price = reader.ReadInt32();
                goods.slotData.Add(new GoodsSlotData { saleCount = 1, salePrice = price });
                goods.clubLevel = reader.ReadByte();
                goodsMgr.AddGoods(goods);
            }
            ClubBuffBoxUI.Refresh();
        }
        Report("buff shop", ret);
    }

    /// <summary>A buff bought: its id and the club's points after it.</summary>
    void OnRecv_A_CLUB_BUFF_SHOP_BUY(PacketRead reader)
    {
        Result ret = new Result(reader.ReadByte());
        if (ret.isOK)
        {
            int buffID = reader.ReadInt32();
            long clubPoint = reader.ReadInt64();
            // The buff id and the new club point total go to RefreshCount; the same total is then
            // stored on the club base.
            clubMgr.buffs.RefreshCount(buffID, clubPoint);
            clubMgr.clubBase.clubPoint = clubPoint;
            ClubBuffBoxUI.Refresh();
            ClubInterface.RefreshClubPoint();
        }
        Report("buff buy", ret);
    }

    /// <summary>The club's settings as the server took them: name, introduction, emblem, join and access types, nation.</summary>
    void OnRecv_A_CLUB_INFO_CHANGE(PacketRead reader)
    {
        Result ret = new Result(reader.ReadByte());
        if (ret.isOK)
        {
            // The fields overwrite the shared club base in place, in the order name, description,
            // emblem, join type, access type, nation.
            Club.ClubBase clubBase = clubMgr.clubBase;
            clubBase.clubName = reader.ReadString();
            clubBase.description = reader.ReadString();
            clubBase.emblemKey = reader.ReadInt32();
            clubBase.joinType = (Club.JoinType)reader.ReadByte();
            clubBase.accessType = (Club.AccessType)reader.ReadByte();
            clubBase.nationNO = reader.ReadByte();
            ClubInterface.RefreshMainScene();
        }
        // ReportName is used because a settings change can be refused for the same name and money
        // codes as a create.
        ReportName("info change", ret);
    }

    /// <summary>A club name refused for its length (2) tells the name's rule; another answer is reported.</summary>
    void ReportName(string what, Result ret)
    {
        // Only these two codes bypass Report, so neither logs nor refreshes the scene.
        if (ret.server == 2) MessageUI.Active(920011);
        else if (ret.server == (int)Result.Code.NOT_ENOUGH_MONEY) MessageUI.Active(981028);
        else Report(what, ret);
    }

    /// <summary>The occupy war's records open in the history box, at the step they belong to.</summary>
    static ClubOccupyHistory.SetInfo HistoryInfo(int page, int turningCount, ClubOccupyHistory.StepType step)
    {
        ClubOccupyHistory.SetInfo info = new ClubOccupyHistory.SetInfo { pageIndex = page, turningCount = turningCount };
        // The step type is set through SetStepType rather than in the initializer.
        info.SetStepType(step);
        return info;
    }

    /// <summary>
    /// Club records of one occupy war: members, fields, stadium, the club's rank and points.
    /// prevRecord becomes the history box's page index.
    /// </summary>
    void OnRecv_A_CLUB_OCCUPY_RECORD_CLUB(PacketRead reader)
    {
        List<Club.OccupyUser> users;
        List<Club.OccupyField> fields;
        byte prevRecord;
        int stadiumID, rank, turningCount;
        long point;
        Result ret = GProtocol.OnRecv_A_CLUB_OCCUPY_RECORD_CLUB(reader, out users, out fields, out prevRecord, out stadiumID, out rank, out point, out turningCount);
        if (ret.isOK)
        {
            ClubOccupyHistory.SetInfo info = HistoryInfo(prevRecord, turningCount, ClubOccupyHistory.StepType.ClubHistory);
            info.fieldRecord.stadiumID = stadiumID;
            info.fieldRecord.rank = rank;
            info.fieldRecord.point = point;
            info.fieldRecord.users = users;
            fields.Sort(Club.Utility.CompareByOccupyField);   // in field order: the reader puts the fields played last
            info.fieldRecord.fields = fields;
            ClubInterface.OnOpenClubOccupyHistoryBox(info);
        }
        Report("occupy record club", ret);
    }

    /// <summary>
    /// The team's match records of one war, opened at the team history step with prevRecord as the
    /// page index.
    /// </summary>
    void OnRecv_A_CLUB_OCCUPY_RECORD_I(PacketRead reader)
    {
        Club.OccupyMatchRecords records;
        byte prevRecord;
        int turningCount;
        Result ret = GProtocol.OnRecv_A_CLUB_OCCUPY_RECORD_I(reader, out records, out prevRecord, out turningCount);
        if (ret.isOK)
        {
            // a match's club comes as its key, name and emblem alone: the team's own club shows as its card has it
            foreach (Club.OccupyMatchRecord record in records.records)
                if (record.clubBase.clubKey == clubMgr.clubBase.clubKey) record.clubBase = clubMgr.clubBase.Clone();
            ClubOccupyHistory.SetInfo info = HistoryInfo(prevRecord, turningCount, ClubOccupyHistory.StepType.TeamHistory);
            info.matchRecord = records;
            ClubInterface.OnOpenClubOccupyHistoryBox(info);
        }
        Report("occupy record", ret);
    }

    /// <summary>
    /// Stadium records read prevRecord as an int, where the other two record readers give a byte.
    /// Both become pageIndex.
    /// </summary>
    void OnRecv_A_CLUB_OCCUPY_RECORD_STADIUM(PacketRead reader)
    {
        Club.OccupyStadiumRecords records;
        int prevRecord, stadiumID, turningCount;
        Result ret = GProtocol.OnRecv_A_CLUB_OCCUPY_RECORD_STADIUM(reader, out records, out prevRecord, out stadiumID, out turningCount);
        if (ret.isOK)
        {
            ClubOccupyHistory.SetInfo info = HistoryInfo(prevRecord, turningCount, ClubOccupyHistory.StepType.StadiumHistory);
            info.stadiumRecord.stadiumID = stadiumID;
            info.stadiumRecord.records = records;
            ClubInterface.OnOpenClubOccupyHistoryBox(info);
        }
        Report("occupy record stadium", ret);
    }

    /// <summary>What the team has given its club today: gold, then diamonds.</summary>
    void OnRecv_A_CLUB_MONEY_DONATE_INFO(PacketRead reader)
    {
        Result ret = new Result(reader.ReadByte());
        if (ret.isOK)
        {
            long gold = reader.ReadInt64();
            long cash = reader.ReadInt64();
            // Only the donate box is updated with what was already given today; no club data
            // changes.
            ClubDonateBoxUI.SetDonated(gold, cash);
        }
        Report("donate info", ret);
    }

    /// <summary>On success the club server's address has come: connect to it and join as a member.</summary>
    void OnRecv_A_CLUB_CONNECT(PacketRead reader)
    {
        Result ret = GProtocol.OnRecv_A_CLUB_CONNECT(reader);
        // The waiting overlay opened by OnSend_R_CLUB_CONNECT closes on either outcome.
        WaitingUI.Active(false);
        if (ret.isOK)
        {
            // The connect result comes back through OnCServerConnectResult. The Cx callback is
            // registered again so club-server answers keep reaching this object.
            netMgr.ConnectToServerEx(OnCServerConnectResult, SERVER_TYPE.CSERVER);
            netMgr.CallBackRecvCx(OnRecvMessageCx);
        }
        else
        {
            // Each failure on the way into the club server (this answer, the connection, the join)
            // sends the player to the main menu with message 912104.
            ClubInterface.OnErrorMoveToMainMenu(912104, -1);
        }
    }

    /// <summary>
    /// Second step of entering: once the connection is up, the join request carries the platform
    /// id, build version, market and club key. A_CLUB_USERJOIN finishes the entry.
    /// </summary>
    public void OnCServerConnectResult(NetworkResult result)
    {
        if (false == result.bResult)
        {
            ClubInterface.OnErrorMoveToMainMenu(912104, -1);
            return;
        }
        GProtocol.OnSend_R_CLUB_USERJOIN(Singleton<ServiceModule>.Inst.GetPID(), BuildConfig.VersionName, (byte)BuildConfig.buildMarket, clubMgr.clubBase.clubKey);
    }

    void OnRecv_A_CLUB_USERJOIN(PacketRead reader)
    {
        Result ret = GProtocol.OnRecv_A_CLUB_USERJOIN(reader);
        if (ret.isOK)
        {
            ClubInterface.OnEnterCompelte();
            ClubInterface.OnConnectComplete();
        }
        else
        {
            // A refused join closes the club server connection before leaving, so the connection
            // is not left open.
            netMgr.Disconnect(SERVER_TYPE.CSERVER);
            ClubInterface.OnErrorMoveToMainMenu(912104, -1);
        }
    }

    /// <summary>A club made by this player: it is a member now, so the club server is joined.</summary>
    void OnRecv_A_CLUB_CREATE(PacketRead reader)
    {
        Result ret = GProtocol.OnRecv_A_CLUB_CREATE(reader);
        if (ret.isOK)
        {
            // OnConnectCServer starts the club server connection, the same route a join takes.
            ClubInterface.OnConnectCServer();
        }
        else
        {
            ReportName("create", ret);
        }
    }

    /// <summary>A join request was accepted (0) or the club took the team at once (10): the club is
    /// entered as after a create.</summary>
    void OnRecv_E_CLUB_JOIN_FINISH(PacketRead reader)
    {
        int clubKey;
        Result ret = GProtocol.OnRecv_E_CLUB_JOIN_FINISH(reader, out clubKey);
        // Only codes 0 and 10 enter the club. Other codes leave the screen unchanged.
        if (ret.server == 0 || ret.server == 10)
        {
            ClubInterface.OnConnectCServer();
        }
    }

    void OnRecv_A_CLUB_QUIT(PacketRead reader)
    {
        int clubKey;
        Result ret = GProtocol.OnRecv_A_CLUB_QUIT(reader, out clubKey);
        if (ret.isOK)
        {
            // A successful quit drops the club server connection and returns to the search screen.
            // A failure stays and is reported.
            netMgr.Disconnect(SERVER_TYPE.CSERVER);
            ClubInterface.OnMoveSubScene(ClubSceneState.Search);
        }
        else
        {
            Report("quit", ret);
        }
    }

    void OnRecv_E_CLUB_EXPELLED(PacketRead reader)
    {
        // Expulsion has no result check: the connection is dropped and the search screen shown
        // whatever the reader returns.
        GProtocol.OnRecv_E_CLUB_EXPELLED(reader);
        netMgr.Disconnect(SERVER_TYPE.CSERVER);
        ClubInterface.OnMoveSubScene(ClubSceneState.Search);
    }
    #endregion

    #region Send : game server (GProtocol)
    /// <summary>
    /// Shows the waiting overlay that OnRecv_A_CLUB_CONNECT hides on its answer.
    /// </summary>
    public void OnSend_R_CLUB_CONNECT() { WaitingUI.Active(true); GProtocol.OnSend_R_CLUB_CONNECT(); }
    /// <summary>
    /// overall and nationNO are narrowed to bytes for the packet.
    /// </summary>
    public void OnSend_R_CLUB_CREATE(string name, string introduce, int emblemKey, byte joinType, byte accessType, int overall, int nationNO) { GProtocol.OnSend_R_CLUB_CREATE(name, introduce, emblemKey, joinType, accessType, (byte)overall, (byte)nationNO); }
    public void OnSend_R_CLUB_SEARCH(string name, byte level, byte filterType, byte sortType, int pageNO) { GProtocol.OnSend_R_CLUB_SEARCH(name, level, filterType, sortType, (byte)pageNO); }
    public void OnSend_N_CLUB_JOIN_SEND(int clubKey, string userDesc, byte overall) { GProtocol.OnSend_N_CLUB_JOIN_SEND(clubKey, userDesc, overall); ClubEnterBoxUI.Close(); }   // sent, the box is done: a notice has no answer
    public void OnSend_R_CLUB_JOIN_SEND_INFO() { GProtocol.OnSend_R_CLUB_JOIN_SEND_INFO(); }
    public void OnSend_R_CLUB_JOIN_SEND_CANCEL(int clubKey) { GProtocol.OnSend_R_CLUB_JOIN_SEND_CANCEL(clubKey); }
    /// <summary>
    /// The requester's member level and the page go as bytes.
    /// </summary>
    public void OnSend_R_CLUB_JOIN_RECV_INFO(ClubMemberLevel authLevel, int pageNO) { GProtocol.OnSend_R_CLUB_JOIN_RECV_INFO((byte)authLevel, (byte)pageNO); }
    public void OnSend_R_CLUB_JOIN_RECV_CONFIRM(int userKey, ClubMemberLevel authLevel) { GProtocol.OnSend_R_CLUB_JOIN_RECV_CONFIRM(userKey, (byte)authLevel); }
    public void OnSend_R_CLUB_JOIN_RECV_DENY(List<int> userKeys, ClubMemberLevel authLevel) { GProtocol.OnSend_R_CLUB_JOIN_RECV_DENY(userKeys, (byte)authLevel); }
    public void OnSend_R_CLUB_INVITE_RECV_INFO() { GProtocol.OnSend_R_CLUB_INVITE_RECV_INFO(); }
    public void OnSend_R_CLUB_MYCLUB_INFO() { GProtocol.OnSend_R_CLUB_MYCLUB_INFO(); }
    public void OnSend_R_CLUB_MEMBER_INFO(int userKey) { GProtocol.OnSend_R_CLUB_MEMBER_INFO(userKey); }
    /// <summary>
    /// The order differs from the parameters: the caller's own level is sent first, then the user
    /// key and the new level.
    /// </summary>
    public void OnSend_R_CLUB_MEMBER_LEVEL_CHANGE(int userKey, ClubMemberLevel myAuthLevel, ClubMemberLevel authLevel) { GProtocol.OnSend_R_CLUB_MEMBER_LEVEL_CHANGE((byte)myAuthLevel, userKey, (byte)authLevel); }
    public void OnSend_R_CLUB_QUIT() { GProtocol.OnSend_R_CLUB_QUIT(); }
    public void OnSend_R_CLUB_BUFF_INFO() { GProtocol.OnSend_R_CLUB_BUFF_INFO(); }
    public void OnSend_R_CLUB_OCCUPY_MATCH_END(int stadiumID, int homeScore, int awayScore) { GProtocol.OnSend_R_CLUB_OCCUPY_MATCH_END(stadiumID, homeScore, awayScore); }
    public void OnSend_R_CLUB_OCCUPY_RECORD_CLUB(int prevRecord) { GProtocol.OnSend_R_CLUB_OCCUPY_RECORD_CLUB(prevRecord); }
    public void OnSend_R_CLUB_OCCUPY_RECORD_I(int prevRecord) { GProtocol.OnSend_R_CLUB_OCCUPY_RECORD_I(prevRecord); }
    public void OnSend_R_CLUB_OCCUPY_RECORD_STADIUM(int prevRecord, int stadiumID) { GProtocol.OnSend_R_CLUB_OCCUPY_RECORD_STADIUM(prevRecord, stadiumID); }
    public void OnSend_R_SHOP_CLUB_LIST(GoodsCategory category) { GProtocol.OnSend_R_SHOP_CLUB_LIST((byte)category); }

    public bool OnSend_N_CLUB_OCCUPY_MATCH_TURNEND()
    {
        // Returns the isOK of GProtocol's result, using the running match's game keeper.
        return GProtocol.OnSend_N_CLUB_OCCUPY_MATCH_TURNEND(Match.Instance.gameMgr.gameKeeper).isOK;
    }
    #endregion

    #region Send : club server (GProtocol)
    public void OnSend_R_CLUB_COMMUNITY_INFO(int clubKey) { GProtocol.OnSend_R_CLUB_COMMUNITY_INFO(clubKey); }
    public void OnSend_R_CLUB_CHAT(int clubKey, ClubMemberLevel authLevel, string desc) { GProtocol.OnSend_R_CLUB_CHAT(clubKey, (byte)authLevel, desc); }
    public void OnSend_R_CLUB_REGIST_NOTICE(int clubKey, ClubMemberLevel authLevel, string desc, byte slotIndex) { GProtocol.OnSend_R_CLUB_REGIST_NOTICE(clubKey, (byte)authLevel, desc, slotIndex); }
    public void OnSend_R_CLUB_NEWSFEED_INFO(int clubKey, int pageNO) { GProtocol.OnSend_R_CLUB_NEWSFEED_INFO(clubKey, (byte)pageNO); }
    public void OnSend_R_CLUB_BUFF_CHANGE_CONFIRM(byte clubLevel, byte authLevel, byte slotIdx, int buffID, byte useCount) { GProtocol.OnSend_R_CLUB_BUFF_CHANGE_CONFIRM(authLevel, slotIdx, buffID, useCount); }
    public void OnSend_R_CLUB_OCCUPY_PARTY_LIST() { GProtocol.OnSend_R_CLUB_OCCUPY_PARTY_LIST(); }
    public void OnSend_R_CLUB_OCCUPY_PARTY_DETAIL(int fieldIdx) { GProtocol.OnSend_R_CLUB_OCCUPY_PARTY_DETAIL(fieldIdx); }
    int registFieldIdx;   // the field of the last party slot asked for; a slot taken meanwhile shows it anew
    /// <summary>
    /// The field is saved before sending, so the slot-taken answer knows which field to ask for
    /// again.
    /// </summary>
    public void OnSend_R_CLUB_OCCUPY_PARTY_REGIST(int fieldIdx, int slotIdx) { registFieldIdx = fieldIdx; GProtocol.OnSend_R_CLUB_OCCUPY_PARTY_REGIST(fieldIdx, slotIdx); }
    public void OnSend_R_CLUB_OCCUPY_PARTY_REGIST_CANCLE() { GProtocol.OnSend_R_CLUB_OCCUPY_PARTY_REGIST_CANCLE(); }
    public void OnSend_R_CLUB_OCCUPY_CHANGE_SEND(int fieldIdx, int slotIdx) { GProtocol.OnSend_R_CLUB_OCCUPY_CHANGE_SEND(fieldIdx, slotIdx); }
    public void OnSend_R_CLUB_OCCUPY_PARTY_CHANGE_CANCEL() { GProtocol.OnSend_R_CLUB_OCCUPY_PARTY_CHANGE_CANCEL(); }
    public void OnSend_R_CLUB_OCCUPY_PARTY_CHANGE_CONFIRM() { GProtocol.OnSend_R_CLUB_OCCUPY_PARTY_CHANGE_CONFIRM(); }
    public void OnSend_R_CLUB_OCCUPY_PARTY_CHANGE_DENY() { GProtocol.OnSend_R_CLUB_OCCUPY_PARTY_CHANGE_DENY(); }
    public void OnSend_R_CLUB_OCCUPY_PARTYMATCH_INFO(int stadiumID) { GProtocol.OnSend_R_CLUB_OCCUPY_PARTYMATCH_INFO(stadiumID); }
    public void OnSend_R_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH(int stadiumID, int fieldIdx, int level, int matchCount) { GProtocol.OnSend_R_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH(stadiumID, fieldIdx, level, matchCount); }
    #endregion

    #region Send : requests written here (the body is the caller's arguments in order)
    /// <summary>
    /// These requests take no lock and show no waiting overlay: an answer that does not come leaves
    /// the screen usable.
    /// </summary>
    static bool Send(PacketWriter packet, bool toClubServer)
    {
        // Club-server packets go through SendPacketCx and game-server ones through SendPacketEx.
        // No caller here uses the returned value.
        return toClubServer ? packet.SendPacketCx(false) : packet.SendPacketEx(false);
    }

    /// <summary>
    /// Game-server packets written here are created with no encryption.
    /// </summary>
    PacketWriter Game(PROTOCOL_TYPE id) { return netMgr.PacketEx(id, PACKET_ENCRYPT_TYPE.pET_NONE); }

    public void OnSend_R_CLUB_ATTENDANCE_INFO() { Send(Game(PROTOCOL_TYPE.R_CLUB_ATTENDANCE_INFO), false); }

    public void OnSend_R_CLUB_ATTENDANCE_RECV()
    {
        // Check-in goes to the club server with the club key, and its answer arrives at
        // OnRecvMessageCx.
        PacketWriter p = netMgr.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_ATTENDANCE_RECV);
        p.Serialize(clubMgr.clubBase.clubKey);
        Send(p, true);
    }

    public void OnSend_R_CLUB_BUFF_SHOP_INFO() { Send(Game(PROTOCOL_TYPE.R_CLUB_BUFF_SHOP_INFO), false); }

    public void OnSend_R_CLUB_BUFF_SHOP_BUY(GoodsData goods, ClubMemberLevel authLevel)
    {
        PacketWriter p = Game(PROTOCOL_TYPE.R_CLUB_BUFF_SHOP_BUY);
        // A null goods sends id 0 instead of throwing.
        p.Serialize(goods != null ? goods.goodsID : 0);
        p.Serialize((byte)authLevel);
        Send(p, false);
    }

    public void OnSend_R_CLUB_INFO_CHANGE(int authLevel, string name, string desc, int emblemKey, int joinType, int accessType, int nationNO)
    {
        PacketWriter p = Game(PROTOCOL_TYPE.R_CLUB_INFO_CHANGE);
        // The write order must match the server's read: level, name, description, emblem, join
        // type, access type, nation, with the ints narrowed to bytes.
        p.Serialize((byte)authLevel);
        p.Serialize(name);
        p.Serialize(desc);
        p.Serialize(emblemKey);
        p.Serialize((byte)joinType);
        p.Serialize((byte)accessType);
        p.Serialize((byte)nationNO);
        Send(p, false);
    }

    public void OnSend_R_CLUB_MEMBER_LIST(int clubKey)
    {
        PacketWriter p = Game(PROTOCOL_TYPE.R_CLUB_MEMBER_LIST);
        p.Serialize(clubKey);
        Send(p, false);
    }

    public void OnSned_R_CLUB_MEMBER_EXPEL(int userKey, ClubMemberLevel authLevel) { GProtocol.OnSned_R_CLUB_MEMBER_EXPEL(userKey, (byte)authLevel); }

    public void OnSend_R_CLUB_MONEY_DONATE_INFO() { Send(Game(PROTOCOL_TYPE.R_CLUB_MONEY_DONATE_INFO), false); }

    public void OnSend_R_CLUB_MONEY_DONATE(int gold, int cash, int cp, int exp)
    {
        PacketWriter p = Game(PROTOCOL_TYPE.R_CLUB_MONEY_DONATE);
        // Four Int32 values in the order gold, cash, club points, exp.
        p.Serialize(gold);
        p.Serialize(cash);
        p.Serialize(cp);
        p.Serialize(exp);
        Send(p, false);
    }

    int topRankPageNO;   // the page the last top rank request asked for; its answer fills it

    public void OnSend_R_CLUB_TOP_RANK(int pageNO)
    {
        // The page is saved before sending so the A_CLUB_TOP_RANK answer can be labelled with it.
        topRankPageNO = pageNO;
        PacketWriter p = Game(PROTOCOL_TYPE.R_CLUB_TOP_RANK);
        p.Serialize((byte)pageNO);
        Send(p, false);
    }

    public void OnSend_R_CLUB_OCCUPY_INFO() { Send(Game(PROTOCOL_TYPE.R_CLUB_OCCUPY_INFO), false); }

    public void OnSend_R_CLUB_OCCUPY_DETAIL(int stadiumID)
    {
        PacketWriter p = Game(PROTOCOL_TYPE.R_CLUB_OCCUPY_DETAIL);
        p.Serialize(stadiumID);
        Send(p, false);
    }

    public void OnSend_R_CLUB_OCCUPY_REGIST(int stadiumID, int level)
    {
        PacketWriter p = Game(PROTOCOL_TYPE.R_CLUB_OCCUPY_REGIST);
        p.Serialize(stadiumID);
        // The level is narrowed to a single byte after the Int32 stadium id.
        p.Serialize((byte)level);
        Send(p, false);
    }

    public void OnSend_R_CLUB_OCCUPY_MATCH_LOAD(int stadiumID)
    {
        PacketWriter p = Game(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_LOAD);
        p.Serialize(stadiumID);
        Send(p, false);
    }

    public void OnSend_R_CLUB_OCCUPY_PARTYMATCH_BLIND_OFF(int stadiumID, int fieldIdx, int slotIdx)
    {
        PacketWriter p = Game(PROTOCOL_TYPE.R_CLUB_OCCUPY_PARTYMATCH_BLIND_OFF);
        p.Serialize(stadiumID);
        // The field and slot indices go as single bytes after the Int32 stadium id.
        p.Serialize((byte)fieldIdx);
        p.Serialize((byte)slotIdx);
        Send(p, false);
    }

    public void OnSend_R_CLUB_OCCUPY_MATCH_START(int stadiumID, int slotIdx, int playRoster, Match.PlayType playType, Match.PlayStyle playStyle, int passInning, int itemUniqueID, List<int> buffs)
    {
        PacketWriter p = Game(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_START);
        p.Serialize(stadiumID);
        p.Serialize((byte)slotIdx);
        p.Serialize((byte)playRoster);
        p.Serialize((byte)playType);
        p.Serialize((byte)playStyle);
        p.Serialize((byte)passInning);
        p.Serialize(itemUniqueID);
        // The buff count goes as one byte before the ids. Null buffs send count 0 and no ids,
        // while buffs 11 and 12 write 2, then 11 and 12 as Int32 values.
        p.Serialize((byte)(buffs != null ? buffs.Count : 0));
        if (buffs != null)
        {
            foreach (int buff in buffs)
            {
                p.Serialize(buff);
            }
        }
        Send(p, false);
    }

    /// <summary>
    /// No hot time answer has a case in OnRecvMessage, so it reaches GlobalProtocol through the
    /// default branch.
    /// </summary>
    public void OnSend_R_HOTTIME_INFO() { Send(Game(PROTOCOL_TYPE.R_HOTTIME_INFO), false); }
    #endregion
}
