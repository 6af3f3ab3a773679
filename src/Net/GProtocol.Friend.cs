/*
 * Handles the client side of request/answer exchanges for equipment enchanting, exp restore and
 * deletion, equipment event timers, the friend system, game-mode lobby data and the shop list,
 * plus two readers that rebuild equipment state from a stream. Each OnSend method takes a
 * per-protocol lock through Packet.Lock and returns Result.Locked when that fails. Otherwise it
 * shows the waiting UI and writes fields in a fixed order. Most OnRecv methods release the same
 * lock and hide the waiting UI first, then read a result byte and, only on 0, read the payload
 * into the shared managers (equipMgr, cardMgr, itemMgr, userBase, friendMgr). Field order and
 * widths in every reader must match the sender exactly.
 */
using UnityEngine;
using System.Collections.Generic;
using Net;

namespace Net
{
public static partial class GProtocol
{
    #region Equip
    /// <summary>
    /// Reports the enchant answer through ref and out arguments. The ref arguments are written only
    /// when the result byte is 0, so on failure they keep the caller's values, while _result is
    /// reset to 0 on every path. On success _result becomes the operation byte. 1 means the piece
    /// takes a new item id, exp and transcend, and 0 means only exp and transcend change. Any other
    /// value leaves the equipment untouched but still reads the item and currency sections.
    /// </summary>
    public static Net.Result OnRecv_A_EQUIP_ENCHANT( PacketRead reader, ref EquipBase _eqBaseOrg, ref int _orgItemID, ref int _resultItemID, out byte _result )
    {
        Net.Packet.Unlock(PROTOCOL_TYPE.R_EQUIP_ENCHANT);
        WaitingUI.Active(false);

        byte btResult = reader.ReadByte();

        _result = 0;

        // A nonzero result skips the whole payload and is returned unchanged inside the Result.
        if (0 == btResult)
        {
            byte btEquipOP = reader.ReadByte();
            byte transcend = reader.ReadByte();
            int eqUID = reader.ReadInt32();
            int expNew = reader.ReadInt32();
            int itemIDNew = reader.ReadInt32();

            EquipBase eqBase = equipMgr.FindEquip(eqUID);
            _eqBaseOrg = eqBase;
            // Captured before SetEquipBase below rewrites itemID. For example, a stored itemID of
            // 1001 with itemIDNew 1002 gives _orgItemID 1001 and _resultItemID 1002. An unknown
            // uid gives 0.
            _orgItemID = eqBase != null ? eqBase.itemID : 0;
            _resultItemID = itemIDNew;

            if (1 == btEquipOP)
            {
                if(eqBase != null)
                {
                    // Item id, exp and transcend are replaced together. If the piece is worn,
                    // OnEquip is called again on the card found through playerUniqueID so the card
                    // gets the changed equipment.
                    eqBase.SetEquipBase(itemIDNew, expNew, transcend);

                    if (eqBase.isEquip == true)
                    {
                        PlayerBase player = cardMgr.FindCard(eqBase.playerUniqueID);
                        if (player != null)
                            player.OnEquip(eqBase);
                    }
                }

            }
            else if (0 == btEquipOP)
            {
                if (eqBase != null)
                {
                    // Operation 0 keeps the item id and only updates exp and transcend.
                    eqBase.SetExp(expNew);
                    eqBase.SetTranscend(transcend);
                }
            }

            // These fields follow the equipment block whatever the operation value. They are read
            // even when eqBase was not found, which keeps the reader on the right bytes. Each
            // entry is an item id and a count passed to itemMgr.UseItem.
            byte delItemCount = reader.ReadByte();
            for (int i = 0; i < delItemCount; ++i)
            {
                int delItemID = reader.ReadInt32();
                int delItemCnt = reader.ReadInt32();
                itemMgr.UseItem(delItemID, delItemCnt);
            }

            long nCurPoint = reader.ReadInt64();
            long nCurCash = reader.ReadInt64();

            // Order matters: InitPrevExchange runs first, then the two Int64 values read above go
            // unchanged to Point_Change and Cash_Change.
            userBase.InitPrevExchange();
            userBase.Point_Change(nCurPoint);
            userBase.Cash_Change(nCurCash);

            _result = btEquipOP;
        }
        return new Result(btResult);
    }

