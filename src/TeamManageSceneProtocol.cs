/*
 * Handles the network requests and replies for the team-management scene: player cards, lineups,
 * rosters, trades, training, equipment, uniforms and staff cards. Initialize stores the scene and
 * registers OnRecvMessage with NetworkManager. Every reply packet then arrives there and is
 * dispatched by PROTOCOL_TYPE to a private OnRecv_ handler, and unknown types fall through to
 * GlobalProtocol. The public OnSend_ methods only shape arguments and forward them to GProtocol or
 * DataGlobalProtocol, which encode the request and decode the matching reply. Each OnRecv_ handler
 * reads the decoded Result and then refreshes the scene, the current subscene or the money bar,
 * shows a message, and writes a log entry. The handlers reach the scene through the `scene`
 * property, so Initialize must have succeeded before any reply is handled.
 */
using System.Collections.Generic;
using UnityEngine;
using Net;

public class TeamManageSceneProtocol : IProtocol
{
    /// <summary>
    /// Callbacks passed to MessageBoxUI.Open as the box's response handler. They are private and
    /// static, and nothing in this class assigns them, so they stay null and the boxes they are
    /// passed to get no custom handler.
    /// </summary>
    private static dgMsgInvoke voidDelegateEvent1;
    private static dgMsgInvoke voidDelegateEvent2;
    private static dgMsgInvoke voidDelegateEvent3;
    private static dgMsgInvoke voidDelegateEvent4;
    private static dgMsgInvoke voidDelegateEvent5;

    #region Protected Properties
    /// <summary>
    /// Set once in Initialize from the IScene it receives. Every handler reads sceneMgr and calls
    /// Refresh through it, so it must be non-null before the first reply is dispatched.
    /// </summary>
    private TeamManageScene scene
    {
        get;
        set;
    }
    #endregion

    #region Private Properties
    private TeamManageSceneUI sceneUI
    {
        get { return scene.sceneUI; }
    }
    /// <summary>
    /// The subscene manager of the stored scene. Its currentObject is cast with `as` by every
    /// subscene accessor below, so each accessor gives null whenever a different subscene is
    /// showing.
    /// </summary>
    private TeamManageSceneManager sceneMgr
    {
        get { return scene.sceneMgr; }
    }
    /// <summary>
    /// These accessors read the singleton instance on each access and keep no reference. A handler
    /// therefore always sees the manager state as it is at that moment.
    /// </summary>
    private ItemManager itemMgr
    {
        get { return Singleton<ItemManager>.Inst; }
    }
    private CardManager cardMgr
    {
        get { return Singleton<CardManager>.Inst; }
    }
    private StaffManager staffMgr
    {
        get { return Singleton<StaffManager>.Inst; }
    }
    private RosterManager rosterMgr
    {
        get { return Singleton<RosterManager>.Inst; }
    }
    private NetworkManager netMgr
    {
        get { return Singleton<NetworkManager>.Inst; }
    }
    private UserBase userBase
    {
        get { return Singleton<UserBase>.Inst; }
    }
    private CollectionManager collectionMgr
    {
        get { return Singleton<CollectionManager>.Inst; }
    }
    private EquipManager equipMgr
    {
        get { return Singleton<EquipManager>.Inst; }
    }
    /// <summary>
    /// Reply codes for a lineup optimize request, numbered from 0 in declaration order: Success is
    /// 0 and RosterError is 5.
    /// </summary>
    private enum LineupOptimize
    {
        /// <summary>			0, 성공										</summary>
        Success = 0,
        /// <summary>			1, 이전 로스터에 카드가 없다.		</summary>
        NotExistsCard,
        /// <summary>			2, 포지션 에러						</summary>
        PositionError,
        /// <summary>			3, 라인업 카드수가 맞지 않는다.		</summary>
        LineupCountError,
        /// <summary>			4, 중복된 카드가 있다.				</summary>
        PlayerUniqueIdError,
        /// <summary>			5, 로스터의 번호가 맞지 않음			</summary>
        RosterError,
    };
    #endregion

    #region Public Properties
    /// <summary>
    /// Non-null only while a TeamManageRosterScene is the current subscene.
    /// OnRecv_A_TEAMDECK_REGIST uses it to re-run the team deck click handler after a deck change.
    /// </summary>
    private TeamManageRosterScene rosterScene
    {
        get { return sceneMgr.currentObject as TeamManageRosterScene; }
    }
    /// <summary>
    /// Finds the PlayerEquipmentScene's setInfo two levels down: the scene type must be EquipManage
    /// or PlayerEquip, the current subscene must be an EquipManageScene, and that scene's own
    /// current subscene must be a PlayerEquipmentScene. If any step fails it gives null, so callers
    /// must test the result.
    /// </summary>
    private PlayerEquipManage.SetInfo playerEquipSetInfo
    {
        get
        {
            switch (scene.curSceneType)
            {
                case TeamManageSubScene.Type.EquipManage:
                case TeamManageSubScene.Type.PlayerEquip:
                    // equipScene is itself an `as` cast of sceneMgr.currentObject, so this check
                    // also covers the case where the scene type says equipment but another
                    // subscene object is current.
                    if (equipScene != null)
                    {
                        PlayerEquipmentScene subScene = equipScene.subSceneMgr.currentObject as PlayerEquipmentScene;
                        if (subScene != null)
                        {
                            return subScene.setInfo;
                        }
                    }
                    break;
            }
            return null;
        }
    }
    #endregion

    #region IProtocol implementation
    /// <summary>
    /// Returns false without registering the receive callback when the object is not a
    /// TeamManageScene. In that case no reply is routed to this protocol and `scene` stays null.
    /// </summary>
    public bool Initialize(IScene obj)
    {
        // 받을 메시지 등록
        scene = obj as TeamManageScene;
        if (null == scene)
        {
            Debug.LogError("[PROTOCOL] TeamManage scene object failed!");
            return false;
        }

        // Registers this instance's OnRecvMessage as a receive callback. From here on every
        // incoming packet passes through the dispatch switch below.
        netMgr.CallBackRecv(new NetworkCallBack.OnRecvMessage(OnRecvMessage));

        return true;
    }

    public void Destroy()
    {

    }

    /// <summary>
    /// Maps each reply type to its handler, one call per packet. Types not listed go to
    /// GlobalProtocol.OnRecvMessage, so shared replies are still handled while this scene is
    /// active. A new reply type needs a case here, or it falls to the global handler.
    /// </summary>
    public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
    {
        switch (pType)
        {
            case PROTOCOL_TYPE.A_MANAGE_LOBBY_INFO		:	OnRecv_A_MANAGE_LOBBY_INFO(reader);			break;
			case PROTOCOL_TYPE.A_TEAMCARD_SWAPLINEUP	:	OnRecv_A_TEAMCARD_SWAPLINEUP(reader);		break;
			case PROTOCOL_TYPE.A_TEAMCARD_SWAPLINEUP_POSITION : OnRecv_A_TEAMCARD_SWAPLINEUP_POSITION(reader); break;
            case PROTOCOL_TYPE.A_TEAMCARD_SWAPINVEN		:	OnRecv_A_TEAMCARD_SWAPINVEN(reader);		break;
			case PROTOCOL_TYPE.A_TEAMCARD_RECHARTER		:	OnRecv_A_TEAMCARD_RECHARTER(reader);		break;
			case PROTOCOL_TYPE.A_TEAMCARD_ENCHANT		:	OnRecv_A_TEAMCARD_ENCHANT(reader);			break;
			case PROTOCOL_TYPE.A_TEAMCARD_AWAKEN		:	OnRecv_A_TEAMCARD_AWAKEN(reader);			break;
			case PROTOCOL_TYPE.A_TEAMCARD_RELEASE		:	OnRecv_A_TEAMCARD_RELEASE(reader);			break;
			case PROTOCOL_TYPE.A_TEAMCARD_LOCK			:	OnRecv_A_TEAMCARD_LOCK(reader);				break;
            case PROTOCOL_TYPE.A_ROSTER_PURCHASE		:	OnRecv_A_ROSTER_PURCHASE(reader);			break;
			case PROTOCOL_TYPE.A_TEAMCARD_UPDATE_STAT	:	OnRecv_A_TEAMCARD_UPDATE_STAT(reader);		break;
			case PROTOCOL_TYPE.A_TEAMCARD_RESET_STAT	:	OnRecv_A_TEAMCARD_RESET_STAT(reader);		break;
            case PROTOCOL_TYPE.A_TEAMDECK_REGIST		:	OnRecv_A_TEAMDECK_REGIST(reader);			break;
			case PROTOCOL_TYPE.A_TEAMCARD_SKILL_REGRANT	:	OnRecv_A_TEAMCARD_SKILL_REGRANT(reader);	break;
			case PROTOCOL_TYPE.A_LINEUP_OPTIMIZE		:	OnRecv_A_LINEUP_OPTIMIZE(reader);			break;						
			case PROTOCOL_TYPE.A_TEAMCARD_USE_EXPITEM	:	OnRecv_A_TEAMCARD_USE_EXPITEM(reader);		break;
			case PROTOCOL_TYPE.A_TEAMCARD_ENCHANT_CARD_PRICE	:	OnRecv_A_TEAMCARD_ENCHANT_CARD_PRICE(reader);	break;
			case PROTOCOL_TYPE.A_TEAMCARD_LIMITBREAK	:   OnRecv_A_TEAMCARD_LIMITBREAK(reader);       break;
            case PROTOCOL_TYPE.A_TEAMCARD_TRADE         :   OnRecv_A_TEAMCARD_TRADE(reader);            break;
            case PROTOCOL_TYPE.A_TEAMCARD_TRADE_SELECT  :   OnRecv_A_TEAMCARD_TRADE_SELECT(reader);     break;
            case PROTOCOL_TYPE.A_TEAMCARD_OFFER_CHECK   :   OnRecv_A_TEAMCARD_OFFER_CHECK(reader);      break;
            case PROTOCOL_TYPE.A_TEAMCARD_TRADE_REOFFER :   OnRecv_A_TEAMCARD_TRADE_REOFFER(reader);    break;
			case PROTOCOL_TYPE.A_TRAINING_INFO			:	OnRecv_A_TRAINING_INFO(reader);				break;
			case PROTOCOL_TYPE.A_TRAINING_SLOT_ADD		:	OnRecv_A_TRAINING_SLOT_ADD(reader);			break;
			case PROTOCOL_TYPE.A_TRAINING_START			:	OnRecv_A_TRAINING_START(reader);			break;
			case PROTOCOL_TYPE.A_TRAINING_CANCEL		:	OnRecv_A_TRAINING_CANCEL(reader);			break;
			case PROTOCOL_TYPE.A_TRAINING_END			:	OnRecv_A_TRAINING_END(reader);				break;
			case PROTOCOL_TYPE.A_TRAINING_USE_ITEM		:	OnRecv_A_TRAINING_USE_ITEM(reader);			break;
			case PROTOCOL_TYPE.A_ITEM_DELETE			:	OnRecv_A_ITEM_DELETE(reader);				break;
			case PROTOCOL_TYPE.A_TEAMCARD_EQUIP_ITEM	:	OnRecv_A_TEAMCARD_EQUIP_ITEM(reader);		break;
            case PROTOCOL_TYPE.A_TEAMCARD_UNEQUIP_ITEM  :   OnRecv_A_TEAMCARD_UNEQUIP_ITEM(reader);     break;
			case PROTOCOL_TYPE.A_EQUIP_ITEM_MIX			:	OnRecv_A_EQUIP_ITEM_MIX(reader);			break;
			case PROTOCOL_TYPE.A_EQUIP_TUNING			:	OnRecv_A_EQUIP_TUNING(reader);				break;
			case PROTOCOL_TYPE.A_PLAYER_INVENTORY_EXTEND:	OnRecv_A_PLAYER_INVENTORY_EXTEND(reader);	break;
			case PROTOCOL_TYPE.A_EQUIP_UNIFORM			:	OnRecv_A_EQUIP_UNIFORM(reader);				break;
			case PROTOCOL_TYPE.A_UNEQUIP_UNIFORM		:	OnRecv_A_UNEQUIP_UNIFORM(reader);			break;
			case PROTOCOL_TYPE.A_EQUIP_EXPUP			:	OnRecv_A_EQUIP_EXPUP(reader);				break;
			case PROTOCOL_TYPE.A_EQUIP_ENCHANT			:	OnRecv_A_EQUIP_ENCHANT(reader);				break;
            // The reply to the equipment exp restore request is handled by
            // OnRend_A_EQUIP_EXP_RESTORE, the one handler whose name starts with OnRend rather
            // than OnRecv.
            case PROTOCOL_TYPE.A_EQUIP_EXP_RESTORE      :   OnRend_A_EQUIP_EXP_RESTORE(reader);       break;
			case PROTOCOL_TYPE.A_EQUIP_DELETE			:	OnRecv_A_EQUIP_DELETE(reader);				break;	
			case PROTOCOL_TYPE.A_EQUIPEVENT_INFO		: OnRecv_A_EQUIPEVENT_INFO(reader);				break;
			case PROTOCOL_TYPE.A_STAFF_INVENTORY_EXTEND:	OnRecv_A_STAFF_INVENTORY_EXTEND(reader);	break;
			case PROTOCOL_TYPE.A_STAFF_RELEASE			:	OnRecv_A_STAFF_RELEASE(reader);				break;
			case PROTOCOL_TYPE.A_STAFF_ENCHANT			:	OnRecv_A_STAFF_ENCHANT(reader);				break;
			case PROTOCOL_TYPE.A_STAFF_EXPUP			:	OnRecv_A_STAFF_EXPUP(reader);				break;
			case PROTOCOL_TYPE.A_STAFF_LOCK				:	OnRecv_A_STAFF_LOCK(reader);				break;
            case PROTOCOL_TYPE.A_STAFF_LINEUP_REGIST : OnRecv_A_STAFF_LINEUP_REGIST(reader); break;
            case PROTOCOL_TYPE.A_STAFF_LINEUP_REGIST_CANCLE : OnRecv_A_STAFF_LINEUP_REGIST_CANCLE(reader); break;
			case PROTOCOL_TYPE.A_STAFF_CARD_TRANSCENT	:	OnRecv_A_STAFF_CARD_TRANSCENT(reader);		break;
			case PROTOCOL_TYPE.A_STAFF_LINEUP_OPTIMIZE	:	OnRecv_A_STAFF_LINEUP_OPTIMIZE(reader);		break;
			case PROTOCOL_TYPE.A_STAFF_CARD_SWITCH		:	OnRecv_A_STAFF_CARD_SWITCH(reader);			break;
			case PROTOCOL_TYPE.A_STAFF_TRAINING_INFO	:	OnRecv_A_STAFF_TRAINING_INFO(reader);		break;
			case PROTOCOL_TYPE.A_STAFF_TRAINING_START	:	OnRecv_A_STAFF_TRAINING_START(reader);		break;
			case PROTOCOL_TYPE.A_STAFF_TRAINING_END		:	OnRecv_A_STAFF_TRAINING_END(reader);		break;
			case PROTOCOL_TYPE.A_STAFF_TRAINING_QUICK_FINISH	:	OnRecv_A_STAFF_TRAINING_QUICK_FINISH(reader);	break;
			case PROTOCOL_TYPE.A_STAFF_TRAINING_CANCEL	:	OnRecv_A_STAFF_TRAINING_CANCEL(reader);		break;
			case PROTOCOL_TYPE.A_STAFF_TRAINING_SLOT_ADD:	OnRecv_A_STAFF_TRAINING_SLOT_ADD(reader);	break;
			// Any type without a case above, including types no scene-specific handler knows, is
			// passed on unchanged with the same reader.
			default													:	
				GlobalProtocol.OnRecvMessage(pType, reader);
				break;
        }
    }
    #endregion

    #region Send_N_MANAGEMENT_ENTER

    /// <summary>
    /// cs운영관련 - 로그인 공지
    /// </summary>
    public void OnSend_N_MANAGEMENT_ENTER()
    {
        // Forwards directly to GProtocol. No reply handler for this message is registered in this
        // class's switch.
        GProtocol.OnSend_N_MANAGEMENT_ENTER();
    }
    #endregion

    #region Send_R_MANAGE_LOBBY_INFO
    public void OnSend_R_MANAGE_LOBBY_INFO()
    {
        // The reply arrives as A_MANAGE_LOBBY_INFO and is handled by OnRecv_A_MANAGE_LOBBY_INFO,
        // which refreshes the scene.
        GProtocol.OnSend_R_MANAGE_LOBBY_INFO();
    }

    private void OnRecv_A_MANAGE_LOBBY_INFO(PacketRead reader)
    {
        // Success here is judged by isClientOK instead of the isOK used by the other handlers. The
        // scene is refreshed only on that flag, and any other result opens an alert that includes
        // the Result text.
        Result ret = GProtocol.OnRecv_A_MANAGE_LOBBY_INFO(reader);
        if (ret.isClientOK)
        {
            if (scene != null)
            {
                scene.Refresh();
            }
        }
        else
        {
            // The failure text comes from GetStringFormat(925260) filled with the Result's string
            // form. The outer string.Format has no extra arguments, so it returns that text as it
            // is.
            MessageBoxUI.Open(MsgType.Ok, voidDelegateEvent1, NotiType.Alert, Manage.Utility.GetString(925001)
                            , string.Format(Manage.Utility.GetStringFormat(925260, ret.ToString()))
                            , null, null);
        }
    }
    #endregion

    #region Send_R_TEAMCARD_SWAPLINEUP
    /// <summary>
    /// Builds the lineup swap request from the dest and src players of setInfo. For a batter-side
    /// swap (isPitcherType false), a pitcher on either side is sent with unique ID 0 while its
    /// table ID is kept. For example, a dest pitcher with uniqueID 1234 and playerID 56 is sent as
    /// (0, 56).
    /// </summary>
    public void OnSend_R_TEAMCARD_SWAPLINEUP(TeamManage.SetInfo setInfo)
    {
        int nDestUniqueId        = setInfo.destPlayer.uniqueID ;
        int nDestTableId        = setInfo.destPlayer.playerID;

        int nSrcUniqueId        = setInfo.srcPlayer.uniqueID;
        int nSrcTableId        = setInfo.srcPlayer.playerID;

        if (false == setInfo.isPitcherType)
        {
            if (setInfo.destPlayer.isPitcher)
            {
                nDestUniqueId       = 0;
            }

            if (setInfo.srcPlayer.isPitcher)
            {
                nSrcUniqueId        = 0;
            }
        }
        // A pitcher-type swap always sends 1 in the DH byte. Other swaps send setInfo.btDH
        // unchanged.
        byte DHset = setInfo.isPitcherType ? (byte)1 : setInfo.btDH;
        GProtocol.OnSend_R_TEAMCARD_SWAPLINEUP(setInfo.rosterNo, nDestUniqueId, nDestTableId, nSrcUniqueId, nSrcTableId, DHset);
    }

