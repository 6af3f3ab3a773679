/*
 * Routes server packets to handlers that update client state, open or refresh UI and send usage
 * logs, and provides send helpers that start those requests. Separate switches serve the main
 * server, a match server (Ax) and a club server (Cx). Main-server types not listed fall through to
 * a second switch for account and in-app purchase replies. Most handlers let Net.GProtocol parse
 * and apply the packet, then act on its result code. Fields on this singleton carry state from a
 * send to its reply: release UIDs, lineup view type, watch target and team-watch flag, and a
 * pending invitee.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;
using Match;
using Log;
using Garlania.IAP;
using LitJson;

//==================================================================================
// 서버쪽 응답에 따른 데이터 변화 및 각종 처리. 이 처리를 통해 여러 클래스와 연계됨.
//==================================================================================
public class DataGlobalProtocol : Singleton<DataGlobalProtocol>
{
    //===================================================================
    // 클래스 내에서만 처리하고 조회할 데이터에 대한 정의
    //===================================================================
    private static List<int> tempRelUIDs = null;
    /// <summary>
    /// Lineup view type chosen by OnSend_R_USER_LINEUP and read back by OnRecv_A_USER_LINEUP when
    /// the reply arrives. Being static, it holds only the most recent request's type, so a second
    /// request sent before the first reply replaces it.
    /// </summary>
    private static LineupView.ContentsType selLineupType;

    //===================================================================
    // 클래스 내에서만 사용되는 프로퍼티 정의
    //===================================================================
    protected UserBase userBase { get { return Singleton<UserBase>.Inst; } }
	/// <summary>
	/// Shortcut to the BannerManager singleton, used by OnRecv_E_DAILY_UPDATE to fetch overall shop
	/// data. Other methods here reach the same singleton through
	/// Singleton&lt;BannerManager&gt;.Inst, for instance to read and write eventPopupID.
	/// </summary>
	protected BannerManager bannerMgr { get { return Singleton<BannerManager>.Inst; } }
    /// <summary>
    /// Index of the user whose match is to be watched. It is set only after a detail-view request
    /// was sent successfully. OnSend_R_USER_JOIN sends it to the match server once that connection
    /// opens.
    /// </summary>
    protected int watchIndex = 0;
    /// <summary>
    /// Team-watch flag filled through the out parameter of
    /// Net.GProtocol.OnRecv_A_VERSUS_DETAIL_VIEW and forwarded unchanged by OnSend_R_USER_JOIN.
    /// Every detail-view reply overwrites it, whether or not that reply succeeded.
    /// </summary>
    protected byte IsTeamWatch = 0;
	/// <summary>
	/// Invitee index stored by OnSend_R_EXERCISE_INVITE_SEND and reset to 0 by
	/// OnRecv_A_EXERCISE_INVITE_SEND on both success and failure.
	/// </summary>
	private int vsUserIndex = 0;
    /// <summary>
    /// Invitee name kept between sending a practice-match invite and receiving its reply. The
    /// success branch passes it to FriendMatchInviteBoxUI.Open before both invitee fields are
    /// cleared back to their defaults.
    /// </summary>
    private string vsUserName = string.Empty;

    //===================================================================
    // 결과 메시지 수신 처리
    //===================================================================
    public void OnRecvMessage(PROTOCOL_TYPE type, PacketRead reader)
    {
        Debug.LogWarning("##Network : " + type.ToString());

        // Each listed protocol type maps to one handler, and any bool or Net.Result a handler
        // returns is discarded here. Every type not listed goes to OnRecv_UnknownProtocol, which
        // has its own switch for account and in-app purchase replies. A new type therefore has to
        // be added to one of the two switches.
        switch(type)
        {
            case PROTOCOL_TYPE.E_LOAD_GAMEINFO: OnRecv_E_LOAD_GAMEINFO(reader); break;
            case PROTOCOL_TYPE.E_LOAD_CARDINFO: OnRecv_E_LOAD_CARDINFO(reader); break;
            case PROTOCOL_TYPE.E_LOAD_ITEMINFO: OnRecv_E_LOAD_ITEMINFO(reader); break;
            case PROTOCOL_TYPE.E_LOAD_CLUBINFO: OnRecv_E_LOAD_CLUBINFO(reader); break;
            case PROTOCOL_TYPE.E_LOAD_STAFFCARDINFO: OnRecv_E_LOAD_STAFFCARDINFO(reader); break;
            case PROTOCOL_TYPE.E_USER_LOGOUT: OnRecv_E_USER_LOGOUT(reader); break;
            case PROTOCOL_TYPE.A_TEAMCARD_UPDATE_STAT: OnRecv_A_TEAMCARD_UPDATE_STAT(reader); break;
            case PROTOCOL_TYPE.A_TEAMCARD_RESET_STAT: OnRecv_A_TEAMCARD_RESET_STAT(reader); break;
            case PROTOCOL_TYPE.A_TEAMCARD_USE_EXPITEM: OnRecv_A_TEAMCARD_USE_EXPITEM(reader); break;
            case PROTOCOL_TYPE.A_TEAMCARD_RECORD: OnRecv_A_TEAMCARD_RECORD(reader); break;
            case PROTOCOL_TYPE.A_TEAMCARD_RECHARTER: OnRecv_A_TEAMCARD_RECHARTER(reader); break;
            case PROTOCOL_TYPE.A_TEAMCARD_SKILL_REGRANT: OnRecv_A_TEAMCARD_SKILL_REGRANT(reader); break;
            case PROTOCOL_TYPE.A_CARD_PRICE: OnRecv_A_CARD_PRICE(reader); break;
            case PROTOCOL_TYPE.A_USER_LINEUP: OnRecv_A_USER_LINEUP(reader); break;
            case PROTOCOL_TYPE.E_PACKAGE_OPEN: OnRecv_E_PACKAGE_OPEN(reader); break;
            case PROTOCOL_TYPE.E_MONEYPACK_OPEN: OnRecv_E_MONEYPACK_OPEN(reader); break;
            case PROTOCOL_TYPE.E_CARD_OPEN: OnRecv_E_CARD_OPEN(reader); break;
            case PROTOCOL_TYPE.E_CARD_SELECT: OnRecv_E_CARD_SELECT(reader); break;
            case PROTOCOL_TYPE.A_AGENT_INFO: OnRecv_A_AGENT_INFO(reader); break;
            case PROTOCOL_TYPE.A_AGENT_START: OnRecv_A_AGENT_START(reader); break;
            case PROTOCOL_TYPE.A_AGENT_UPDATE: OnRecv_A_AGENT_UPDATE(reader); break;
            case PROTOCOL_TYPE.E_CONTENTS_NOTI: OnRecv_E_CONTENTS_NOTI(reader); break;
			case PROTOCOL_TYPE.E_CONTENTS_NOTI_EX: OnRecv_E_CONTENTS_NOTI_EX(reader); break;
            case PROTOCOL_TYPE.E_ACHIEVEMENT_CHECK: OnRecv_E_ACHIEVEMENT_CHECK(reader); break;
            case PROTOCOL_TYPE.A_SHOP_LIST: OnRecv_A_SHOP_LIST(reader); break;
            case PROTOCOL_TYPE.A_SHOP_BUY: OnRecv_A_SHOP_BUY(reader); break;
            case PROTOCOL_TYPE.A_SHOP_MONTHLY_LIST: OnRecv_A_SHOP_MONTHLY_LIST(reader); break;
            case PROTOCOL_TYPE.A_SHOP_SPACIAL_LIST: OnRecv_A_SHOP_SPACIAL_LIST(reader); break;
            case PROTOCOL_TYPE.A_SHOP_USERCASE_LIST: OnRecv_A_SHOP_USERCASE_LIST(reader); break;
            case PROTOCOL_TYPE.A_SHOP_COMEBACK_LIST: OnRecv_A_SHOP_COMEBACK_LIST(reader); break;
            case PROTOCOL_TYPE.E_BROADCAST_MESSAGE: OnRecv_E_BROADCAST_MESSAGE(reader); break;
            case PROTOCOL_TYPE.E_NOTICE: OnRecv_E_NOTICE(reader); break;
            case PROTOCOL_TYPE.E_SHOP_CHAIN_LIST: OnRecv_E_SHOP_CHAIN_LIST(reader); break;
            case PROTOCOL_TYPE.E_COMEBACK_MISSION_CHECK: OnRecv_E_COMEBACK_MISSION_CHECK(reader); break;
            case PROTOCOL_TYPE.A_ROSTER_PURCHASE: OnRecv_A_ROSTER_PURCHASE(reader); break;
            case PROTOCOL_TYPE.A_EXERCISE_INVITE_SEND: OnRecv_A_EXERCISE_INVITE_SEND(reader); break;
            case PROTOCOL_TYPE.A_EXERCISE_INVITE_SEND_CANCEL: OnRecv_A_EXERCISE_INVITE_SEND_CANCEL(reader); break;
            case PROTOCOL_TYPE.E_EXERCISE_INVITE: OnRecv_E_EXERCISE_INVITE(reader); break;
            case PROTOCOL_TYPE.A_EXERCISE_INVITE_JOIN: OnRecv_A_EXERCISE_INVITE_JOIN(reader); break;
            case PROTOCOL_TYPE.E_EXERCISE_INVITE_DENY: OnRecv_E_EXERCISE_INVITE_DENY(reader); break;
            case PROTOCOL_TYPE.E_EXERCISE_INFO: OnRecv_E_EXERCISE_INFO(reader); break;
            case PROTOCOL_TYPE.E_FRIEND_REQUEST: OnRecv_E_FRIEND_REQUEST(reader); break;
            case PROTOCOL_TYPE.A_FRIEND_REQUEST: OnRecv_A_FRIEND_REQUEST(reader); break;
            case PROTOCOL_TYPE.E_DAILY_MISSION_CHECK: OnRecv_E_DAILY_MISSION_CHECK(reader); break;
            case PROTOCOL_TYPE.E_DAILY_UPDATE: OnRecv_E_DAILY_UPDATE(reader); break;
            case PROTOCOL_TYPE.A_TUTORIAL_COMPLETE: OnRecv_A_TUTORIAL_COMPLETE(reader); break;
            case PROTOCOL_TYPE.A_AUCTION_WEEKLY_PRICE: OnRecv_A_AUCTION_WEEKLY_GRAPH(reader); break;
            case PROTOCOL_TYPE.E_AUCTION_ITEM_SOLD: OnRecv_E_AUCTION_ITEM_SOLD(reader); break;
            case PROTOCOL_TYPE.A_TUTORIAL_USER_INFO: OnRecv_A_TUTORIAL_USER_INFO(reader); break;
            case PROTOCOL_TYPE.A_EVENT_POPUP_INFO: OnRecv_A_EVENT_POPUP_INFO(reader); break;
            case PROTOCOL_TYPE.A_EVENT_RECV_REWARD: OnRecv_A_EVENT_RECV_REWARD(reader); break;
            case PROTOCOL_TYPE.A_AUCTION_BASEPRICE_EX: OnRecv_A_AUCTION_BASEPRICE_EX(reader); break;
            case PROTOCOL_TYPE.A_SHOP_MISSION_LIST: OnRecv_A_SHOP_MISSION_LIST(reader); break;
            case PROTOCOL_TYPE.A_MISSION_PRODUCT_RECV: OnRecv_A_MISSION_PRODUCT_RECV(reader); break;
            case PROTOCOL_TYPE.E_CLUB_JOIN_FINISH: OnRecv_E_CLUB_JOIN_FINISH(reader); break;
            case PROTOCOL_TYPE.A_CLUB_CONNECT: OnRecv_A_CLUB_CONNECT(reader); break;
            case PROTOCOL_TYPE.E_CLUB_EXPELLED: OnRecv_E_CLUB_EXPELLED(reader); break;
            case PROTOCOL_TYPE.E_CLUB_MISSION_CHECK: OnRecv_E_CLUB_MISSION_CHECK(reader); break;
            case PROTOCOL_TYPE.A_CLUB_BUFF_INFO: OnRecv_A_CLUB_BUFF_INFO(reader); break;
            case PROTOCOL_TYPE.A_STAFF_LOCK: OnRecv_A_STAFF_LOCK(reader); break;
            case PROTOCOL_TYPE.E_STAFF_CARD_OPEN: OnRecv_E_STAFF_CARD_OPEN(reader); break;
            case PROTOCOL_TYPE.A_VERSUS_DETAIL_VIEW: OnRecv_A_VERSUS_DETAIL_VIEW(reader); break;
            case PROTOCOL_TYPE.A_VERSUS_TOP_RANKER_ROOM: OnRecv_A_VERSUS_TOP_RANKER_ROOM(reader); break;
            case PROTOCOL_TYPE.A_LINEUP_OPTIMIZE: OnRecv_A_LINEUP_OPTIMIZE(reader); break;
            default: OnRecv_UnknownProtocol(type, reader); break;
        }
    }
	/// <summary>
	/// Handles the reply to a lineup optimisation request. The roster is filled by reference but is
	/// not used further here. On success, feedback appears only when the user lineup view box is
	/// open: OnCheckMyCard(false) re-evaluates its cards, then the confirmation message shows. A
	/// failed result always shows the failure message, whether or not the box is open.
	/// </summary>
	private void OnRecv_A_LINEUP_OPTIMIZE(PacketRead reader)
	{
		Roster userRoster = null;
		Net.Result res = Net.GProtocol.OnRecv_A_LINEUP_OPTIMIZE(reader, ref userRoster);
		if(res.isOK)
		{
			UserLineupViewBoxUI lineupViewBox = MainUI.GetUI<UserLineupViewBoxUI>(UI.UserLineupViewBox);
			if(null != lineupViewBox)
			{
				lineupViewBox.OnCheckMyCard(false);

				MessageUI.Active(925326, -1, true, false, null);
			}
		}
		else
		{
			MessageUI.Active(925327, -1, true, false, null);
		}
	}
    /// <summary>
    /// Parsing and applying the incoming friend request is left entirely to Net.GProtocol; nothing
    /// else happens on the client side.
    /// </summary>
    private void OnRecv_E_FRIEND_REQUEST(PacketRead reader)
    {
        Net.GProtocol.OnRecv_E_FRIEND_REQUEST(reader);
    }
    /// <summary>
    /// Maps the server code of a friend-request reply to a message box. Only code 0 reads the
    /// friend object filled by the parse: its name goes into the success message, and its index is
    /// logged with the current friendship point total from FriendManager. Codes 1 to 9 each show a
    /// fixed string, and any other code is only written to the error log.
    /// </summary>
    private void OnRecv_A_FRIEND_REQUEST(PacketRead reader)
    {
        FriendData friend = null;
        var res = Net.GProtocol.OnRecv_A_FRIEND_REQUEST(reader, out friend);
        switch (res.server)
        {
            case 0:
                {
                    // 친구 요청에 성공하였습니다.
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetStringFormat(912091, friend.friendName));
                    Log.LogSystem.OnSend_Friend_Add_Log(friend.friendIndex.ToString(), Singleton<FriendManager>.Inst.friendShipPoint);
                }
                break;
            case 1:
                {
                    // 접속 종료 중인 팀은 친구추가 할 수 없습니다.
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961015));
                }
                break;
            case 2:
                {
                    // 서버 점검이 예정되어 친구목록에 추가할 수 없습니다.
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961016));
                }
                break;
            case 3:
                {
                    // 서버 점검 시간대이거나, 서버 점검 예정으로 인해, 경기 진행 및 조회/쪽지가 불가능합니다.
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961017));
                }
                break;
            case 4:
                {
                    // 자기 자신의 팀에게는 친구 요청을 할 수 없습니다.
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961018));
                }
                break;
            case 5:
                {
                    // 해당 팀은 삭제(탈퇴)상태라 친구로 추가할 수 없습니다.
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961019));
                }
                break;
            case 6:
                {
                    // 친구 목록 정보에 실패하였습니다.
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961020));
                }
                break;
            case 7:
                {
                    // 친구 목록에 추가할 수 있는 최대 수량 500명을 넘었습니다.
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961021));
                }
                break;
            case 8:
                {
                    // 이미 친구 요청 대기 상태 입니다.
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961022));
                }
                break;
            case 9:
                {
                    // 이미 친구로 등록된 팀 입니다.
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961023));
                }
                break;
            default:
                Debug.LogErrorFormat("OnRecv_A_FRIEND_REQUEST Error : {0}", res);
                break;
        }
    }
    /// <summary>
    /// After parsing the achievement notice, the client sends a mission-complete log with the
    /// achievement's uID and level. It then queues an achievement mission notice with the uID and
    /// count, and the notice manager decides when that notice is shown.
    /// </summary>
    private void OnRecv_E_ACHIEVEMENT_CHECK(PacketRead reader)
    {
        Net.AchievementCheckInfo achiInfo = null;
        Net.GProtocol.OnRecv_E_ACHIEVEMENT_CHECK(reader, out achiInfo);
        userBase.InitPrevExchange();
        LogSystem.OnSend_MissionComplete_Log(achiInfo.uID, achiInfo.level);
        Singleton<MissionNoticeManager>.Inst.AddMission(MissionNoticeType.eAchivementMission, achiInfo.uID, achiInfo.count);
    }
    /// <summary>
    /// The &amp;&amp; short-circuits, so OnOpen_RandomItemOpenInfo runs only when the parse result
    /// is OK. That helper always returns true, so the returned bool simply mirrors the parse
    /// result; the dispatcher ignores it.
    /// </summary>
    private bool OnRecv_E_PACKAGE_OPEN(PacketRead reader)
    {
        Net.ItemOpenInfo openInfo = null;
        if (Net.GProtocol.OnRecv_E_PACKAGE_OPEN(reader, out openInfo).isOK && OnOpen_RandomItemOpenInfo(openInfo) == true)
            return true;
        return false;
    }
    /// <summary>
    /// Same flow as the package open handler, differing only in the parser used; both feed the
    /// shared OnOpen_RandomItemOpenInfo.
    /// </summary>
    private bool OnRecv_E_MONEYPACK_OPEN(PacketRead reader)
    {
        Net.ItemOpenInfo openInfo = null;
        if (Net.GProtocol.OnRecv_E_MONEYPACK_OPEN(reader, out openInfo).isOK && OnOpen_RandomItemOpenInfo(openInfo) == true)
            return true;
        return false;
    }

    //------------------------------------------------------------
    private void OnRecv_A_AGENT_UPDATE(PacketRead reader)
    {
        // On success the money display is refreshed before the draft box reopens with true as its
        // third argument. A preview log then lists each offered player, its enchant and each
        // protected player.
        Net.DraftAgentInfo agentInfo = null;
        GoodsData goodsData = null;
        var res = Net.GProtocol.OnRecv_A_AGENT_UPDATE(reader, out agentInfo, out goodsData);
        if (res.isOK)
        {
            MainTopUI.RefreshMyMoney();
            MegaCardDraft.Open(agentInfo, goodsData, true);

            // Keys are filled in parallel per agent card, so after joining with commas the n-th
            // entries of Preview_AgentList and Preview_AgentEnchantList describe the same card.
            // Protected players go into their own list. The log also receives the card count, the
            // reopen count and the table's maximum reopen count.
            Log.LogStringUtility pids = new Log.LogStringUtility();
            foreach (var card in agentInfo.agentCards)
            {
                pids.Add("Preview_AgentList", card.playerID);
                pids.Add("Preview_AgentEnchantList", card.playerEnchant);
            }

            foreach (var protectCard in agentInfo.protectCards)
            {
                pids.Add("Preview_ProtectList", protectCard.playerID);
            }
            LogSystem.OnSend_Player_Preview_List_Log(pids.ToString("Preview_AgentList", LogStringUtility.StringFormat.Comma), true, pids.ToString("Preview_ProtectList", LogStringUtility.StringFormat.Comma),
                                                     pids.ToString("Preview_AgentEnchantList", LogStringUtility.StringFormat.Comma), agentInfo.agentCards.Count, agentInfo.reOpenCount, agentInfo.tableData.btReOpenMaxCount);
        }
        else
        {
            // Codes 1, 4 and 6 all show the same message, while codes 2, 3 and 5 each show their
            // own; unlisted codes only reach the error log.
            switch(res.server)
            {
                case 1: // 등록 가능한 선수가 없습니다.{0}
                    MessageUI.Active(938023, -1, true, false, null);
                    break;
                case 2: // 영구계약 선수만 존재합니다.{0}
                    MessageUI.Active(938024, -1, true, false, null);
                    break;
                case 3: // 재개장이 불가능합니다.{0}
                    MessageUI.Active(938025, -1, true, false, null);
                    break;
                case 4: // 해당게임시작이 선수가 부족합니다. 기존 EventType_Agent와 내용 같음
                    MessageUI.Active(938023, -1, true, false, null);
                    break;
                case 5: // 메시지(970803=선수가 모두 보호선수로 결정되어 뽑기를 완료할 수 없습니다.) 
                    MessageUI.Active(970803, -1, true, false, null);
                    break;
                case 6: // 보호선수가 전부 나오지 않아 재개장 할수 없습니다.
                    MessageUI.Active(938023, -1, true, false, null);
                    break;
                default: Debug.LogErrorFormat("OnRecv_A_AGENT_UPDATE Error : {0}", res); break;
            }
        }
    }
    /// <summary>
    /// On success the draft box opens with false as its third argument; the start and update
    /// replies pass true. Only failure code 1 shows a message, and other codes are logged.
    /// </summary>
    private void OnRecv_A_AGENT_INFO(PacketRead reader)
    {
        Net.DraftAgentInfo agentInfo = null;
        GoodsData goodsData = null;
        var res = Net.GProtocol.OnRecv_A_AGENT_INFO(reader, out agentInfo, out goodsData);
        if (res.isOK)
        {
            MegaCardDraft.Open(agentInfo, goodsData, false);
        }
        else
        {
            switch (res.server)
            {
                case 1: // 등록 가능한 선수가 없습니다.{0}
                    MessageUI.Active(938023, -1, true, false, null);
                    break;
                default: Debug.LogErrorFormat("OnRecv_A_AGENT_INFO Error : {0}", res); break;
            }
        }
    }
    /// <summary>
    /// Follows the same success path as the update reply, without the money refresh. The preview
    /// log is sent with false as its second argument, where the update reply passes true. Failure
    /// codes 1 and 2 show different messages.
    /// </summary>
    private void OnRecv_A_AGENT_START(PacketRead reader)
    {
        Net.DraftAgentInfo agentInfo = null;
        GoodsData goodsData = null;
        var res = Net.GProtocol.OnRecv_A_AGENT_START(reader, out agentInfo, out goodsData);
        if (res.isOK)
        {
            MegaCardDraft.Open(agentInfo, goodsData, true);

            Log.LogStringUtility pids = new Log.LogStringUtility();
            foreach (var agent in agentInfo.agentCards)
            {
                pids.Add("Preview_AgentList", agent.playerID);
                pids.Add("Preview_AgentEnchantList", agent.playerEnchant);
            }

            foreach (var protect in agentInfo.protectCards)
            {
                pids.Add("Preview_ProtectList", protect.playerID);
            }

            LogSystem.OnSend_Player_Preview_List_Log(pids.ToString("Preview_AgentList", LogStringUtility.StringFormat.Comma), false, pids.ToString("Preview_ProtectList", LogStringUtility.StringFormat.Comma),
                                                     pids.ToString("Preview_AgentEnchantList", LogStringUtility.StringFormat.Comma), agentInfo.agentCards.Count, agentInfo.reOpenCount, agentInfo.tableData.btReOpenMaxCount);
        }
        else
        {
            switch (res.server)
            {
                case 1: // 재개장이 불가능합니다.{0}
                    MessageUI.Active(938026, -1, true, false, null);
                    break;
                case 2: // 등록 가능한 선수가 없습니다.{0}
                    MessageUI.Active(938023, -1, true, false, null);
                    break;
                default: Debug.LogErrorFormat("OnRecv_A_AGENT_START Error : {0}", res); break;
            }
        }
    }

    //------------------------------------------------------------
    public void OnRecv_E_CARD_SELECT(PacketRead reader)
    {
        // Handles the result of picking a card from a draft. If the parse is not OK, the method
        // logs and returns before any UI. Otherwise the card-pack log is sent only when a card was
        // obtained, with a count of 1. The selection effect opens in either case, and the enchant
        // notice mark is rechecked afterwards.
        PlayerBase obtainCard = null;
        Net.DraftSelectInfo selectInfo = null;
        var res = Net.GProtocol.OnRecv_E_CARD_SELECT(reader, out selectInfo, out obtainCard);
        if (!res.isOK)
        {
            Debug.LogErrorFormat("OnRecv_E_CARD_SELECT({0},{1}) is failed", selectInfo.openItemID, selectInfo.openItemCount);
            return;
        }

        if (obtainCard != null)
        {
            Log.LogStringUtility cardUIDs = new Log.LogStringUtility();
            cardUIDs.Add("PlayerUID", obtainCard.playerID);
            cardUIDs.Add("Enchant", obtainCard.playerEnchant);
            userBase.InitPrevExchange();
            LogSystem.OnSend_PlayerGet_CardPack_Log(selectInfo.openItemID, 1, cardUIDs.ToString("PlayerUID", LogStringUtility.StringFormat.Comma), cardUIDs.ToString("Enchant", LogStringUtility.StringFormat.Comma));
        }

        EffectCardDraft_SE.Open(selectInfo, obtainCard);

        Manage.Utility.CheckNoticeMark_PlayerEnchantContents();
    }
    /// <summary>
    /// Adds each obtained card's player ID and enchant in parallel. The card-pack log receives the
    /// obtained count and both comma-joined lists; two cards, for example, give "id1,id2" and
    /// "e1,e2". The draft effect then shows all cards, followed by the enchant notice recheck.
    /// </summary>
    public void OnRecv_E_CARD_OPEN(PacketRead reader)
    {
        Net.CardOpenInfo openInfo = null;
        var res = Net.GProtocol.OnRecv_E_CARD_OPEN(reader, out openInfo);
        if (!res.isOK)
        {
            Debug.LogErrorFormat("OnRecv_E_CARD_OPEN({0},{1}) is failed", openInfo.openItemID, openInfo.obtainCards.Count);
            return;
        }
        Log.LogStringUtility cardUIDs = new Log.LogStringUtility();
        foreach(var player in openInfo.obtainCards)
        {
            cardUIDs.Add("PlayerUID", player.playerID);
            cardUIDs.Add("Enchant", player.playerEnchant);
        }
        userBase.InitPrevExchange();
        LogSystem.OnSend_PlayerGet_CardPack_Log(openInfo.openItemID, openInfo.obtainCards.Count, cardUIDs.ToString("PlayerUID", LogStringUtility.StringFormat.Comma), cardUIDs.ToString("Enchant", LogStringUtility.StringFormat.Comma));
        EffectCardDraft.Open(openInfo.obtainCards);
        Manage.Utility.CheckNoticeMark_PlayerEnchantContents();
    }
    //------------------------------------------------------------

    private bool OnOpen_RandomItemOpenInfo(Net.ItemOpenInfo openInfo)
    {
        // Shared finish for package and money-pack openings. Each valid item is logged under
        // ItemUID with its count. Any valid item whose data Net.GProtocol.IsCancelInvenNotice does
        // not cancel marks the inventory for refresh.
        bool isItemRefresh = false;
        Log.LogStringUtility itemUIDs = new Log.LogStringUtility();
        foreach (var unit in openInfo.obtainItems.items)
        {
            if (unit.isValid == true)
            {
                if (Net.GProtocol.IsCancelInvenNotice(unit.itemData) == false)
                    isItemRefresh = true;

                itemUIDs.Add("ItemUID", unit.itemID, unit.itemCount);
            }
        }

        // Remaining balances are applied only when greater than zero, so a reply value of 0 leaves
        // that balance unchanged instead of setting it to zero. RefreshMoney uses -1 as its skip
        // value instead. The mileage and top bar displays refresh afterwards in either case.
        userBase.InitPrevExchange();

        if (openInfo.remainPoint > 0)
            userBase.Point_Change(openInfo.remainPoint);
        if (openInfo.remainCash > 0)
            userBase.Cash_Change(openInfo.remainCash);
        if (openInfo.remainMileage > 0)
            userBase.Mileage_Change(openInfo.remainMileage);

        ShopPopUp.Refresh_Mileage();
        MainTopUI.RefreshMyMoney();

        LogSystem.OnSend_ItemGet_Log(itemUIDs.ToString("ItemUID", LogStringUtility.StringFormat.Hyphen));

        // Inside the mailbox scene the inventory sub-scene is refreshed directly; anywhere else
        // only the inventory notice mark is rechecked. The item opening effect then plays, and the
        // method reports true whatever was obtained.
        if (isItemRefresh == true)
        {
            if (AppScene.sceneType == SceneType.MailBoxScene)
            {
                var mailBox = AppScene.scene as MailBoxScene;
                (mailBox.sceneMgr.Find(MailBoxSubScene.Type.Inventory) as InventoryGroupScene).RefreshInven();
            }
            else
                Manage.Utility.CheckNoticeMark_Inventory();
        }

        EffectItemOpen.Open(openInfo.openItemID, openInfo.obtainItems);
        return true;
    }
    //------------------------------------------------------------
    private void OnRecv_E_LOAD_GAMEINFO(PacketRead reader)
    {
        // The load handlers for game, club and staff card info pass the packet straight to
        // Net.GProtocol, which applies the data; no UI is touched here.
        Net.GProtocol.OnRecv_E_LOAD_GAMEINFO(reader);
    }
    private void OnRecv_E_LOAD_CARDINFO(PacketRead reader)
    {
        Net.GProtocol.OnRecv_E_LOAD_CARDINFO(reader);
    }
    /// <summary>
    /// Item load also returns, by reference, the items deleted at login, and each one is logged
    /// separately with its effect category and uID. The loop relies on the parse always assigning a
    /// list.
    /// </summary>
    private void OnRecv_E_LOAD_ITEMINFO(PacketRead reader)
    {
        List<ItemTBLData> deleteItems = null;
        Net.GProtocol.OnRecv_E_LOAD_ITEMINFO(reader,ref deleteItems);

        foreach (var item in deleteItems)
        {
            userBase.InitPrevExchange();
            LogSystem.OnSend_LoginItemDelete_Log((int)item.effectCategory, item.uID.ToString());
        }
    }
    private void OnRecv_E_LOAD_CLUBINFO(PacketRead reader)
    {
        Net.GProtocol.OnRecv_E_LOAD_CLUBINFO(reader);
    }
    private void OnRecv_E_LOAD_STAFFCARDINFO(PacketRead reader)
    {
        Net.GProtocol.OnRecv_E_LOAD_STAFFCARDINFO(reader);
    }
    //------------------------------------------------------------
    private void OnRecv_E_USER_LOGOUT(PacketRead reader)
    {
        // Handles a forced logout. The server code picks the reason text, and unknown codes fall
        // back to the same text as code 2. When Config.isSecurity is set, code 3 also runs the app
        // integrity detection call. The alert's OK button is wired to AppMaster.OnForceQuit, and
        // the break scene loads immediately, before the user answers.
        var res = Net.GProtocol.OnRecv_E_USER_LOGOUT(reader);
        string logoutStr = "-";
        switch (res.server)
        {
            case 0: logoutStr = Manage.Utility.GetString(900924); break;
            case 1: logoutStr = Manage.Utility.GetString(900925); break;
            case 2: logoutStr = Manage.Utility.GetString(900926); break;
            case 3:
                {
                    logoutStr = Manage.Utility.GetString(900927);
                    if (Config.isSecurity == true)
                    {
                        Debug.LogError("[SECURITY] Hack Detect!");
                        // NOTE : 핵방어 코드 - DetectAppIntegrity 실행 1차 검증
                        NmssSaUtility._NmssSaDetectAppIntgError(true, true);
                    }
                }
                break;
            case 4: logoutStr = Manage.Utility.GetString(900928); break;
            default: logoutStr = Manage.Utility.GetString(900926); break;
        }

        MessageBoxUI.Open(MsgType.Ok, AppMaster.OnForceQuit, NotiType.Alert, null, logoutStr);
        AppScene.Load(SceneType.BreakScene, true);
    }
    //------------------------------------------------------------
    private void OnRecv_A_TEAMCARD_RECORD(PacketRead reader)
    {
        // On success the record is pushed into the player detail box; on failure an alert shows
        // with the result formatted into its text.
        Net.PlayerRecordInfo resultInfo = null;
        var res = Net.GProtocol.OnRecv_A_TEAMCARD_RECORD(reader, ref resultInfo);
        if (res.isOK == true)
            PlayerDetailBoxUI.Refresh(PlayerDetailBoxUI.eRefreshType.record, resultInfo);
        else
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(900088), Manage.Utility.GetStringFormat(924051, res.ToString()));
    }
    //------------------------------------------------------------
    public static Net.Result OnSend_R_CARD_PRICE(int nPlayerUID, byte btEncahnt, byte breakValue)
    {
        // If a request for this protocol is already outstanding, Lock fails and the method returns
        // Locked before showing the waiting UI, so there is nothing to undo. Otherwise the player
        // UID, enchant and break value are written in that order, the same order
        // OnRecv_A_CARD_PRICE reads them back before the price.
        if (Packet.Lock(PROTOCOL_TYPE.R_CARD_PRICE) == false)
            return Net.Result.Locked;

        WaitingUI.Active(true);
        PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CARD_PRICE);
        writer.Serialize(nPlayerUID);
        writer.Serialize(btEncahnt);

        writer.Serialize(breakValue);
        return writer.SendPacketEx() == true ? Net.Result.OK : Net.Result.Failed;
    }
    public static Net.Result OnRecv_A_CARD_PRICE(PacketRead reader)
    {
        // Unlocking and hiding the waiting UI come first, undoing the lock and waiting UI set by
        // OnSend_R_CARD_PRICE. The packet is read directly here, without Net.GProtocol. The price
        // goes into the shared price cache and, when the player detail box is open, into its main
        // player before a price refresh. The result is always code 0.
        Packet.Unlock(PROTOCOL_TYPE.R_CARD_PRICE);
        WaitingUI.Active(false);

        int nPlayerUID = reader.ReadInt32();
        byte btEncahnt = reader.ReadByte();
        byte breakValue = reader.ReadByte();
        long price = reader.ReadInt64();

        Manage.Utility.RefreshPlayerPrice(nPlayerUID, btEncahnt, breakValue, price);

        if (MainUI.IsActiveUI(UI.PlayerDetailBoxUI))
        {
            var playerDetail = MainUI.GetUI<PlayerDetailBoxUI>(UI.PlayerDetailBoxUI);
            playerDetail.setInfo.mainPlayer.price = price;
            PlayerDetailBoxUI.Refresh(PlayerDetailBoxUI.eRefreshType.Price, null);
        }

        return new Net.Result(0);
    }
    //------------------------------------------------------------
    public bool OnRecv_A_TEAMCARD_UPDATE_STAT(PacketRead reader)
    {
        // On success the ability view is refreshed with the returned player and the Player_Growth
        // refresh is raised. Failure codes 1 and 2 show fixed alert texts; other codes show an
        // alert with the result formatted in. The return value tells the caller whether the update
        // applied.
        Net.PlayerStatResultInfo resultInfo = null;
        var res = Net.GProtocol.OnRecv_A_TEAMCARD_UPDATE_STAT(reader, ref resultInfo);
        if (res.isOK == true)
        {
            PlayerDetailBoxUI.Refresh(PlayerDetailBoxUI.eRefreshType.Ability, resultInfo.player);
            RefreshUI.Action(RefreshType.Player_Growth);
            return true;
        }

        switch (res.server)
        {
            case 1:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 924012, 924013);
                break;
            case 2:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 924012, 924014);
                break;
            default:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(924012), Manage.Utility.GetStringFormat(924015, res.ToString()));
                break;
        }
        return false;
    }
    public bool OnRecv_A_TEAMCARD_RESET_STAT(PacketRead reader)
    {
        // Uses the same error mapping as the stat update. On success the money display is
        // refreshed before the ability view, and no growth refresh is raised.
        Net.PlayerStatResultInfo resultInfo = null;
        var res = Net.GProtocol.OnRecv_A_TEAMCARD_RESET_STAT(reader, ref resultInfo);
        if (res.isOK == true)
        {
            MainTopUI.RefreshMyMoney();
            PlayerDetailBoxUI.Refresh(PlayerDetailBoxUI.eRefreshType.Ability, resultInfo.player);
            return true;
        }

        switch (res.server)
        {
            case 1:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 924012, 924013);
                break;
            case 2:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 924012, 924014);
                break;
            default:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(924012), Manage.Utility.GetStringFormat(924015, res.ToString()));
                break;
        }
        return false;
    }
    public bool OnRecv_A_TEAMCARD_USE_EXPITEM(PacketRead reader)
    {
        // Each used item is logged with its effect category, ID, used count and stack count before
        // the EXP view refresh and the Player_Exp refresh event. Failure codes 1 and 2 use
        // notification boxes, while unknown codes use an alert.
        Net.PlayerExpResultInfo useResultInfo = null;
        var res = Net.GProtocol.OnRecv_A_TEAMCARD_USE_EXPITEM(reader, ref useResultInfo);
        if (res.isOK == true)
        {
            for (int i = 0; i < useResultInfo.useItems.Count; i++)
            {
                var useItem = useResultInfo.useItems[i];
                userBase.InitPrevExchange();
                LogSystem.OnSend_ItemUse_Log(useItem.itemData.nItemEffCategory, useItem.itemData.nItemID.ToString(), useItem.useCount, useItem.itemData.nStackCount);
            }

            PlayerDetailBoxUI.Refresh(PlayerDetailBoxUI.eRefreshType.Exp, useResultInfo.player);
            RefreshUI.Action(RefreshType.Player_Exp);
            return true;
        }

        switch (res.server)
        {
            case 1:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 924012, 924018);
                break;
            case 2:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 924012, 924019);
                break;
            default:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(924012), Manage.Utility.GetStringFormat(924020, res.ToString()));
                break;
        }
        return false;
    }
    /// <summary>
    /// Builds the release confirmation. The list is stored in the static tempRelUIDs before any
    /// check, and the first UID with no card or no release table entry aborts with a message.
    /// Otherwise the return amounts are summed over all cards; three cards returning 100, 200 and
    /// 300 give 600, shown in the confirmation box.
    /// </summary>
    public void OnSend_R_TEAMCARD_RELEASE(List<int> uIDs)
    {
        tempRelUIDs = uIDs;

        if (null != uIDs && 0 < uIDs.Count)
        {
            long nTotalReleaseReturn = 0;
            foreach (int nUID in uIDs)
            {
                PlayerBase player = Singleton<CardManager>.Inst.FindCard(nUID);
                if (null == player)
                {
                    MessageUI.Active(Manage.Utility.GetStringFormat(929226, nUID));
                    return;
                }

                ManageReleaseData releaseData = ManageReleaseTBL.GetData(player.cardKind, player.playerEnchant, player.overall);
                if (null == releaseData)
                {
                    MessageUI.Active(Manage.Utility.GetStringFormat(929227, player.cardKind, player.playerEnchant, player.overall));
                    return;
                }

                nTotalReleaseReturn += releaseData.releaseReturn;
            }

            // The count passed to the multi-card text is uIDs.Count - 1, so three cards read as
            // the first card's year and name plus 2. A single card uses a separate text without a
            // count.
            PlayerBase firstPlayer = Singleton<CardManager>.Inst.FindCard(uIDs[0]);
            string strMsg = string.Empty;
            if (1 < uIDs.Count)
                strMsg = string.Format(Manage.Utility.GetString(929225), Card.Utility.GetYearText(firstPlayer.playerData), firstPlayer.name, uIDs.Count - 1);
            else
                strMsg = string.Format(Manage.Utility.GetString(929224), Card.Utility.GetYearText(firstPlayer.playerData), firstPlayer.name);

            MessageBoxUI.Open(MsgType.OkCancel, OnMsgPlayerRelease, NotiType.Notification, string.Empty, strMsg, string.Empty, string.Empty,
                              -1, nTotalReleaseReturn, -1, -1);
        }
        else
        {
            // Null or empty input skips the confirmation and shows the missing-card message with
            // "--" in place of a UID.
            MessageUI.Active(Manage.Utility.GetStringFormat(929226, "--"));
        }
    }
    /// <summary>
    /// Applies a release reply to the caller's list. A summary shows only when the client-side
    /// check passes, using the same first-name-plus-remaining-count pattern as the confirmation,
    /// followed by the enchant notice check. The money display refreshes whatever the result, and
    /// the result is returned unchanged.
    /// </summary>
    public Net.Result OnRecv_A_TEAMCARD_RELEASE(PacketRead reader, ref List<PlayerBase> players)
    {
        Net.Result res = Net.GProtocol.OnRecv_A_TEAMCARD_RELEASE(reader, ref players);
        if (res.isClientOK)
        {
            if (null != players && 0 < players.Count)
            {
                PlayerBase firstPlayer = players[0];
                string strMsg = string.Empty;
                if (1 < players.Count)
                    strMsg = Manage.Utility.GetStringFormat(929228, Card.Utility.GetYearText(firstPlayer.playerData), firstPlayer.name, players.Count - 1);
                else
                    strMsg = Manage.Utility.GetStringFormat(929229, Card.Utility.GetYearText(firstPlayer.playerData), firstPlayer.name);

                MessageUI.Active(strMsg);
            }

            Manage.Utility.CheckNoticeMark_PlayerEnchantContents();
        }

        MainTopUI.RefreshMyMoney();
        return res;
    }
    /// <summary>
    /// Confirmation callback set by OnSend_R_TEAMCARD_RELEASE. Only OK sends the stored UIDs and
    /// clears them; any other answer leaves the list in tempRelUIDs until the next release call
    /// overwrites it.
    /// </summary>
    private void OnMsgPlayerRelease(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            Net.GProtocol.OnSend_R_TEAMCARD_RELEASE(tempRelUIDs);
            tempRelUIDs = null;
        }
    }
    //------------------------------------------------------------
    public static void OnSend_R_TEAMCARD_RECHARTER(List<int> uIDs)
    {
        // Static pass-through, so callers need no instance; the reply comes back through
        // OnRecv_A_TEAMCARD_RECHARTER.
        Net.GProtocol.OnSend_R_TEAMCARD_RECHARTER(uIDs);
    }
    private void OnRecv_A_TEAMCARD_RECHARTER(PacketRead reader)
    {
        // The dispatcher calls this overload, which delegates to the public overload on the
        // singleton so that logging and the refresh event run first. It then adds a money refresh
        // and a short message on success, or a formatted failure message.
        Net.RecharterResultInfo resultInfo = null;
        var res = Singleton<DataGlobalProtocol>.Inst.OnRecv_A_TEAMCARD_RECHARTER(reader, ref resultInfo);
        if (res.isOK == true)
        {
            MainTopUI.RefreshMyMoney();
            MessageUI.Active(912054, 1.5f);
        }
        else
        {
            MessageUI.Active(string.Format(Manage.Utility.GetString(925253), res), 1.5f);
        }
    }
    /// <summary>
    /// For each result entry, the player ID, overall, enchant, level and previous value are added
    /// under five keys in the same order. Each comma-joined list therefore lines up by index in the
    /// log. Player_Recharter is raised only on success.
    /// </summary>
    public Net.Result OnRecv_A_TEAMCARD_RECHARTER(PacketRead reader, ref Net.RecharterResultInfo resultInfo)
    {
        var res = Net.GProtocol.OnRecv_A_TEAMCARD_RECHARTER(reader, ref resultInfo);
        if (res.isOK == true)
        {
            Log.LogStringUtility loguids = new Log.LogStringUtility();
            for (int i = 0, maxCount = resultInfo.lstResult.Count; i < maxCount; i++)
            {
                var rein = resultInfo.lstResult[i];

                loguids.Add("PlayerUID", rein.player.playerID);
                loguids.Add("Overall", rein.player.overall);
                loguids.Add("Enchant", rein.player.playerEnchant);
                loguids.Add("Level", rein.player.playerLevel);
                loguids.Add("RemainRecharter", rein.oldValue);
            }
            
            Log.LogSystem.OnSend_PlayerReCharter_Log(loguids.ToString("PlayerUID", LogStringUtility.StringFormat.Comma), loguids.ToString("Overall", LogStringUtility.StringFormat.Comma),
                                                     loguids.ToString("Enchant", LogStringUtility.StringFormat.Comma), loguids.ToString("Level", LogStringUtility.StringFormat.Comma),
                                                     loguids.ToString("RemainRecharter", LogStringUtility.StringFormat.Comma));

            RefreshUI.Action(RefreshType.Player_Recharter);
        }
        return res;
    }
    //------------------------------------------------------------
    private void OnRecv_A_TEAMCARD_SKILL_REGRANT(PacketRead reader)
    {
        // The public overload does the refresh and logging; this wrapper adds only a failure
        // message, and its success branch is empty.
        Net.PlayerSkillResultInfo resultInfo = null;
        var res = Singleton<DataGlobalProtocol>.Inst.OnRecv_A_TEAMCARD_SKILL_REGRANT(reader, ref resultInfo);
        if (res.isOK == true)
        {
        }
        else
        {
            MessageUI.Active(string.Format(Manage.Utility.GetString(925252), res), 1.5f);
        }
    }
    /// <summary>
    /// On success the detail box is adjusted only when open, the skill list box is refreshed, and
    /// the log records the player with the old and new skill. The money display refreshes on
    /// success and failure alike.
    /// </summary>
    public Net.Result OnRecv_A_TEAMCARD_SKILL_REGRANT(PacketRead reader, ref Net.PlayerSkillResultInfo resultInfo)
    {
        var res = Net.GProtocol.OnRecv_A_TEAMCARD_SKILL_REGRANT(reader, ref resultInfo);
        if (res.isOK)
        {
            if (MainUI.IsActiveUI(UI.PlayerDetailBoxUI))
            {
                PlayerDetailBoxUI.Adjust();
            }

            PlayerSkillListBoxUI.Refresh();

            Log.LogSystem.OnSend_PlayerSkilChange_Log(resultInfo.player.playerID, resultInfo.oldSkill,resultInfo.player.skillUID);
        }

        MainTopUI.RefreshMyMoney();

        return res;
    }
    //---------------------------------------
    public void OnSend_R_AUCTION_WEEKLY_GRAPH(int nPlayerUID, byte btEnchant, byte breakValue)
    {
        // Sends the weekly price request. Its reply arrives as A_AUCTION_WEEKLY_PRICE, which the
        // dispatcher routes to OnRecv_A_AUCTION_WEEKLY_GRAPH.
        Net.GProtocol.OnSend_R_AUCTION_WEEKLY_PRICE(nPlayerUID, btEnchant, breakValue);
    }
    private bool OnRecv_A_AUCTION_WEEKLY_GRAPH(PacketRead reader)
    {
        Auction.WeeklyPrice weeklyPrice = null;
        var res = Net.GProtocol.OnRecv_A_AUCTION_WEEKLY_PRICE(reader, out weeklyPrice);
        // Code 0 updates whichever of the player detail box and the auction lineup view box are
        // open, possibly both. Codes 1, 2 and any others do nothing, and the method returns true
        // in every case.
        switch (res.server)
        {
            case 0:
                if (MainUI.IsActiveUI(UI.PlayerDetailBoxUI)) 
                    PlayerDetailBoxUI.Refresh(PlayerDetailBoxUI.eRefreshType.Auction, weeklyPrice);

				if(MainUI.IsActiveUI(UI.AuctionLineupViewBox))
					AuctionLineupViewBoxUI.RefreshWeeklyAuctionPrice(weeklyPrice);
                break;
            case 1:
            case 2:
                break;
        }
        return true;
    }
    //------------------------------------------------------------
    public void OnRecv_E_CONTENTS_NOTI(PacketRead reader)
    {
        // Reads two bytes directly: the notice type, cast to Manage.NoticeType, and a clear value
        // no larger than 255.
        byte btNotiType = reader.ReadByte();
        byte btClearValue = reader.ReadByte();

        Manage.Utility.SetNoticeMarkData((Manage.NoticeType)btNotiType, btClearValue);
    }
	public void OnRecv_E_CONTENTS_NOTI_EX(PacketRead reader)
	{
		// Batched form: a count byte, then for each entry a type byte followed by a 16-bit value.
		// A count of 2, for example, consumes 2 × (1 + 2) = 6 more bytes. The byte loop counter
		// matches the byte count, so at most 255 entries are read.
		byte notiTypeCount = reader.ReadByte();
		for(byte i = 0; i < notiTypeCount; ++i)
		{
			byte btNotiType = reader.ReadByte();
			int clearValue = reader.ReadInt16();

			Manage.Utility.SetNoticeMarkData((Manage.NoticeType)btNotiType, clearValue);
		}
	}

    public void OnRecv_E_AUCTION_ITEM_SOLD(PacketRead reader)
    {
        long price = 0;
        // The sale price is read out, but on success only the auction notice mark is set; any
        // other result is written as a warning.
        var res = Net.GProtocol.OnRecv_E_AUCTION_ITEM_SOLD(reader, out price);
        if(res.isOK)
        {
            Manage.Utility.CheckNoticeMark_Auction(1);
        }
        else
            Debug.LogWarning("DataGlobal : " + nameof(OnRecv_E_AUCTION_ITEM_SOLD) + " is not found !!");
    }

    private void OnRecv_E_COMEBACK_MISSION_CHECK(PacketRead reader)
    {
        // On success the comeback mission row is looked up by the term, user case and current
        // mission stage from newDailyData. A return-mission notice is queued only when such a row
        // exists.
        var res = Net.GProtocol.OnRecv_E_COMEBACK_MISSION_CHECK(reader);
        if(res.isOK == true)
        {
            int firstDay = userBase.newDailyData.term;
            int currentStage = userBase.newDailyData.mission_Current;
            int userCase = userBase.newDailyData.userCase;
            NewDailyMissionTBLData commebackMissionData = Singleton<NewDailyMissionTBL>.Inst.GetData(firstDay, userCase, currentStage);
            if (commebackMissionData != null)
                Singleton<MissionNoticeManager>.Inst.AddNewReturn(MissionNoticeType.eNewReturnMission, firstDay, userCase, currentStage);
        }
    }
    //------------------------------------------------------------
    public bool OnSend_R_USER_LINEUP(int userIndex, byte userDivision, bool isCheckOwnLineup = true, LineupView.ContentsType type = LineupView.ContentsType.UserView)
    {
        // selLineupType is stored before either path, so the reply handler knows which view to
        // open. For the player's own team with isCheckOwnLineup true, the own lineup view opens
        // locally with the club's play roster and no packet is sent. If that view does not open,
        // the method falls through to the server request.
        selLineupType = type;
        if (isCheckOwnLineup == true && userBase.nUserKey == userIndex)
        {
            // 자기팀의 라인업 정보를 조회하는 경우 타팀조회 라인업 UI가 아닌 자신의 라인업UI로 연다.
            var ownLineupViewBox = VersusLineupViewBoxUI.Open(type, Singleton<ClubManager>.Inst.occupyMgr.playRoster);
            if(null != ownLineupViewBox)
            {
                // Changing the lineup from the local view asks for confirmation. On OK the team
                // management scene loads with 1 when the play roster is 1, and with 2 for any
                // other roster.
                ownLineupViewBox.onChangeLineup = new dgOnUIEvent(() =>
                {
                    MessageBoxUI.Open(MsgType.OkCancel, (id) =>
                    {
                        if (id == MsgID.Ok)
                        {
                            WaitingUI.Active(true);
                            AppScene.Load(SceneType.TeamManageScene, (Singleton<ClubManager>.Inst.occupyMgr.playRoster == 1 ? 1 : 2));
                        }
                    },
                    NotiType.Alert, 912097, 912098);
                }
                );
                return true;
            }
        }

        // Requests another user's lineup and returns true only when the send reports OK.
        if (Net.GProtocol.OnSend_R_USER_LINEUP(userIndex, userDivision).isOK)
            return true;
        return false;
    }

    public bool OnRecv_A_USER_LINEUP(PacketRead reader)
    {
        UserTeamInfo resultInfo = null;
        // When the lineup parses, the user view opens with the type saved by OnSend_R_USER_LINEUP.
        // The data is applied to the default roster number before the friend button state is set.
        // The return value reflects the parse, even when the view could not be opened.
        if (Net.GProtocol.OnRecv_A_USER_LINEUP(reader, ref resultInfo).isOK == true)
        {
            var lineupViewBox = UserLineupViewBoxUI.Open(selLineupType);
            if (lineupViewBox != null)
            {
                lineupViewBox.ApplyLineup(Roster.defRosterNo, resultInfo);
                lineupViewBox.SetActiveByFriendButton();
            }
            return true;
        }
        return false;
    }
    //------------------------------------------------------------
    private void OnRecv_A_TUTORIAL_USER_INFO(PacketRead reader)
    {
        Net.GProtocol.OnRecv_A_TUTORIAL_USER_INFO(reader);
    }

    private void OnRecv_A_EVENT_POPUP_INFO(PacketRead reader)
    {
        // Unlocks and hides the waiting UI shown for the popup info request. The body must be read
        // in this order: a count byte, one popup per count through BuildEventPopup, then the next
        // popup ID and the exchange check byte.
        Packet.Unlock(PROTOCOL_TYPE.R_EVENT_POPUP_INFO);
        WaitingUI.Active(false);

        EventPopupList popupList = new EventPopupList();
        int listCount = reader.ReadByte();
        for (int i = 0; i < listCount; ++i)
        {
            popupList.BuildEventPopup(reader);
        }

        int nextPopupID = reader.ReadInt32();
        byte bExchangeCheck = reader.ReadByte();
        // 다음 버전 아이디 셋팅 //
        Singleton<BannerManager>.Inst.eventPopupID = nextPopupID;
        // The next popup ID is stored in BannerManager before the open check. When the exchange
        // check is 1, an empty list opens nothing. With any other value the popup UI opens even
        // with zero entries, and it receives the check byte.
        if (bExchangeCheck == 1)
        {
            if (listCount <= 0)
                return;
        }

        EventPopupUI.Open(popupList, bExchangeCheck);
    }

    private void OnRecv_A_EVENT_RECV_REWARD(PacketRead reader)
    {
        // Unlocks the request; on success the event popup UI is told which version and index were
        // received, and a failure shows nothing.
        Packet.Unlock(PROTOCOL_TYPE.R_EVENT_RECV_REWARD);
        WaitingUI.Active(false);

        int version = 0;
        int index = 0;
        var res = Net.GProtocol.OnRecv_A_EVENT_RECV_REWARD(reader, ref version, ref index);
        if (res.isOK)
        {
            EventPopupUI.Recv(version, index);
        }
        else
        {
        }
    }
    //------------------------------------------------------------
    public void OnSend_R_STAFF_LOCK(List<int> uIDs, byte btLock)
    {
        Net.GProtocol.OnSend_R_STAFF_LOCK(uIDs, btLock);
    }
    /// <summary>
    /// The lock flag is read, but only the staff UID is used, to refresh the lock state in the
    /// staff detail box if it is open.
    /// </summary>
    private void OnRecv_A_STAFF_LOCK(PacketRead reader)
    {
        bool bLock = false;
        int staffUID = 0;
        var res = Net.GProtocol.OnRecv_A_STAFF_LOCK(reader, ref bLock, ref staffUID);
        if (res.isOK)
        {
            if (MainUI.IsActiveUI(UI.StaffDetailBoxUI))
            {
                StaffDetailBoxUI.RefreshLock(staffUID);
            }
        }
    }
    //------------------------------------------------------------
    public void OnSend_R_AUCTION_BASEPRICE_EX(List<PriceKey> lstReq)
    {
        // PlayerPriceManager.Checking may change the list through ref. When it returns true, no
        // packet is sent and the reply handler is called with a null reader, so the Auction_Price
        // refresh still fires.
        if (Singleton<PlayerPriceManager>.Inst.Checking(ref lstReq) == false)
            Net.GProtocol.OnSend_R_AUCTION_BASEPRICE_EX(lstReq);
        else
            OnRecv_A_AUCTION_BASEPRICE_EX(null);
    }
    public bool OnRecv_A_AUCTION_BASEPRICE_EX(PacketRead reader)
    {
        // A null reader means there is no server reply to parse. The result starts as OK, and the
        // UI refresh and the true return happen on both paths.
        Net.Result res = Net.Result.OK;
        if(reader != null)
            res = Net.GProtocol.OnRecv_A_AUCTION_BASEPRICE_EX(reader);

        RefreshUI.Action(RefreshType.Auction_Price);
        return true;
    }
    //------------------------------------------------------------
    public void OnCServerConnectResult(NetworkResult result)
    {
        // Callback for the club server connection started by OnRecv_A_CLUB_CONNECT. A failed
        // connection shows a message and loads the main menu. A successful one immediately sends
        // the club join with the service PID, build version name, build market and current club
        // key.
        if (result.bResult == false)
        {
            Debug.LogError("##Network connect failed!!");

            MessageUI.Active(912104, -1, true, false, null);
            AppScene.Load(SceneType.MainMenuScene, true);
            return;
        }

        Net.GProtocol.OnSend_R_CLUB_USERJOIN(Singleton<ServiceModule>.Inst.GetPID(), BuildConfig.VersionName, (byte)BuildConfig.buildMarket, Singleton<ClubManager>.Inst.clubBase.clubKey);
    }
    public void OnRecv_E_CLUB_JOIN_FINISH(PacketRead reader)
    {
        int clubKey = 0;
        // Codes 0 and 10 both count as joined: the top bar's club info is refreshed and
        // R_CLUB_CONNECT is sent, whose reply opens the club server connection. Other codes are
        // ignored.
        var res = Net.GProtocol.OnRecv_E_CLUB_JOIN_FINISH(reader, out clubKey);
        if (res.server == 0 || res.server == 10)
        {
            MainTopUI.RefreshClubInfo();
            Net.GProtocol.OnSend_R_CLUB_CONNECT();
        }
    }

    public void OnRecv_E_CLUB_EXPELLED(PacketRead reader)
    {
        // After the parse applies the expulsion, only the top bar's club info is refreshed.
        var res = Net.GProtocol.OnRecv_E_CLUB_EXPELLED(reader);
        if (res.isOK)
        {
            MainTopUI.RefreshClubInfo();
        }
    }

    public void OnRecv_E_CLUB_MISSION_CHECK(PacketRead reader)
    {
        int uID = 0;
        int clearValue = 0;
        var res = Net.GProtocol.OnRecv_E_CLUB_MISSION_CHECK(reader, ref uID, ref clearValue);
        // Mission IDs are tried against the daily club table first, then the weekly one, and the
        // notice type follows the table that matched. An ID found in neither table is dropped. A
        // non-zero server code shows a generic error containing the uID.
        switch (res.server)
        {
            case 0:
                {
                    MissionClubData daily = MissionClubDailyTBL.GetData(uID);
                    if(daily != null)
                        Singleton<MissionNoticeManager>.Inst.AddMission(MissionNoticeType.eClubDailyMission, uID, clearValue);
                    else
                    {
                        MissionClubWeeklyData wkily = MissionClubWeeklyTBL.GetData(uID);
                        if (wkily != null)
                            Singleton<MissionNoticeManager>.Inst.AddMission(MissionNoticeType.eClubWeeklyMission, uID, clearValue);
                    }
                }
                break;
            default:
                MessageUI.Active(string.Format("알 수 없는 문제가 발생했습니다\nErrorUID: {0}", uID));
                break;
        }
    }

    public void OnSend_R_CLUB_BUFF_INFO()
    {
        Net.GProtocol.OnSend_R_CLUB_BUFF_INFO();
    }
    private void OnRecv_A_CLUB_BUFF_INFO(PacketRead reader)
    {
        // Code 0 refreshes the club buff box. Every other code closes the box first; code 1 then
        // shows its own message, and the rest show a message that includes the server code.
        var res = Net.GProtocol.OnRecv_A_CLUB_BUFF_INFO(reader);
        switch (res.server)
        {
            case 0:
                ClubBuffBoxUI.Refresh();
                break;
            case 1:
                ClubBuffBoxUI.Close();
                MessageUI.Active(970070, -1, true, false, null);
                break;
            default:
                ClubBuffBoxUI.Close();
                MessageUI.Active(970093, res.server);
                break;
        }
    }

    private void OnRecv_A_CLUB_CONNECT(PacketRead reader)
    {
        // On success, two steps follow in this order: connecting to the club server with
        // OnCServerConnectResult as the completion callback, then registering
        // GlobalProtocol.OnRecvMessageCX as the receive callback. A notice is then added to the
        // club notice feed.
        var res = Net.GProtocol.OnRecv_A_CLUB_CONNECT(reader);
        if(res.isOK == true)
        {
            Singleton<NetworkManager>.Inst.ConnectToServerEx(OnCServerConnectResult, SERVER_TYPE.CSERVER);
            Singleton<NetworkManager>.Inst.CallBackRecvCx(GlobalProtocol.OnRecvMessageCX);
            Singleton<ClubNoticeManager>.Inst.Add(Manage.Utility.GetString(971028));
        }
    }
    public void OnRecv_E_STAFF_CARD_OPEN(PacketRead reader)
    {
        Net.StaffCardOpen openInfo = null;
        // If the staff pack parse is not OK, the method logs and returns. For each card, a fresh
        // log builder collects 14 stat values, indexed by casting 0 to 13 to PlayerAddStat. It
        // also collects one skill ID per slot, with 0 for an empty slot or one without table data.
        var res = Net.GProtocol.OnRecv_E_STAFF_CARD_OPEN(reader, out openInfo);
        if (res.isOK == false)
        {
            Debug.LogErrorFormat("OnRecv_E_STAFF_CARD_OPEN({0},{1}) is failed", openInfo.openItemID, openInfo.obtainCards.Count);
            return;
        }

        int count = 0;
        foreach (var staffCard in openInfo.obtainCards)
        {
            StaffBase sCard = staffCard;
            LogStringUtility loguids = new LogStringUtility();
            for (int i = 0; i < 14; ++i) // 고정 값으로 이뤄지는 것이기 때문에. PlayerAddStat만큼으로..
            {
                loguids.Add("StaffOpenStat", sCard.stat[(PlayerAddStat)i]);
            }
            
            for(int i = 0; i < sCard.skill.maxSlot; ++i)
            {
                StaffSkillUnit skill = sCard.skill.FindToSlot(i);

                loguids.Add("StaffOpenSkill", (skill != null && skill.tblData != null) ? skill.tblData.uniqueID : 0);
            }

            // count is pre-incremented, so the first card is logged as 1 and the second as 2. Each
            // call also carries the open item ID, the total open count, the card's identifiers,
            // its grade and its enchant deck UID.
            LogSystem.OnSend_StaffPackOpen(openInfo.openItemID, openInfo.openCount, ++count, sCard.uniqueID, sCard.staffID, sCard.grade, loguids.ToString("StaffOpenStat", LogStringUtility.StringFormat.Comma),
                                           loguids.ToString("StaffOpenSkill", LogStringUtility.StringFormat.Comma), sCard.enchantDeck.UID);
        }

        EffectCardDraft_Staff.Open(openInfo.obtainCards);
    }
    //------------------------------------------------------------
    public void OnRecvMessageAx(PROTOCOL_TYPE_AX type, PacketRead reader)
    {
        // Match server dispatch: only the user join reply is recognised, and every other type is
        // logged as unknown.
        Debug.LogWarning("##Network : " + type.ToString());

        switch (type)
        {
            case PROTOCOL_TYPE_AX.A_USER_JOIN: OnRecv_A_USER_JOIN(reader); break;
            default: OnRecv_UnknownProtocolAx(type); break;
        }
    }
    /// <summary>
    /// Logs an unmatched match-server type as an error without reading the packet.
    /// </summary>
    private void OnRecv_UnknownProtocolAx(PROTOCOL_TYPE_AX type)
    {
        Debug.LogErrorFormat("Unknown protocol ax receive!!! : {0}", type.ToString());
    }
    /// <summary>
    /// Connection callback installed by the watch action of the detail view. A failed connection
    /// shows a message and loads the main menu. Otherwise it sends the join with the PID, build
    /// version and market, plus watchIndex and IsTeamWatch saved from the earlier detail-view
    /// request and reply.
    /// </summary>
    public void OnSend_R_USER_JOIN(NetworkResult result)
    {
        if (result.bResult == false)
        {
            Debug.LogError("##Network connect failed!!");

            MessageUI.Active(912104, -1, true, false, null);
            AppScene.Load(SceneType.MainMenuScene, true);
            return;
        }

        Net.GProtocol.OnSend_R_USER_JOIN(Singleton<ServiceModule>.Inst.GetPID(), BuildConfig.VersionName, (byte)BuildConfig.buildMarket, watchIndex, IsTeamWatch);
    }

    public void OnRecv_A_USER_JOIN(PacketRead reader)
    {
        var res = Net.GProtocol.OnRecv_A_USER_JOIN(reader);
        switch (res.server)
        {
            case 0:
                {
					Debug.LogError("대전모드 입장 상태 : " + Singleton<VersusManager>.Inst.matchStatus.ToString());
					// On join success, the match state decides what happens. At Init or Buff a
					// match start log is sent. Any other state is treated as rejoining a running
					// match: the game play scene loads, the background music stops and the top bar
					// is hidden.
					switch(Singleton<VersusManager>.Inst.matchStatus)
					{
						case Match.MatchStatus.Init:
						case Match.MatchStatus.Buff:
							// 로그 서버로 경기 시작 사용자로그 전송
							Match.TeamInfo matchHomeTeam = Singleton<VersusManager>.Inst.matchDataMgr.teamMgr.homeTeam;
							Match.TeamInfo matchAwayTeam = Singleton<VersusManager>.Inst.matchDataMgr.teamMgr.awayTeam;
							Log.LogStringUtility _synergyList = new Log.LogStringUtility();
							int _stadiumID = 0;
							// Stadium and synergies come from the home team when its bPlay is set,
							// otherwise from the away team. If either team is missing, the stadium
							// stays 0 and the synergy list stays empty.
							if(matchHomeTeam != null && matchAwayTeam != null)
							{
								if(matchHomeTeam.bPlay)
								{
									_stadiumID = matchHomeTeam.occupyStadiumID;
									for(int i = 0; i < matchHomeTeam.synergyIDs.Count; ++i)
									{
										_synergyList.Add("VersusSynergyList", matchHomeTeam.synergyIDs[i]);
									}
								}
								else
								{
									_stadiumID = matchAwayTeam.occupyStadiumID;
									for(int i = 0; i < matchAwayTeam.synergyIDs.Count; ++i)
									{
										_synergyList.Add("VersusSynergyList", matchAwayTeam.synergyIDs[i]);
									}
								}
							}
							VersusInfo versusInfo = Singleton<VersusManager>.Inst.GetVersusInfo(Singleton<VersusManager>.Inst.curModeType);
                            userBase.InitPrevExchange();
                            // Two mode codes are derived inline. The first is 3 for Survival and 2
                            // for every other mode; the second is 2 for Friendly and 1 for every
                            // other mode. The log also carries inning type, play type, match ID,
                            // roster, rank point, action type, balance, synergies and stadium.
                            LogSystem.OnSend_VersusMatchStart_Log(versusInfo.modeType == Versus.eModeType.Survival ? 3 : 2, versusInfo.modeType == Versus.eModeType.Friendly ? 2 : 1, 0,
																  (int)versusInfo.inningType, versusInfo.playType, (int)Singleton<VersusManager>.Inst.matchID, versusInfo.playRoster, versusInfo.nowRankPoint, versusInfo.setInfo.btActionType,(int)versusInfo.GetBalance(true),
																  _synergyList.ToString("VersusSynergyList", LogStringUtility.StringFormat.Comma), _stadiumID
																  );
                            
							break;

						default:
							Debug.LogError("재접속 됨 게임시작!!");
							AppScene.Load(SceneType.GamePlayScene);
							AppSound.StopBGMSound();
							// 진행중인 경기 게임시작 화면으로 연다.
							MainTopUI.Active(false);
							break;
					}
                }
                break;
            // Codes 1 and 2 show the same message, but only code 1 also closes an open watching
            // detail box. Code 4 moves to the friend scene after its message. Unlisted codes do
            // nothing.
            case 1:
                MessageUI.Active(912053, 1, true, false, null);
                var watchingBoxUI = MainUI.GetUI<WatchingVersusDetailBoxUI>(UI.WatchingVersusDetailBoxUI);
                if (watchingBoxUI != null)
                    watchingBoxUI.OnClickClose();
                break;
            case 2:
                MessageUI.Active(912053, 1, true, false, null);
                break;
            case 3:
                MessageUI.Active(972015, 1, true, false, null);
                break;
            case 4:
                MessageUI.Active(972017, 1, true, false, null);
                AppScene.Load(SceneType.FriendScene, true);
                break;
            case 5:
                MessageUI.Active(972016, 1, true, false, null);
                break;
        }
    }

    /// <summary>
    /// watchIndex is updated only when the send succeeds, so a failed send leaves the previous
    /// target in place for OnSend_R_USER_JOIN.
    /// </summary>
    public void OnSend_R_VERSUS_DETAIL_VIEW(int userIndex, byte division)
    {
        if(Net.GProtocol.OnSend_R_VERSUS_DETAIL_VIEW(userIndex, division).isOK)
        {
            watchIndex = userIndex;
        }
    }

    public void OnRecv_A_VERSUS_DETAIL_VIEW(PacketRead reader)
    {
        WatchDetilInfo _watchInfo = new WatchDetilInfo();
        // The parse fills _watchInfo and writes IsTeamWatch through out before the result is
        // checked. On server success the watching detail box opens. Its watch action then updates
        // the match server address from VersusManager, connects with OnSend_R_USER_JOIN as the
        // callback and installs OnRecvMessageAx for replies, in that order.
        if(Net.GProtocol.OnRecv_A_VERSUS_DETAIL_VIEW(reader, _watchInfo, out IsTeamWatch).isServerOK)
        {
            var watchDetail = WatchingVersusDetailBoxUI.Open(_watchInfo);
            if(null != watchDetail)
            {
                watchDetail.onWatch = new System.Action(() =>
                {
                    Singleton<NetworkManager>.Inst.UpdateServerInfo(SERVER_TYPE.ASERVER, Singleton<VersusManager>.Inst.matchNetIP, Singleton<VersusManager>.Inst.matchNetPort);
                    Singleton<NetworkManager>.Inst.ConnectToServerEx(OnSend_R_USER_JOIN, SERVER_TYPE.ASERVER);
                    Singleton<NetworkManager>.Inst.CallBackRecvAx(OnRecvMessageAx);
                });
            }
        }
        else
        {
            MessageUI.Active(Manage.Utility.GetString(972011), -1, true, false, null);
        }
    }
	/// <summary>
	/// Variant used by the top ranker list. The request carries only the match ID; when the send
	/// succeeds, userIndex is kept in watchIndex for the later join.
	/// </summary>
	public void OnSend_R_VERSUS_DETAIL_VIEW_EX(uint uMatchID, int userIndex)
	{
		if(Net.GProtocol.OnSend_R_VERSUS_DETAIL_VIEW_EX(uMatchID).isOK)
		{
			watchIndex = userIndex;
		}
	}
	public void OnSend_R_VERSUS_TOP_RANKER_ROOM(byte versusType)
	{
		// Nothing extra happens on a successful send; the list arrives in
		// OnRecv_A_VERSUS_TOP_RANKER_ROOM.
		if(Net.GProtocol.OnSend_R_VERSUS_TOP_RANKER_ROOM(versusType).isOK)
		{

		}
	}
	public void OnRecv_A_VERSUS_TOP_RANKER_ROOM(PacketRead reader)
	{
		// On server success the ranker list box opens, and entering a room calls
		// OnSend_R_VERSUS_DETAIL_VIEW_EX, which leads on to the watch join. Failure shows the same
		// message as a failed detail view.
		WatchingRankInfoList rankInfoList = new WatchingRankInfoList();
		var res = Net.GProtocol.OnRecv_A_VERSUS_TOP_RANKER_ROOM(reader, rankInfoList);
		if(res.isServerOK)
		{
            var rankListBox = WatchingRankListBoxUI.Open(rankInfoList);
            if(null != rankListBox)
            {
                rankListBox.onEnterWatch = OnSend_R_VERSUS_DETAIL_VIEW_EX;
            }
		}
		else
		{
			MessageUI.Active(Manage.Utility.GetString(972011), -1, true, false, null);
		}
	}
    //------------------------------------------------------------
    public void OnRecvMessageCx(PROTOCOL_TYPE_CX type, PacketRead reader)
    {
        // Club server dispatch covering join, news feed, mission, level, point notice, buff and
        // money events; unknown types are logged.
        Debug.LogWarning("##Network : " + type.ToString());

        switch (type)
        {
            case PROTOCOL_TYPE_CX.A_CLUB_USERJOIN: OnRecv_A_CLUB_USERJOIN(reader); break;
            case PROTOCOL_TYPE_CX.E_CLUB_NEWSFEED: OnRecv_E_CLUB_NEWSFEED(reader); break;
            case PROTOCOL_TYPE_CX.E_CLUB_MISSION: OnRecv_E_CLUB_MISSION(reader); break;
            case PROTOCOL_TYPE_CX.E_CLUB_LEVEL_UP: OnRecv_E_CLUB_LEVEL_UP(reader); break;
            case PROTOCOL_TYPE_CX.E_CLUB_REDBEAN_UPDATE: OnRecv_E_CLUB_REDBEAN_UPDATE(reader); break;
            case PROTOCOL_TYPE_CX.E_CLUB_BUFF_CHANGE: OnRecv_E_CLUB_BUFF_CHANGE(reader); break;
            case PROTOCOL_TYPE_CX.E_CLUB_MONEY: OnRecv_E_CLUB_MONEY(reader); break;
            default: OnRecv_UnknownProtocolCx(type); break;
        }
    }
    private void OnRecv_UnknownProtocolCx(PROTOCOL_TYPE_CX type)
    {
        Debug.LogErrorFormat("Unknown protocol cx receive!!! : {0}", type.ToString());
    }

    private void OnRecv_A_CLUB_USERJOIN(PacketRead reader)
    {
        Net.GProtocol.OnRecv_A_CLUB_USERJOIN(reader);
    }

    private void OnRecv_E_CLUB_NEWSFEED(PacketRead reader)
    {
        // Each news feed entry becomes a colored text line in the club notice feed. The handler
        // relies on the parse supplying a feed object.
        Club.NewsFeeds.Feed newsfeedInfo = null;
        Net.GProtocol.OnRecv_E_CLUB_NEWSFEED(reader, out newsfeedInfo);
        Singleton<ClubNoticeManager>.Inst.Add(newsfeedInfo.GetColorString());
    }

    private void OnRecv_E_CLUB_MISSION(PacketRead reader)
    {
        int uID = 0;
        int clearValue = 0;
        // Uses the same daily-then-weekly lookup as OnRecv_E_CLUB_MISSION_CHECK, but a non-zero
        // code is ignored without a message.
        var res = Net.GProtocol.OnRecv_E_CLUB_MISSION(reader, ref uID, ref clearValue);
        switch (res.server)
        {
            case 0:
                {
                    MissionClubData daily = MissionClubDailyTBL.GetData(uID);
                    if (daily != null)
                        Singleton<MissionNoticeManager>.Inst.AddMission(MissionNoticeType.eClubDailyMission, uID, clearValue);
                    else
                    {
                        MissionClubWeeklyData wkily = MissionClubWeeklyTBL.GetData(uID);
                        if (wkily != null)
                            Singleton<MissionNoticeManager>.Inst.AddMission(MissionNoticeType.eClubWeeklyMission, uID, clearValue);
                    }
                }
                break;
            default:
                break;
        }
    }

    private void OnRecv_E_CLUB_LEVEL_UP(PacketRead reader)
    {
        // After the level data is applied, the club shop popup refreshes its level display.
        Net.GProtocol.OnRecv_E_CLUB_LEVEL_UP(reader);

        ClubShopPopupUI.Refresh_Level();
    }
    private void OnRecv_E_CLUB_REDBEAN_UPDATE(PacketRead reader)
    {
        // Reads a type byte and a 16-bit value directly and passes them to the ClubNoticeType
        // overload of SetNoticeMarkData.
        byte btNotiType = reader.ReadByte();
        int btClearValue = reader.ReadInt16();

        Manage.Utility.SetNoticeMarkData((ClubNoticeType)btNotiType, btClearValue);
    }

    private void OnRecv_E_CLUB_BUFF_CHANGE(PacketRead reader)
    {
        // Applies the buff change, then refreshes the club main scene.
        Net.GProtocol.OnRecv_E_CLUB_BUFF_CHANGE(reader);

        ClubInterface.RefreshMainScene();
    }

    private void OnRecv_E_CLUB_MONEY(PacketRead reader)
    {
        Net.GProtocol.OnRecv_E_CLUB_MONEY(reader);
    }
    //------------------------------------------------------------
    public void OnSend_R_SHOP_LIST(GoodsCategory category)
    {
        Net.GProtocol.OnSend_R_SHOP_LIST(category);
    }
    private void OnRecv_A_SHOP_LIST(PacketRead reader)
    {
        // Both refresh events fire before the result is checked, and the shop one fires only when
        // a shop is open for the current scene. When the list is OK and contains a free item,
        // N_DAILY_UPDATE is sent. It carries the total overall of the default and maximum rosters,
        // each cast to byte, and the current event popup ID.
        var res = Net.GProtocol.OnRecv_A_SHOP_LIST(reader);
        if (ShopPopUp.IsOpenShopBySceneType() == true)
            RefreshUI.Action(RefreshType.Shop_ReqeustList);

        RefreshUI.Action(RefreshType.Club_ShopRefresh);

        if (res.server == 0)
        {
            var goodsMgr = Singleton<GoodsManager>.Inst;
            if (goodsMgr.ExistsFreeItem())
            {
                Net.GProtocol.OnSend_N_DAILY_UPDATE((byte)Manage.Utility.GetLineupTotalOverall(Roster.defRosterNo),
                                                    (byte)Manage.Utility.GetLineupTotalOverall(Roster.maxRosterNo),
                                                    Singleton<BannerManager>.Inst.eventPopupID);
            }
        }
    }

    public void OnSend_R_SHOP_MONTHLY_LIST()
    {
        Net.GProtocol.OnSend_R_SHOP_MONTHLY_LIST();
    }
    public void OnRecv_A_SHOP_MONTHLY_LIST(PacketRead reader)
    {
        byte lastCount = 0;
        // On success, a last count of at least 1 opens the monthly pass box and 0 shows a message
        // instead. A result that is not OK shows nothing.
        var res = Net.GProtocol.OnRecv_A_SHOP_MONTHLY_LIST(reader, ref lastCount);
        if (res.isOK == true)
        {
            if (1 <= lastCount)
                MonthlyPassBoxUI.Open();
            else
                MessageUI.Active(936390, -1, true, false, null);
        }
    }

    public void OnSend_R_SHOP_SPACIAL_LIST(byte category)
    {
        Net.GProtocol.OnSend_R_SHOP_SPACIAL_LIST(category);
    }
    public void OnRecv_A_SHOP_SPACIAL_LIST(PacketRead reader)
    {
        byte lastCount = 0;
        // Same rule for the special product list: at least one entry opens the product UI, and
        // none shows the same message as the monthly list.
        var res = Net.GProtocol.OnRecv_A_SHOP_SPACIAL_LIST(reader, ref lastCount);
        if (res.isOK == true)
        {
            if (1 <= lastCount)
                SpacialProductUI.Open();
            else
                MessageUI.Active(936390, -1, true, false, null);
        }
    }

    public static void OnSend_R_SHOP_USERCASE_LIST()
    {
        Net.GProtocol.OnSend_R_SHOP_USERCASE_LIST();
    }
    public void OnRecv_A_SHOP_USERCASE_LIST(PacketRead reader)
    {
        byte lastCount = 0;
        // Entries are applied to the direct charge event box only when at least one arrived;
        // nothing is shown otherwise.
        var res = Net.GProtocol.OnRecv_A_SHOP_USERCASE_LIST(reader, ref lastCount);
        if (res.isOK == true)
        {
            if (1 <= lastCount)
                DirectChargeEventBoxUI.ApplyShopList();
        }
    }

    public void  OnSend_R_SHOP_COMEBACK_LIST()
    {
        Net.GProtocol.OnSend_R_SHOP_COMEBACK_LIST();
    }
    public void OnRecv_A_SHOP_COMEBACK_LIST(PacketRead reader)
    {
        // Code 0 opens the new user package only for user case 1 or 2 in newDailyData. Code 1
        // shows a message, and other codes do nothing.
        var res = Net.GProtocol.OnRecv_A_SHOP_COMEBACK_LIST(reader);
        switch (res.server)
        {
            case 0:
                if (userBase.newDailyData.userCase == 1 || userBase.newDailyData.userCase == 2)
                    NewUserPakageBoxUI.Open();
                break;
            case 1:
                MessageUI.Active(936379, -1, true, false, null);
                break;
        }
    }

    public void OnSend_R_SHOP_BUY(int goodsID, int slotIndex, byte[] option = null, ClubMemberLevel level = ClubMemberLevel.None)
    {
        // The club member level enum is sent as a byte; the option bytes default to null.
        Net.GProtocol.OnSend_R_SHOP_BUY(goodsID, slotIndex, option, (byte)level);
    }
    public void OnSend_R_AGENT_START(int goodsID)
    {
        Net.GProtocol.OnSend_R_AGENT_START(goodsID);
    }
    public void OnSend_R_AGENT_INFO(int goodsID)
    {
        Net.GProtocol.OnSend_R_AGENT_INFO(goodsID);
    }
    /// <summary>
    /// Sends the draft update with the given player list; the reply is handled by
    /// OnRecv_A_AGENT_UPDATE.
    /// </summary>
    public void OnSend_R_AGENT_UPDATE(int goodsID, List<PlayerBase> list)
    {
        Net.GProtocol.OnSend_R_AGENT_UPDATE(goodsID, list);
    }

    private void OnRecv_A_SHOP_BUY(PacketRead reader)
    {
        Net.GoodsBuyData buyData = null;
        var res = Net.GProtocol.OnRecv_A_SHOP_BUY(reader, out buyData);

        switch (res.server)
        {
            case 0: // 구입에 성공하였습니다.
                // Code 0 first separates mission packages, found by item UID in
                // MissionPackageManager, from other goods. The mission list is requested again
                // only when the SHOPDIRECT_ON_OFF common value equals 1.
                if (Singleton<MissionPackageManager>.Inst.GetMissionPackageDataByUID(buyData.itemUID) != null)
                {
                    // 구입에 성공하였습니다.
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 936412);

                    MissionPackagePurchaseBoxUI.Close();

                    LogSystem.OnSend_ItemBuy_Log(997, buyData.itemUID.ToString(), 1, false, 0, 0, Singleton<ClubManager>.Inst.clubMoney);
                    if (GameCommonTBL.GetData(GameCommonData.SHOPDIRECT_ON_OFF) == 1)
                        OnSend_R_SHOP_MISSION_LIST();
                }
                else
                {
                    // For other goods the purchase is logged, then the item table is tried. A UID
                    // missing there may be a survival premium reward, which is marked as purchased
                    // and inactive. A UID found in neither table returns from the method, so the
                    // event-goods check and money refresh after the switch are skipped.
                    Log.LogSystem.OnSendShopBuyLog(buyData.goodsID, buyData.itemCount, buyData.useClubMoney, buyData.rewardClubMoney, buyData.remainClubGold);
                    ItemTBLData itemData = ItemTBL.GetData(buyData.itemUID);
                    if (itemData == null)
                    {
                        var rewardInfo = SurvivalRewardTBL.GetData(buyData.itemUID);
                        if (rewardInfo == null)
                            return;

                        Singleton<SurvivalManager>.Inst.premiumRewardInfo.isPurchase = true;
                        Singleton<SurvivalManager>.Inst.premiumRewardInfo.isActivePremium = false;
                        MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 917213);
                        SurvivalRewardPopupUI.Close();
                        Log.LogSystem.SurvivalPremiumBuy(buyData.itemUID, Singleton<SurvivalManager>.Inst.playInfo.season);
                    }
                    else
                    {
                        // Item purchases show the bought-item message when IsMessageDisplay allows
                        // it, and again for currency-type items, before the option product box
                        // closes. The chain goods, club point and club goods displays refresh for
                        // every non-mission purchase that did not return early.
                        if (IsMessageDisplay(buyData.itemUID, buyData.itemInvenUID) == true)
                        {
                            MessageUI.Active(string.Format(Manage.Utility.GetString(936332), Manage.Utility.GetString(itemData.itemName)), 1.5f);
                        }

                        if (itemData.effectCategory == ITEM_EFFECT_CATEGORY.GameMoney
                            || itemData.effectCategory == ITEM_EFFECT_CATEGORY.Cash
                            || itemData.effectCategory == ITEM_EFFECT_CATEGORY.Mileage
                            || itemData.effectCategory == ITEM_EFFECT_CATEGORY.ClubGold)
                        {
                            MessageUI.Active(string.Format(Manage.Utility.GetString(936332), Manage.Utility.GetString(itemData.itemName)), 1.5f);
                        }

                        // Event팝업 닫기
                        ShopOptionProductBoxUI.Close();
                    }

                    ShopPopUp.Check_ChainGoods(buyData.goodsID);
                    ClubShopPopupUI.Refresh_CP();
                    ClubShopPopupUI.Refresh_Goods(buyData.goodsID);

                    ClubInterface.RefreshClubPoint();
                }
                break;
            case 1: // 서버내부 오류가 발생하였습니다.
                MessageUI.Active(936344, 1.5f, false, false, null);
                break;
            case 2: // 해당상품이 판매중이지 않습니다.
                MessageUI.Active(936345, 1.5f, false, false, null);
                break;
            // Codes 3, 4, 17 and 18 log the attempt with an item count of 0. Codes 3, 16 and 18 do
            // not show their message at once; they pass it to NetworkManager.SendMessage together
            // with 2.0f.
            case 3: // 구입 DB가 실패하였습니다.
                Log.LogSystem.OnSendShopBuyLog(buyData.goodsID, 0, buyData.useClubMoney, buyData.rewardClubMoney, buyData.remainClubGold);
                Singleton<NetworkManager>.Inst.SendMessage(() =>
                {
                    // 구입에 실패하였습니다.
                    MessageUI.Active(936349, 1.5f, false, false, null);
                }, 2.0f);
                break;
            case 4: // Throw 전송이 실패하였습니다.
                Log.LogSystem.OnSendShopBuyLog(buyData.goodsID, 0, buyData.useClubMoney, buyData.rewardClubMoney, buyData.remainClubGold);
                MessageUI.Active(936346, 1.5f, false, false, null);
                break;
            case 5: // 상품의 구입이 허용되지 않았습니다.
                MessageUI.Active(936347, 2.0f, true, false, null);
                break;
            case 6: // 해당상품이 존재하지 않습니다.
                MessageUI.Active(936348, 2.0f, true, false, null);
                break;
            case 8: // 이미 구입한 상품은 구입하실 수 없습니다.
                MessageUI.Active(970234, -1, true, false, null);
                break;
            case 9: // 해당 상품의 조건(클럽레벨) 미달하여 구입하실 수 없습니다.
                MessageUI.Active(970235, -1, true, false, null);
                break;
            // For a full player bag, an OK/Cancel box opens whose callback can extend the player
            // inventory.
            case 10: // 선수카드 가방 가득참
                MessageBoxUI.Open(MsgType.OkCancel, Manage.App.CallBackMsg.OnExtendPlayerInven, NotiType.Question, null, Manage.Utility.GetString(981025));
                break;
            case 11: //클럽 멤버 아님
                // For a non-member, a message is shown and the member list resynced only inside
                // the club scene; elsewhere nothing happens.
                if (AppScene.sceneType == SceneType.ClubScene)
                {
                    MessageUI.Active(970197, -1, true, false, null);
                    Net.GProtocol.OnSend_R_CLUB_MEMBER_SYNC();
                }
                break;
            case 12: // 트라이 아웃가능 카운트 없음
                MessageUI.Active(970162, -1, true, false, null);
                break;
            case 13: // 해당 상품의 미션 미달
                MessageUI.Active(936457, -1, true, false, null);
                break;
            case 14: //expired 기간이 만료된 상품
                MessageUI.Active(970377, -1, true, false, null);
                break;
            case 15: // 최대 참가 인원 초과
                MessageUI.Active(981067, -1, true, false, null);
                break;
            case 16: // 리그 시작 요청 성공
                Singleton<NetworkManager>.Inst.SendMessage(() =>
                {
                    MessageUI.Active(981068, 1.5f, false, false, null);
                }, 2.0f);
                break;
            case 17: // 리그 시작 실패(아웃룸)
                Log.LogSystem.OnSendShopBuyLog(buyData.goodsID, 0, buyData.useClubMoney, buyData.rewardClubMoney, buyData.remainClubGold);
                MessageUI.Active(981071, -1, true, false, null);
                break;
            case 18: // 리그 시작 실패(TR)
                Log.LogSystem.OnSendShopBuyLog(buyData.goodsID, 0, buyData.useClubMoney, buyData.rewardClubMoney, buyData.remainClubGold);
                Singleton<NetworkManager>.Inst.SendMessage(() =>
                {
                    MessageUI.Active(981072, 1.5f, false, false, null);
                }, 2.0f);
                break;
            // Codes not listed, such as 7, are only logged.
            default:
                Debug.LogError("OnRecv_A_SHOP_BUY Error : " + res);
                break;
        }

        // 일반상품은 상점을 완전 리프레시 한다.
        ShopPopUp.Check_EventGoods(buyData.goodsID);

        // Runs for every code that reaches the end of the switch: event goods are checked, and
        // balances are applied when the reply asks for a money refresh.
        if(buyData.isRefreshMoney)
        {
            RefreshMoney(buyData.remainCash, buyData.remainPoint, buyData.remainMileage);
            ShopPopUp.Refresh_Mileage();
        }
    }

    /// <summary>
    /// Decides whether the bought-item message is shown. Homerun ticket, versus ticket, player
    /// equipment and club items always show it. Any other known item shows it only when its
    /// inventory UID is non-zero, so a currency item with UID 0 returns false. An unknown item UID
    /// also returns false.
    /// </summary>
    private bool IsMessageDisplay(int nItemUID, int nItemInvenUID)
    {
        ItemTBLData data = ItemTBL.GetData(nItemUID);
        if(data != null)
        {
            switch (data.effectCategory)
            {
                case ITEM_EFFECT_CATEGORY.HomerunTicket: return true;
                case ITEM_EFFECT_CATEGORY.VersusTicket: return true;
                case ITEM_EFFECT_CATEGORY.PlayerEquip: return true;
                case ITEM_EFFECT_CATEGORY.Club: return true;
                default:
                    if (nItemInvenUID == 0)
                        return false;
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Here -1 means leave that balance alone, so 0 is applied as a real value. InitPrevExchange
    /// runs before the changes, and the top bar refreshes afterwards.
    /// </summary>
    private void RefreshMoney(long nRemainCash = -1, long nRemainPoint = -1, long nRemainMileage = -1)
    {
        userBase.InitPrevExchange();

        if (nRemainCash != -1)
            userBase.Cash_Change(nRemainCash);
        if (nRemainPoint != -1)
            userBase.Point_Change(nRemainPoint);
        if (nRemainMileage != -1)
            userBase.Mileage_Change(nRemainMileage);

        MainTopUI.RefreshMyMoney();
    }

    private void OnRecv_E_BROADCAST_MESSAGE(PacketRead reader)
    {
        Net.GProtocol.OnRecv_E_BROADCAST_MESSAGE(reader);
    }
    private void OnRecv_E_NOTICE(PacketRead reader)
    {
        Net.GProtocol.OnRecv_E_NOTICE(reader);
    }
    public void OnSend_N_SHOP_CHAIN_LIST()
    {
        Net.GProtocol.OnSend_N_SHOP_CHAIN_LIST();
    }
    private void OnRecv_E_SHOP_CHAIN_LIST(PacketRead reader)
    {
        // With server code 0 the client code decides: 0 opens the chain goods box, ClientEmpty and
        // ClientAllPurchased go to their helpers, and other client codes do nothing. Server code 1
        // is treated as an empty list.
        var res = Net.GProtocol.OnRecv_E_SHOP_CHAIN_LIST(reader);
        switch(res.server)
        {
            case 0:
                {
                    switch(res.client)
                    {
                        case 0:
                            ChainGoodsBoxUI.Open();
                            break;
                        case (int)GoodsError.ClientEmpty:
                            ChainGoodsListEmpty();
                            break;
                        case (int)GoodsError.ClientAllPurchased:
                            ChainGoodsAllPuchased();
                            break;
                    }
                }
                break;
            case 1: ChainGoodsListEmpty(); break;
        }
    }

    /// <summary>
    /// The empty-list message is suppressed when the chain goods box has been disabled for today.
    /// </summary>
    private void ChainGoodsListEmpty()
    {
        if (ChainGoodsBoxUI.isCheckTodayDisable == false)
        {
            // 연계 상품이 없습니다.
            MessageUI.Active(Manage.Utility.GetString(936359), -1, true, false, null);
        }
    }

    /// <summary>
    /// When everything is bought and today's display is disabled, the chain goods are removed from
    /// GoodsManager; otherwise the box still opens.
    /// </summary>
    private void ChainGoodsAllPuchased()
    {
        if (ChainGoodsBoxUI.isCheckTodayDisable == true)
            Singleton<GoodsManager>.Inst.RemoveGoods(GoodsCategory.Chain);
        else
            ChainGoodsBoxUI.Open();
    }

    //------------------------------------------------------------
    private void OnRecv_A_ROSTER_PURCHASE(PacketRead reader)
    {
        byte btPlayRosterNo = 0;
        var res = Net.GProtocol.OnRecv_A_ROSTER_PURCHASE(reader, ref btPlayRosterNo);
        // Only code 0 sends the roster log, refreshes money and shows the success message; other
        // codes show nothing.
        if(res.server == 0)
        {
            LogSystem.OnSend_Roster_Add_Log(2);

            MainTopUI.RefreshMyMoney();
            // 라인업 추가 구입에 성공했습니다.
            MessageUI.Active(Manage.Utility.GetString(925250), 1.5f);
        }
    }

    private void OnRecv_E_DAILY_MISSION_CHECK(PacketRead reader)
    {
        int nUID = 0;
        byte btClearValue = 0;
        // Only IDs present in the daily mission table are logged, always with level 1, and queued
        // as notices with their clear value.
        var res = Net.GProtocol.OnRecv_E_DAILY_MISSION_CHECK(reader, ref nUID, ref btClearValue);
        if(res.isOK)
        {
            MissionDailyTBLData dailyData = MissionDailyTBL.GetData(nUID);
            if (dailyData != null)
            {
                userBase.InitPrevExchange();
                LogSystem.OnSend_MissionComplete_Log(nUID, 1);

                Singleton<MissionNoticeManager>.Inst.AddMission(MissionNoticeType.eDailyMission, nUID, btClearValue);
            }
        }
    }

    private void OnRecv_E_DAILY_UPDATE(PacketRead reader)
    {
        // An update that reports new data resets eventPopupID to 0 in BannerManager. That is the
        // value N_DAILY_UPDATE sends and A_EVENT_POPUP_INFO replaces. Everything else here happens
        // only when the main menu scene is active.
        bool isUpdated = false;
        var result = Net.GProtocol.OnRecv_E_DAILY_UPDATE(reader, ref isUpdated);
        if(isUpdated)
        {
            Singleton<BannerManager>.Inst.eventPopupID = 0;
        }

        if(AppScene.sceneType == SceneType.MainMenuScene)
        {
            MainMenuScene mainMenu = AppScene.scene as MainMenuScene;
            if (mainMenu != null)
            {
                mainMenu.Adjust_NewUserUI();
                mainMenu.Adjust_SpacialShopUI();
                mainMenu.Adjust_ContinueCheck();
            }

            // At most one popup is chosen, in this priority: the new daily check box, then the
            // overall shop box, then the direct charge event box outside team creation and forced
            // tutorial. Only in that last branch, and only after an update, is the event popup
            // info requested.
            if (Singleton<UserBase>.Inst.newDailyData.CheckNewDailyPopup() == true)
                DailyCheckBox.Open(DailyCheckBoxTapType.NewDailyCheck);
            else
            {
                OverallShopData shopData = bannerMgr.GetOverallShopData();
                if(shopData != null)
                {
                    OverallShopBoxUI.Open(shopData);
                }
                // 튜토리얼 체크
				else if(false == Singleton<TutorialManager>.Inst.isEnterTeamCreate && false == Singleton<TutorialManager>.Inst.bForceTutorialTry)
				{
                    DirectChargeEventBoxUI.Open(SceneType.MainMenuScene);

                    if(isUpdated)
                    {
                        Net.GProtocol.OnSend_R_EVENT_POPUP_INFO(1);
                    }
				}
            }
            
			// The top special shop banner is applied to the top bar on every main-menu pass,
			// whichever popup was chosen.
			BannerSpacialData listData = null;
			Singleton<BannerManager>.Inst.GetSpacialBannerData(BannerSpacialData.E_BANNER_TYPE.E_TOP, out listData);
			MainTopUI.ApplySpacialShop(listData);
        }            
    }

    /// <summary>
    /// The index is narrowed to a byte for the packet.
    /// </summary>
    public static void OnSend_R_TUTORIAL_COMPLETE(int index)
    {
        Net.GProtocol.OnSend_R_TUTORIAL_COMPLETE((byte)index);
    }

    public static void OnRecv_A_TUTORIAL_COMPLETE(PacketRead reader)
    {
        // The tutorial UI is told the request finished whether or not it succeeded; a failure adds
        // a message first.
        var res = Net.GProtocol.OnRecv_A_TUTORIAL_COMPLETE(reader);
        if (res.isOK == false)
        {
            MessageUI.Active(992003, -1, true, false, null);
        }

        TutorialUI tutorialUI = MainUI.GetUI<TutorialUI>(UI.TutorialUI);
        if (tutorialUI != null)
        {
            tutorialUI.OnReceiveComplete();
        }
    }
    //------------------------------------------------------------
    public bool OnSend_R_GET_TEAMNAME_BY_PID(string pid)
    {
        // Returns false, without the waiting UI, if a lookup is already pending;
        // OnRecv_A_GET_TEAMNAME_BY_PID later unlocks it.
        if (Packet.Lock(PROTOCOL_TYPE.R_GET_TEAMNAME_BY_PID) == false)
            return false;

        WaitingUI.Active(true);

        PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_GET_TEAMNAME_BY_PID);
        writer.Serialize(pid);
        return writer.SendPacketEx();
    }
    //------------------------------------------------------------
    public void OnSend_R_SHOP_MISSION_LIST()
    {
        Net.GProtocol.OnSend_R_SHOP_MISSION_LIST();
    }
    private void OnRecv_A_SHOP_MISSION_LIST(PacketRead reader)
    {
        // Opens the mission package box only when the list reply is OK.
        var res = Net.GProtocol.OnRecv_A_SHOP_MISSION_LIST(reader);
        if (res.isOK)
        {
            MissionPackageBoxUI.Open();
        }        
    }
    //------------------------------------------------------------
    public void OnSend_R_MISSION_PRODUCT_RECV(int missionProductUID, byte recvIndex)
    {
        Net.GProtocol.OnSend_R_MISSION_PRODUCT_RECV(missionProductUID, recvIndex);
    }
    private void OnRecv_A_MISSION_PRODUCT_RECV(PacketRead reader)
    {
        PackagePurchaseData resultInfo = new PackagePurchaseData();

        // For code 0 the reward row is found by mission product UID and current receive count, and
        // a missing row returns before any message. The reward dialog shows next. A missing
        // package returns before the log. Otherwise a completed mission reloads the list, and an
        // unfinished one refreshes its row in the box.
        Net.Result res = Net.GProtocol.OnRecv_A_MISSION_PRODUCT_RECV(reader, ref resultInfo);
        switch (res.server)
        {
            case 0: // 미션특별상품 보상품목 수령에 성공하였습니다.
                {
                    ShopDirectListData data = Singleton<ShopDirectListTBL>.Inst.GetMissionListData(resultInfo.nMissionProductUID, resultInfo.btCurrentRecvCount);
                    if (data == null)
                        return;

                    MessageItemBoxExUI.OpenDialog(MessageItemBoxExUI.TYPE.Item, data.missionRewardItemID, data.missionRewardItemCount, MsgType.Ok, null, NotiType.Notification, null,
                                                             Manage.Utility.GetString(936413));

                    MissionPackageData missionPackage = Singleton<MissionPackageManager>.Inst.GetMissionPackageDataByUID(resultInfo.nMissionProductUID);
                    if (missionPackage == null)
                        return;

                    if (missionPackage.isCompletedMission)
                        OnSend_R_SHOP_MISSION_LIST();
                    else
                    {
                        MissionPackageBoxUI.RefreshUI(resultInfo.nMissionProductUID, resultInfo.btCurrentRecvCount);
                    }

                    userBase.InitPrevExchange();
                    LogSystem.OnSend_MissionProduct_Log(resultInfo.nMissionProductUID, resultInfo.btCurrentRecvCount.ToString(), data.missionRewardItemID, data.missionRewardItemCount,
                                                        userBase.TeamNo);
                }
                break;
            // Codes 1 to 3 and the default each pick a different text with the result formatted
            // in; only the default also writes the error log.
            case 1:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(936403), Manage.Utility.GetStringFormat(936399, res));
                break;
            case 2:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(936403), Manage.Utility.GetStringFormat(936400, res));
                break;
            case 3:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(936403), Manage.Utility.GetStringFormat(936401, res));
                break;
            default:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(936403), Manage.Utility.GetStringFormat(936402, res));
                Debug.LogError("OnRecv_A_MISSION_PRODUCT_RECV Error : " + res);
                break;
        }
    }
    //------------------------------------------------------------
    public void OnSend_N_GAMEACCOUNT_VERIFY(string strCert)
    {
        Net.GProtocol.OnSend_N_GAMEACCOUNT_VERIFY(strCert);
    }
    /// <summary>
    /// Request kinds serialised as one byte: 0, 1 and 2 in declaration order.
    /// </summary>
    public enum NMRewardRequest : int { Remain_Check = 0, Coupon_Reward, Promotion_Reward }
    public bool OnSend_N_VERIFY_RM(NMRewardRequest request)
    {
        // Shows the waiting UI without a protocol lock, so repeated calls are not blocked here.
        WaitingUI.Active(true);

        PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.N_VERIFY_RM);
        writer.Serialize((byte)request);
        return writer.SendPacketEx();
    }
    //------------------------------------------------------------
    private void OnRecv_UnknownProtocol(PROTOCOL_TYPE type, PacketRead reader)
    {
        // Second-level dispatch for types the main switch does not name; anything not listed here
        // is logged as unknown.
        switch (type)
        {
            case PROTOCOL_TYPE.A_GET_TEAMNAME_BY_PID: OnRecv_A_GET_TEAMNAME_BY_PID(reader); break;
            case PROTOCOL_TYPE.A_IAP_INIT: OnRecv_A_Init(reader); break;
            case PROTOCOL_TYPE.A_IAP_VERIFY: OnRecv_A_Verify(reader); break;
            case PROTOCOL_TYPE.E_IAP_PROMOTION: OnRecv_E_IAP_Promotion(reader); break;
            case PROTOCOL_TYPE.E_GOOGLE_ACHIEVEMENT: OnRecv_E_GOOGLE_ACHIEVEMENT(reader); break;
            default: Debug.LogErrorFormat("Unknown protocol receive!!! : {0}", type.ToString()); break;
        }
    }

    //------------------------------------------------------------
    private void OnRecv_A_GET_TEAMNAME_BY_PID(PacketRead reader)
    {
        // Reads the team name string and asks the user to confirm, with SocialManager.AccountAlert
        // as the answer callback.
        Packet.Unlock(PROTOCOL_TYPE.R_GET_TEAMNAME_BY_PID);
        WaitingUI.Active(false);

        string strTeamName = reader.ReadString();
        MessageBoxUI.Open(MsgType.OkCancel, SocialManager.AccountAlert, NotiType.Alert, Manage.Utility.GetString(900960), string.Format(Manage.Utility.GetString(999011), strTeamName));
    }

    //------------------------------------------------------------
    public bool OnSend_R_Init(string playerID,
                              string productID,
                              string itemID,
                              string phoneNumber = "")
    {
        // A locked request returns false before the waiting UI. Strings are written with
        // SerializeA in a fixed order: player ID, product ID, item ID, phone number.
        if (Packet.Lock(PROTOCOL_TYPE.R_IAP_INIT) == false)
            return false;
        // 웨이팅 UI를 호출한다.
        WaitingUI.Active(true);

        PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_IAP_INIT);

        writer.SerializeA(playerID);
        writer.SerializeA(productID);
        writer.SerializeA(itemID);
        writer.SerializeA(phoneNumber);

        return writer.SendPacketEx();
    }

    public bool OnRecv_A_Init(PacketRead reader)
    {
        Packet.Unlock(PROTOCOL_TYPE.R_IAP_INIT);
        // 웨이팅 UI를 끈다.
        WaitingUI.Active(false);

        // Error code 0 is followed by a mileage value and two ID strings, which must be read in
        // this order; the product ID and second ID go to InAppPurchaseManager.OnServerInit. Any
        // other code closes an open card draft box, shows the matching message, and returns false.
        // Unknown codes are formatted into a generic text.
        byte btErrorCode = reader.ReadByte();
        Debug.LogWarning("OnRecv_A_Init : " + btErrorCode);
        if (btErrorCode == 0)
        {
            int iMileage = reader.ReadInt32();
            string productID = reader.ReadStringA();
            string iTunesID = reader.ReadStringA();
            Singleton<InAppPurchaseManager>.Inst.OnServerInit(productID, iTunesID);
        }
        else
        {
            // 메가 박스가 열려있으면 강제로 닫아준다.
            MegaCardDraft megaUI = MainUI.GetUI<MegaCardDraft>(UI.MegaCardDraft);
            if (null != megaUI)
            {
                megaUI.SetActive(false);
            }

            switch ((IAPErrorCode)btErrorCode)
            {
                case IAPErrorCode.UnablePurchase:
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 936386);
                    break;
                case IAPErrorCode.PurchaseOverflow:
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 936387);
                    break;
                case IAPErrorCode.FenretoIAP_Maintance:
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 936388);
                    break;
                default:
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, string.Empty, string.Format(Manage.Utility.GetString(936389), btErrorCode));
                    break;
            }
            return false;
        }
        return true;
    }

    public bool OnSend_R_Verify(string playerID,
                                string purchases,
                                bool isRemain,
                                string phoneNumber = "")
    {
        if (Packet.Lock(PROTOCOL_TYPE.R_IAP_VERIFY) == false)
            return false;

        WaitingUI.Active(true);

        PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_IAP_VERIFY);

        // isRemain becomes 1 or 0 and is written last, after the three strings.
        byte isRemainByte = isRemain == true ? (byte)1 : (byte)0;
        writer.SerializeA(playerID);
        writer.SerializeA(purchases);
        writer.SerializeA(phoneNumber);
        writer.Serialize(isRemainByte);

        return writer.SendPacketEx();
    }

    public void OnRecv_E_IAP_Promotion(PacketRead reader)
    {
        // Hides the waiting UI and consumes the promotion value; no state changes here.
        WaitingUI.Active(false);

        int promotionValue = reader.ReadInt32();
        Debug.LogError("#Promotion E_IAP_Promotion");
    }

    public bool OnRecv_A_Verify(PacketRead reader)
    {
        // Every field is read before any branch, in wire order: result byte, shop UID, item UID,
        // the remain-check block (status, code, user case count, option, monthly value and expiry,
        // cash, promotion count), then two strings. Reading the whole block keeps the strings at
        // the right offset even when the block is not used.
        Packet.Unlock(PROTOCOL_TYPE.R_IAP_VERIFY);
        WaitingUI.Active(false);

        byte btMsg = reader.ReadByte();
        int nShopUID = reader.ReadInt32();
        int nItemUID = reader.ReadInt32();
        Debug.LogWarningFormat("OnRecv_A_Verify ret:{0} shop:{1} item:{2} ", btMsg, nShopUID, nItemUID);

        // Start위치 - Fenreto Business Logic에서 Remain Check 했을때 나오는 값. 외 Else
        byte remainIsOk = reader.ReadByte();
        int remainCode = reader.ReadInt32();
        int remainUserCaseCount = reader.ReadInt32();
        int remainOption = reader.ReadInt32();
        int remainMonthly = reader.ReadInt32();
        int remainMonthlyExpire = reader.ReadInt32();
        long remainCash = reader.ReadInt64();
        // Promotion Total Count
        byte totalNMCount = reader.ReadByte();
        // End위치 - Fenreto Business Logic에서 Remain Check 했을때 나오는 값

        string resultMsg = reader.ReadStringA();
        string itunesResultMsg = reader.ReadStringA();
        Debug.LogFormat("[IAP] GServer Purchase Response : {0}", itunesResultMsg);
        // On success the cash balance and monthly data from the remain block are applied, money is
        // refreshed, and the purchase response goes to InAppPurchaseManager.OnVerify. Everything
        // after that depends on finding the charge row named by resultMsg; if none is found, all
        // of it is skipped, including tracking.
        if (btMsg == 0)
        {
            userBase.InitPrevExchange();
            userBase.Cash_Change(remainCash);
            userBase.SetMonthlyData(remainMonthly, remainMonthlyExpire);
            MainTopUI.RefreshMyMoney();

            Singleton<InAppPurchaseManager>.Inst.OnVerify(itunesResultMsg);
            NewChargeData chargeData = ChargeTBL.GetData(resultMsg);
            if (null != chargeData)
            {
                if (chargeData.chargeType == (byte)ChargeType.Cash)        // 캐쉬
                {
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 936382);
                }
                else if (chargeData.chargeType == (byte)ChargeType.MontylyPass)     // 월정액 구매
                {
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 936383);
                    ShopPopUp.Adjust_MonthlyPass();
                }
                else if (chargeData.chargeType == (byte)ChargeType.DirectIAP)     // 샵 다이렉트
                {
                    // For direct purchases, a known item shows a short message. Otherwise a
                    // survival premium reward is marked purchased and inactive, with its own log
                    // and message. Any open shop product and card draft boxes are then hidden.
                    ItemTBLData itemData = ItemTBL.GetData(nItemUID);
                    if (itemData != null)
                    {
                        MessageUI.Active(string.Format("{0}\n{1}", itemData.GetItemName(), Manage.Utility.GetString(936384)), 1.5f);
                    }
                    else
                    {
                        if ((SurvivalRewardTBL.GetData(nItemUID) != null))
                        {
                            Singleton<SurvivalManager>.Inst.premiumRewardInfo.isPurchase = true;
                            Singleton<SurvivalManager>.Inst.premiumRewardInfo.isActivePremium = false;
                            
                            Log.LogSystem.SurvivalPremiumBuy(nItemUID, Singleton<SurvivalManager>.Inst.playInfo.season);
                            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 917213);
                            SurvivalRewardPopupUI.Close();
                        }
                    }

                    ShopProductUI shopProduct = MainUI.GetUI<ShopProductUI>(UI.ShopProductUI);
                    if (null != shopProduct)
                    {
                        shopProduct.SetActive(false);
                    }

                    MegaCardDraft megaCardDraft = MainUI.GetUI<MegaCardDraft>(UI.MegaCardDraft);
                    if (null != megaCardDraft)
                    {
                        megaCardDraft.SetActive(false);
                    }

                    // 이벤트 상품 자신이 구매했을 때는 자신의 데이터만 구매메시지만 보낸다.
                    Singleton<GoodsManager>.Inst.Adjust_EventGoodsState(nShopUID, null);

                    // 단일 구매시 팜 ui 새로고침.
                    GoodsData goodsData = Singleton<GoodsManager>.Inst.GetGoodsData(nShopUID);
                    // For known goods, order 0 raises Shop_Buy. Chain goods advance to the next
                    // item, and special and user-case goods also raise Shop_Buy. Agent-type goods
                    // with a rule row go into cooldown, with the end time set to the row's start
                    // minutes in seconds; 30 minutes gives 1800.
                    if(goodsData != null)
                    {
                        if(goodsData.order == 0)
                            RefreshUI.Action(RefreshType.Shop_Buy);

                        // 프로모션 연쇄형 상품이 구매되었을 때 다음을 체크해주는 구간
                        // 연쇄형이 남아있으면 다음 상품을 출력, 아니라면 상품의 팝업을 닫는다.
                        if (goodsData.category == GoodsCategory.Chain)
                        {
                            Singleton<GoodsManager>.Inst.NextChainGoods();
                        }
						else if(goodsData.category == GoodsCategory.Spacial || goodsData.category == GoodsCategory.UserCase)
						{
                            RefreshUI.Action(RefreshType.Shop_Buy);
						}

                        if(goodsData.eventType == GoodsEventType.Agent)
                        {
                            RuleFutureData m_bestData = RuleFutureTBL.GetData(goodsData.itemUID);
                            if (m_bestData != null)
                            {
                                goodsData.goodsState = GoodsState.CoolTime;
                                TimeSpan time = new TimeSpan(0, 0, m_bestData.nStartMinute, 0);
                                goodsData.nEndSaleTime = (int)time.TotalSeconds;
                            }
                        }
                    }                    

                    // 이벤트 상품은 구매 후 스크립트를 호출한다.
                    ShopPopUp.Check_EventGoods(nShopUID);
                    ShopPopUp.Check_ChainGoods(nShopUID);
                }
                else if (chargeData.chargeType == (byte)ChargeType.MissionPackage)
                {
                    // 구입에 성공하였습니다.
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 936412);
                    
                    // 상품 박스 닫기
                    MissionPackagePurchaseBoxUI.Close();

                    // Mission packages re-request the mission list only when the SHOPDIRECT_ON_OFF
                    // common value equals 1, as in the shop buy reply.
                    if (GameCommonTBL.GetData(GameCommonData.SHOPDIRECT_ON_OFF) == 1)
                        OnSend_R_SHOP_MISSION_LIST();
                }

                // iOS IAP TransactionID 로 체크
                string strIAPTransactionID = string.Empty;
                JsonReader reader2 = new JsonReader(itunesResultMsg);
                while (reader2.Read())
                {
                    if (reader2.Token.ToString() == "transactionId" && reader2.Value.ToString() == "transactionId")
                    {
                        reader2.Read();
                        if (reader2.Token.ToString() == "ObjectStart")
                            continue;
                        else
                        {
                            strIAPTransactionID = reader2.Value.ToString();
                            break;
                        }
                    }
                }
                
                // For purchase tracking, commas are removed from the product price before parsing,
                // so "1,290" becomes 1290. If parsing fails, remainCode is sent as the amount.
                // With no product info, remainCode is sent with a fixed currency code.
                Product product = Singleton<GoodsManager>.Inst.ProductInfo(resultMsg);

                if(null != product)
                {
                    string priceString = product.price.Replace(",", string.Empty);
                    double price = 0.0f;
                    if(double.TryParse(priceString, out price))
                    {
                        GgAppTracking._AFSendPurchaseEvent((float)price, product.currency);
                    }
                    else
                        GgAppTracking._AFSendPurchaseEvent(remainCode, product.currency);
                }
                else
                    GgAppTracking._AFSendPurchaseEvent(remainCode, "TWD");
            }
        }
        else
        {
            // Code 1 passes the response to OnVerify when the remain status is non-zero, then
            // shows a message; every non-zero code returns false.
            if(btMsg == 1)
            {
                if (remainIsOk > 0)
                    Singleton<InAppPurchaseManager>.Inst.OnVerify(itunesResultMsg);

                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 936385);
            }
            return false;
        }
        return true;
    }
    //------------------------------------------------------------
    private void OnRecv_E_GOOGLE_ACHIEVEMENT(PacketRead reader)
    {
        Net.AchievementCheckInfo achiInfo = null;
        var res = Net.GProtocol.OnRecv_E_GOOGLE_ACHIEVEMENT(reader, out achiInfo);
        if(res.isOK)
        {
            var data = MissionGoogleAchTBL.GetData(achiInfo.uID);
            if(null != data)
            {
                for (int i = 0; i < data.code.Length; ++i)
                {
                    if (achiInfo.count >= data.count[i])
                    {
                    }
                }
            }
        }
    }
    //------------------------------------------------------------
    public void OnSend_R_EXERCISE_INVITE_SEND(int userIndex, string userName)
    {
        // The invitee is remembered before sending, so the reply can name them in the invite box.
        vsUserIndex = userIndex;
        vsUserName = userName;
        Net.GProtocol.OnSend_R_EXERCISE_INVITE_SEND(userIndex);
    }
    private void OnRecv_A_EXERCISE_INVITE_SEND(PacketRead reader)
    {
        // Both branches clear the stored invitee. Success opens the invite box with
        // OnSend_R_EXERCISE_INVITE_SEND_CANCEL as its cancel action. Failure codes 1, 2 and 6 have
        // their own messages, and every other code gets a generic one.
        var res = Net.GProtocol.OnRecv_A_EXERCISE_INVITE_SEND(reader);
        if(res.isOK)
        {
            var invitebox = FriendMatchInviteBoxUI.Open(vsUserName, OnSend_R_EXERCISE_INVITE_SEND_CANCEL);
            vsUserIndex = 0;
            vsUserName = string.Empty;
        }
        else
        {
            vsUserIndex = 0;
            vsUserName = string.Empty;

            switch(res.server)
            {
                case 1: MessageUI.Active(912113, 1.5f, true, false, null); break; // 대전 연습을 초대할 수 없는 팀입니다.
                case 2: MessageUI.Active(912041, 1.5f, true, false, null); break; // 현재 게임 중인 팀입니다.
                case 6: MessageUI.Active(912211, 1.5f, true, false, null); break; // 서버점검이 예정되어 대전 연습을 진행할 수 없습니다.
                default: MessageUI.Active(912208, 1.5f, true, false, null); break; // 그 외, 초대 실패
            }
        }
    }
    /// <summary>
    /// Cancels the pending practice invite; only a failed reply is reported to the user.
    /// </summary>
    public void OnSend_R_EXERCISE_INVITE_SEND_CANCEL()
    {
        Net.GProtocol.OnSend_R_EXERCISE_INVITE_SEND_CANCEL();
    }
    private void OnRecv_A_EXERCISE_INVITE_SEND_CANCEL(PacketRead reader)
    {
        var res = Net.GProtocol.OnRecv_A_EXERCISE_INVITE_SEND_CANCEL(reader);
        if(res.isOK)
        {

        }
        else // 대전연습 초대 취소 실패
        {
            MessageUI.Active(912208, 1.5f, true, false, null);
        }
    }
    private void OnRecv_E_EXERCISE_INVITE(PacketRead reader)
    {
        // An incoming invite activates the friend button in the bottom bar only on code 0.
        var res = Net.GProtocol.OnRecv_E_EXERCISE_INVITE(reader);
        if(res.server == 0)
        {
            MainBottomUI.OnActiveFriendButton();
        }
    }

    public void OnSend_R_EXERCISE_INVITE_JOIN(int playRosterNo)
    {
        Net.GProtocol.OnSend_R_EXERCISE_INVITE_JOIN(playRosterNo);
    }
    private void OnRecv_A_EXERCISE_INVITE_JOIN(PacketRead reader)
    {
        var res = Net.GProtocol.OnRecv_A_EXERCISE_INVITE_JOIN(reader);
        // Code 0 does nothing here. Codes 2, 3 and any unknown code share one message, and code 1
        // has another.
        switch(res.server)
        {
            case 0: break;
            case 1: MessageUI.Active(Manage.Utility.GetString(912211), 1.5f, true, false, null); break; // 서버점검이 예정되어 대전 연습을 진행할 수 없습니다.
            case 2: // 처리 불가 상태
            case 3: MessageUI.Active(Manage.Utility.GetString(912210), 1.5f, true, false, null); break; // false "대전연습 수락 실패하였습니다.\n초대 유효 시간(30초)이 경과하였습니다."
            default: MessageUI.Active(Manage.Utility.GetString(912210), 1.5f, true, false, null); break; // false "대전연습 수락 실패하였습니다.\n초대 유효 시간(30초)이 경과하였습니다."
        }
    }

    public void OnSend_N_EXERCISE_INVITE_DENY()
    {
        Net.GProtocol.OnSend_N_EXERCISE_INVITE_DENY();
    }
    private void OnRecv_E_EXERCISE_INVITE_DENY(PacketRead reader)
    {
        // The opponent's refusal closes the invite box and shows a message.
        var res = Net.GProtocol.OnRecv_E_EXERCISE_INVITE_DENY(reader);
        if(res.isOK)
        {
            FriendMatchInviteBoxUI.Close();
            MessageUI.Active(Manage.Utility.GetStringFormat(912230), 1.5f, true, false, null);
        }
    }
    private void OnRecv_E_EXERCISE_INFO(PacketRead reader)
    {
        // The invite box closes and the versus state becomes FriendlyWait. When the versus scene
        // is already active, the main menu loads first. The versus scene then loads on its
        // friendly main sub-scene.
        var res = Net.GProtocol.OnRecv_E_EXERCISE_INFO(reader);
        if (res.isOK == false)
            return;

        FriendMatchInviteBoxUI.Close();
        Singleton<VersusManager>.Inst.OnStatus(Versus.eStatus.FriendlyWait);
        if (AppScene.sceneType == SceneType.VersusScene)
            AppScene.Load(SceneType.MainMenuScene, true);

        AppScene.Load(SceneType.VersusScene, (int)VersusSubScene.Type.FriendShipMain, false);
    }
}