    /// <summary>
    /// Reads the same wire format as the overload above, but gathers the results into resultInfo.
    /// It records the original item id (0 for an unknown uid), each consumed item through
    /// AddDelItemID, the equipment object and the operation byte. resultInfo is left untouched when
    /// the result byte is not 0.
    /// </summary>
    public static Net.Result OnRecv_A_EQUIP_ENCHANT( PacketRead reader, ref EquipTranscendResultInfo resultInfo )
	{
		Net.Packet.Unlock(PROTOCOL_TYPE.R_EQUIP_ENCHANT);
		WaitingUI.Active(false);

		byte btResult = reader.ReadByte();

		if (0 == btResult)
		{
			byte btEquipOP = reader.ReadByte();
			byte transcend = reader.ReadByte();
			int eqUID = reader.ReadInt32();
			int expNew = reader.ReadInt32();
			int itemIDNew = reader.ReadInt32();
			
			EquipBase eqBase = equipMgr.FindEquip(eqUID);
			// Read before SetEquipBase below can change itemID.
			resultInfo.orgItemID = eqBase != null ? eqBase.itemID : 0;

			if (1 == btEquipOP)
			{
				if(eqBase != null)
				{
					eqBase.SetEquipBase(itemIDNew, expNew, transcend);
					
					if (eqBase.isEquip == true)
					{
						PlayerBase player = cardMgr.FindCard(eqBase.playerUniqueID);
			            if (player != null)
						    player.OnEquip(eqBase);
					}
				}
				
			}
			else if (0 == btEquipOP)
			{
				if (eqBase != null)
				{
					eqBase.SetExp(expNew);
					eqBase.SetTranscend(transcend);
				}
			}
			
			byte delItemCount = reader.ReadByte();
			for (int i = 0; i < delItemCount; ++i)
			{
				int delItemID = reader.ReadInt32();
				int delItemCnt = reader.ReadInt32();
                // Recorded in resultInfo before the same count is consumed from itemMgr.
                resultInfo.AddDelItemID(delItemID, delItemCnt);
                itemMgr.UseItem(delItemID, delItemCnt);
			}
			
			long nCurPoint = reader.ReadInt64();
			long nCurCash = reader.ReadInt64();
			
			userBase.InitPrevExchange();
			userBase.Point_Change(nCurPoint);
			userBase.Cash_Change(nCurCash);

            // eqBase can be null here when the uid was not found in equipMgr, and it is passed on
            // as it is.
            resultInfo.SetEquipBase(eqBase);
            resultInfo.enchantResult = btEquipOP;
		}
		return new Net.Result(btResult);
	}

    /// <param name="eqUID">장비 인덱스</param>
    public static Net.Result OnSend_R_EQUIP_EXP_RESTORE(int eqUID, byte transcend)
    {
        // If Packet.Lock fails, this returns Locked with nothing sent and the waiting UI not
        // shown.
        if (false == Packet.Lock(PROTOCOL_TYPE.R_EQUIP_EXP_RESTORE)) {
            return Result.Locked;
        }

        WaitingUI.Active(true);

        PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EQUIP_EXP_RESTORE, PACKET_ENCRYPT_TYPE.pET_NONE);
        // Sent as an Int32 uid followed by one transcend byte.
        writer.Serialize(eqUID);
        writer.Serialize(transcend);

        return writer.SendPacketEx() ? Result.OK : Result.Failed;
    }

    /// <summary>
    /// Result 0 applies the new exp and transcend to the piece and updates point and cash. Codes 1
    /// to 3 are accepted silently with nothing read past the result byte, and any other code is
    /// logged. _eqUID and _resultExp are written only on success.
    /// </summary>
    public static Result OnRecv_A_EQUIP_EXP_RESTORE(PacketRead reader, ref int _eqUID, ref int _resultExp)
    {
        Packet.Unlock(PROTOCOL_TYPE.R_EQUIP_EXP_RESTORE);
        WaitingUI.Active(false);

        byte btResult = reader.ReadByte();

        switch (btResult)
        {
            // 성공
            case 0:
                int eqUID = reader.ReadInt32();
                int resultExp = reader.ReadInt32();
                // The field order in this answer is uid, exp, transcend, point, cash, which is not
                // the same as in the enchant answer.
                byte transcend = reader.ReadByte();
                long curPoint = reader.ReadInt64();
                long curCash = reader.ReadInt64();

                EquipBase eqBase = equipMgr.FindEquip(eqUID);
                if (eqBase != null)
                {
                    eqBase.SetExp(resultExp);
                    eqBase.SetTranscend(transcend);
                }

                // The ref outputs take the packet values even when the uid is not in equipMgr.
                _eqUID = eqUID;
                _resultExp = resultExp;

                userBase.InitPrevExchange();
                userBase.Point_Change(curPoint);
                userBase.Cash_Change(curCash);
                break;
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
            default:
                Debug.LogErrorFormat("#Network : OnRecv_A_EQUIP_EXPUP Error {0}", btResult);
                break;
        }

        return new Result(btResult);
    }
    /// <param name="eqUID">장비 인덱스</param>
    public static Net.Result OnSend_R_EQUIP_DELETE(int[] eqUID)
    {
        if (false == Packet.Lock(PROTOCOL_TYPE.R_EQUIP_DELETE)) {
            return Result.Locked;
        }

        WaitingUI.Active(true);

        PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EQUIP_DELETE, PACKET_ENCRYPT_TYPE.pET_NONE);

        // The count goes out as one byte, so it wraps above 255 uids (256 becomes 0) while every
        // uid is still written.
        writer.Serialize((byte)(eqUID.Length));
        for( int i = 0; i< eqUID.Length; ++i)
            writer.Serialize(eqUID[i]);