    private void OnRecv_A_TEAMCARD_SWAPLINEUP(PacketRead reader)
    {
        // On success the whole scene is refreshed so the lineup shows the server's new order. On
        // failure an alert built from id 925221 and the Result text is shown, and nothing is
        // refreshed.
        Result ret = GProtocol.OnRecv_A_TEAMCARD_SWAPLINEUP(reader);
        if(ret.isOK) 
        {
            scene.Refresh();
        }
        else 
        {
            MessageBoxUI.Open( MsgType.Ok, voidDelegateEvent1, NotiType.Alert, Manage.Utility.GetString(925001) 
                , string.Format(Manage.Utility.GetString(925221), ret.ToString()), null, null);
        }
    }
    #endregion
    #region Send_R_TEAMCARD_SWAPLINEUP_POSITION - 순서변경 포지션
	/// <summary>
	/// Same shape as OnSend_R_TEAMCARD_SWAPLINEUP, with two differences. For a batter-side swap, a
	/// pitcher gets both its unique ID and its table ID set to 0, so a dest pitcher (1234, 56) is
	/// sent as (0, 0). The DH byte is always setInfo.btDH, even for pitcher-type swaps.
	/// </summary>
	public void OnSend_R_TEAMCARD_SWAPLINEUP_POSITION(TeamManage.SetInfo setInfo)
    {
        int nDestUniqueId       = setInfo.destPlayer.uniqueID;
        int destID              = setInfo.destPlayer.playerID;
        int nSrcUniqueId        = setInfo.srcPlayer.uniqueID;
        int srcID               = setInfo.srcPlayer.playerID;

        if (false == setInfo.isPitcherType)
        {
            if (setInfo.destPlayer.isPitcher)
            {
                nDestUniqueId   = 0;
                destID          = 0;
            }

            if (setInfo.srcPlayer.isPitcher)
            {
                nSrcUniqueId    = 0;
                srcID           = 0;
            }
        }

        GProtocol.OnSend_R_TEAMCARD_SWAPLINEUP_POSITION(setInfo.rosterNo, nDestUniqueId, destID, nSrcUniqueId, srcID, setInfo.btDH);
    }

    private void OnRecv_A_TEAMCARD_SWAPLINEUP_POSITION(PacketRead reader)
    {
        // Mirrors the swap-lineup reply: a refresh on success, or an alert with id 925220 and the
        // Result text on failure.
        Result ret = GProtocol.OnRecv_A_TEAMCARD_SWAPLINEUP_POSITION(reader);
        if (ret.isOK)
        {
            scene.Refresh();
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, voidDelegateEvent1, NotiType.Alert, Manage.Utility.GetString(925001)
                , string.Format(Manage.Utility.GetString(925220), ret.ToString()), null, null);
        }
    }
	#endregion
    #region Send_R_PLAYER_INVENTORY_EXTEND
	public void OnSend_R_PLAYER_INVENTORY_EXTEND(byte invenNum)
	{
		// invenNum is forwarded as given. The reply reports the new maximum slot count through
		// OnRecv_A_PLAYER_INVENTORY_EXTEND.
		GProtocol.OnSend_R_PLAYER_INVENTORY_EXTEND(invenNum);
	}
	
	public void OnRecv_A_PLAYER_INVENTORY_EXTEND(PacketRead reader)
	{
		byte btCurInventoryMaxCount = 0;
		// btCurInventoryMaxCount is filled by the parser through ref. It keeps its starting 0 if
		// the parser does not set it.
		Result ret = GProtocol.OnRecv_A_PLAYER_INVENTORY_EXTEND(reader, ref btCurInventoryMaxCount);
		if (ret.isOK)
		{
			// The cost row is looked up from cardMgr.invenCount before ResetInvenCount runs. The
			// log therefore records the row for the inventory size that was just extended from,
			// not for the new size.
			ManageInventoryTBLData tblData = ManageInventoryTBL.GetCost(cardMgr.invenCount, 1);
			if(tblData != null)
			{
				// Written only when a cost row exists for the pre-extension count. A missing table
				// row skips the log but not the inventory update.
				Log.LogSystem.OnSend_PlayerBoxExtension_Log(tblData.Num.ToString(), tblData.IncreaseNum.ToString());
			}
			
			// Applies the server's new maximum. The refresh, money update and confirmation message
			// after it rely on the count already being updated.
			cardMgr.ResetInvenCount(btCurInventoryMaxCount);
			scene.Refresh();
            MainTopUI.RefreshMyMoney();
            MessageUI.Active(925826, -1f, true, false, null, true);
		}
		else
		{
			MessageBoxUI.Open(MsgType.Ok, voidDelegateEvent1, NotiType.Alert, Manage.Utility.GetString(925001) 
			                  , string.Format(Manage.Utility.GetString(925261), ret.ToString()), null, null);
		}
	}
    #endregion

    #region Send_R_TEAMCARD_SWAPINVEN
    public void OnSend_R_TEAMCARD_SWAPINVEN(TeamManage.SetInfo setInfo)
    {
        // Both sides are sent with their real unique and table IDs. Unlike the lineup swaps,
        // pitchers are not zeroed here.
        int nDestUniqueId       = setInfo.destPlayer.uniqueID;
        int nDestTableId        = setInfo.destPlayer.playerID;

        int nSrcUniqueId        = setInfo.srcPlayer.uniqueID;
        int nSrcTableId         = setInfo.srcPlayer.playerID;

        GProtocol.OnSend_R_TEAMCARD_SWAPINVEN(setInfo.rosterNo, nDestUniqueId, nDestTableId, nSrcUniqueId, nSrcTableId);
    }

    private void OnRecv_A_TEAMCARD_SWAPINVEN(PacketRead reader)
    {
        int rosterNo;
        // After a swap, if the roster's team deck setting no longer fits the roster, a request is
        // made to register an empty deck, IDs (0, 0, 0, 0), through OnSend_R_TEAMDECK_REGIST.
        Result ret = GProtocol.OnRecv_A_TEAMCARD_SWAPINVEN(reader, out rosterNo);
        if (ret.isOK)
        {
            TeamDeck.IDs teamdecksetting = Manage.Utility.GetRosterTeamDeckID(rosterNo);
            // The clear request is sent only when a deck is actually set on that roster and
            // IsEnableAtRoster rejects it. A roster without a deck, or whose deck still fits,
            // sends no further request.
            if (teamdecksetting.isValid && !TeamDeck.Utility.IsEnableAtRoster(teamdecksetting, rosterNo))
            {
                OnSend_R_TEAMDECK_REGIST(new TeamDeck.IDs(0, 0, 0, 0), (byte)rosterNo);
            }

            // Runs after the optional clear request is sent. The deck-clear reply arrives later
            // through OnRecv_A_TEAMDECK_REGIST, which refreshes the scene again.
            scene.Refresh();
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, voidDelegateEvent1, NotiType.Alert, Manage.Utility.GetString(925001)
                , string.Format(Manage.Utility.GetString(925219), ret.ToString()), null, null);
        }
    }
    #endregion

    #region Send_R_TEAMCARD_RECHARTER - FP사용 - 포텐 초기화, 용병 반환
    public void OnSend_R_TEAMCARD_RECHARTER(List<int> uIDs)
    {
        // Sends the unique IDs of all cards to process in one request. The reply is handled by
        // OnRecv_A_TEAMCARD_RECHARTER.
        GProtocol.OnSend_R_TEAMCARD_RECHARTER(uIDs);
    }

    private void OnRecv_A_TEAMCARD_RECHARTER(PacketRead reader)
    {
        RecharterResultInfo info = null;
        // Decoded by the DataGlobalProtocol singleton rather than GProtocol. The filled
        // RecharterResultInfo is not read further in this handler.
        Result ret = Singleton<DataGlobalProtocol>.Inst.OnRecv_A_TEAMCARD_RECHARTER(reader, ref info);
        if (ret.isOK)
        {
            // Only a current TeamManageSubScene is adjusted, and the full scene is not refreshed.
            // If another subscene type is showing, only the money bar and the message update.
            TeamManageSubScene subScene = sceneMgr.currentObject as TeamManageSubScene;
            if (null != subScene)
            {
                subScene.Adjust();
            }
            MainTopUI.RefreshMyMoney();
            MessageUI.Active(912054, 1.5f);
        }
        else
        {
            // The failure message inserts the Result object itself into the format string from id
            // 925253.
            MessageUI.Active(string.Format(Manage.Utility.GetString(925253), ret), 1.5f);
        }
    }
    #endregion

    #region Send_R_TEAMCARD_RELEASE
    public void OnSend_R_TEAMCARD_RELEASE(List<int> uIDs)
    {
        // Like recharter, release is sent through the DataGlobalProtocol singleton, and its reply
        // is decoded there too.
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_TEAMCARD_RELEASE(uIDs);
    }

    private void OnRecv_A_TEAMCARD_RELEASE(PacketRead reader)
    {
		List<PlayerBase> lstCard = null;
        // Switches on the raw server code of the returned Result. Every server code not matched by
        // a case below, success included, reaches the default message 925829.
        switch (Singleton<DataGlobalProtocol>.Inst.OnRecv_A_TEAMCARD_RELEASE(reader, ref lstCard).server)
        {
            case (ushort)Defines.ResultCodeReleasePlayerCard.RES_SUCESS:
				// Three separate log builders collect the playerID, overall and enchant of each
				// released card in the same order. Releasing two cards therefore gives three lists
				// of two values each, one per log field.
				Log.LogStringUtility szLogCardIndex = new Log.LogStringUtility();
				Log.LogStringUtility szLogCardLevel = new Log.LogStringUtility();
				Log.LogStringUtility szLogCardEnchant = new Log.LogStringUtility();

				for( int ii = 0; ii < lstCard.Count; ii++ )
				{
					PlayerBase cardPlayer = lstCard[ii];
					szLogCardIndex.Add("PlayerUID", cardPlayer.playerID);
					szLogCardLevel.Add("Overall", cardPlayer.overall);
					szLogCardEnchant.Add("Enchant", cardPlayer.playerEnchant);
				}
				// Each list is rendered with its key and StringFormat.Comma, and the three results
				// are sent as one release log entry before the scene is refreshed.
				Log.LogSystem.OnSend_PlayerRelease_Log(szLogCardIndex.ToString("PlayerUID", Log.LogStringUtility.StringFormat.Comma), szLogCardLevel.ToString("Overall", Log.LogStringUtility.StringFormat.Comma), szLogCardEnchant.ToString("Enchant", Log.LogStringUtility.StringFormat.Comma));
				
                scene.Refresh();
                break;
            // The lock, lineup, collection and transcendence failures each map to their own
            // message id. None of them refresh the scene, so the cards stay visible as they were.
            case (int)Defines.ResultCodeReleasePlayerCard.RES_FAIL_LOCK:
                MessageUI.Active(925013, -1f);
                break;
            case (int)Defines.ResultCodeReleasePlayerCard.RES_FAIL_BELONGING_LINEUP:
                MessageUI.Active(925014, -1f);
                break;
            case (int)Defines.ResultCodeReleasePlayerCard.RES_FAIL_BELONGING_COLLECTION:
                MessageUI.Active(925015, -1f);
                break;
            case (int)Defines.ResultCodeReleasePlayerCard.RES_FAIL_TRANSCENDENCE:
                MessageUI.Active(925016, -1f);
                break;
            default:
                MessageUI.Active(925829, -1f);
                break;
        }
    }
    #endregion

    #region Proc_R_TEAMCARD_UPDATE_STAT
    /// <summary>
    /// A reply that is not a request handler's answer: it has no matching send method here. On a
    /// true result only a current TeamManageSubScene is adjusted, and a false result changes
    /// nothing on screen.
    /// </summary>
    private void OnRecv_A_TEAMCARD_UPDATE_STAT(PacketRead reader)
    {
        bool ret = Singleton<DataGlobalProtocol>.Inst.OnRecv_A_TEAMCARD_UPDATE_STAT(reader);
        if (ret)
        {
            TeamManageSubScene subScene = sceneMgr.currentObject as TeamManageSubScene;
            if (null != subScene)
            {
                subScene.Adjust();
            }
        }
    }
    #endregion
    #region Send_R_TEAMCARD_RESET_STAT
    private void OnRecv_A_TEAMCARD_RESET_STAT(PacketRead reader)
    {
        // Same pattern as the update-stat reply: adjust the current TeamManageSubScene on success,
        // and show nothing on failure.
        bool ret = Singleton<DataGlobalProtocol>.Inst.OnRecv_A_TEAMCARD_RESET_STAT(reader);
        if( ret )
        {
            TeamManageSubScene subScene = sceneMgr.currentObject as TeamManageSubScene;
            if( null != subScene )
            {
                subScene.Adjust();
            }
        }
    }
    #endregion

    #region Send_R_TEAMCARD_SKILL_REGRANT
    public void OnSend_R_TEAMCARD_SKILL_REGRANT(int uID)
    {
        // A non-positive uID skips the card lookup, which leaves player null and sends nothing.
        PlayerBase player = (0 < uID) == true ? cardMgr.FindCard(uID) : null;
        if (player != null)
        {
            // The cost row is chosen by the card's kind and enchant level. Both the point price
            // and the cash price must pass IsValidByMoney, otherwise the method returns before
            // sending and before the message below.
            SkillChangeCostData skillChangeCost = SkillChangeCostTBL.GetData(player.cardKind, player.playerEnchant);
            if (skillChangeCost != null)
            {
                if (Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_POINT, skillChangeCost.skillChangeMoney) == false
                    || Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_CASH, skillChangeCost.skillChangeCash) == false)
                {
                    return;
                }
                GProtocol.OnSend_R_TEAMCARD_SKILL_REGRANT(uID);
            }
        }
        // Reached after a send and also when the card or its cost row is not found. Only the
        // failed money check returns before this message.
        MessageUI.Active(933118);
    }

    private void OnRecv_A_TEAMCARD_SKILL_REGRANT(PacketRead reader)
    {
        PlayerSkillResultInfo info = null;
        // Decoded through DataGlobalProtocol. On success the current subscene is adjusted and the
        // skill list box is refreshed so the new skills show.
        Result ret = Singleton<DataGlobalProtocol>.Inst.OnRecv_A_TEAMCARD_SKILL_REGRANT(reader, ref info);
        if (ret.isOK)
        {
            TeamManageSubScene subScene = sceneMgr.currentObject as TeamManageSubScene;
            if (null != subScene)
            {
                subScene.Adjust();
            }
            PlayerSkillListBoxUI.Refresh();
        }
        else
        {
            MessageUI.Active(string.Format(Manage.Utility.GetString(925252), ret), 1.5f);
        }
    }
    #endregion

    #region Proc_R_TEAMCARD_LOCK
    public void OnSend_R_TEAMCARD_LOCK(int uID, bool isLock)
    {
        // The single-card overload. The list overload below sends many cards in one request, and
        // both replies come back through OnRecv_A_TEAMCARD_LOCK.
        GProtocol.OnSend_R_TEAMCARD_LOCK(uID, isLock);
    }

	public void OnSend_R_TEAMCARD_LOCK(List<int> uIDs, bool isLock)
	{
		GProtocol.OnSend_R_TEAMCARD_LOCK(uIDs, isLock);
	}
	
	private void OnRecv_A_TEAMCARD_LOCK(PacketRead reader)
	{
		bool isLock = false;
		List<PlayerBase> cards = new List<PlayerBase>();
		// isLock and the card list are filled by the parser. The message is then chosen from
		// isLock alone: 929230 after locking, 929231 after unlocking.
		Result ret = GProtocol.OnRecv_A_TEAMCARD_LOCK(reader, ref isLock, ref cards);
		// A failed lock reply has no else branch, so it changes nothing on screen.
		if (ret.isOK)
		{
			MessageUI.Active(isLock == true ? 929230 : 929231, 1.5f);
			
			TeamManageSubScene subScene = sceneMgr.currentObject as TeamManageSubScene;
			if (null != subScene)
			{
				subScene.Adjust();
			}
		}
	}
	#endregion

	#region Proc_R_TEAMDECK_REGIST
    /// <summary>
    /// Registers (or, with all IDs 0, clears) the roster's team deck; the answer comes in
    /// OnRecv_A_TEAMDECK_REGIST.
    /// </summary>
    public void OnSend_R_TEAMDECK_REGIST(TeamDeck.IDs teamDeckIDs, byte rosterNo)
    {
        GProtocol.OnSend_R_TEAMDECK_REGIST(teamDeckIDs, rosterNo);
    }

    private void OnRecv_A_TEAMDECK_REGIST(PacketRead reader)
    {
        Roster teamDeckRoster = null;
        TeamDeck.IDs prevTeamDeckIDs = new TeamDeck.IDs();
        // teamDeckRoster stays null when the reply carries no roster. prevTeamDeckIDs holds the
        // deck that was set before, so the log can pair each old and new ID.
        Result ret = GProtocol.OnRecv_A_TEAMDECK_REGIST(reader, ref teamDeckRoster, ref prevTeamDeckIDs);
        if (ret.isOK)
        {
            // Called before logging and UI work, as the other handlers that spend or exchange
            // resources also do.
            userBase.InitPrevExchange();
            // The change log reads teamDeckRoster, so it is written only when a roster came back.
            if (teamDeckRoster != null)
            {
                // Logs each deck ID field (year, team, kind, enchant) as a new/previous pair,
                // followed by the roster number.
                Log.LogSystem.OnSend_TeamDeck_Change_Log(teamDeckRoster.teamDeckIDs.yearID, prevTeamDeckIDs.yearID, teamDeckRoster.teamDeckIDs.teamID, prevTeamDeckIDs.teamID, teamDeckRoster.teamDeckIDs.kindID, prevTeamDeckIDs.kindID, teamDeckRoster.teamDeckIDs.enchantID, prevTeamDeckIDs.enchantID, teamDeckRoster.rosterNo);
            }
            if (rosterScene != null)
            {
                // Re-runs the roster scene's team deck click handler so its deck display matches
                // the server, but only while the roster subscene is the current one.
                rosterScene.OnClickTeamDeck();
            }

            // 동일 프로토콜을 이용하여 팀덱을 삭제하고 있기 때문에 치밀하게 체크하자.
            if (teamDeckRoster != null) 
            {
                // The notification picks 925214 when the roster's deck is valid and 925215
                // otherwise. A clear request, with all IDs 0, therefore gets the second text.
                MessageBoxUI.Open( MsgType.Ok, string.Format(Manage.Utility.GetString(925213)
                    , (teamDeckRoster.isTeamDeckValid)?Manage.Utility.GetString(925214) : Manage.Utility.GetString(925215)), null, NotiType.Notification, null, null, null);
            }
        }
        else
        {
            // A failed registration only writes an error log and shows no message, but the scene
            // is still refreshed below.
            Debug.LogError( string.Format("#Network : OnRecv_A_TEAMDECK_REGIST Error {0}", ret) );
        }

        // Runs on both the success and the failure path, so the displayed deck always matches the
        // state after parsing.
        scene.Refresh();
    }
	#endregion

	#region Send_N_TEAMDECK_REGIST
    /// <summary>
    /// 팀덱 카드 등록
    /// </summary>
    /// <param name="teamDeckIDs">필터링 값들</param>
    /// <param name="btRosterNum">로스터 번호</param>
    public void OnSend_N_TEAMDECK_REGIST(TeamDeck.IDs teamDeckIDs, byte btRosterNum)
    {
        // Forwarded as is. The enchant reply handler uses this method to strip only the enchant ID
        // from a roster's deck, keeping its year, team and kind.
        GProtocol.OnSend_N_TEAMDECK_REGIST(teamDeckIDs, btRosterNum);
    }
    #endregion

    #region Send_R_LINEUP_OPTIMIZE

    public void OnSend_R_LINEUP_OPTIMIZE(int rosterNo, TeamManage.Roster.LineupType type, List<OptimizerData> lineup)
    {
        // Converts the lineup type enum to its byte value and forwards to the byte overload.
        OnSend_R_LINEUP_OPTIMIZE(rosterNo, (byte)type, lineup);
    }

    public void OnSend_R_LINEUP_OPTIMIZE( int rosterNo, byte selLineup, List<OptimizerData> lineup )
    {
        // The roster number is narrowed to a byte for the packet, so values above 255 wrap. The
        // Result returned by the send is only used to print a debug line.
        Result ret = GProtocol.OnSend_R_LINEUP_OPTIMIZE((byte)rosterNo, selLineup, lineup);
        if( ret.isOK )
        {
            Debug.LogFormat("[ TeamManage ] SEND Packet >> R_LINEUP_OPTIMIZE !!");
        }
    }

	private void OnRecv_A_LINEUP_OPTIMIZE(PacketRead reader)
	{
		Roster roster = null;
		// The parsed roster is not read here. Success only refreshes the scene, which picks up the
		// roster state the parser stored.
		Result ret = GProtocol.OnRecv_A_LINEUP_OPTIMIZE(reader, ref roster);
		if (ret.isOK)
		{
			scene.Refresh();
		}
		else
		{
            // The failure text from id 925229 is formatted with the current AppScene type as an
            // int and the Result text.
            MessageBoxUI.Open( MsgType.Ok, string.Format(Manage.Utility.GetString(925229), (int)AppScene.sceneType, ret.ToString())
                , null, NotiType.Notification, null, null, null);
		}
	}
    #endregion

    #region Send_R_ROSTER_PURCHASE
    /// <summary>
    /// 로스터 구매
    /// </summary>
    /// <param name="purchaseRosterNo">로스터 번호</param>
    public void OnSend_R_ROSTER_PURCHASE(int purchaseRosterNo)
    {
        GProtocol.OnSend_R_ROSTER_PURCHASE(purchaseRosterNo);
    }

    private void OnRecv_A_ROSTER_PURCHASE(PacketRead reader)
    {
        byte btRosterNum = 0;
        // btRosterNum receives the purchased roster's number. It is used for the roster-add log
        // after the money, message and scene refresh.
        Result ret = GProtocol.OnRecv_A_ROSTER_PURCHASE(reader, ref btRosterNum);
        if (ret.isOK)
        {
			MainTopUI.RefreshMyMoney();
            MessageUI.Active(Manage.Utility.GetString(925250), 1.5f );

            // The scene is null-checked only here. Most other handlers in this class call
            // scene.Refresh directly.
            if (scene != null)
            {
                scene.Refresh();
            }

            Log.LogSystem.OnSend_Roster_Add_Log(btRosterNum);
		}
        else
        {
            Debug.LogErrorFormat("#Network : OnRecv_A_ROSTER_PURCHASE Error {0}", ret.ToString() );
        }
    }
    #endregion

    #region Send_R_TEAMCARD_TRADE
    /// <summary>
    /// 선수 트레이드 요청
    /// </summary>
    /// <param name="btIsUpOffer">오퍼 증가 여부</param>
    /// <param name="btIsUpOverall">오버롤 확률 증가 여부</param>
    /// <param name="btSelectLeague">선택 리그</param>
    /// <param name="btSelectRegion">선택 국가</param>
    /// <param name="uid">등록 되어 있는 카드</param>
    public void OnSend_R_TEAMCARD_TRADE(byte btIsUpOffer, byte btIsUpOverall, byte btSelectLeague, byte btSelectRegion, List<int> uid)
    {
        // The five arguments are forwarded unchanged. The reply handler reads the server's
        // suggestion list and trade details from OnRecv_A_TEAMCARD_TRADE.
        GProtocol.OnSend_R_TEAMCARD_TRADE(btIsUpOffer, btIsUpOverall, btSelectLeague, btSelectRegion, uid);
    }

    private void OnRecv_A_TEAMCARD_TRADE(PacketRead reader)
    {
        List<TradeSuggestData> listArray = null;
        TradeInfo tradeInfo = null;
        // listArray and tradeInfo are out parameters, so their null starting values are always
        // replaced by whatever the parser assigns.
        Result ret = GProtocol.OnRecv_A_TEAMCARD_TRADE(reader, out listArray, out tradeInfo);
        switch (ret.server)
        {
            case (ushort)Defines.ResTradeCard.RES_SUCESS:
                // Inside this case the local `scene` is the current PlayerTradeScene and hides the
                // scene property. Code that means the team scene must write this.scene.
                PlayerTradeScene scene = sceneMgr.currentObject as PlayerTradeScene;
                scene.SetSuggestList(listArray);
                scene.SetActive_SuggestUI(true, false);
                MainTopUI.RefreshMyMoney();

				Log.LogStringUtility szLogCardIndex = new Log.LogStringUtility();
				Log.LogStringUtility szLogCardEnchant = new Log.LogStringUtility();
				// Each trade material adds its playerID and enchantValue to two parallel log lists
				// in the same order.
				for( byte ii = 0; ii < tradeInfo.listMatData.Count; ii++ )
				{
					szLogCardIndex.Add("PlayerID", tradeInfo.listMatData[ii].playerID);
					szLogCardEnchant.Add("Enchant", tradeInfo.listMatData[ii].enchantValue);
				}

                // Hides the guide group while the suggestion UI is open. The trade select handler
                // turns it back on after a pick.
                scene.uiTradeScene.SetActiveGuideGroup(false);
				Log.LogSystem.OnSend_PlayerTrade_Log(szLogCardIndex.ToString("PlayerID", Log.LogStringUtility.StringFormat.Comma), szLogCardEnchant.ToString("Enchant", Log.LogStringUtility.StringFormat.Comma), false, tradeInfo.IsUpOffer, tradeInfo.IsUpOverall, tradeInfo.division);
                break;
            // Each failure opens a notification with title 925001 and its own body text.
            // RES_FAIL_CAN_SEND and RES_FAIL_VIP_BUY_COUNT share body 925262.
            case (ushort)Defines.ResTradeCard.RES_FAIL_SELECT_CARD:
                MessageBoxUI.Open(MsgType.Ok, voidDelegateEvent2, NotiType.Notification, 925001, 925734);
                break;
            case (ushort)Defines.ResTradeCard.RES_FAIL_CAN_SEND:
            case (ushort)Defines.ResTradeCard.RES_FAIL_VIP_BUY_COUNT:
                MessageBoxUI.Open(MsgType.Ok, voidDelegateEvent2, NotiType.Notification, 925001, 925262);
                break;
            case (ushort)Defines.ResTradeCard.RES_FAIL_BUY_VIP:
                MessageBoxUI.Open(MsgType.Ok, voidDelegateEvent2, NotiType.Notification, 925001, 925735);
                break;
            case (ushort)Defines.ResTradeCard.RES_FAIL_PARAMETER:
                MessageBoxUI.Open(MsgType.Ok, voidDelegateEvent2, NotiType.Notification, 925001, 925263);
                break;
            case (ushort)Defines.ResTradeCard.RES_FAIL_NO_EMPTY_TRADE_SPOT:
                MessageBoxUI.Open(MsgType.Ok, voidDelegateEvent2, NotiType.Notification, 925001, 925264);
                break;
            case (ushort)Defines.ResTradeCard.RES_FAIL_CHANGED_MONEY:
                MessageBoxUI.Open(MsgType.Ok, voidDelegateEvent2, NotiType.Notification, 925001, 925016);
                break;
            default:
                Debug.LogError("OnRecv_A_TEAMCARD_TRADE Error : " + ret );
                break;
        }
    }
    #endregion

    #region Send_R_TEAMCARD_TRADE_SELECT
    /// <summary>
    /// 트레이드 선택
    /// </summary>
    /// <param name="btIndex">선택할 index</param>
    public void OnSend_R_TEAMCARD_TRADE_SELECT(byte btIndex)
    {
        GProtocol.OnSend_R_TEAMCARD_TRADE_SELECT(btIndex);
    }

    private void OnRecv_A_TEAMCARD_TRADE_SELECT(PacketRead reader)
    {
        // The new instance is replaced by the parser's out value, and the null check below still
        // covers a parser that assigns null.
        TradeSelectInfo select = new TradeSelectInfo();
		Result ret = GProtocol.OnRecv_A_TEAMCARD_TRADE_SELECT(reader, out select);
        switch (ret.server)
        {
            case (ushort)Defines.ResTradeCardSelect.RES_SUCESS:
                // The local `scene` again hides the property, which is why the team scene is
                // refreshed through this.scene two lines later.
                PlayerTradeScene scene = sceneMgr.currentObject as PlayerTradeScene;
                scene.SetActive_SuggestUI(false, false);
                MainTopUI.RefreshMyMoney();
                this.scene.Refresh();
                MessageUI.Active(925745, 1.5f);
                scene.uiTradeScene.SetActiveGuideGroup(true);

				// With no select info, the obtained-player log is still written, with player ID 0
				// and overall 0.
				if( select != null )
				{
					Log.LogSystem.OnSend_PlayerGet_Trade_Log(select.playerID, select.overall);
				}
				else
				{
					Log.LogSystem.OnSend_PlayerGet_Trade_Log(0, 0);
				}
				break;
            case (ushort)Defines.ResTradeCardSelect.RES_FAIL_SELECT_CARD:
                MessageUI.Active(925746, 1.5f, false);
                break;
            // When the offered player has changed, the suggestion UI is closed so the player must
            // request a new offer. The scene is not refreshed here.
            case (ushort)Defines.ResTradeCardSelect.RES_FAIL_CHANGED_PLAYER:
                MessageUI.Active(925747, 1.5f, false);
                PlayerTradeScene tradeScene = sceneMgr.currentObject as PlayerTradeScene;
                tradeScene.SetActive_SuggestUI(false, false);
                break;
            default:
                Debug.LogError("OnRecv_A_TEAMCARD_TRADE_SELECT Error : " + ret );
                break;
        }
    }
    #endregion

    #region Send_R_TEAMCARD_OFFER_CHECK
    public void OnSend_R_TEAMCARD_OFFER_CHECK()
    {
        GProtocol.OnSend_R_TEAMCARD_OFFER_CHECK();
    }

    private void OnRecv_A_TEAMCARD_OFFER_CHECK(PacketRead reader)
    {
        bool refreshMoney = false;
        List<TradeSuggestData> listArray = null;
        // refreshMoney comes from the reply and is passed as the second argument of
        // SetActive_SuggestUI, so the server decides whether that call also refreshes money.
        Result ret = GProtocol.OnRecv_A_TEAMCARD_OFFER_CHECK(reader, out listArray, out refreshMoney);
        switch (ret.server)
        {
            // A plain success means there is nothing new to show, and the handler deliberately
            // does nothing.
            case (ushort)Defines.ResOfferSchedulerCheck.RES_SUCESS:
                break;
            // Both selection results show the new suggestion list. Unlike the other trade
            // handlers, this one checks the PlayerTradeScene for null and logs an error when
            // another subscene is current.
            case (ushort)Defines.ResOfferSchedulerCheck.RES_SUCESS_SELECT:
            case (ushort)Defines.ResOfferSchedulerCheck.RES_SUCESS_ALL_SELECT:
                PlayerTradeScene scene = sceneMgr.currentObject as PlayerTradeScene;
                if (scene != null)
                {
                    scene.SetSuggestList(listArray);
                    scene.SetActive_SuggestUI(true, refreshMoney);
                    this.scene.Refresh();
                    scene.uiTradeScene.SetActiveGuideGroup(false);
                }
                else
                {
                    Debug.LogError("[TEAM_MANAGE] TeamManageTradeScene is find failed!");
                }
                break;
            default:
                Debug.LogErrorFormat("OnRecv_A_TEAMCARD_OFFER_CHECK Error : {0}", ret.ToString());
                break;
        }
    }
    #endregion

    #region Send_R_TEAMCARD_TRADE_REOFFER
    public void OnSend_R_TEAMCARD_TRADE_REOFFER(byte btIsCash)
    {
        // btIsCash is forwarded as given. The reply handler logs a re-offer with empty material
        // lists.
        GProtocol.OnSend_R_TEAMCARD_TRADE_REOFFER(btIsCash);
    }

    private void OnRecv_A_TEAMCARD_TRADE_REOFFER(PacketRead reader)
    {
        List<TradeSuggestData> listArray = null;
        TradeInfo tradeInfo = new TradeInfo();
        Result ret = GProtocol.OnRecv_A_TEAMCARD_TRADE_REOFFER(reader, out listArray, out tradeInfo);
        switch (ret.server)
        {
            // Success shows the new suggestions with SetActive_SuggestUI(true, true), refreshes
            // money and the team scene, then logs the re-offer with "0" for both material lists
            // and true for the re-offer flag.
            case (ushort)Defines.ResTradeCardReOffer.RES_SUCESS:
                PlayerTradeScene scene = sceneMgr.currentObject as PlayerTradeScene;
                scene.SetSuggestList(listArray);
                scene.SetActive_SuggestUI(true, true);
                MainTopUI.RefreshMyMoney();
                this.scene.Refresh();
				
				Log.LogSystem.OnSend_PlayerTrade_Log("0","0", true, tradeInfo.IsUpOffer, tradeInfo.IsUpOverall, tradeInfo.division);
                break;
            // The three known failures each open a notification without a title, using text
            // 925739, 925733 or 925740.
            case (ushort)Defines.ResTradeCardReOffer.RES_FAIL_CASH_PAY:
                MessageBoxUI.Open(MsgType.Ok, voidDelegateEvent3, NotiType.Notification, null, Manage.Utility.GetString(925739));
                break;
            case (ushort)Defines.ResTradeCardReOffer.RES_FAIL_EXCHANGE_COUNT:
                MessageBoxUI.Open(MsgType.Ok, voidDelegateEvent3, NotiType.Notification, null, Manage.Utility.GetString(925733));
                break;
            case (ushort)Defines.ResTradeCardReOffer.RES_FAIL_REOFFER_LIVE_TIME:
                MessageBoxUI.Open(MsgType.Ok, voidDelegateEvent3, NotiType.Notification, null, Manage.Utility.GetString(925740));
                break;
            default:
                Debug.LogErrorFormat("OnRecv_A_TEAMCARD_TRADE_REOFFER Error : {0}", ret );
                break;
        }
    }
    #endregion

    #region Send_R_TEAMCARD_ENCHANT
    public void OnSend_R_TEAMCARD_ENCHANT(int nDestUniqueId, int nSrcUniqueId, int itemUniqueID, byte btProtect, int protectCost)
    {
        // All five values are forwarded unchanged. protectCost is sent along with the protect
        // flag.
        GProtocol.OnSend_R_TEAMCARD_ENCHANT(nDestUniqueId, nSrcUniqueId, itemUniqueID, btProtect, protectCost);
    }

    private void OnRecv_A_TEAMCARD_ENCHANT(PacketRead reader)
    {

        PlayerBase[] playerBases = null;
        bool bProtect = false;
        bool bConsume = false;
        int prevEnchantPoint = 0;
        int futureEnchantPoint = 0;
        int currEnchatPoint = 0;


        // playerBases is filled by the parser. The handler reads index 0 as the dest card, index 1
        // as the src card and index 2 as the resulting card, as the comments on the effect call
        // show.
        Result ret = GProtocol.OnRecv_A_TEAMCARD_ENCHANT(reader, out playerBases, out bProtect, out bConsume, out prevEnchantPoint, out futureEnchantPoint, out currEnchatPoint);
                 
        switch (ret.server)
        {
            case (ushort)Defines.ResEnchantPlayerInfo.RES_SUCESS:

                // A missing dest or src card ends the handler early, which skips the effect, the
                // deck checks, the log and the final scene.Refresh.
                if (playerBases[0] == null)
                {
                    Debug.LogError(string.Format("PlayerBase Uniqueid is Error : {0}", playerBases[0].uniqueID));
                    return;
                }

                if (playerBases[1] == null)
                {
                    Debug.LogError(string.Format("PlayerBase Uniqueid is Error : {0}", playerBases[1].uniqueID));
                    return;
                }

                EffectPlayerEnchant.Open(playerBases[0] /*dest*/, playerBases[1] /*src*/, playerBases[2] /*tran*/, bProtect);
                {
                    // Roster numbers are 1-based, so rosterCount 3 checks rosters 1, 2 and 3. Only
                    // rosters with a valid team deck are inspected.
                    for (int rosterNum = 0; rosterNum < rosterMgr.rosterCount; rosterNum++)
                    {
                        int rosterNo = rosterNum + 1;
                        TeamDeck.IDs teamDeckIDs = Manage.Utility.GetRosterTeamDeckID(rosterNo);
                        if (teamDeckIDs.isValid)
                        {
                            Roster roster = rosterMgr.FindRoster(rosterNo);
                            if (roster != null)
                            {
                                // The resulting card is looked up in that roster's pitcher or
                                // batter lineup by its unique ID. If it is not in that lineup, the
                                // roster's deck is left alone.
                                var player = playerBases[2].isPitcher ? roster.GetLineupPitcher(playerBases[2].uniqueID) : roster.GetLineupBatter(playerBases[2].uniqueID);
                                if (player != null)
                                {
                                    // When the card's new enchant no longer meets the deck's
                                    // enchantID, the deck is re-registered with the same year,
                                    // team and kind and enchant 0. This is done once for each
                                    // affected roster.
                                    if (!TeamDeck.Utility.IsEnableAtPlayer(teamDeckIDs.enchantID, player))
                                    {
                                        OnSend_N_TEAMDECK_REGIST(new TeamDeck.IDs(teamDeckIDs.yearID, teamDeckIDs.teamID, teamDeckIDs.kindID, 0), (byte)rosterNo);
                                    }
                                }
                            }
                        }
                    }
                }

                // 대박이 카드 강화 단계 이벤트!
                EnchantStepEvent eventEnchantStep = Singleton<DynamicEventManager>.Inst.GetEventData<EnchantStepEvent>(DynamicEvent.Type.EnchantStep);
                EnchantStepEvent.Info eventEnchantStepInfo = null;
                // Satisfy is called with the dest card's kind and both enchant levels. It returns
                // null when no step reward applies, and the log then uses 0.
                if (eventEnchantStep != null)
                {
                    eventEnchantStepInfo = eventEnchantStep.Satisfy(playerBases[0].cardKind, playerBases[0].playerEnchant, playerBases[1].playerEnchant);
                }
                // The event step is logged as "dest+src", for example "3+2", or "0+0" with no
                // event info. Enchant points are logged as "curr-future", for example "120-150".
                // The limit-break fields come from the dest and resulting cards.
                Log.LogSystem.OnSend_PlayerEnchant_Log(playerBases[0].playerID, playerBases[0].playerEnchant, playerBases[1].playerEnchant, bProtect, playerBases[2].playerEnchant, bConsume, prevEnchantPoint, playerBases[2].playerEnchantPoint, playerBases[1].playerID, eventEnchantStep != null ? eventEnchantStep.IsActive() : false, string.Format("{0}+{1}", (eventEnchantStepInfo != null) ? eventEnchantStepInfo.destEnchant : 0, (eventEnchantStepInfo != null) ? eventEnchantStepInfo.srcEnchant : 0), (eventEnchantStep != null) ? eventEnchantStep.useCount : 0, (eventEnchantStep != null) ? eventEnchantStep.limitCount : 0, string.Format("{0}-{1}", currEnchatPoint, futureEnchantPoint), playerBases[2].limitBreak.breakTeamName, playerBases[0].limitBreak.breakValue, playerBases[0].limitBreak.breakPoint, playerBases[2].limitBreak.breakValue, playerBases[2].limitBreak.breakPoint);
                MainTopUI.RefreshMyMoney();
                break;
            // Each enchant failure maps to its own message id. None of them returns early, so the
            // scene refresh below runs for them too.
            case (ushort)Defines.ResEnchantPlayerInfo.RES_FAIL_ENOUGH_POINT:
                MessageUI.Active(925531, -1f);
                break;
            case (ushort)Defines.ResEnchantPlayerInfo.RES_FAIL_MAX_ENCHANT_MATERIAL_COUNT:
                MessageUI.Active(925536, -1f);
                break;
            case (ushort)Defines.ResEnchantPlayerInfo.RES_FAIL_USE_ITEM_COUNT:
                MessageUI.Active(925599, -1f);
                break;
            case (ushort)Defines.ResEnchantPlayerInfo.RES_FAIL_USE_NOT_ANOTHER_TEAM:
                MessageUI.Active(925598, -1f);
                break;
            case (ushort)Defines.ResEnchantPlayerInfo.RES_FAIL_USE_NOT_ITEM_ENCHANT:
                MessageUI.Active(926220, -1f);
                break;
            default:
                Debug.LogErrorFormat("#Network : OnRecv_A_TEAMCARD_ENCHANT Error {0}", ret.ToString());
                break;
        }

        // Runs for every server code, including failures and unknown codes. Only the two null-card
        // early returns skip it.
        scene.Refresh();
    }
    #endregion

    #region Send_R_TEAMCARD_AWAKEN
    /// <summary>
    /// Non-null only while a PlayerUpgradeScene is current. It is used by both the awaken and the
    /// limit-break replies.
    /// </summary>
    private PlayerUpgradeScene upgradeScene
    {
        get { return sceneMgr.currentObject as PlayerUpgradeScene; }
    }
    public void OnSend_R_TEAMCARD_AWAKEN(TeamManage.Awaken.SetInfo setInfo)
    {
        // Sends the target and material unique IDs, the protect flag and the target's current
        // price from setInfo.
        GProtocol.OnSend_R_TEAMCARD_AWAKEN(setInfo.targetUniqueID, setInfo.materialUniqueID, setInfo.btProtect, setInfo.targetCurrPrice);
    }

    private void OnRecv_A_TEAMCARD_AWAKEN(PacketRead reader)
    {
        PlayerAwakenResultInfo info = null;
        // info is an out parameter. On success, an info whose isValid is false is logged and ends
        // the handler, skipping ApplyAwakenResult.
        Result ret = GProtocol.OnRecv_A_TEAMCARD_AWAKEN(reader, out info);

        switch (ret.server)
        {
        case (ushort)Defines.ResAwakenPlayerInfo.RES_SUCESS:
            {
                if (info.isValid == false)
                {
                    Debug.LogError(string.Format("[GProtocol] A_TEAMCARD_AWAKEN is Error"));
                    return;
                }

                EffectPlayerAwakenResultBoxUI.Open(info);
                // Uses the same enchant log call as card enchant: the event fields are false,
                // empty strings and zeros, and obtainEnchantPoint takes the place of the previous
                // enchant point.
                Log.LogSystem.OnSend_PlayerEnchant_Log(info.prevBase.playerID, info.prevBase.playerEnchant, info.materialBase.playerEnchant, info.isSuccess, info.currBase.playerEnchant, info.isProtect, info.obtainEnchantPoint, info.currBase.playerEnchantPoint, info.materialBase.playerID, false, string.Empty, 0, 0, string.Empty, info.currBase.limitBreak.breakTeamName, info.prevBase.limitBreak.breakValue, info.prevBase.limitBreak.breakPoint, info.currBase.limitBreak.breakValue, info.currBase.limitBreak.breakPoint);
                MainTopUI.RefreshMyMoney();
            }   break;

        // Each awaken failure code maps to one message id, 925668 through 925676 in order.
        case (ushort)Defines.ResAwakenPlayerInfo.RES_FAIL_ENOUGH_POINT:
            {
                MessageUI.Active(925668);
            }   break;

        case (ushort)Defines.ResAwakenPlayerInfo.RES_FAIL_MAX_ENCHANT_MATERIAL_COUNT:
            {
                MessageUI.Active(925669);
            }   break;

        case (ushort)Defines.ResAwakenPlayerInfo.RES_FAIL_USE_ITEM_COUNT:
            {
                MessageUI.Active(925670);
            }   break;

        case (ushort)Defines.ResAwakenPlayerInfo.RES_FAIL_USE_NOT_ANOTHER_TEAM:
            {
                MessageUI.Active(925671);
            }   break;

        case (ushort)Defines.ResAwakenPlayerInfo.RES_FAIL_USE_NOT_ITEM_ENCHANT:
            {
                MessageUI.Active(925672);
            }   break;

        case (ushort)Defines.ResAwakenPlayerInfo.RES_FAIL_NOT_AWAKEN_TARGET:
            {
                MessageUI.Active(925673);
            }   break;

        case (ushort)Defines.ResAwakenPlayerInfo.RES_FAIL_MAX_AWAKEN:
            {
                MessageUI.Active(925674);
            }   break;

        case (ushort)Defines.ResAwakenPlayerInfo.RES_FAIL_CHANGED_PRICE:
            {
                MessageUI.Active(925675);
            }   break;

        case (ushort)Defines.ResAwakenPlayerInfo.RES_FAIL_INVALIDATE_ACCESS:
            {
                MessageUI.Active(925676);
            }   break;

        default:
            Debug.LogErrorFormat("#Network : OnRecv_A_TEAMCARD_AWAKEN Error {0}", ret.ToString());
            break;
        }

        // Called after the switch for every server code, so the upgrade subscene clears or updates
        // its pending awaken state on failure as well as on success.
        upgradeScene.ApplyAwakenResult();
    }
    #endregion

    #region Send_R_TEAMCARD_ENCHANT_CARD_PRICE
    /// <summary>
    /// breakValue and manageType default to 0 and are forwarded with the card's ID and current
    /// enchant value.
    /// </summary>
    public void OnSend_R_TEAMCARD_ENCHANT_CARD_PRICE(int playerID, byte nowEnchantValue, byte breakValue = 0, byte manageType = 0)
    {
        GProtocol.OnSend_R_TEAMCARD_ENCHANT_CARD_PRICE(playerID, nowEnchantValue, breakValue, manageType);
    }

    private void OnRecv_A_TEAMCARD_ENCHANT_CARD_PRICE(PacketRead reader)
    {
        int nPlayerID = 0;
        byte btEnchantValue = 0;
        byte btPlayerRareType = 0;
        long currentPlayerPrice = 0;
        byte breakValue = 0;
        byte manageType = 0;
        byte nextEnchantValue = 0;
        long nextPlayerPrice = 0;

        // Parses the current price of the given card and enchant together with the next enchant
        // value and its price. manageType is not passed to the parser and stays 0.
        Result ret = GProtocol.OnRecv_A_TEAMCARD_ENCHANT_CARD_PRICE(reader, ref nPlayerID, ref btEnchantValue, ref btPlayerRareType, ref currentPlayerPrice, ref nextEnchantValue, ref breakValue, ref nextPlayerPrice);
        if (ret.isOK)
        {
            // Updates the stored price for the card, enchant and rarity before the refresh action
            // fires, so listeners read the new value.
            Manage.Utility.RefreshPlayerPrice(nPlayerID, btEnchantValue, btPlayerRareType, currentPlayerPrice);
            RefreshUI.Action(RefreshType.PlayerEnchant_PlayerPrice);
            PlayerUpgradeScene subScene = sceneMgr.currentObject as PlayerUpgradeScene;
            // The next price is applied only while the upgrade subscene is current.
            if (subScene != null)
            {
                subScene.Apply_NextPlayerPrice(nextPlayerPrice);
            }
        }
    }
    #endregion

    #region Recv_A_TEAMCARD_USE_EXPITEM
    /// <summary>
    /// The only public receive handler that returns its outcome: true after adjusting the current
    /// subscene on success, and false otherwise.
    /// </summary>
    public bool OnRecv_A_TEAMCARD_USE_EXPITEM(PacketRead reader)
    {
        bool ret = Singleton<DataGlobalProtocol>.Inst.OnRecv_A_TEAMCARD_USE_EXPITEM(reader);
        if (ret)
        {
            TeamManageSubScene subScene = sceneMgr.currentObject as TeamManageSubScene;
            if (null != subScene)
            {
                subScene.Adjust();
            }
            return true;
		}
		return false;
    }
    #endregion

    #region Send_R_TEAMCARD_LIMITBREAK
    public void OnSend_R_TEAMCARD_LIMITBREAK(int nUniqueID, int nInvenID, int nItemCount, List<int> lstUseCard)
    {
        // Sends the target card, the inventory item and its count, and the unique IDs of the cards
        // used as material.
        GProtocol.OnSend_R_TEAMCARD_LIMITBREAK(nUniqueID, nInvenID, nItemCount, lstUseCard);
    }

    private void OnRecv_A_TEAMCARD_LIMITBREAK(PacketRead reader)
    {
        PlayerLimitBreakInfo info = null;
        Result ret = GProtocol.OnRecv_A_TEAMCARD_LIMITBREAK(reader, out info);

        #region server
        switch (ret.server)
        {
        case (ushort)Defines.ResLimitBreakResultInfo.RES_SUCESS:
            {
                // An invalid info ends the handler before the effect, the subscene refresh and the
                // log.
                if (info.isValid == false)
                {
                    Debug.LogError(string.Format("[GProtocol] A_TEAMCARD_LIMITBREAK is Error"));
                    return;
                }
                EffectPlayerLimitBreakResultBoxUI.Open(info);

                // Refreshes the upgrade subscene with the result only when it is current. The
                // effect box opens whether or not it is.
                if( upgradeScene != null )
                {
                    upgradeScene.RefreshLimitBreakResult(true);
                }

                Log.LogStringUtility szLogCard = new Log.LogStringUtility();
                for (int i = 0; i < info.lstMaterial.Count; i++)
                {
                    // Each material card adds its playerID and enchant as one entry, later
                    // rendered with StringFormat.Hyphen.
                    szLogCard.Add("PlayerLimitBreak_Materials", info.lstMaterial[i].playerID , info.lstMaterial[i].playerEnchant);
                }

                bool isActivePeriodEvent = false;
                bool isActiveLimitBreakMultipleEvent = false;

                PeriodEvent eventData = Singleton<DynamicEventManager>.Inst.GetEventData<PeriodEvent>(DynamicEvent.Type.LimitBreak);
                isActivePeriodEvent = (eventData != null) ? eventData.IsActive() : false;

                LimitBreakAccrueEvent eventLimitBreakAccrue = Singleton<DynamicEventManager>.Inst.GetEventData<LimitBreakAccrueEvent>(DynamicEvent.Type.LimitBreakMultiple);
                LimitBreakAccrueEvent.Info eventLimitBreakAccrueInfo = null;
                if (eventLimitBreakAccrue != null && eventLimitBreakAccrue.IsActive())
                {
                    // The accrue event is looked up for the level being attempted, one above the
                    // previous break value: a card at 4 is checked against level 5. The byte cast
                    // wraps past 255.
                    byte targetBreakValue = (byte) (info.prevBase.breakValue + 1);
                    eventLimitBreakAccrueInfo = eventLimitBreakAccrue.GetInfo(info.prevBase.cardKind, targetBreakValue);
                    // The multiple-event flag is set only when the event is active and has a row
                    // for that card kind and level.
                    if(eventLimitBreakAccrueInfo != null)
                    {
                        isActiveLimitBreakMultipleEvent = true;
                    }
                }

                // The gained break point is current minus previous, for example 30 - 10 = 20. The
                // booster and leader limits are logged only when the period event is active and
                // its value matches that type, otherwise 0. The multiplier is logged as 0 without
                // an accrue row.
                Log.LogSystem.OnSend_PlayerLimitBreak_Log(info.currBase.playerID, info.currBase.playerEnchant, info.isSuccess, info.prevBase.limitBreak.breakValue, info.currBase.limitBreak.breakValue, szLogCard.ToString("PlayerLimitBreak_Materials", Log.LogStringUtility.StringFormat.Hyphen), info.prevBase.limitBreak.breakPoint, (info.currBase.limitBreak.breakPoint - info.prevBase.limitBreak.breakPoint), info.currBase.limitBreak.breakPoint, info.boosterPoint, info.useItemID, info.useItemCount.ToString(), info.totalPersent, info.currBase.limitBreak.breakTeamName, ((isActivePeriodEvent || isActiveLimitBreakMultipleEvent) ? true : false), ((isActivePeriodEvent == true) && (eventData.value == (byte)PeriodEvent.Type.BoosterItem)) ? eventData.valueLimit : 0, ((isActivePeriodEvent == true) && (eventData.value == (byte)PeriodEvent.Type.Leader)) ? eventData.valueLimit : 0, (isActiveLimitBreakMultipleEvent == true) ? eventLimitBreakAccrueInfo.multiple : 0);

                MainTopUI.RefreshMyMoney();
            }
            break;

        // Each limit-break failure maps to its own message id. Unknown codes only log an error,
        // and upgradeScene is not refreshed on any failure.
        case (ushort)Defines.ResLimitBreakResultInfo.RES_FAIL_MAX_LIMITBREAK_MATERIAL_COUNT:
            {
                MessageUI.Active(929861);
            }break;

        case (ushort)Defines.ResLimitBreakResultInfo.RES_FAIL_USE_ITEM_COUNT:
            {
                MessageUI.Active(973029);
            }break;

        case (ushort)Defines.ResLimitBreakResultInfo.RES_FAIL_OUT_POTENTIAL_MAX_COUNT:
            {
                MessageUI.Active(973028);
            }break;

        case (ushort)Defines.ResLimitBreakResultInfo.RES_FAIL_USE_NOT_ANOTHER_TEAM:
            {
                MessageUI.Active(973027);
            }break;

        case (ushort)Defines.ResLimitBreakResultInfo.RES_FAIL_NOT_ONE_CARD_MATERIAL:
            {
                MessageUI.Active(973026);
            }break;

        case (ushort)Defines.ResLimitBreakResultInfo.RES_FAIL_BREAK_COUNTING_START_RARE_B_OVER:
            {
                MessageUI.Active(973025);
            }break;

        case (ushort)Defines.ResLimitBreakResultInfo.RES_FAIL_BREAK_COUNTING_MAX:
            {
                MessageUI.Active(973015);
            }break;

        case (ushort)Defines.ResLimitBreakResultInfo.RES_FAIL_INVALIDATE_ACCESS:
            {
                MessageUI.Active(911200);
            }break;

        case (ushort)Defines.ResLimitBreakResultInfo.RES_FAIL_NOT_USE_DUPLICATE_CARD:
            {
                MessageUI.Active(973024);
            }break;

        default:
            Debug.LogError(string.Format("Error"));
            break;
        }
        #endregion
    }
    #endregion
    
    #region Send_R_TRAINING_INFO
    /// <summary>
    /// 초과근무 정보 요청
    /// </summary>
    public void OnSend_R_TRAINING_INFO()
    {
        GProtocol.OnSend_R_TRAINING_INFO();
    }

    private void OnRecv_A_TRAINING_INFO(PacketRead reader)
    {
        // The Result is not checked: the scene is refreshed after every training info reply, so it
        // shows whatever state the parser stored.
        Result ret = GProtocol.OnRecv_A_TRAINING_INFO(reader);
        scene.Refresh();
    }
    #endregion

	public void OnSend_R_TRAINING_SLOT_ADD(int addSlotIndex)
	{
		// addSlotIndex is forwarded as an int. The reply returns the opened index for logging.
		GProtocol.OnSend_R_TRAINING_SLOT_ADD(addSlotIndex);	
	}

	private void OnRecv_A_TRAINING_SLOT_ADD (PacketRead reader)
	{
		// Starts at -1 so that a reply which leaves it unset does not produce a slot-add log. Only
		// indices of 0 or more are logged.
		int addSlotIndex = -1;

		// Called before parsing, unlike most handlers, which call it only after success.
		userBase.InitPrevExchange();

		Result ret = GProtocol.OnRecv_A_TRAINING_SLOT_ADD(reader, out addSlotIndex);
		// Matches on ret.code, where the other handlers use ret.server. Only success and
		// RES_FAIL_ALREADY are handled, and any other code shows nothing.
		switch (ret.code)
		{
		case (int)Defines.ResTrainingSlotAdd.RES_SUCESS:
			if (addSlotIndex >= 0)
			{
				Log.LogSystem.OnSend_TraningAdd_Log(addSlotIndex);
			}
			break;
		case (int)Defines.ResTrainingSlotAdd.RES_FAIL_ALREADY:
			MessageUI.Active(925645, -1f, true, false, null, true);
			break;
		}

		// Money and scene are refreshed whatever the outcome, so a failed purchase still redraws
		// with the server's state.
		MainTopUI.RefreshMyMoney();
		scene.Refresh();
	}

    #region Send_R_TRAINING_START
    /// <summary>
    /// 초과근무 시작
    /// </summary>
    /// <param name="slotIndex">슬롯 번호</param>
    /// <param name="cardUID">선수 uniqueID</param>
    /// <param name="trainerUniqueID">호출용 - 필요no</param>
    /// <param name="trainerUseCnt">호출용 - 필요no</param>
    public void OnSend_R_TRAINING_START(byte slotIndex, int cardUID, int trainerUniqueID, int trainerUseCnt)
    {
        // trainerUniqueID and trainerUseCnt are forwarded unchanged with the slot and card.
        GProtocol.OnSend_R_TRAINING_START(slotIndex, cardUID, trainerUniqueID, trainerUseCnt);
    }

    private void OnRecv_A_TRAINING_START(PacketRead reader)
    {
        TraningData data = null;
        Result ret = GProtocol.OnRecv_A_TRAINING_START(reader, out data);
        switch (ret.server)
        {
            // Success refreshes money and scene and logs the slot, player, enchant step and
            // training step when the reply carried training data.
            case (ushort)Defines.ResTrainingTime.RES_SUCESS:
                userBase.InitPrevExchange();
                MainTopUI.RefreshMyMoney();
                scene.Refresh();
				
                if (data != null)
                {
					Log.LogSystem.OnSend_TraningStart_Log(data.slotNo, data.playerID, data.enchatStep, data.trainingStep);
                }
                break;
            case (ushort)Defines.ResTrainingTime.RES_FAIL_SLOT_IS_EMPTY:
                MessageUI.Active(925648);
                break;
            case (ushort)Defines.ResTrainingTime.RES_FAIL_SLOT_CARD_MAX:
                MessageUI.Active(925649);
                break;
            case (ushort)Defines.ResTrainingTime.RES_FAIL_TRAINER_ITEM_COUNT:
                MessageUI.Active(925650);
                break;
            default:
                // Unmatched server codes are shown through template 925012 filled with the numeric
                // code.
                MessageUI.Active(Manage.Utility.GetStringFormat(925012, ret.server), -1f);
                break;
        }
    }
    #endregion

    #region Send_R_TRAINING_END
    /// <summary>
    /// 초과근무 완료
    /// </summary>
    /// <param name="slotIndex">슬롯 번호</param>
    public void OnSend_R_TRAINING_END(byte slotIndex)
    {
        GProtocol.OnSend_R_TRAINING_END(slotIndex);
    }

    private void OnRecv_A_TRAINING_END(PacketRead reader)
    {
        bool bResult = false;
        int resValue = 0;
        PlayerBase[] cardArray = null;
        TraningData data = null;
        // InitPrevExchange runs before the reply is parsed, as in the training slot add handler.
        userBase.InitPrevExchange();
        Result ret = GProtocol.OnRecv_A_TRAINING_END(reader, out cardArray, ref bResult, ref resValue, out data);
        if (ret.isOK)
        {
			// 성공일 때만 오픈한다!!
            if (bResult)
            {
                AppSound.PlayUISound(UIEffectSound.Celebrate);
                TrainingCompletePopupUI.Open(cardArray);
            }
            else
            {
               MessageUI.Active(string.Format(Manage.Utility.GetString(925624), resValue), -1f);               
            }
            
            // The refresh and end log run on both the completion path and the message path. A
            // failed Result skips all of it.
            scene.Refresh();
            if (data != null)
            {
				Log.LogSystem.OnSend_TraningEnd_Log(data.slotNo, data.playerID, data.enchatStep, data.trainingStep);
            }
		}
    }
    #endregion

    #region Send_R_TRAINING_USE_ITEM
    /// <summary>
    /// 초과근무 시간 소모 아이템 사용
    /// </summary>
    /// <param name="slotIndex">슬롯 번호</param>
    /// <param name="lstItem">아이템 정보</param>
    public void OnSend_R_TRAINING_USE_ITEM(byte slotIndex, List<ItemData> lstItem)
    {
        GProtocol.OnSend_R_TRAINING_USE_ITEM(slotIndex, lstItem);
    }

    private void OnRecv_A_TRAINING_USE_ITEM(PacketRead reader)
    {
        TraningHourCurtailment data = null;
        userBase.InitPrevExchange();


        // The Result of this parse is not kept: the scene is refreshed and the log is written
        // purely from what the parser stored in data.
        GProtocol.OnRecv_A_TRAINING_USE_ITEM(reader, out data);

        scene.Refresh();

		if (data != null && data.hourCurtailment != null) 
		{
			Log.LogStringUtility szLog = new Log.LogStringUtility();
			for (int i = 0; i < data.hourCurtailment.Count; i++)
			{
				// Each consumed item is logged as its itemID and itemCount, and the entries are
				// rendered with StringFormat.Hyphen.
				szLog.Add("TraningHourCurtailment", data.hourCurtailment[i].itemID , data.hourCurtailment[i].itemCount);
			}
			Log.LogSystem.OnSend_TraningHourCurtailment_Log(data.slotNo, data.playerID, data.enchatStep, data.trainingStep, szLog.ToString("TraningHourCurtailment", Log.LogStringUtility.StringFormat.Hyphen));
		}

    }
    #endregion

    #region Send_R_TRAINING_CANCEL
    /// <summary>
    /// 초과근무 자동 종료(이적)시에 호출
    /// </summary>
    /// <param name="slotIndex">슬롯 번호</param>
    public void OnSend_R_TRAINING_CANCEL(byte slotIndex)
    {
        GProtocol.OnSend_R_TRAINING_CANCEL(slotIndex);
    }

    private void OnRecv_A_TRAINING_CANCEL(PacketRead reader)
    {
        // The scene is refreshed regardless of the cancel Result, and failures show no message.
        Result ret = GProtocol.OnRecv_A_TRAINING_CANCEL(reader);
        this.scene.Refresh();
    }
    #endregion

    #region Send_R_ITEM_DELETE
    public void OnSend_R_ITEM_DELETE(int nItemUniqueID, int nDeleteCount)
    {
        // Sends the item's unique ID and how many of it to delete.
        GProtocol.OnSend_R_ITEM_DELETE(nItemUniqueID, nDeleteCount);
    }

    private void OnRecv_A_ITEM_DELETE(PacketRead reader)
    {
        ItemUseInfo info = null;
        Result ret = GProtocol.OnRecv_A_ITEM_DELETE(reader, ref info);
        if (ret.isOK)
        {
            userBase.InitPrevExchange();
            if (info != null)
            {
                // The delete log and dialog need both a non-null info and its isValid flag.
                // Otherwise success only resets the exchange state and refreshes.
                if (info.isValid == true)
                {
                    ItemTBLData tblData = ItemTBL.GetData(info.useItemID);
                    if (tblData != null)
                    {
						// The log uses the item table's effect category. If the table has no row
						// for the item, only the log is skipped.
						Log.LogSystem.OnSend_ItemDelete_Log((int)tblData.effectCategory, info.useItemID.ToString(), info.useCount);
                    }

                    MessageItemBoxUI.OpenDialog(MessageItemBoxUI.TYPE.Item, info.useItemID, info.useCount, MsgType.Ok, null, NotiType.Notification, null, string.Format("{0} {1}", Manage.Utility.GetString(tblData.itemName), Manage.Utility.GetString(981019)), null, null);
                }
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, voidDelegateEvent1, NotiType.Alert, Manage.Utility.GetString(981022)
                            , Manage.Utility.GetStringFormat(981029, ret.ToString()), null, null);
        }

        // Runs after both the success and the failure branch.
        scene.Refresh();
    }
    #endregion

    #region Send_R_TEAMCARD_UNEQUIP_ITEM
    public void OnSend_R_TEAMCARD_UNEQUIP_ITEM(int pBaseUID, int[] equipItemIDs)
    {
        // Sends the card's unique ID and every equipment ID to remove in one request.
        GProtocol.OnSend_R_TEAMCARD_UNEQUIP_ITEM(pBaseUID, equipItemIDs);
    }

    private void OnRecv_A_TEAMCARD_UNEQUIP_ITEM(PacketRead reader)
    {
        PlayerEquipResultInfo info = null;
        Result ret = GProtocol.OnRecv_A_TEAMCARD_UNEQUIP_ITEM(reader, ref info);
        if (ret.isOK)
        {
			MainTopUI.RefreshMyMoney();

			// Each unequipped item with equip data found is logged with "1" as the first argument.
			// The equip handler uses "0" for the same log.
			if (info.lstUnequipItemID != null) 
			{
				for (int i = 0; i < info.lstUnequipItemID.Count; i++) 
				{
					PlayerEquipData equipData;
					if ( Manage.Utility.GetEquipData(info.lstUnequipItemID[i], out equipData) )
					{
						Log.LogSystem.OnSend_EquipItem_Log("1", info.player.playerID, equipData.equipType.ToString(), info.lstUnequipItemID[i], equipData.grade.ToString());
					}
				}
			}

            // Clears the pending equipment change in the player-equip subscene so it matches the
            // server after the unequip.
            if (playerEquipSetInfo != null)
            {
                playerEquipSetInfo.ResetChangeDestEquip();
            }
        }
        else
        {
            // The server code is cast to Result.Code. Three codes get a specific message, and any
            // other opens an alert with the Result text.
            Result.Code code = (Result.Code)ret.server;
            switch (code)
            {
                case Result.Code.NOT_ENOUGH_MONEY:
                    MessageBoxUI.Open(MsgType.Ok, voidDelegateEvent1, NotiType.Notification, 929121, 981028);
                    break;
                case Result.Code.CARD_NOT_BELONG:
                    MessageBoxUI.Open(MsgType.Ok, voidDelegateEvent1, NotiType.Notification, 929121, 925825);
                    break;
                case Result.Code.CANT_LIKESET_CHANGE:
                    MessageUI.Active(981066);
                    break;
                default:
                    MessageBoxUI.Open(MsgType.Ok, voidDelegateEvent1, NotiType.Alert, Manage.Utility.GetString(929121), Manage.Utility.GetStringFormat(929122, ret.ToString()), null, null);
                    break;
            }
        }

        // Refreshed with argument 1 on both paths, as the equip handler also does.
        scene.Refresh(1);
    }
    #endregion

    #region Send_R_EQUIP_DELETE
    public void OnSend_R_EQUIP_DELETE(int[] eqUID)
    {
        // All selected equipment unique IDs go in one request, and the reply returns the deleted
        // items.
        GProtocol.OnSend_R_EQUIP_DELETE(eqUID);
    }

    private void OnRecv_A_EQUIP_DELETE(PacketRead reader)
    {
        List<EquipBase> lstEquip = null;
        Result ret = GProtocol.OnRecv_A_EQUIP_DELETE(reader, ref lstEquip);
        if (ret.isOK)
        {
            userBase.InitPrevExchange();
            if (lstEquip != null && 0 < lstEquip.Count)
            {
                // Several deletions show one summary naming the first item plus the remaining
                // count: three deleted items give the first name and 2. A single deletion opens
                // the item dialog instead.
                if (1 < lstEquip.Count)
                {
                    string msg = Manage.Utility.GetStringFormat(932139, lstEquip[0].itemData.itemName, lstEquip.Count - 1);
                    MessageBoxUI.Open(MsgType.Ok, msg, null, NotiType.Notification, null, null, null);
                }
                else
                {
                    MessageItemBoxUI.OpenDialog(MessageItemBoxUI.TYPE.Item, lstEquip[0].itemID, 1, MsgType.Ok, null, NotiType.Notification, null, string.Format("{0} {1}", Manage.Utility.GetString(lstEquip[0].itemData.itemName), Manage.Utility.GetString(981019)), null, null);
                }            

                // Only the first deleted entry is checked, and it is logged as an item delete with
                // count 1 when it is an item.
                if (lstEquip[0].isItem == true)
                {
                    Log.LogSystem.OnSend_ItemDelete_Log((int)lstEquip[0].itemData.effectCategory, lstEquip[0].itemID.ToString(), 1);
                }
            }
        }
        else
        {
            Result.Code code = (Result.Code)ret.server;

            switch (code)
            {
                case Result.Code.NOT_ENOUGH_MONEY:
                    MessageUI.Active(932140, 1.5f);
					break;
                default:
                    MessageBoxUI.Open(MsgType.Ok, voidDelegateEvent1, NotiType.Alert, Manage.Utility.GetString(932141), Manage.Utility.GetStringFormat(932142, ret.ToString()), null, null);
                    break;
            }
        }

        scene.Refresh();
    }
    #endregion


    #region Send_R_TEAMCARD_EQUIP_ITEM
    public void OnSend_R_TEAMCARD_EQUIP_ITEM(int pBaseUID, int eqBaseUID)
    {
        GProtocol.OnSend_R_TEAMCARD_EQUIP_ITEM(pBaseUID, eqBaseUID);
    }

    /// <summary>
    /// The equip reply mirrors the unequip one: on success it resets the exchange state, logs with
    /// "0" and clears the pending change in the player-equip subscene.
    /// </summary>
    private void OnRecv_A_TEAMCARD_EQUIP_ITEM(PacketRead reader)
    {
        PlayerEquipResultInfo info = null;
        Result ret = GProtocol.OnRecv_A_TEAMCARD_EQUIP_ITEM(reader, ref info);
        if(ret.isOK)
        {
            userBase.InitPrevExchange();
			// The log needs both info and its equipped item. A reply without them still clears the
			// pending change below.
			if( info != null && info.eqBase != null ) 
			{
				Log.LogSystem.OnSend_EquipItem_Log("0", info.player.playerID, info.eqBase.equipData.equipType.ToString(), info.eqBase.itemID, info.eqBase.grade.ToString());
			}

            if (playerEquipSetInfo != null)
            {
                playerEquipSetInfo.ResetChangeDestEquip();
            }
        }
        else
        {
            Result.Code code = (Result.Code)ret.server;
            // Maps the equip failures, such as money, same body part, grade, stat and inventory
            // conditions, to notification texts under title 929056.
            switch (code)
            {
                case Result.Code.NOT_ENOUGH_MONEY:
                    MessageBoxUI.Open(MsgType.Ok, voidDelegateEvent1, NotiType.Notification, 929056, 929055);
                    break;
                case Result.Code.EQUIP_SAME_BODY_PART:
                    MessageBoxUI.Open(MsgType.Ok, voidDelegateEvent1, NotiType.Notification, 929056, 929046);
                    break;
                case Result.Code.EQUIP_BE_GRADE_CONDITION:
                    MessageBoxUI.Open(MsgType.Ok, voidDelegateEvent1, NotiType.Notification, 929056, 929047);
                    break;
                case Result.Code.EQUIP_BE_STAT_CONDITION:
                    MessageBoxUI.Open(MsgType.Ok, voidDelegateEvent1, NotiType.Notification, 929056, 929048);
                    break;
                case Result.Code.EQUIP_NOT_ENOUGH_EQUIP_INVENTORY:
                    MessageBoxUI.Open(MsgType.Ok, voidDelegateEvent1, NotiType.Notification, 929056, 929057);
                    break;
                default:
                    MessageBoxUI.Open(MsgType.Ok, voidDelegateEvent1, NotiType.Alert, Manage.Utility.GetString(929058), Manage.Utility.GetStringFormat(929046, ret.ToString()), null, null);
                    break;
            }
        }

        scene.Refresh(1);
    }
    #endregion

	#region Send_R_EQUIP_EXPUP
    public void OnSend_R_EQUIP_EXPUP(int eqUID, List<int> srcEquipUIDs, List<ItemData> itemDatas, List<ItemData> packDatas)
    {
        // The list and array overloads differ only in how the source equipment IDs are passed, and
        // both forward all four arguments.
        GProtocol.OnSend_R_EQUIP_EXPUP(eqUID, srcEquipUIDs, itemDatas, packDatas);
    }

	public void OnSend_R_EQUIP_EXPUP(int eqUID, int[] srcEquipUIDs, List<ItemData> itemDatas, List<ItemData> packDatas)
	{
		GProtocol.OnSend_R_EQUIP_EXPUP(eqUID, srcEquipUIDs, itemDatas, packDatas);
	}

    public void OnRecv_A_EQUIP_EXPUP(PacketRead reader)
    {
		// info is created here and filled through ref. The isValid check below guards the log and
		// the box refresh.
		GProtocol.EquipExpUpResultInfo info = new GProtocol.EquipExpUpResultInfo();
		Result ret = GProtocol.OnRecv_A_EQUIP_EXPUP(reader, ref info);
        if(ret.isOK)
		{
			MainTopUI.RefreshMyMoney();

			if (info != null && info.isValid) {
				
				// 로그 아이템 사용 하는것 
				Log.LogStringUtility szLogEquipCardIndex = new Log.LogStringUtility();
				for (int i = 0; i < info.delItemIDs.Count; i++)
				{
					szLogEquipCardIndex.Add("EquipExpupSrcItemIDs", info.delItemIDs[i]);
				}
				
				Log.LogStringUtility szLogItemIndex = new Log.LogStringUtility();
				foreach (ItemUnit item in info.usedPacks)
				{
					szLogItemIndex.Add("EquipExpupCardPacks", item.itemID, item.itemCount);
				}

				// The grade is logged minus one, so an item now at grade 5 is logged as "4". The
				// consumed equipment IDs use StringFormat.Comma and the used packs use
				// StringFormat.Hyphen.
				Log.LogSystem.OnSend_EquipItemExpUp_Log(info.eqBase.itemID, (info.eqBase.grade-1).ToString(), szLogEquipCardIndex.ToString("EquipExpupSrcItemIDs", Log.LogStringUtility.StringFormat.Comma), szLogItemIndex.ToString("EquipExpupCardPacks", Log.LogStringUtility.StringFormat.Hyphen), info.rewardExp, info.remainExp);


				// Refreshes the exp-up box with the updated equipment after the log is written.
				PlayerEquipExpupBoxUI.Refresh(info.eqBase, true);
			}
		}
        else
        {
            // Each failure code shows its own message. Any other code opens an alert, and the
            // scene refresh below runs in every case.
            switch ((Result.Code)ret.server)
            {
                case Result.Code.NOT_ENOUGH_MONEY:
                    // 돈 부족!
                    MessageUI.Active(932140, -1f);
                    break;
                case Result.Code.INVALID_EQUIP_LEVEL:
                    // 더 이상 경험치를 투여할 수 없습니다.
                    MessageUI.Active(929179, -1f);
                    break;
                case Result.Code.EQUIP_NOT_SAME_ITEM:
                    // 동일 아이템만 투여할 수 있습니다.
                    MessageUI.Active(929177, -1f);
                    break;
                default:
                    MessageBoxUI.Open(MsgType.Ok, voidDelegateEvent1, NotiType.Alert, Manage.Utility.GetString(929158), Manage.Utility.GetStringFormat(929178, ret.ToString()), null, null);
                    break;
            }
        }

        scene.Refresh();
    }
    #endregion

    #region Send_R_EQUIPEVENT_INFO - 장비 이벤트 정보
    public void OnSend_R_EQUIPEVENT_INFO()
    {
        GProtocol.OnSend_R_EQUIPEVENT_INFO();
    }

    private void OnRecv_A_EQUIPEVENT_INFO(PacketRead reader)
    {
        // Only parses the reply. The success branch is empty, so nothing on screen changes here.
        Result ret = GProtocol.OnRecv_A_EQUIPEVENT_INFO(reader);
        if(ret.isOK)
        {
        }
    }
    #endregion

    #region Send_R_EQUIP_ENCHANT
    public void OnSend_R_EQUIP_ENCHANT(int eqUID, List<GProtocol.TranscendItemInfo> srcItems)
    {
        // srcItems lists the material items to use for the equipment named by eqUID.
        GProtocol.OnSend_R_EQUIP_ENCHANT(eqUID, srcItems);
    }

    public void OnRecv_A_EQUIP_ENCHANT(PacketRead reader)
    {
        GProtocol.EquipTranscendResultInfo info = new GProtocol.EquipTranscendResultInfo();
        Result ret = GProtocol.OnRecv_A_EQUIP_ENCHANT(reader, ref info);
        if (ret.isOK)
        {
            MainTopUI.RefreshMyMoney();

			// Only the log depends on isValid. The upgrade box is closed and the result box opened
			// for every successful reply.
			if (info.isValid == true) 
			{
				// 초격 장비 id 로그 넘기는것!!!!
				Log.LogStringUtility szLogEquipCardIndex = new Log.LogStringUtility();
				for (int i = 0; i < info.delItemInfos.Count; i++)
				{
					szLogEquipCardIndex.Add("EquipTranscendSrcItemIDs", info.delItemInfos[i].itemID , info.delItemInfos[i].count);
				}
				
				Log.LogSystem.OnSend_EquipItemTransce_Log(info.orgItemID, szLogEquipCardIndex.ToString("EquipTranscendSrcItemIDs", Log.LogStringUtility.StringFormat.Comma), info.enchantResult.ToString(), info.eqBase.itemID);
			}

            EquipItemUpgradeBoxUI.Close();
            // OnSend_R_EQUIP_EXP_RESTORE is handed to the result box as its callback, so the
            // restore request is sent from that box and answered by OnRend_A_EQUIP_EXP_RESTORE.
            EquipUpgradeResultBoxUI.Open(info.isSuccess, info.eqBase, info.orgItemID, info.resultItemID, OnSend_R_EQUIP_EXP_RESTORE);
        }
        else
        {
            // Known failure codes show a message. Any other code opens an alert with the Result
            // text and also writes an error log.
            Result.Code code = (Result.Code)ret.server;

            switch (code)
            {
                case Result.Code.NOT_ENOUGH_MONEY:
                    // 재화 부족
                    MessageUI.Active(981028, -1f);
                    break;
                case Result.Code.INVALID_EQUIP_LEVEL:
                    // 최대 레벨 도달
                    MessageUI.Active(925246, -1f);
                    break;
                case Result.Code.NOT_EVENT_ENCHANTABLE:
                    // 초격 불가능 상태
                    MessageUI.Active(929180, -1f);
                    break;
                case Result.Code.EQUIP_NOT_SAME_ITEM:
                    // 재료 불일치(초격)
                    MessageUI.Active(929176, -1f);
                    break;
                default:
                    MessageBoxUI.Open(MsgType.Ok, voidDelegateEvent1, NotiType.Alert, Manage.Utility.GetString(929159), Manage.Utility.GetStringFormat(929181, ret.ToString()), null, null);
                    Debug.LogError( string.Format("#Network : OnRecv_A_EQUIP_ENCHANT Error {0}", ret.ToString()) );
                    break;
            }
        }        
        scene.Refresh();
    }
    #endregion


	#region Send_R_EQUIP_EXP_RESTORE
    public void OnSend_R_EQUIP_EXP_RESTORE(int eqUID, byte transcend)
    {
        // Sends the equipment's unique ID and the transcend byte, and the reply returns how many
        // restores were done.
        GProtocol.OnSend_R_EQUIP_EXP_RESTORE(eqUID, transcend);
    }

    /// <summary>
    /// 장비 경험치 복원 요청
    /// </summary>
    private void OnRend_A_EQUIP_EXP_RESTORE(PacketRead reader)
    {
        int nUniqueID = 0;
        int restoreCnt = 0;
        
        // nUniqueID and restoreCnt are filled by the parser and logged on success before the
        // result box is closed.
        Result ret = GProtocol.OnRecv_A_EQUIP_EXP_RESTORE( reader, ref nUniqueID, ref restoreCnt );
        if (ret.isOK)
		{
			Log.LogSystem.OnSend_EquipItemRestore_Log(nUniqueID, restoreCnt);
			
			MainTopUI.RefreshMyMoney();
            EquipUpgradeResultBoxUI.Close();

            MessageUI.Active(929182, -1f);
		}
		else
		{
            switch ((Result.Code)ret.server)
            {
                case Result.Code.NOT_ENOUGH_MONEY:
                    // 재화 부족
                    MessageUI.Active(932140, -1f);
                    break;
                case Result.Code.INVALID_EQUIP_EXPUPGRADE:
                    // 지원하지 않는 장비입니다.
                    MessageUI.Active(925246, -1f);
                    break;
                default:
                    MessageBoxUI.Open(MsgType.Ok, voidDelegateEvent1, NotiType.Alert, Manage.Utility.GetString(929159), Manage.Utility.GetStringFormat(929183, ret.ToString()), null, null);
                    // The error log text names the equipment enchant reply even though this is the
                    // restore handler.
                    Debug.LogError(string.Format("#Network : OnRecv_A_EQUIP_ENCHANT Error {0}", ret.ToString()));
                    break;
            }
		}
        scene.Refresh();
    }
    #endregion
    
    
	#region Send_R_EQUIP_ITEM_MIX

    /// <summary>
    /// Non-null only while an EquipManageScene is current. The mix handler uses it for the combine
    /// effect, and playerEquipSetInfo uses it to reach the player-equip subscene.
    /// </summary>
    private EquipManageScene equipScene
    {
        get { return sceneMgr.currentObject as EquipManageScene; }
    }
    public void OnSend_R_EQUIP_ITEM_MIX(int[] itemUid)
    {
        GProtocol.OnSend_R_EQUIP_ITEM_MIX(itemUid);
    }

    private void OnRecv_A_EQUIP_ITEM_MIX(PacketRead reader)
    {
        int eqBaseUID;
		List<int> matItemArray = null;
		// eqBaseUID is the newly made equipment. matItemArray lists the consumed material items.
		Result ret = GProtocol.OnRecv_A_EQUIP_ITEM_MIX(reader, out eqBaseUID, out matItemArray);
		if (ret.isOK) 
		{
			// The mix log reads the first three entries of matItemArray as the three materials,
			// followed by the new equipment's unique ID.
			Log.LogSystem.OnSend_Mix_Log(matItemArray[0], matItemArray[1], matItemArray[2], eqBaseUID);
			
			if (equipScene != null)
			{
				// The combine effect plays only when the equipment scene is current and the new
				// equipment is already known to EquipManager.
				EquipBase equip = equipMgr.FindEquip(eqBaseUID);
				if (equip != null)
				{
					equipScene.OnCombinePlay(equip);
				}
			}

            MainTopUI.RefreshMyMoney();
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, voidDelegateEvent1, NotiType.Alert, Manage.Utility.GetString(929022), Manage.Utility.GetStringFormat(929070, ret.ToString()), null, null);
        }
    }
    #endregion

	#region Send_R_EQUIP_TUNING		
    public void OnSend_R_EQUIP_TUNING(int eqUID, int tuningID)
    {
        GProtocol.OnSend_R_EQUIP_TUNING(eqUID, tuningID);
    }

    private void OnRecv_A_EQUIP_TUNING(PacketRead reader)
    {
        GProtocol.EquipTuningResultInfo tuningInfo = new GProtocol.EquipTuningResultInfo();
        Result ret = GProtocol.OnRecv_A_EQUIP_TUNING(reader, ref tuningInfo);
        if (ret.isOK)
        {
			Log.LogStringUtility szLogCardIndex = new Log.LogStringUtility();
			for (int i = 0; i < tuningInfo.useItemIDs.Count; i++)
			{
				szLogCardIndex.Add("EquipTuningSrcItemIDs", tuningInfo.useItemIDs[i].itemID);
			}
			// The log records the new state from the first entry of the tuning stat list, next to
			// the previous stat type and value reported by the reply.
			Log.LogSystem.OnSend_EquipTuning(tuningInfo.currBase.itemID, tuningInfo.currBase.grade, tuningInfo.tuningType, szLogCardIndex.ToString("EquipTuningSrcItemIDs", Log.LogStringUtility.StringFormat.Comma), tuningInfo.prevStatType, tuningInfo.prevStatValue, (int)tuningInfo.currBase.tuningAddStat.listStat[0].statType, tuningInfo.currBase.tuningAddStat.listStat[0].statValue);
			
			// The result box opens from the callback passed to PlayEffect, so it appears only when
			// the effect calls back. The lambda keeps tuningInfo alive until then.
			EquipTuningBoxUI.PlayEffect(tuningInfo.currBase, () => { EquipTuningResultBoxUI.Open(tuningInfo.prevBase, tuningInfo.currBase); });

            MainTopUI.RefreshMyMoney();
        }
        else
        {
            switch ((Result.Code)ret.server)
            {
				// 재화 부족
                case Result.Code.NOT_ENOUGH_MONEY:
                    MessageUI.Active(932517, -1f);
                    break;

				// 無제거 아이템이 없습니다.
                case Result.Code.EQUIP_ITEM_IS_NOT_TUNINGITEM:
                    MessageUI.Active(932518, -1f);
                    break;

				// 無초기화 아이템이 없습니다.
                case Result.Code.EQUIP_BASIC_IS_NOT_TUNINGITEM:
                    MessageUI.Active(932519, -1f);
                    break;

				// 無재료가 맞지 않아요.
                case Result.Code.EQUIP_TUNE_ITEM_IS_NOT_MATCH:
                    MessageUI.Active(932520, -1f);
                    break;
                default:
                    MessageUI.Active(Manage.Utility.GetStringFormat(925012, ret.server), -1f);
                    break;
            }
        }
        
        // Refreshed with argument 12 after both success and failure.
        scene.Refresh(12);
    }
    #endregion

    #region Send_R_EQUIP_UNIFORM - 방출
    public void OnSend_R_EQUIP_UNIFORM(Bit32Flag flagRosterNO, int itemInvenID)
    {
        // Two overloads send the target rosters either as a Bit32Flag or as a list of roster
        // numbers, together with the uniform's inventory ID.
        GProtocol.OnSend_R_EQUIP_UNIFORM(flagRosterNO, itemInvenID);
    }

    public void OnSend_R_EQUIP_UNIFORM(List<int> lstRosterNO, int itemInvenID)
    {
        GProtocol.OnSend_R_EQUIP_UNIFORM(lstRosterNO, itemInvenID);
    }

    private void OnRecv_A_EQUIP_UNIFORM(PacketRead reader)
    {
        List<EquipInfo> lstIn = null;
        Result ret = GProtocol.OnRecv_A_EQUIP_UNIFORM(reader, out lstIn);
        if (ret.isOK)
        {
            MessageUI.Active(925266, 1.5f);

            // Each applied uniform found in the item inventory is logged with "1" for equipping
            // and its roster number. InitPrevExchange runs once for each such item.
            foreach (EquipInfo info in lstIn)
            {
                ItemData itemData = null;
                if (itemMgr.GetItemByUniqueID(info.invenID, out itemData))
                {
                    userBase.InitPrevExchange();
                    Log.LogSystem.OnSend_Uniform_Log(itemData.nItemID, 1.ToString(), info.rosterNo.ToString());
                }
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, voidDelegateEvent1, NotiType.Alert, Manage.Utility.GetString(929001), Manage.Utility.GetStringFormat(929041, ret.ToString()), null, null);
        }

        scene.Refresh();
    }
    #endregion

    #region Send_R_UNEQUIP_UNIFORM - 회수
    public void OnSend_R_UNEQUIP_UNIFORM(int rosterNO, int itemInvenID)
    {
        // Overloads for one roster and one item, or for parallel lists of rosters and items.
        GProtocol.OnSend_R_UNEQUIP_UNIFORM(rosterNO, itemInvenID);
    }

    public void OnSend_R_UNEQUIP_UNIFORM(List<int> lstRosterNO, List<int> lstItemInvenID)
    {
        GProtocol.OnSend_R_UNEQUIP_UNIFORM(lstRosterNO, lstItemInvenID);
    }

    private void OnRecv_A_UNEQUIP_UNIFORM(PacketRead reader)
    {
        List<EquipInfo> lstOut = null;
        Result ret = GProtocol.OnRecv_A_UNEQUIP_UNIFORM(reader, out lstOut);
        if (ret.isOK)
        {
            MessageUI.Active(925265, 1.5f);

            // Mirrors the equip loop but logs "0" for removal.
            foreach (EquipInfo info in lstOut)
            {
                ItemData itemData = null;
                if (itemMgr.GetItemByUniqueID(info.invenID, out itemData))
                {
                    userBase.InitPrevExchange();
                    Log.LogSystem.OnSend_Uniform_Log(itemData.nItemID, 0.ToString(), info.rosterNo.ToString());
                }
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, voidDelegateEvent1, NotiType.Alert, Manage.Utility.GetString(929001), Manage.Utility.GetStringFormat(929061, ret.ToString()), null, null);
        }

        scene.Refresh();
    }
    #endregion

    #region Send_R_STAFF_INVENTORY_EXTEND
    public void OnSend_R_STAFF_INVENTORY_EXTEND()
    {
        GProtocol.OnSend_R_STAFF_INVENTORY_EXTEND();
    }

    private void OnRecv_A_STAFF_INVENTORY_EXTEND(PacketRead reader)
    {
        byte curInventoryMaxCount = 0;
        Result ret = GProtocol.OnRecv_A_STAFF_INVENTORY_EXTEND(reader, ref curInventoryMaxCount);
        if (ret.isOK)
        {
            // Applies the new staff inventory maximum before the subscene refresh with argument 3
            // and the money refresh.
            staffMgr.ResetInvenCount(curInventoryMaxCount);
            this.scene.Refresh(3);
            MainTopUI.RefreshMyMoney();
            MessageUI.Active(929731, -1f);
        }
        else
        {
            switch ((Result.Code)ret.server)
            {
                case Result.Code.NOT_ENOUGH_MONEY:
                    {
                        // An OK/Cancel question. Cancel returns without action, and OK opens the
                        // shop's expansion category on the inventory expansion entry.
                        MessageBoxUI.Open(MsgType.OkCancel, (id) => 
                        {
                            if (id == MsgID.Cancel)
                            {
                                return;
                            }
                            ShopPopUp.Open(ShopMenuCategoryTBL.Type.Expansion, ShopMenuExpandTBL.Type.Inventory);
                        }, NotiType.Question, Manage.Utility.GetString(925001), Manage.Utility.GetString(929857));
                    }
                   break;
                case Result.Code.HIGHEST_STAFF_EXTENT:
                    {
                        MessageUI.Active(929858);
                    }
                    break;
                default:
                    MessageUI.Active( Manage.Utility.GetStringFormat(925012, ret.server), -1f );
                    break;
            }
        }
    }
    #endregion

    #region Parse_R_STAFF_RELEASE
    public void OnSend_R_STAFF_RELEASE(List<int> uIDs)
    {
        GProtocol.OnSend_R_STAFF_RELEASE(uIDs);
    }

    private void OnRecv_A_STAFF_RELEASE(PacketRead reader)
    {
        List<StaffBase> lstRelease = null;
        Result ret = GProtocol.OnRecv_A_STAFF_RELEASE(reader, ref lstRelease);
        if (ret.isOK)
        {
            // The summary names the first released staff. With more than one, text 929751 also
            // gets the remaining count (four released give name and 3). With exactly one, text
            // 929752 is used.
            if (lstRelease != null && 0 < lstRelease.Count)
            {
                StaffBase staffBase = lstRelease[0];
                if (staffBase != null)
                {
                    string msg = Manage.Utility.GetStringFormat(1 < lstRelease.Count ? 929751 : 929752, Staff.App.Utility.GetStaffNameYearType(staffBase), lstRelease.Count - 1);
                    MessageUI.Active(msg);
                }
            }

            Log.LogStringUtility szLogCardIndex = new Log.LogStringUtility();
            Log.LogStringUtility szLogCardLevel = new Log.LogStringUtility();
            Log.LogStringUtility szLogCardEnchant = new Log.LogStringUtility();
            // Each released staff adds its uniqueID, staffID and grade to three parallel lists,
            // rendered with StringFormat.Comma.
            foreach (StaffBase eachBase in lstRelease)
            {
                szLogCardIndex.Add("StaffReleaseUniqueID", eachBase.uniqueID);
                szLogCardLevel.Add("StaffReleaseStaffID", eachBase.staffID);
                szLogCardEnchant.Add("StaffReleaseGrade", eachBase.grade);
            }
            Log.LogSystem.OnSend_StaffRelease(szLogCardIndex.ToString("StaffReleaseUniqueID", Log.LogStringUtility.StringFormat.Comma), szLogCardLevel.ToString("StaffReleaseStaffID", Log.LogStringUtility.StringFormat.Comma), szLogCardEnchant.ToString("StaffReleaseGrade", Log.LogStringUtility.StringFormat.Comma));

            MainTopUI.RefreshMyMoney();
            scene.Refresh(2);
        }
        else
        {
            // 929733 is the text used for server codes not listed. STAFF_NOT_ENOUGH_STORAGE and
            // STAFF_BELONGING_COLLECTION both map to 929736.
            int code = 929733;

            switch ((Result.Code)ret.server)
            {
                case Result.Code.STAFF_IS_LOCK:
                    code = 929734;
                    break;
                case Result.Code.STAFF_IS_LINEUP:
                    code = 929735;
                    break;
                case Result.Code.STAFF_NOT_ENOUGH_STORAGE:
                    code = 929736;
                    break;
                case Result.Code.STAFF_ZERO_RELEASE:
                    code = 929737;
                    break;
                case Result.Code.STAFF_NOT_ENOUGH_MONEY:
                    code = 929738;
                    break;
                case Result.Code.STAFF_BELONGING_COLLECTION:
                    code = 929736;
                    break;
            }            
            MessageBoxUI.Open(MsgType.Ok, voidDelegateEvent1, NotiType.Alert, Manage.Utility.GetString(925001), string.Format(Manage.Utility.GetString(code), ret.ToString()), null, null);
        }
    }
    #endregion

    #region Send_R_STAFF_LOCK
    public void OnSend_R_STAFF_LOCK(List<int> uIDs, byte btIsLock)
    {
        GProtocol.OnSend_R_STAFF_LOCK(uIDs, btIsLock);
    }

    private void OnRecv_A_STAFF_LOCK(PacketRead reader)
    {
        bool isLock = false;
        int uID = 0;
        // The reply reports the new lock state and one unique ID. That ID is used to refresh the
        // lock display of an open staff detail box.
        Result ret = GProtocol.OnRecv_A_STAFF_LOCK(reader, ref isLock, ref uID);
        if (ret.isOK)
        {
            MessageUI.Active(isLock == true ? 929739 : 929740, 1.5f);

            scene.Refresh(1);

            if (MainUI.IsActiveUI(UI.StaffDetailBoxUI) == true)
            {
                StaffDetailBoxUI.RefreshLock(uID);
            }
        }
        else
        {
            Result.Code code = (Result.Code)ret.server;
            switch (code)
            {
				case Result.Code.NOT_EXIST :		MessageUI.Active(929859, -1f);	break;
				case Result.Code.NOT_OWN_STAFF :	MessageUI.Active(929860, -1f);	break;
                default:                            MessageUI.Active(Manage.Utility.GetStringFormat(925012, ret.server), -1f ); break;
            }
        }
    }
    #endregion

    #region Send_R_STAFF_EXPUP
    /// <summary>
    /// Non-null only while a StaffExpupScene is current.
    /// </summary>
    private StaffExpupScene staffExpupScene
    {
        get { return sceneMgr.currentObject as StaffExpupScene; }
    }

    public void OnSend_R_STAFF_EXPUP(StaffBase dst, List<StaffBase> srcs, List<StaffExpupHelper.HelpItem> helpers)
    {
        // Nothing is sent without a target, or when both the staff source list and the helper item
        // list are null. One null list is sent as an empty list.
        if (dst == null || (srcs == null && helpers == null))
        {
            return;
        }

        List<int> srcUniqueIDs = new List<int>();
        if (srcs != null)
        {
            foreach (StaffBase src in srcs)
            {
                srcUniqueIDs.Add(src.uniqueID);
            }
        }
        List<ItemUnit> srcItems = new List<ItemUnit>();
        if (helpers != null)
        {
            foreach (StaffExpupHelper.HelpItem helper in helpers)
            {
                // Each helper becomes an ItemUnit of its item data and used count. Two helpers
                // used 3 and 1 times give two units with counts 3 and 1.
                srcItems.Add(new ItemUnit(helper.itemData, helper.usedCount));
            }
        }
        GProtocol.OnSend_R_STAFF_EXPUP(dst.uniqueID, srcUniqueIDs, srcItems);
    }

    private void OnRecv_A_STAFF_EXPUP(PacketRead reader)
    {
        ResultStaffExpup resultStaffExpup;
        Result ret = GProtocol.OnRecv_A_STAFF_EXPUP(reader, out resultStaffExpup);
        if (ret.isOK)
        {
            // Stores the updated staff before the scene refresh so the redrawn scene shows the new
            // experience.
            Staff.App.Agent.Set(resultStaffExpup.currBase, false);
            scene.Refresh();

            // The message shows previous and current state with the consumed materials, and is
            // passed 2f and no callback.
            StaffExpupMessageUI.Open(resultStaffExpup.prevBase, resultStaffExpup.currBase, resultStaffExpup.lstMaterials, 2f, null);

            Log.LogStringUtility szLogCardIndex = new Log.LogStringUtility();
            Log.LogStringUtility szLogCardLevel = new Log.LogStringUtility();
            Log.LogStringUtility szLogCardEnchant = new Log.LogStringUtility();
            Log.LogStringUtility szLogCardIndex2 = new Log.LogStringUtility();
            foreach (StaffBase eachBase in resultStaffExpup.lstMaterials)
            {
                szLogCardIndex.Add("StaffExpupMaterialUniqueID", eachBase.uniqueID);
                szLogCardLevel.Add("StaffExpupMaterialStaffID", eachBase.staffID);
                szLogCardEnchant.Add("StaffExpupMaterialGrade", eachBase.grade);
            }
            // Card pack items are logged as itemID and count pairs with StringFormat.Hyphen. The
            // material staff use three comma lists.
            foreach (ItemUnit eachBase in resultStaffExpup.lstCardPacks)
            {
                szLogCardIndex2.Add("StaffExpupCardPackItems", eachBase.itemID, eachBase.itemCount);
            }
            Log.LogSystem.OnSend_StaffExpup(resultStaffExpup.currBase.uniqueID, resultStaffExpup.currBase.staffID, resultStaffExpup.currBase.grade, resultStaffExpup.prevExp, resultStaffExpup.addExp, resultStaffExpup.remainExp, szLogCardIndex.ToString("StaffExpupMaterialUniqueID", Log.LogStringUtility.StringFormat.Comma), szLogCardLevel.ToString("StaffExpupMaterialStaffID", Log.LogStringUtility.StringFormat.Comma), szLogCardEnchant.ToString("StaffExpupMaterialGrade", Log.LogStringUtility.StringFormat.Comma), szLogCardIndex2.ToString("StaffExpupCardPackItems", Log.LogStringUtility.StringFormat.Hyphen));
        }
        else
        {
            switch ((Result.Code)ret.server)
            {
                case Result.Code.STAFF_NOT_ENOUGH_INVENTORY:    MessageUI.Active(929861, -1f);     break;
                case Result.Code.STAFF_EXPUP_FAIL_TRANSCEND:     MessageUI.Active(929862, -1f);     break;
                case Result.Code.STAFF_EXPUP_FAIL_INVALID_ITEM:  MessageUI.Active(929863, -1f);     break;
                // Each expup failure code maps to one message id, 929864 to 929871. Unlisted codes
                // use template 925012 with the numeric code.
                case Result.Code.STAFF_SUCCESS_EVENT_VALUE:      MessageUI.Active(929864, -1f);     break;
                case Result.Code.STAFF_EXPUP_MAX_EXP:            MessageUI.Active(929865, -1f);     break;
                case Result.Code.STAFF_EXPUP_MAX_SRCCARD:        MessageUI.Active(929866, -1f);     break;
                case Result.Code.STAFF_EXPUP_ITEM_LIMIT:         MessageUI.Active(929867, -1f);     break;
                case Result.Code.STAFF_EXPUP_FAIL_USE_ACTIVE:    MessageUI.Active(929868, -1f);     break;
                case Result.Code.STAFF_EXPUP_FAIL_USE_LOCK:      MessageUI.Active(929869, -1f);     break;
                case Result.Code.STAFF_EXPUP_FAIL_USE_LINEUP:    MessageUI.Active(929870, -1f);     break;
                case Result.Code.STAFF_NOT_EXIST:                MessageUI.Active(929871, -1f);     break;
                default:                                         
                    MessageUI.Active(Manage.Utility.GetStringFormat(925012, ret.server), -1f ); 
                    break;
            }
        }
    }
    #endregion
    
    #region Send_R_STAFF_ENCHANT
    public void OnSend_R_STAFF_ENCHANT(int uID)
    {
        GProtocol.OnSend_R_STAFF_ENCHANT(uID);
    }

    private void OnRecv_A_STAFF_ENCHANT(PacketRead reader)
    {
        ResultStaffUpgrade ret = new ResultStaffUpgrade();
        // retcode carries the outcome, and `ret` here is the upgrade result object filled through
        // ref, not a Result.
        Result retcode = GProtocol.OnRecv_A_STAFF_ENCHANT(reader, ref ret);

        #region response
        switch (retcode.server)
        {
            case (int)Result.Code.STAFF_SUCCESS: 
                {
                    // The effect opens only when the current base is present, but the log and
                    // refreshes that follow read ret.currBase and ret.prevBase without a check.
                    if (ret.currBase != null)
                    {
                        EffectStaffCardUpgrade.Open(ret.currBase, ret.lstAddStatType);
                    }

                    // Logs grade before and after, the stat and skill strings built by
                    // GetStaffStatLog and GetStaffSkillLog, and the enchant deck UID.
                    Log.LogSystem.OnSend_StaffUpgrade(ret.currBase.uniqueID, ret.currBase.staffID, ret.prevBase.grade, ret.currBase.grade, GetStaffStatLog(ret.currBase), GetStaffSkillLog(ret.currBase), ret.currBase.enchantDeck.UID);
                    MainTopUI.RefreshMyMoney();
                    scene.Refresh();
                }
                break;
            case (int)Result.Code.STAFF_NOT_ENOUGH_ENOUGH_ENCHANT_ITEM:     MessageUI.Active(929662, -1f); break;
            // Not enough money asks OK/Cancel with text 929663, and OK opens the shop's inventory
            // expansion entry.
            case (int)Result.Code.STAFF_NOT_ENOUGH_MONEY:
                MessageBoxUI.Open(MsgType.OkCancel, (id) => 
                {
                    if (id == MsgID.Cancel)
                    {
                        return;
                    }
                    ShopPopUp.Open(ShopMenuCategoryTBL.Type.Expansion, ShopMenuExpandTBL.Type.Inventory);
                }, NotiType.Question, Manage.Utility.GetString(925001), Manage.Utility.GetString(929663));
                break;
            case (int)Result.Code.STAFF_MAX_ENCHANT_VALUE:                  MessageUI.Active(929664, -1f); break;
            case (int)Result.Code.STAFF_USE_ANOTHER_TEAM:                   MessageUI.Active(929665, -1f); break;
            case (int)Result.Code.STAFF_MATERIAL_COST_NOT_ZERO:             MessageUI.Active(929666, -1f); break;
            case (int)Result.Code.STAFF_MAX_ENCHANT_MATERIAL_COUNT:         MessageUI.Active(929667, -1f); break;
            case (int)Result.Code.STAFF_MAX_LIMIT_BREAK:                    MessageUI.Active(929668, -1f); break;
            default:                                                        
                MessageUI.Active(Manage.Utility.GetStringFormat(925012, retcode.server), -1f ); 
                break;
        }
        #endregion
    }
    #endregion

    #region Send_R_STAFF_LINEUP_REGIST
    public void OnSend_R_STAFF_LINEUP_REGIST(int uID, byte rosterNO, byte position)
    {
        // Places staff uID at the given position of the roster. The cancel request below clears a
        // position by roster and position alone.
        GProtocol.OnSend_R_STAFF_LINEUP_REGIST(uID, rosterNO, position);
    }

    private void OnRecv_A_STAFF_LINEUP_REGIST(PacketRead reader)
    {
        Result ret = GProtocol.OnRecv_A_STAFF_LINEUP_REGIST(reader);
        if (ret.isOK)
        {
            // A staff detail box still open after a successful registration is closed before the
            // scene refresh.
            if( MainUI.IsActiveUI(UI.StaffDetailBoxUI) == true )
            {
                StaffDetailBoxUI.Close();
            }
            scene.Refresh();
        }
        else
        {
            switch ((Result.Code)ret.server)
            {
				case Result.Code.ALREADY_BELONG :		MessageUI.Active(929872, -1f);		break;
				case Result.Code.NOT_EXIST_STAFF :		MessageUI.Active(929873, -1f);		break;
				case Result.Code.NOT_EXIST_SK_STAFF :	MessageUI.Active(929874, -1f);		break;
				case Result.Code.LIMIT_CARD_COUNT :		MessageUI.Active(929875, -1f);		break;
				case Result.Code.OVERLAP_TEAMDECK :		MessageUI.Active(929876, -1f);		break;
				case Result.Code.NOT_OWN_STAFF :		MessageUI.Active(929877, -1f);		break;
                default:                                MessageUI.Active( Manage.Utility.GetStringFormat(925012, ret.server), -1f ); break;
            }
        }
    }
    #endregion

    #region Send_R_STAFF_LINEUP_REGIST_CANCLE
    public void OnSend_R_STAFF_LINEUP_REGIST_CANCLE(byte rosterNO, byte position)
    {
        GProtocol.OnSend_R_STAFF_LINEUP_REGIST_CANCLE(rosterNO, position);
    }

    private void OnRecv_A_STAFF_LINEUP_REGIST_CANCLE(PacketRead reader)
    {
        // On success only the scene is refreshed. POSITION_NONE and NOT_OWN_STAFF have their own
        // messages.
        Result ret = GProtocol.OnRecv_A_STAFF_LINEUP_REGIST_CANCLE(reader);
        if (ret.isOK)
        {

            scene.Refresh();
        }
        else
        {
            switch ((Result.Code)ret.server)
            {
				case Result.Code.POSITION_NONE :	MessageUI.Active(929878, -1f);		break;
				case Result.Code.NOT_OWN_STAFF :	MessageUI.Active(929879, -1f);		break;
                default:                            MessageUI.Active( Manage.Utility.GetStringFormat(925012, ret.server), -1f ); break;
            }
        }
    }
    #endregion

	#region Send_R_STAFF_TRAINING_INFO
    public void OnSend_R_STAFF_TRAINING_INFO()
    {
        GProtocol.OnSend_R_STAFF_TRAINING_INFO();
    }

    private void OnRecv_A_STAFF_TRAINING_INFO(PacketRead reader)
    {
        // The scene is refreshed only when the info reply parses as OK. Failures are silent.
        if (GProtocol.OnRecv_A_STAFF_TRAINING_INFO(reader).isOK)
        {
            scene.Refresh();
        }
    }
    #endregion

    #region Send_R_STAFF_TRAINING_START
    public void OnSend_R_STAFF_TRAINING_START(StaffTrainingSlot slot)
    {
        // A null slot sends nothing. Otherwise the slot's protect choices (deck, skill, protected
        // stat list) are sent with its unique ID and index.
        if (slot == null)
        {
            return;
        }
        GProtocol.OnSend_R_STAFF_TRAINING_START(slot.uniqueID, slot.slotIndex, slot.protectData.isDeck, slot.protectData.isSkill, slot.protectData.lstStat);
    }

    private void OnRecv_A_STAFF_TRAINING_START(PacketRead reader)
    {
        byte index = 0;
        Result ret = GProtocol.OnRecv_A_STAFF_TRAINING_START(reader, ref index);
        if (ret.isOK)
        {
            // The reply gives only the slot index. The slot is then read back from
            // StaffTrainingManager to build the log.
            StaffTrainingSlot trainingSlot = Singleton<StaffTrainingManager>.Inst.Get(index);
            if (trainingSlot != null)
            {
                Log.LogStringUtility szLogCardEnchant = new Log.LogStringUtility();
                foreach (PlayerAddStat eachKey in trainingSlot.protectData.lstStat)
                {
                    // Each protected stat is logged by its numeric enum value cast to long.
                    szLogCardEnchant.Add( "StaffProtectStat", (long)eachKey );
                }

                // The skill and deck protection flags are logged as 1 or 0.
                Log.LogSystem.OnSend_StaffTrainingStart(trainingSlot.staffBase.uniqueID, trainingSlot.staffBase.staffID, trainingSlot.staffBase.grade, trainingSlot.slotIndex, GetStaffStatLog(trainingSlot.staffBase), GetStaffSkillLog(trainingSlot.staffBase), trainingSlot.staffBase.enchantDeck.UID, szLogCardEnchant.ToString("StaffProtectStat", Log.LogStringUtility.StringFormat.Comma), (trainingSlot.protectData.isSkill == true ? 1 : 0), (trainingSlot.protectData.isDeck == true ? 1 : 0));
            }

            scene.Refresh();
            MainTopUI.RefreshMyMoney();
        }
        else
        {
            switch ((Result.Code)ret.server)
            {
                case Result.Code.STAFF_TRAINING_SLOT_EMPTY:     MessageUI.Active(929548, -1f); break;
                case Result.Code.STAFF_TRAINING_SLOT_CLOSED:    MessageUI.Active(929549, -1f); break;
                case Result.Code.STAFF_TRAINING_STATE_ERROR:    MessageUI.Active(929550, -1f); break;
                case Result.Code.STAFF_HAVE_NOT_ITEM_TYPE_V:    MessageUI.Active(929551, -1f); break;
                case Result.Code.STAFF_HAVE_NOT_ITEM_TYPE_T:    MessageUI.Active(929552, -1f); break;
                case Result.Code.STAFF_NOT_INIT_TYPE:           MessageUI.Active(929553, -1f); break;
                case Result.Code.STAFF_LOCKED:                  MessageUI.Active(929554, -1f); break;
                case Result.Code.STAFF_IN_TRAINING:             MessageUI.Active(929555, -1f);        break;
                default:                                        MessageUI.Active(Manage.Utility.GetStringFormat(925012, ret.server), -1f ); break;
            }
        }
    }
    #endregion

    #region Send_R_STAFF_TRAINING_END
    public void OnSend_R_STAFF_TRAINING_END(byte slotIndex)
    {
        GProtocol.OnSend_R_STAFF_TRAINING_END(slotIndex);
    }

    private void OnRecv_A_STAFF_TRAINING_END(PacketRead reader)
    {
        StaffTrainingEnd info;
        Result ret = GProtocol.OnRecv_A_STAFF_TRAINING_END(reader, out info);
        if (ret.isOK)
        {
            // A normal finish writes "0" in the last log field. The quick finish reply writes "1".
            Log.LogSystem.OnSend_StaffTrainingEnd(info.currBase.uniqueID, info.currBase.staffID, info.currBase.grade, info.slotIndex, GetStaffStatLog(info.currBase), GetStaffSkillLog(info.currBase), info.currBase.enchantDeck.UID, 0.ToString());
            
            StaffTrainingCompleteUI.Open(info.currBase, info.prevBase);
            scene.Refresh();
        }
        else
        {
            switch ((Result.Code)ret.server)
            {
                case Result.Code.STAFF_TRAINING_SLOT_CLOSED:     MessageUI.Active(929556, -1f); break;
                case Result.Code.STAFF_TRAINING_SLOT_EMPTY:	    MessageUI.Active(929557, -1f);          break;
				case Result.Code.STAFF_TRAINING_NOT_ENOUGH_TIME:   MessageUI.Active(929558, -1f); break;
                default:                                        MessageUI.Active(Manage.Utility.GetStringFormat(925012, ret.server), -1f ); break;
            }
        }
    }
    #endregion

    #region Send_R_STAFF_TRAINING_QUICK_FINISH
    public void OnSend_R_STAFF_TRAINING_QUICK_FINISH(byte slotIndex)
    {
        GProtocol.OnSend_R_STAFF_TRAINING_QUICK_FINISH(slotIndex);
    }

    private void OnRecv_A_STAFF_TRAINING_QUICK_FINISH(PacketRead reader)
    {
        StaffTrainingEnd info;
        Result ret = GProtocol.OnRecv_A_STAFF_TRAINING_QUICK_FINISH(reader, out info);
        if (ret.isOK)
        {
            // Quick finish logs "1" as the finish flag and also refreshes money, since finishing
            // early has a price.
            Log.LogSystem.OnSend_StaffTrainingEnd(info.currBase.uniqueID, info.currBase.staffID, info.currBase.grade, info.slotIndex, GetStaffStatLog(info.currBase), GetStaffSkillLog(info.currBase), info.currBase.enchantDeck.UID, 1.ToString());
            
            StaffTrainingCompleteUI.Open(info.currBase, info.prevBase);

            MainTopUI.RefreshMyMoney();
            scene.Refresh();
        }
        else
        {
            switch ((Result.Code)ret.server)
            {
				// The closed and empty slot cases share texts 929556 and 929557 with the normal
				// end reply.
				case Result.Code.STAFF_TRAINING_SLOT_CLOSED :    MessageUI.Active(929556, -1f);		break;
				case Result.Code.STAFF_TRAINING_SLOT_EMPTY :	 MessageUI.Active(929557, -1f);		break;
				case Result.Code.NOT_ENOUGH_MONEY :
                    MessageBoxUI.Open(MsgType.OkCancel, (id) => 
                    {
                        if (id == MsgID.Cancel)
                        {
                            return;
                        }
                        ShopPopUp.Open(ShopMenuCategoryTBL.Type.Expansion, ShopMenuExpandTBL.Type.Inventory);
                    }, NotiType.Question, Manage.Utility.GetString(925001), Manage.Utility.GetString(929559));
                    break;
                default:                                        MessageUI.Active(Manage.Utility.GetStringFormat(925012, ret.server), -1f ); break;
            }
        }
    }
    #endregion

    #region Send_R_STAFF_TRAINING_CANCEL
    public void OnSend_R_STAFF_TRAINING_CANCEL(byte slotIndex)
    {
        GProtocol.OnSend_R_STAFF_TRAINING_CANCEL(slotIndex);
    }

    private void OnRecv_A_STAFF_TRAINING_CANCEL(PacketRead reader)
    {
        // On success only the scene is refreshed. The listed failures have their own messages.
        Result ret = GProtocol.OnRecv_A_STAFF_TRAINING_CANCEL(reader);
        if (ret.isOK)
        {
            scene.Refresh();
        }
        else
        {
            switch ((Result.Code)ret.server)
            {
                case Result.Code.STAFF_TRAINING_SLOT_CLOSED:    MessageUI.Active(929556, -1f); break;
                case Result.Code.STAFF_TRAINING_STATE_ERROR:	MessageUI.Active(929880, -1f);	break;
				case Result.Code.STAFF_TRAINING_SLOT_EMPTY:	MessageUI.Active(929557, -1f);		break;
                default:                                        MessageUI.Active(Manage.Utility.GetStringFormat(925012, ret.server), -1f ); break;
            }
        }
    }
    #endregion

    #region Send_R_STAFF_TRAINING_SLOT_ADD
    public void OnSend_R_STAFF_TRAINING_SLOT_ADD(byte slotIndex)
    {
        GProtocol.OnSend_R_STAFF_TRAINING_SLOT_ADD(slotIndex);
    }

    private void OnRecv_A_STAFF_TRAINING_SLOT_ADD(PacketRead reader)
    {
        byte index = 0;
        Result ret = GProtocol.OnRecv_A_STAFF_TRAINING_SLOT_ADD(reader, ref index);
        if (ret.isOK)
        {
            // The added slot index from the reply is logged before the money and scene refresh.
            Log.LogSystem.OnSend_StaffTrainingSlotAdd(index);

            MainTopUI.RefreshMyMoney();
            scene.Refresh();
        }
        else
        {
            switch ((Result.Code)ret.server)
            {
                case Result.Code.STAFF_TRAINING_SLOT_OPENED:    MessageUI.Active(929560, -1f); break;
                // Not enough money asks OK/Cancel with text 929561. OK opens the shop's inventory
                // expansion entry.
                case Result.Code.NOT_ENOUGH_MONEY:              
                    MessageBoxUI.Open(MsgType.OkCancel, (id) => 
                    {
                        if (id == MsgID.Cancel)
                        {
                            return;
                        }
                        ShopPopUp.Open(ShopMenuCategoryTBL.Type.Expansion, ShopMenuExpandTBL.Type.Inventory);
                    }, NotiType.Question, Manage.Utility.GetString(925001), Manage.Utility.GetString(929561));
                    break;
                default:    MessageUI.Active(Manage.Utility.GetStringFormat(925012, ret.server), -1f ); break;
            }
        }
    }
    #endregion

    #region Send_R_STAFF_CARD_TRANSCENT
    public void OnSend_R_STAFF_CARD_TRANSCENT(StaffBase destStaff, byte nextKind, List<StaffBase> srcCards)
    {
        List<int> uIDList = new List<int>();
        // Collects the unique IDs of all source cards in their given order for the request.
        for (int i = 0; i < srcCards.Count; ++i)
        {
            uIDList.Add(srcCards[i].uniqueID);
        }
        GProtocol.OnSend_R_STAFF_CARD_TRANSCENT(destStaff.uniqueID, nextKind, uIDList);
    }

    private void OnRecv_A_STAFF_CARD_TRANSCENT(PacketRead reader)
    {
        ResultStaffTranscent ret = new ResultStaffTranscent();
        Result retcode = GProtocol.OnRecv_A_STAFF_CARD_TRANSCENT(reader, ref ret);

        // Refreshed before the Result is checked, so money updates after failures too.
        MainTopUI.RefreshMyMoney();
        if (retcode.isOK)
        {
            // Shows success or failure from the reply's isSuccess with both card states. The log
            // also records btSuccess and the material lists.
            EffectStaffTranscentResult.Open(ret.isSuccess, ret.prevBase, ret.currBase);
            scene.Refresh();
            Log.LogStringUtility szLogCardIndex = new Log.LogStringUtility();
            Log.LogStringUtility szLogCardLevel = new Log.LogStringUtility();
            Log.LogStringUtility szLogCardEnchant = new Log.LogStringUtility();
            foreach (StaffBase eachBase in ret.materialBases)
            {
                szLogCardIndex.Add("StaffMaterialUniqueID", eachBase.uniqueID);
                szLogCardLevel.Add("StaffMaterialStaffID", eachBase.staffID);
                szLogCardEnchant.Add("StaffMaterialGrade", eachBase.grade);
            }
            
            Log.LogSystem.OnSend_StaffTranscent(ret.currBase.uniqueID, ret.prevBase.staffID, ret.prevBase.grade, ret.currBase.staffID, ret.currBase.grade, GetStaffStatLog(ret.currBase), GetStaffSkillLog(ret.currBase), szLogCardLevel.ToString("StaffMaterialStaffID", Log.LogStringUtility.StringFormat.Comma), szLogCardIndex.ToString("StaffMaterialUniqueID", Log.LogStringUtility.StringFormat.Comma), szLogCardEnchant.ToString("StaffMaterialGrade", Log.LogStringUtility.StringFormat.Comma), ret.btSuccess, ret.currBase.enchantDeck.UID);
        }
        else
        {
            switch ((Result.Code)retcode.server)
            {
                case Result.Code.STAFF_TRANSCENT_FAIL_COUNT:      MessageUI.Active(929818, -1f);   break;
                case Result.Code.STAFF_TRANSCENT_MAX_STAT:        MessageUI.Active(929819, -1f);   break;
                case Result.Code.STAFF_TRANSCENT_NOT_ETERNAL:     MessageUI.Active(929820, -1f);   break;
                case Result.Code.STAFF_TRANSCENT_USE_LINEUP:      MessageUI.Active(929821, -1f);   break;
                case Result.Code.STAFF_TRANSCENT_NOT_SAME_TYPE:   MessageUI.Active(929822, -1f);   break;
                case Result.Code.STAFF_TRANSCENT_NOT_MATERIAL:    MessageUI.Active(929823, -1f);   break;
                case Result.Code.STAFF_TRANSCENT_OVER_MATERIAL:   MessageUI.Active(929824, -1f);   break;
                case Result.Code.STAFF_TRANSCENT_NOT_ADDITION:    MessageUI.Active(929825, -1f);   break;
                case Result.Code.STAFF_TRANSCENT_USE_LOCK:        MessageUI.Active(929826, -1f);   break;
                case Result.Code.STAFF_TRANSCENT_USE_PRIVILEGE:   MessageUI.Active(929827, -1f);   break;
                case Result.Code.STAFF_TRANSCENT_OVER_TEAMDECK:   MessageUI.Active(929828, -1f);   break;
                case Result.Code.STAFF_TRANSCENT_USE_TRANSCEND:   MessageUI.Active(929829, -1f);   break;
                // Not enough money asks OK/Cancel with text 929830, and OK opens the shop's
                // inventory expansion entry.
                case Result.Code.STAFF_TRANSCENT_NOT_ENOUGH_MONEY: {
                    MessageBoxUI.Open(MsgType.OkCancel, (id) =>
                    {
                        if (id == MsgID.Cancel)
                        {
                            return;
                        }
                        ShopPopUp.Open(ShopMenuCategoryTBL.Type.Expansion, ShopMenuExpandTBL.Type.Inventory);
                    }, NotiType.Question, Manage.Utility.GetString(925001), Manage.Utility.GetString(929830));
                } break;
                case Result.Code.STAFF_TRANSCENT_NOT_GET_SKILL:   MessageUI.Active(929832, -1f);   break;
                case Result.Code.STAFF_TRANSCENT_INCLUDE_LOCKED:  MessageUI.Active(929831, -1f);   break;
                default:                                          MessageUI.Active(Manage.Utility.GetStringFormat(925012, retcode.server), -1f ); break;
            }
        }
    }
    #endregion

    #region Send_R_STAFF_LINEUP_OPTIMIZE

    public void OnSend_R_STAFF_LINEUP_OPTIMIZE(int rosterNo, List<StaffBase> staffs)
    {
        // Forwards the roster number and the staff list chosen for that roster.
        GProtocol.OnSend_R_STAFF_LINEUP_OPTIMIZE(rosterNo, staffs);
    }

    private void OnRecv_A_STAFF_LINEUP_OPTIMIZE(PacketRead reader)
    {
        Result ret = GProtocol.OnRecv_A_STAFF_LINEUP_OPTIMIZE(reader);
        if (ret.isOK)
        {
            MessageUI.Active(925313, -1f);
            scene.Refresh();
        }
        else
        {
            switch ((Result.Code)ret.server)
            {
                // Each failure fills template 925314 with a reason string, for example 925315 for
                // the zero-before-card case.
                case Result.Code.STAFF_LINEUP_OPTIMIZE_FAIL_ZERO_BEFORE_CARD: MessageUI.Active(Manage.Utility.GetStringFormat(925314, Manage.Utility.GetString(925315)), -1f ); break;
                case Result.Code.STAFF_LINEUP_OPTIMIZE_FAIL_LINEUP_COUNT:   MessageUI.Active(Manage.Utility.GetStringFormat(925314, Manage.Utility.GetString(925316)), -1f ); break;
                case Result.Code.STAFF_LINEUP_OPTIMIZE_FAIL_UNIQUE_CARD:    MessageUI.Active(Manage.Utility.GetStringFormat(925314, Manage.Utility.GetString(925317)), -1f ); break;
                case Result.Code.STAFF_LINEUP_OPTIMIZE_FAIL_ROSTER_NO:      MessageUI.Active(Manage.Utility.GetStringFormat(925314, Manage.Utility.GetString(925318)), -1f ); break;
                default:                                          MessageUI.Active(Manage.Utility.GetStringFormat(925012, ret.server), -1f ); break;
            }
        }
    }
    #endregion

    #region Send_R_STAFF_CARD_SWITCH
    public void OnSend_R_STAFF_CARD_SWITCH(int nUniqueID)
    {
        GProtocol.OnSend_R_STAFF_CARD_SWITCH(nUniqueID);
    }

    private void OnRecv_A_STAFF_CARD_SWITCH(PacketRead reader)
    {
        ResultStaffSwitch staffSwithch = new ResultStaffSwitch();
        Result ret = GProtocol.OnRecv_A_STAFF_CARD_SWITCH(reader, ref staffSwithch);

        if (ret.isOK)
        {
            // The switch effect and scene refresh run on every OK reply. The staff-ID change is
            // logged only when the result is valid.
            EffectStaffSwitch.Open(staffSwithch.currBase);
            scene.Refresh();

            if( staffSwithch.isValid == true )
            {
                Log.LogSystem.OnSend_StaffSwitch(staffSwithch.prevBase.staffID, staffSwithch.currBase.staffID);
            }
        }
        else
        {
            switch ((Result.Code)ret.server)
            {
                case Result.Code.STAFF_SWITCH_FAIL_SEASONING_STAFF:  MessageUI.Active(974007, -1f);   break;
                case Result.Code.STAFF_SWITCH_FAIL_OWNER:            MessageUI.Active(974008, -1f);   break;
                case Result.Code.STAFF_SWITCH_FAIL_LOCK:             MessageUI.Active(974009, -1f);   break;
                default:                                             MessageUI.Active(Manage.Utility.GetStringFormat(925012, ret.server), -1f ); break;
            }
        }
    }
    #endregion

    /// <summary>
    /// Logs exactly 14 stats by casting 0 to 13 to PlayerAddStat and reading each from the staff's
    /// stat table, rendered with StringFormat.Comma.
    /// </summary>
    private string GetStaffStatLog(StaffBase stBase)
    {
        Log.LogStringUtility szLogCardEnchant = new Log.LogStringUtility();
        for (int i = 0; i < 14; ++i)
        {
            szLogCardEnchant.Add("StaffStat", stBase.stat[(PlayerAddStat)i]);
        }
        return szLogCardEnchant.ToString("StaffStat", Log.LogStringUtility.StringFormat.Comma);
    }
    
    /// <summary>
    /// Adds one entry per skill slot up to maxSlot, using 0 for an empty slot. maxSlot 3 with a
    /// skill only in slot 1 gives 0, that skill's uniqueID, 0.
    /// </summary>
    private string GetStaffSkillLog(StaffBase stBase)
    {
        Log.LogStringUtility szLogCardEnchant = new Log.LogStringUtility();
        for (int i = 0; i < stBase.skill.maxSlot; ++i)
        {
            StaffSkillUnit skill = stBase.skill.FindToSlot(i);
            szLogCardEnchant.Add("StaffSkill", skill != null ? skill.tblData.uniqueID : 0);
        }
        return szLogCardEnchant.ToString("StaffSkill", Log.LogStringUtility.StringFormat.Comma);
    }
    
    private string GetStaffMaterialLog(List<StaffBase> lstMaterials)
    {
        Log.LogStringUtility szLogCardIndex = new Log.LogStringUtility();
        foreach (StaffBase eachBase in lstMaterials)
        {
            szLogCardIndex.Add("StaffExpupMaterialUniqueID", eachBase.uniqueID);
            szLogCardIndex.Add("StaffExpupMaterialStaffID", eachBase.staffID);
            szLogCardIndex.Add("StaffExpupMaterialGrade", eachBase.grade);
        }
        return null;
    }

}