        return writer.SendPacketEx() ? Result.OK : Result.Failed;
    }

    /// <summary>
    /// On success, builds a new list of the EquipBase objects the answer names and removes each one
    /// from equipMgr. Uids not found locally are skipped and not listed. _lstEquips is replaced
    /// only on success; otherwise it keeps the caller's list and the code is logged.
    /// </summary>
    public static Net.Result OnRecv_A_EQUIP_DELETE(PacketRead reader, ref List<EquipBase> _lstEquips)
    {
        Packet.Unlock(PROTOCOL_TYPE.R_EQUIP_DELETE);
        WaitingUI.Active(false);

        byte btResult = reader.ReadByte();

        if ( 0 == btResult )
        {
            _lstEquips = new List<EquipBase>();

            byte nCount = reader.ReadByte();

            for (int i = 0; i < nCount; ++i)
            {
                int eqUID = reader.ReadInt32();
                EquipBase eqBase = equipMgr.FindEquip(eqUID);
                if (null != eqBase)
                {
                    _lstEquips.Add(eqBase);
                    // Added to the list before removal so the caller still holds the object after
                    // equipMgr drops it.
                    equipMgr.RemoveEquip(eqUID);
                }
            }            
        }
        else
        {
            Debug.LogErrorFormat("#Network : OnRecv_A_EQUIP_ITEM_MIX Error {0}", btResult);
        }

        return new Result(btResult);
    }
	#endregion

	#region EquipEvent
	/// <summary>
	/// The request carries no payload beyond the protocol type.
	/// </summary>
	public static Net.Result OnSend_R_EQUIPEVENT_INFO()
    {
        if( false == Packet.Lock(PROTOCOL_TYPE.R_EQUIPEVENT_INFO) )
        {
            return Result.Locked;
        }
        
        WaitingUI.Active(true);
        
        PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EQUIPEVENT_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
		
		return writer.SendPacketEx() ? Result.OK : Result.Failed;
	}

	/// <summary>
	/// Rebuilds both equipment event entries. The existing EquipTranscend and EquipExpup data are
	/// removed first, then each entry from the packet with a positive tick is added back. No result
	/// byte is read, and the method always returns Result(0).
	/// </summary>
	public static Net.Result OnRecv_A_EQUIPEVENT_INFO(PacketRead reader)
	{
		Packet.Unlock(PROTOCOL_TYPE.R_EQUIPEVENT_INFO);
		WaitingUI.Active(false);

        dyncEventMgr.RemoveEventData(DynamicEvent.Type.EquipTranscend);
        dyncEventMgr.RemoveEventData(DynamicEvent.Type.EquipExpup);

        byte end = reader.ReadByte();
        // Each entry is a type byte, an Int32 tick and an Int32 bonus. All three are read before
        // the tick check, so skipped entries keep the reader aligned.
        for (int i = 0; i < end; ++i)
        {
            byte eventType = reader.ReadByte();

            int tick = reader.ReadInt32();
            int rate = 100; //Event Always 100%;
            int bonus = reader.ReadInt32();

            // Only a positive tick creates an event. A tick of 0 or -5 leaves that type absent
            // because of the removal above. Type byte 0 maps to EquipTranscend and any other value
            // to EquipExpup.
            if (0 < tick )
            {
                DynamicEvent.Type type = 0 == eventType ? 
                    DynamicEvent.Type.EquipTranscend : DynamicEvent.Type.EquipExpup;
                dyncEventMgr.AddEvent(type, new PeriodEvent(type, tick, rate, bonus));
            }
        }

		return new Result(0);
	}
	#endregion

	#region CommonNetwork
	/// <summary>
	/// Creates an EquipBase for each record in the stream and adds it to equipMgr. The count is an
	/// Int16 widened to int. Each record is uid, item id and enchant value (Int32), then transcend,
	/// tuning type and tuning value (bytes). The tuning type byte is cast straight to
	/// PlayerAddStat. This must run before OnRead_A_USED_EQUIPs, which looks the pieces up by uid.
	/// </summary>
	public static void OnRead_A_EQUIP_ITEMs(PacketRead reader)
    {
        // 장비 리스트
        int eqItemCount = reader.ReadInt16();
        for (int i = 0; i < eqItemCount; ++i)
        {
            int eqUID = reader.ReadInt32();
            int itemID = reader.ReadInt32();
            int enchant = reader.ReadInt32();
            byte transcend = reader.ReadByte();
            byte tuningType = reader.ReadByte();
            byte tuningVal = reader.ReadByte();

            EquipBase eqBase = new EquipBase(eqUID, itemID, enchant, transcend);
            eqBase.SetTuningByPlayerAddStat((PlayerAddStat)tuningType, tuningVal);
            equipMgr.AddEquip(eqBase);
        }    
    }

    /// <summary>
    /// Attaches worn equipment to cards, where each record pairs a card uid with an equipment uid.
    /// Both the piece and the card must already be loaded. If either lookup fails, the error is
    /// logged, Debug.DebugBreak is called and that pair is skipped.
    /// </summary>
    public static void OnRead_A_USED_EQUIPs(PacketRead reader)
    {
        // 장착 중인 장비 리스트
        int eqItemCount = reader.ReadInt16();
        for (int i = 0; i < eqItemCount; ++i)
        {
            int cardUID = reader.ReadInt32();
            int eqUID = reader.ReadInt32();

            EquipBase eqBase = equipMgr.FindEquip(eqUID);
            if( null != eqBase )
            {
                PlayerBase player = cardMgr.FindCard(cardUID);

                if (null != player)
                {
                    // OnEquip runs before playerUniqueID is set on the piece. The enchant answers
                    // later use playerUniqueID to find the card to re-equip.
                    player.OnEquip(eqBase);
                    eqBase.playerUniqueID = cardUID;
                }
                else
                {
                    Debug.LogErrorFormat("[LOAD] card({0}) find is failed!", cardUID);
                    Debug.DebugBreak();
                }
            }
            else
            {
                Debug.LogErrorFormat("[LOAD] eqBase({0}) find is failed!", eqUID);
                Debug.DebugBreak();
            }
        }
    }
    #endregion

    #region Friend
    /// <summary>
    /// friendMgr is emptied before the lock check, so even a Locked return leaves the friend lists
    /// cleared. OnRecv_A_FRIEND_LIST adds into the lists from GetFriends without clearing them
    /// itself.
    /// </summary>
    public static Net.Result OnSend_R_FRIEND_LIST()
    {
        friendMgr.Clear();

        if ( false == Packet.Lock(PROTOCOL_TYPE.R_FRIEND_LIST) )
        {
            return Result.Locked;
        }

        WaitingUI.Active(true);

        PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);
        return writer.SendPacketEx() ? Result.OK : Result.Failed;
    }

    /// <summary>
    /// Reads the friendship point and reward uid, then four sections in fixed order: Accept,
    /// Request, Respond and Recommend. Each section is prefixed by a byte count, so it holds at
    /// most 255 entries. Only Accept entries carry the full record; the other three hold team
    /// number, index, division, name and nation. No result byte is read, and Result.OK is always
    /// returned.
    /// </summary>
    public static Result OnRecv_A_FRIEND_LIST(PacketRead reader)
    {
        Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_LIST);
        WaitingUI.Active(false);

        int nFriendShipPoint = reader.ReadInt32();
        int nFriendRewardUID = reader.ReadInt32();

        friendMgr.SetFriendShipPoint(nFriendShipPoint);
        friendMgr.SetFriendShipPointRewardUID(nFriendRewardUID);

        FriendList friends = friendMgr.GetFriends(FriendType.Accept);
        byte nFriendCount = reader.ReadByte();
        for (int i = 0; i < nFriendCount; ++i)
        {
            FriendData data = new FriendData();
            data.regIndex = reader.ReadInt32();
            data.friendTeamNo = reader.ReadByte();
            data.friendIndex = reader.ReadInt32();
            data.friendDivision = reader.ReadByte();
            data.friendName = reader.ReadString();
            data.nation = reader.ReadByte();
            data.btSendOK = reader.ReadByte();
            data.btRecvOK = reader.ReadByte();
            data.elapsedLoginTime = reader.ReadInt32();
            data.btOnline = reader.ReadByte();
            data.clubKey = reader.ReadInt32();
            // Club name and emblem must still be read so that relationUID and the later fields
            // start at the right bytes.
            string clubName = reader.ReadString();
            int clubEmblem = reader.ReadInt32();
            data.relationUID = reader.ReadByte();
            data.nExpireTime = reader.ReadInt32();
            data.btVersusPlay = reader.ReadByte();
            data.btVersusType = reader.ReadByte();
            friends.Add(data);
        }
        // Sorted once, after all accepted entries are in, using FriendSortType.Login.
        friends.Sort(FriendSortType.Login);

        FriendList requests = friendMgr.GetFriends(FriendType.Request);
        byte nRequestCount = reader.ReadByte();
        for (int i = 0; i < nRequestCount; ++i)
        {
            FriendData request = new FriendData();
            request.friendTeamNo = reader.ReadByte();
            request.friendIndex = reader.ReadInt32();
            request.friendDivision = reader.ReadByte();
            request.friendName = reader.ReadString();
            request.nation = reader.ReadByte();
            requests.Add(request);
        }

        FriendList responds = friendMgr.GetFriends(FriendType.Respond);
        byte nRespondCount = reader.ReadByte();
        for (int i = 0; i < nRespondCount; ++i)
        {
            FriendData respond = new FriendData();
            respond.friendTeamNo = reader.ReadByte();
            respond.friendIndex = reader.ReadInt32();
            respond.friendDivision = reader.ReadByte();
            respond.friendName = reader.ReadString();
            respond.nation = reader.ReadByte();
            responds.Add(respond);
        }

        FriendList recommends = friendMgr.GetFriends(FriendType.Recommend);
        byte nRecommendCount = reader.ReadByte();
        for (int i = 0; i < nRecommendCount; ++i)
        {
            FriendData recommend = new FriendData();
            recommend.friendTeamNo = reader.ReadByte();
            recommend.friendIndex = reader.ReadInt32();
            recommend.friendDivision = reader.ReadByte();
            recommend.friendName = reader.ReadString();
            recommend.nation = reader.ReadByte();
            recommends.Add(recommend);
        }

        // Called only after all four lists are filled.
        friendMgr.RefreshRelationship();

        return Result.OK;
    }



    public static Result OnSend_R_FRIEND_SEARCH(string name)
    {
        if ( false == Packet.Lock(PROTOCOL_TYPE.R_FRIEND_SEARCH) )
        {
            return Result.Locked;
        }

        WaitingUI.Active(true);

        PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_SEARCH, PACKET_ENCRYPT_TYPE.pET_NONE);
        writer.Serialize(name);
        return writer.SendPacketEx() ? Result.OK : Result.Failed;
    }

    /// <summary>
    /// name is overwritten only when the result is 0; otherwise it keeps what the caller passed.
    /// </summary>
    public static Result OnRecv_A_FRIEND_SEARCH(PacketRead reader, ref string name)
    {
        Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_SEARCH);
        WaitingUI.Active(false);

        byte nResult = reader.ReadByte();
        if (nResult == 0)
        {
            name = reader.ReadString();
        }
        return new Result(nResult);
    }



    public static Result OnSend_R_FRIEND_REQUEST(string name)
    {
        if ( false == Packet.Lock(PROTOCOL_TYPE.R_FRIEND_REQUEST) )
        {
            return Result.Locked;
        }

        WaitingUI.Active(true);

        PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_REQUEST, PACKET_ENCRYPT_TYPE.pET_NONE);
        writer.Serialize(name);
        return writer.SendPacketEx() ? Result.OK : Result.Failed;
    }

    /// <summary>
    /// data is always a new FriendData, and on failure it stays empty. InitPrevExchange runs before
    /// the result byte is checked, so it also happens on failures. On success the entry goes into
    /// the Request list, and the entry with the same friendIndex is removed from Recommend.
    /// </summary>
    public static Result OnRecv_A_FRIEND_REQUEST(PacketRead reader, out FriendData data)
    {
        Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_REQUEST);
        WaitingUI.Active(false);

        userBase.InitPrevExchange();

        data = new FriendData();
        byte nResult = reader.ReadByte();
        if (nResult == 0)
        {
            data.friendTeamNo = reader.ReadByte();
            data.friendIndex = reader.ReadInt32();
            data.friendDivision = reader.ReadByte();
            data.friendName = reader.ReadString();

            friendMgr.AddFriend(FriendType.Request, data);
            friendMgr.RemoveFriend(FriendType.Recommend, data.friendIndex);
        }

        return new Result(nResult);
    }

    /// <summary>
    /// Server-pushed notice with no lock or waiting UI. The payload is not read; the method only
    /// sets the friend notice mark with 1.
    /// </summary>
    public static Result OnRecv_E_FRIEND_REQUEST(PacketRead reader)
    {
        Manage.Utility.CheckNoticeMark_Friend(1);
        return Result.OK;
    }
	
	/// <summary>
	/// Division is written before index here, and the cancel, deny and delete requests use the same
	/// order.
	/// </summary>
	public static Result OnSend_R_FRIEND_CONFIRM(byte friendDivision, int friendIndex)
	{
		if ( false == Packet.Lock(PROTOCOL_TYPE.R_FRIEND_CONFIRM) )
		{
			return Result.Locked;
		}
		
		WaitingUI.Active(true);
		
		PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_CONFIRM, PACKET_ENCRYPT_TYPE.pET_NONE);
        writer.Serialize(friendDivision);
		writer.Serialize(friendIndex);
		return writer.SendPacketEx() ? Result.OK : Result.Failed;
	}

    /// <summary>
    /// On success, reads the record in the Accept-entry layout of the list message up to the club
    /// emblem, without the two send/receive flags. The entry is then moved from Respond to Accept
    /// by friendIndex, and relationships are refreshed. On failure data is an empty FriendData.
    /// </summary>
    public static Result OnRecv_A_FRIEND_CONFIRM(PacketRead reader, out FriendData data)
    {
        Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_CONFIRM);
        WaitingUI.Active(false);

        data = new FriendData();
        byte nResult = reader.ReadByte();
        if (nResult == 0)
        {
            data.regIndex = reader.ReadInt32();
            data.friendTeamNo = reader.ReadByte();
            data.friendIndex = reader.ReadInt32();
            data.friendDivision = reader.ReadByte();
            data.friendName = reader.ReadString();
            data.nation = reader.ReadByte();
            data.elapsedLoginTime = reader.ReadInt32();
            data.btOnline = reader.ReadByte();
            data.clubKey = reader.ReadInt32();
            string clubName = reader.ReadString();
            int clubEmblem = reader.ReadInt32();

            friendMgr.AddFriend(FriendType.Accept, data);
            friendMgr.RemoveFriend(FriendType.Respond, data.friendIndex);

            friendMgr.RefreshRelationship();
        }

        return new Result(nResult);
    }
	



    public static Result OnSend_R_FRIEND_REQUEST_CANCEL(byte friendDevision, int friendIndex)
    {
        if ( false == Packet.Lock(PROTOCOL_TYPE.R_FRIEND_REQUEST_CANCEL) )
            return Result.Locked;

        WaitingUI.Active(true);

        PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_REQUEST_CANCEL, PACKET_ENCRYPT_TYPE.pET_NONE);
        writer.Serialize(friendDevision);
        writer.Serialize(friendIndex);
        return writer.SendPacketEx() ? Result.OK : Result.Failed;
    }

    /// <summary>
    /// data stays null unless the result is 0. In that case the Int32 from the packet is passed to
    /// RemoveFriend on the Request list, and its return value becomes data.
    /// </summary>
    public static Result OnRecv_A_FRIEND_REQUEST_CANCEL(PacketRead reader, out FriendData data)
    {
        Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_REQUEST_CANCEL);
        WaitingUI.Active(false);

        data = null;
        byte nResult = reader.ReadByte();
        if (nResult == 0)
        {
            int nRegIndex = reader.ReadInt32();
            data = friendMgr.RemoveFriend(FriendType.Request, nRegIndex);
        }

        return new Result(nResult);
    }
    



    public static Result OnSend_R_FRIEND_REQUEST_DENY(byte friendDivision, int friendIndex)
    {
        if ( false == Packet.Lock(PROTOCOL_TYPE.R_FRIEND_REQUEST_DENY) )
        {
            return Result.Locked;
        }

        WaitingUI.Active(true);

        PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_REQUEST_DENY, PACKET_ENCRYPT_TYPE.pET_NONE);
        writer.Serialize(friendDivision);
        writer.Serialize(friendIndex);
        return writer.SendPacketEx() ? Result.OK : Result.Failed;
    }

    /// <summary>
    /// Follows the same pattern as the cancel answer, but works against the Respond list.
    /// </summary>
    public static Result OnRecv_A_FRIEND_REQUEST_DENY(PacketRead reader, out FriendData data)
    {
        Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_REQUEST_DENY);
        WaitingUI.Active(false);

        data = null;
        byte nResult = reader.ReadByte();
        if (nResult == 0)
        {
            int regIndex = reader.ReadInt32();
            data = friendMgr.RemoveFriend(FriendType.Respond, regIndex);
        }

        return new Result(nResult);
    }
	



    public static Result OnSend_R_FRIEND_DELETE(byte friendDivision, int friendIndex)
    {
        if ( false == Packet.Lock(PROTOCOL_TYPE.R_FRIEND_DELETE) )
        {
            return Result.Locked;
        }

        WaitingUI.Active(true);

        PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_DELETE, PACKET_ENCRYPT_TYPE.pET_NONE);
        writer.Serialize(friendDivision);
        writer.Serialize(friendIndex);
        return writer.SendPacketEx() ? Result.OK : Result.Failed;
    }

    /// <summary>
    /// Removes from the Accept list only on success, but RefreshRelationship runs on every path,
    /// including failures.
    /// </summary>
    public static Result OnRecv_A_FRIEND_DELETE(PacketRead reader, out FriendData data)
    {
        Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_DELETE);
        WaitingUI.Active(false);

        data = null;
        byte nResult = reader.ReadByte();
        if (nResult == 0)
        {
            int regIndex = reader.ReadInt32();
            data = friendMgr.RemoveFriend(FriendType.Accept, regIndex);
        }

        friendMgr.RefreshRelationship();

        return new Result(nResult);
    }
	



    /// <summary>
    /// A null or empty list returns Result(0, 2001) before the lock is taken, so nothing is sent
    /// and the waiting UI stays hidden. Otherwise a one-byte count is followed by friendIndex then
    /// division for each friend, the reverse of the confirm request's order. The count wraps above
    /// 255 entries.
    /// </summary>
    public static Result OnSend_R_FRIEND_SEND_MILEAGE(List<FriendData> lstData)
    {
        if (lstData == null || lstData.Count == 0)
        {
            return new Result(0, 2001);
        }

        if ( false == Packet.Lock(PROTOCOL_TYPE.R_FRIEND_SEND_MILEAGE) )
        {
            return Result.Locked;
        }

        WaitingUI.Active(true);

        PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_SEND_MILEAGE, PACKET_ENCRYPT_TYPE.pET_NONE);
        writer.Serialize((byte)lstData.Count);
        foreach (FriendData data in lstData)
        {
            writer.Serialize(data.friendIndex);
            writer.Serialize(data.friendDivision);
        }
        return writer.SendPacketEx() ? Result.OK : Result.Failed;
    }

    /// <summary>
    /// giftInfo is always a new object, and its fields are filled only when the result byte is 0.
    /// Per-friend results come first, then the remaining friendship point and the gift count.
    /// </summary>
    public static Result OnRecv_A_FRIEND_SEND_MILEAGE(PacketRead reader, out FriendsGiftInfo giftInfo)
    {
        Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_SEND_MILEAGE);
        WaitingUI.Active(false);

        FriendList friends = friendMgr.GetFriends(FriendType.Accept);
        giftInfo = new FriendsGiftInfo();

        byte nResult = reader.ReadByte();
        if (nResult == 0)
        {
            userBase.InitPrevExchange();

            int nCount = reader.ReadByte();
            giftInfo.friends = new List<FriendData>(nCount);
            for (int i = 0; i < nCount; ++i)
            {
                // All four fields are read for every entry, so failed entries keep the reader
                // aligned. Only entries with send result 0 that are found in Accept by regIndex
                // get isSendOK cleared, relation and expire time updated, and are added to
                // giftInfo.friends.
                int nSendResult = reader.ReadByte();
                int regIndex = reader.ReadInt32();
                byte nRelationUID = reader.ReadByte();
                int nExpireTime = reader.ReadInt32();
                if (nSendResult == 0)
                {
                    FriendData data = friends.Find(regIndex);
                    if (data != null)
                    {
                        data.isSendOK = false;
                        data.relationUID = nRelationUID;
                        data.nExpireTime = nExpireTime;
                        giftInfo.friends.Add(data);
                    }
                }
            }

            giftInfo.remainFriendShipPoint = reader.ReadInt32();
            giftInfo.giftCount = reader.ReadByte();
        }

        return new Result(nResult);
    }

    /// <summary>
    /// Uses the same guard and wire layout as the send-mileage request, returning Result(0, 2001)
    /// for a null or empty list.
    /// </summary>
    public static Result OnSend_R_FRIEND_RECV_MILEAGE(List<FriendData> lstData)
    {
        if (lstData == null || lstData.Count == 0)
        {
            return new Result(0, 2001);
        }

        if ( false == Packet.Lock(PROTOCOL_TYPE.R_FRIEND_RECV_MILEAGE) )
        {
            return Result.Locked;
        }

        WaitingUI.Active(true);

        PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_RECV_MILEAGE, PACKET_ENCRYPT_TYPE.pET_NONE);
        writer.Serialize((byte)(lstData.Count));
        foreach (FriendData data in lstData)
        {
            writer.Serialize(data.friendIndex);
            writer.Serialize(data.friendDivision);
        }
        return writer.SendPacketEx() ? Result.OK : Result.Failed;
    }

    /// <summary>
    /// Returns early with the server code when the result is not 0, and giftInfo.friends is not
    /// assigned here in that case. On success the layout differs from the send answer. The
    /// remaining point comes before the entries, each entry is only a result byte and regIndex, and
    /// the gift count comes last. A successful read still returns Result(0, 1001) when
    /// giftInfo.isValid is false.
    /// </summary>
    public static Result OnRecv_A_FRIEND_RECV_MILEAGE(PacketRead reader, out FriendsGiftInfo giftInfo)
    {
        Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_RECV_MILEAGE);
        WaitingUI.Active(false);

        FriendList friends = friendMgr.GetFriends(FriendType.Accept);
        giftInfo = new FriendsGiftInfo();

        byte nResult = reader.ReadByte();
        if (nResult != 0)
        {
            return new Result(nResult);
        }

        userBase.InitPrevExchange();

        giftInfo.remainFriendShipPoint = reader.ReadInt32();
        int nCount = reader.ReadByte();
        giftInfo.friends = new List<FriendData>(nCount); 
        for (int i = 0; i < nCount; ++i)
        {
            int result = reader.ReadByte();
            int regIndex = reader.ReadInt32();
            if (result == 0)
            {
                FriendData data = friends.Find(regIndex);
                if (data != null)
                {
                    // Only entries with result 0 whose regIndex is found in Accept get isRecvOK
                    // cleared and are collected.
                    data.isRecvOK = false;
                    giftInfo.friends.Add(data);
                }
            }
        }

        giftInfo.giftCount = reader.ReadByte();

        return (false == giftInfo.isValid) ? new Result(0, 1001) : Result.OK;
    }

    public static Result OnSend_R_FRIEND_REWARD()
    {
        if ( false == Packet.Lock(PROTOCOL_TYPE.R_FRIEND_REWARD) )
        {
            return Result.Locked;
        }

        WaitingUI.Active(true);

        PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_REWARD, PACKET_ENCRYPT_TYPE.pET_NONE);
        return writer.SendPacketEx() ? Result.OK : Result.Failed;
    }

    /// <summary>
    /// The four ref outputs and the friendMgr point and reward uid are updated only when the result
    /// is 0.
    /// </summary>
    public static Result OnRecv_A_FRIEND_REWARD(PacketRead reader, ref int itemUID, ref int itemCount, ref int remainPoint, ref int nextRewardUID)
    {
        Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_REWARD);
        WaitingUI.Active(false);

        byte nResult = reader.ReadByte();
        if (nResult == 0)
        {
            itemUID = reader.ReadInt32();
            itemCount = reader.ReadInt32();
            remainPoint = reader.ReadInt32();
            nextRewardUID = reader.ReadInt32();

            friendMgr.SetFriendShipPoint(remainPoint);
            friendMgr.SetFriendShipPointRewardUID(nextRewardUID);
        }

        return new Result(nResult);
    }
    #endregion

    #region GameMode
    public static Result OnSend_R_GAMEMODE_LOBBY_INFO(byte isExistSeasonData)
    {
        if (false == Packet.Lock(PROTOCOL_TYPE.R_GAMEMODE_LOBBY_INFO))
        {
            return Result.Locked;
        }

        WaitingUI.Active(true);

        PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_GAMEMODE_LOBBY_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
        writer.Serialize(isExistSeasonData);
        return writer.SendPacketEx() ? Result.OK : Result.Failed;
    }

    /// <summary>
    /// Reads a fixed sequence of blocks with no result byte and always returns OK. The blocks are
    /// season series state, then versus, home-run, turn-versus and survival event data into
    /// lobbyInfo. Every block is read unconditionally so later blocks stay aligned, even when
    /// SeasonManager is null and the first block is dropped.
    /// </summary>
    public static Result OnRecv_A_GAMEMODE_LOBBY_INFO(PacketRead reader, ref GameModeLobbyInfo lobbyInfo)
    {
        Packet.Unlock(PROTOCOL_TYPE.R_GAMEMODE_LOBBY_INFO);
        WaitingUI.Active(false);

        byte btSeriesType = reader.ReadByte();              //시리즈타입
        byte btLevel = reader.ReadByte();                   //레벨
        byte btRound = reader.ReadByte();                   //라운드 정보
        byte btWin = reader.ReadByte();                     //승리수
        byte btLose = reader.ReadByte();                    //패배수
        byte btDraw = reader.ReadByte();                    //무승부
        byte branking = reader.ReadByte();
        int nResidualTime = reader.ReadInt32();             //남은 시간(ActiveTickCount)
        int estimatedReward = reader.ReadInt32();           //예상 보상 경험치

        // Local season data replaces six of the packet values. seasonInfo is used when
        // isExistSetInfo is set; otherwise an already initialised lobbyInfo keeps its own values.
        // Ranking, residual time and estimated reward always come from the packet. For example,
        // with isExistSetInfo false and lobbyInfo not initialised, all nine packet values go to
        // SetLobbyInfo.
        SeasonManager seasonMgr = Singleton<SeasonManager>.Inst;
        if(seasonMgr != null)
        {
            if(seasonMgr.seasonInfo.isExistSetInfo)
            {
                btSeriesType = (byte)seasonMgr.seasonInfo.seriesType;
                btLevel = (byte)seasonMgr.seasonInfo.seasonLevel;
                btRound = (byte)seasonMgr.seasonInfo.roundIndex;
                btWin = (byte)seasonMgr.userTeam.rankInfo.winCount;
                btLose = (byte)seasonMgr.userTeam.rankInfo.loseCount;
                btDraw = (byte)seasonMgr.userTeam.rankInfo.drawCount;
            }
            else if(seasonMgr.lobbyInfo.isInitialzed)
            {
                btSeriesType = seasonMgr.lobbyInfo.btSeriesType;
                btLevel = seasonMgr.lobbyInfo.btLevel;
                btRound = seasonMgr.lobbyInfo.btRound;
                btWin = seasonMgr.lobbyInfo.btWin;
                btLose = seasonMgr.lobbyInfo.btLose;
                btDraw = seasonMgr.lobbyInfo.btDraw;
            }

            seasonMgr.lobbyInfo.SetLobbyInfo(btSeriesType, btLevel, btRound, btWin, btLose, btDraw, branking, nResidualTime, estimatedReward);
        }

        #region 대전이벤트
        // nResidualTime is reused for each event block. Each Int32 is handed to that block's
        // expireTime.Active after the block's other fields.
        nResidualTime = reader.ReadInt32();
        lobbyInfo.versusInfo.actionRanking = reader.ReadInt32();
        lobbyInfo.versusInfo.simulRanking = reader.ReadInt32();
        lobbyInfo.versusInfo.nActionRankPoint = reader.ReadInt32();
        lobbyInfo.versusInfo.nSimulRankPoint = reader.ReadInt32();
        lobbyInfo.versusInfo.btPlaying = reader.ReadByte();
        lobbyInfo.versusInfo.btModeType = reader.ReadByte();
        lobbyInfo.versusInfo.isActionEvent = reader.ReadByte();
        lobbyInfo.versusInfo.isSimulEvent = reader.ReadByte();
        lobbyInfo.versusInfo.expireTime.Active(nResidualTime);
        #endregion
        #region 홈런레이스이벤트
        nResidualTime = reader.ReadInt32();
        lobbyInfo.homerunInfo.nRank = reader.ReadInt32();
        lobbyInfo.homerunInfo.nPoint = reader.ReadInt32();
        lobbyInfo.homerunInfo.isEvent = reader.ReadByte();
        lobbyInfo.homerunInfo.expireTime.Active(nResidualTime);
        #endregion

        //TurnVersusLobbyInfo
        #region 턴대전이벤트
        nResidualTime = reader.ReadInt32();
        // Turn-versus block: the residual time read just above, then the active point as Int32,
        // and the turn count and event flag as bytes.
        lobbyInfo.turnVersusInfo.nActivePoint = reader.ReadInt32();
        lobbyInfo.turnVersusInfo.btTurnCount = reader.ReadByte();
        lobbyInfo.turnVersusInfo.isEvent = reader.ReadByte();
        lobbyInfo.turnVersusInfo.expireTime.Active(nResidualTime);
        #endregion

        #region 서바이벌이벤트
        // Unlike the other blocks, the survival state byte comes before the residual time. The win
        // count is an Int32, but the lose count is a single byte.
        lobbyInfo.survivalLobbyInfo.survivalState = reader.ReadByte();
        nResidualTime = reader.ReadInt32();
        lobbyInfo.survivalLobbyInfo.nWinCount = reader.ReadInt32();
        lobbyInfo.survivalLobbyInfo.nLoseCount = reader.ReadByte();
        lobbyInfo.survivalLobbyInfo.expireTime.Active(nResidualTime);

        #endregion

        return Result.OK;
    }

    #endregion

    #region ShopSystem
    /// <summary>
    /// Goods for the category are removed only after the lock succeeds, so a Locked return keeps
    /// the current goods. The category goes out as one byte.
    /// </summary>
    public static Result OnSend_R_SHOP_LIST(GoodsCategory category)
    {
        if ( false == Packet.Lock(PROTOCOL_TYPE.R_SHOP_LIST) )
        {
            return Result.Locked;
        }
        goodsMgr.RemoveGoods(category);

        WaitingUI.Active(true);

        PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SHOP_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);
        writer.Serialize((byte)category);
        return writer.SendPacketEx() ? Result.OK : Result.Failed;
    }

    #endregion
}
}
