/*
 * Client half of the club and occupation-battle protocol. Each OnSend_R_ method takes a lock for
 * one PROTOCOL_TYPE_CX, shows the waiting UI, serializes its arguments in a fixed order and sends.
 * The matching OnRecv_A_ method releases that same lock, hides the UI, reads a leading state byte
 * and, on success, copies the payload into clubMgr. OnRecv_E_ handlers take server-pushed events
 * and touch no lock. Every reader must consume fields in exactly the order the server writes them.
 * All handlers share clubMgr's community boards, member list, buffs, occupation fields and
 * parties, and mainInfo.currOccupy.fieldID.
 */
using System;
using Club;

namespace Net
{
	public static partial class GProtocol
    {
#region 서치 페이지 상호작용
		//C_CLUB_COMMUNITY_INFO : 클럽게시판 ListUp
		public static Result OnRecv_A_CLUB_COMMUNITY_INFO(PacketRead reader)
		{
			// The lock and the waiting UI are released before the state byte is read, so a failed
			// response still frees this request type for another send.
			Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_COMMUNITY_INFO);
			WaitingUI.Active(false);

			// Only state 0 rebuilds the three lists; any other value leaves notice, chatting and
			// newsfeed as they were and is passed back in the Result.
			byte state = reader.ReadByte();
			if(state == 0)
			{
				// Each list is cleared and refilled from the snapshot. Its count is a single byte,
				// so one response carries at most 255 entries per list.
				clubMgr.community.notice.Clear();
				byte noticeCount = reader.ReadByte();
				for (int i = 0; i < noticeCount; ++i)
				{
					int idx = reader.ReadInt32();
					string writerName = reader.ReadString();
					string desc = reader.ReadString();
                    int order = reader.ReadInt32();
					// Slang replacement runs before the text is stored, so the boards only ever
					// hold filtered text.
					desc = CommonClubSlangTBL.ReplaceSlang(desc);
					clubMgr.community.notice.Add(new Club.Board.Line(idx, desc, writerName, order));
				}
				clubMgr.community.notice.SortNotice();

				
				clubMgr.community.chatting.Clear();
				byte chattingCount = reader.ReadByte();
				for (int i = 0; i < chattingCount; ++i)
				{
					int idx = reader.ReadInt32();
					string writerName = reader.ReadString();
					string desc = reader.ReadString();
					int order = reader.ReadInt32();
					desc = CommonClubSlangTBL.ReplaceSlang(desc);
					clubMgr.community.chatting.Add(new Club.Board.Line(idx, desc, writerName, order));
				}
				clubMgr.community.chatting.SortByIndex();

				#region NewsFeeds
				// Feed records use the same field layout as the E_CLUB_NEWSFEED event and the
				// newsfeed page response.
				clubMgr.community.newsfeed.Clear();
				byte newsFeedCount = reader.ReadByte();
				for (int i = 0; i < newsFeedCount; ++i)
				{
					int seqID = reader.ReadInt32();
					byte type = reader.ReadByte();
					string name = reader.ReadString();
					int stadiumID = reader.ReadInt32();
					int fieldIdx = reader.ReadInt32();
					int seqClubKey = reader.ReadInt32();

					var feed = new NewsFeeds.Feed(seqID, (NewsFeeds.FeedType)type, name, stadiumID, fieldIdx, seqClubKey);
					// mainfeed is overwritten on every pass, so it ends as the last feed in wire
					// order, not the first after sorting. With a count of zero it keeps its
					// earlier value.
					clubMgr.community.mainfeed = feed;
					clubMgr.community.newsfeed.Add(feed);
				}
				clubMgr.community.newsfeed.SortByIndex();
				#endregion
			}
			
			// The raw state byte becomes the Result, so callers can tell which failure code the
			// server sent.
			return new Result(state);
		}

#endregion

#region 클럽 공지

		//C_CLUB_REGIST_NOTICE : 클럽 공지 등록(수정)
		public static Result OnSend_R_CLUB_REGIST_NOTICE(int clubKey, byte userLevel, string desc, byte slotIndex)
		{
			// Lock returns false while a request of this type is still waiting for its answer. In
			// that case nothing is sent and the waiting UI is not shown.
			if(!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_REGIST_NOTICE))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true);

			// slotIndex is written before desc even though it is the last parameter. The wire
			// order has to match what the server reads.
			var send = netMgr.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_REGIST_NOTICE);
			send.Serialize(clubKey);
			send.Serialize(userLevel);
			send.Serialize(slotIndex);
			send.Serialize(desc);

			// The lock taken above is released only by OnRecv_A_CLUB_REGIST_NOTICE, not by this
			// method.
			return send.SendPacketCx() ? Result.OK : Result.Failed;
		}

		public static Result OnRecv_A_CLUB_REGIST_NOTICE(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_REGIST_NOTICE);
			WaitingUI.Active(false);
			// This reply carries only a result byte. The notice text itself arrives through
			// OnRecv_E_CLUB_NOTICE.
			byte result = reader.ReadByte();
			return new Result(result);
		}

		//C_CLUB_NOTICE : 클럽 공지 실시간 갱신
		public static Result OnRecv_E_CLUB_NOTICE(PacketRead reader)
		{
			// The index is sent as a byte and widened to int, so only notices whose idx is 0 to
			// 255 can match below.
			int index = reader.ReadByte();
			string writerName = reader.ReadString();
			string desc = reader.ReadString();
			desc = CommonClubSlangTBL.ReplaceSlang(desc);
			// A linear search finds an existing slot. On a match the writer, text and regDate
			// (local receive time) are updated in place and the method returns without re-sorting.
			for (int i = 0; i < clubMgr.community.notice.Count; ++i)
			{
				var notice = clubMgr.community.notice[i];
				if (notice != null && notice.idx == index)
				{
					notice.writer	= writerName;
					notice.desc		= desc;
					notice.regDate	= DateTime.Now;
					return Result.OK;
				}
			}

			// When no slot matches, the notice is appended with order 0 and the list is re-sorted
			// through SortNotice.
			int order = 0;
			clubMgr.community.notice.Add(new Club.Board.Line(index, desc, writerName, order));
			clubMgr.community.notice.SortNotice();

			return Result.OK;
		}
#endregion

#region 클럽 수다
		//C_CLUB_CHAT : 클럽 실시간 채팅(Request)
		public static Result OnSend_R_CLUB_CHAT(int clubKey, byte authLevel, string desc)
		{
			if(!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_CHAT))
			{
				return Result.Locked;
			}

			// WaitingUI is shown only after the lock succeeds, so a Locked return never leaves the
			// UI up.
			WaitingUI.Active(true);

			var send = netMgr.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_CHAT);
			send.Serialize(clubKey);
			send.Serialize(authLevel);
			send.Serialize(desc);

			return send.SendPacketCx() ? Result.OK : Result.Failed;
		}
		public static Result OnRecv_A_CLUB_CHAT(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_CHAT);
			WaitingUI.Active(false);
			byte result = reader.ReadByte();
			return new Result(result);
		}

		//C_CLUB_CHAT : 실시간 채팅(Event)
		public static Result OnRecv_E_CLUB_CHAT(PacketRead reader)
		{
			// The line is built field by field rather than through the four-argument constructor
			// used elsewhere. No order value is read for live chat.
			Club.Board.Line line = new Club.Board.Line();
			// The user key is read only to move the reader past it to the line index.
			int userKey = reader.ReadInt32();
			line.idx = reader.ReadInt32();
			line.writer = reader.ReadString();
			line.desc = reader.ReadString();
			line.regDate = DateTime.Now;
			line.desc = CommonClubSlangTBL.ReplaceSlang(line.desc);

			var members = clubMgr.community.chatting;
			// Chat history is capped at 50 lines. At 50 entries RemoveFirst drops one before the
			// add, so the count stays at 50. At 49 nothing is removed and the count reaches 50.
			if(50 <= members.Count)
			{
				members.RemoveFirst();
			}
			members.Add(line);
			// Lines are re-sorted by index after each add, so a late arrival with a lower idx
			// still lands in order.
			members.SortByIndex();

			return Result.OK;
		}
#endregion

#region 클럽소식
		/// <summary>
		/// The new feed is returned through out so the caller can show it right away. It also
		/// becomes mainfeed and joins the current newsfeed list.
		/// </summary>
		public static Result OnRecv_E_CLUB_NEWSFEED(PacketRead reader, out NewsFeeds.Feed feed)
		{
			int seqID     = reader.ReadInt32();
			NewsFeeds.FeedType type = (NewsFeeds.FeedType) reader.ReadByte();
			string name   = reader.ReadString();
			int stadiumID = reader.ReadInt32();
			int fieldIdx  = reader.ReadInt32();
			int seqClubKey= reader.ReadInt32();

			feed = new NewsFeeds.Feed(seqID, type, name, stadiumID, fieldIdx, seqClubKey);
			clubMgr.community.mainfeed = feed;
			clubMgr.community.newsfeed.Add(feed);
			clubMgr.community.newsfeed.SortByIndex();

			return Result.OK;
		}
#endregion

#region 클럽미션
		/// <summary>
		/// Both ref values are written before the check, so the caller receives the raw uID and
		/// count even when the Result is the 1001 error.
		/// </summary>
		public static Result OnRecv_E_CLUB_MISSION(PacketRead reader, ref int uID, ref int nCnt)
		{
			uID = reader.ReadInt32();
			nCnt = reader.ReadInt32();

			// A uID of zero or less is reported as Result(0, 1001) instead of OK.
			if(uID <= 0) return new Result(0, 1001);

			return Result.OK;
		}
#endregion

#region 클럽 소식 리스트
		public static Result OnSend_R_CLUB_NEWSFEED_INFO(int clubKey, byte pageNO)
		{
			if(!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_NEWSFEED_INFO))
			{
				return Result.Locked;
			}

			WaitingUI.Active(true);

			var send = netMgr.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_NEWSFEED_INFO);
			send.Serialize(clubKey);
			// The page number goes out as a single byte, so only pages 0 to 255 can be requested.
			send.Serialize(pageNO);

			return send.SendPacketCx() ? Result.OK : Result.Failed;
		}
		
		public static Result OnRecv_A_CLUB_NEWSFEED_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_NEWSFEED_INFO);
			WaitingUI.Active(false);

			byte state = reader.ReadByte();

			// States 0 and 1 both carry a page payload. Any other state leaves the current
			// newsfeed page untouched.
			if(state == 0 || state == 1)
			{
				int pageNO = reader.ReadByte();
				int count  = reader.ReadByte();

				// The list is replaced, not appended, so it holds one page at a time. Unlike the
				// community snapshot, this path does not change mainfeed.
				clubMgr.community.newsfeed.Clear();
				clubMgr.community.newsfeed.pageNo = pageNO;

				for (int i = 0; i < count; ++i)
				{
					int seqID = reader.ReadInt32();
					NewsFeeds.FeedType type = (NewsFeeds.FeedType) reader.ReadByte();
					string clubName = reader.ReadString();
					int stadiumID	= reader.ReadInt32();
					int fieldIdx	= reader.ReadInt32();
					int seqClubKey	= reader.ReadInt32();

					var feed = new NewsFeeds.Feed(seqID, type, clubName, stadiumID, fieldIdx, seqClubKey);
					clubMgr.community.newsfeed.Add(feed);
				}
				clubMgr.community.newsfeed.SortByIndex();
			}
			
			return new Result(state);
		}
#endregion
#region 클럽원 리스트

		/// <summary>
		/// The request has no body. The server answers with the user keys of club members who are
		/// online.
		/// </summary>
		public static Result OnSend_R_CLUB_ONLINE_MEMBER()
		{
			if(!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_ONLINE_MEMBER))
			{
				return Result.Locked;
			}

			WaitingUI.Active(true);

			var send = netMgr.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_ONLINE_MEMBER);
			return send.SendPacketCx() ? Result.OK : Result.Failed;
		}

		public static Result OnRecv_A_CLUB_ONLINE_MEMBER(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_ONLINE_MEMBER);
			// Every member is marked offline first, so anyone missing from the reply ends up
			// offline.
			WaitingUI.Active(false);

			//온라인 클럽원 초기화
			for(int i = 0; i < clubMgr.members.length; ++i) clubMgr.members[i].isLogin = false;

			//온라인 클럽원 갱신
			int count = reader.ReadByte();
			// Keys not found in clubMgr.members are skipped. This handler always returns OK
			// because the reply has no state byte.
			for(int i = 0; i < count; ++i)
			{
				int userKey = reader.ReadInt32();
				var user = clubMgr.members.Find(userKey);
				if(user != null) user.isLogin = true;
			}

			return Result.OK;
		}
#endregion

#region 클럽원 실시간 이벤트
		public static Result OnRecv_E_CLUB_NEW_MEMBERJOIN(PacketRead reader)
		{
			int clubKey = reader.ReadInt32();
			// When the club key is not the local user's club, the rest of the packet is left
			// unread and Failed is returned.
			if(clubMgr.userClub.clubBase.clubKey == clubKey)
			{
				// Fields are read in the order user key, name, team, auth level, nation. The auth
				// level byte is cast straight to ClubMemberLevel.
				Club.User user = new Club.User();
				user.userKey = reader.ReadInt32();
				user.userName = reader.ReadString();
				user.teamNO = reader.ReadByte();
				user.authLevel = (ClubMemberLevel) reader.ReadByte();
				user.nationNO = reader.ReadByte();
				clubMgr.userClub.members.Add(user);
				return Result.OK;
			}
			return Result.Failed;
		}

		public static Result OnRecv_E_CLUB_OTHER_MEMBER_EXPEL(PacketRead reader)
		{
			int userKey = reader.ReadInt32();
			// The expelled member is removed from userClub by user key alone.
			clubMgr.userClub.members.Remove(userKey);
			return Result.OK;
		}

		public static Result OnRecv_E_CLUB_LEVEL_UP(PacketRead reader)
		{
			// Every field is read before the club key check, so the packet is fully consumed even
			// when it is for another club.
			int clubKey = reader.ReadInt32();
			byte level = reader.ReadByte();
			long clubExp = reader.ReadInt64();
			long actionPoint = reader.ReadInt64();
			long clubPoint = reader.ReadInt64();
			byte curMemberCnt = reader.ReadByte();
			byte maxMemberCnt = reader.ReadByte();

			if(clubMgr.clubBase.clubKey == clubKey)
			{
				clubMgr.clubBase.level = level;
				clubMgr.clubBase.clubExp = clubExp;
				clubMgr.clubBase.actionPoint = actionPoint;
				clubMgr.clubBase.clubPoint = clubPoint;
				clubMgr.clubBase.curMemberCnt = curMemberCnt;
				clubMgr.clubBase.maxMemberCnt = maxMemberCnt;

				// UnLock receives the new level after clubBase is updated, so buff availability
				// follows the level just applied.
				clubMgr.buffs.UnLock(clubMgr.clubBase.level);
			}

			return Result.OK;
		}
#endregion

#region 클럽 버프 변경
		/// <summary>
		/// The send order is auth level, slot, buff ID, use count.
		/// </summary>
		public static Result OnSend_R_CLUB_BUFF_CHANGE_CONFIRM(byte memAuth, byte slotIdx, int buffID, byte useCount)
		{
			if(!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_BUFF_CHANGE_CONFIRM))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true);

			var send = netMgr.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_BUFF_CHANGE_CONFIRM);
			send.Serialize(memAuth);
			send.Serialize(slotIdx);
			send.Serialize(buffID);
			send.Serialize(useCount);

			return send.SendPacketCx() ? Result.OK : Result.Failed;
		}

		public static Result OnRecv_A_CLUB_BUFF_CHANGE_CONFIRM(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_BUFF_CHANGE_CONFIRM);
			WaitingUI.Active(false);

			var result = reader.ReadByte();
			// Only result 0 carries a payload of slot type, buff ID, buff count and club point.
			if(result == 0)
			{
				var slotType = reader.ReadByte();
				var buffID = reader.ReadInt32();
				var buffCount = reader.ReadInt32();
				var clubPoint = reader.ReadInt32();

				// Equip comes first. RefreshCount then gets the buff and the club point, and the
				// empty-slot list and buff types are rebuilt from the new equipment.
				clubMgr.buffs.Equip(slotType, buffID, buffCount);
				clubMgr.buffs.RefreshCount(buffID, clubPoint);
				clubMgr.buffs.SetBuffEmptyList();
				clubMgr.buffs.SetBuffType();
			}

			return new Result(result);
		}
		/// <summary>
		/// The event form only equips the buff. It does not refresh counts or rebuild the empty
		/// list and buff types.
		/// </summary>
		public static Result OnRecv_E_CLUB_BUFF_CHANGE(PacketRead reader)
		{
			byte slotType	= reader.ReadByte();
			int buffID		= reader.ReadInt32();
			int buffCount	= reader.ReadInt32();

			clubMgr.buffs.Equip(slotType, buffID, buffCount);

			return Result.OK;
		}
#endregion

#region 점령전 메인
		public static Result OnSend_R_CLUB_OCCUPY_PARTY_LIST()
		{
			if(!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_LIST))
			{
				return Result.Locked;
			}

			WaitingUI.Active(true);

			var send = netMgr.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_LIST);
			return send.SendPacketCx() ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// On state 0 the field list is cleared and rebuilt. The second byte read is the field
		/// index the local user has joined.
		/// </summary>
		public static Result OnRecv_A_CLUB_OCCUPY_PARTY_LIST(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_LIST);
			WaitingUI.Active(false);

			byte state = reader.ReadByte();
			if(state == 0)
			{
				clubMgr.occupyMgr.myClub.fields.Clear();

				byte stadiumID = reader.ReadByte();
				byte localSlotIdx = reader.ReadByte();
				byte count = reader.ReadByte();

				for (int i = 0; i < count; ++i)
				{
					var field = new OccupyField();

					// Each field takes its stadium ID from myClub.submitStadiumID, not from the
					// byte read above.
					field.stadiumID		= clubMgr.occupyMgr.myClub.submitStadiumID;
					field.fieldIdx		= reader.ReadByte();
					field.memberCount	= reader.ReadByte();
					field.changeCount	= reader.ReadByte();
					field.rank			= reader.ReadByte();
					field.fieldPoint	= reader.ReadInt64();
					field.clubCount		= reader.ReadInt32();
					// isJoin is true only for the field whose index equals the joined index from
					// the header. For example, with a joined index of 2 only field 2 is flagged.
					field.isJoin		= field.fieldIdx == localSlotIdx;
					clubMgr.occupyMgr.myClub.Add(field);
					clubMgr.occupyMgr.myClub.Sort_Field();
				}
			}
			return new Result(state);
		}
        #endregion

        #region 점령전 맴버리스트
        public static Result OnSend_R_CLUB_OCCUPY_PARTY_DETAIL(int fieldIdx)
        {
            if (!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_DETAIL))
            {
                return Result.Locked;
            }
            WaitingUI.Active(true);

            var send = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_DETAIL);
            // The field index goes out as one byte, so values above 255 wrap.
            send.Serialize((byte)fieldIdx);

            return send.SendPacketCx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_CLUB_OCCUPY_PARTY_DETAIL(PacketRead reader, out int fieldIdx, out OccupyParty party)
        {
            Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_DETAIL);
            WaitingUI.Active(false);

            var state = reader.ReadByte();
            // The out values get defaults first, so a non-zero state returns field index 0 and an
            // empty party.
            fieldIdx = 0;
            party = new OccupyParty();

            if (state == 0)
            {
                fieldIdx = reader.ReadByte();
				party.fieldIdx = fieldIdx;
                // SetUsers runs before any slot is read, so the party is prepared before entries
                // are added.
                party.SetUsers();

                var count = reader.ReadByte();
                for (int i = 0; i < count; ++i)
                {
                    var user = new OccupyUser();
                    user.fieldIdx = fieldIdx;
                    user.slotIdx = reader.ReadByte();
                    user.userKey = reader.ReadInt32();
                    user.point.point = reader.ReadInt64();
                    user.point.win = reader.ReadInt32();
                    user.point.draw = reader.ReadInt32();
                    user.point.lose = reader.ReadInt32();
                    user.btMatching = reader.ReadByte();
                    user.changeInfo.cancelTime = reader.ReadInt32();
                    user.btJoin = reader.ReadByte();
                    user.changeInfo.reqUserKey = reader.ReadInt32();

                    // Only entries with a positive user key are added to the party. Each must
                    // match a known club member. An unknown key returns Result(0, 1001) at once,
                    // leaving the party out of myClub and the remaining entries unread.
                    if (0 < user.userKey)
                    {
                        var member = clubMgr.members.Find(user.userKey);
                        if (member != null) user.CopyTo(member);
                        else return new Result(0, 1001);
                        party.Add(user);
                    }

                    // When an entry belongs to the local user, currOccupy.fieldID is set to this
                    // field.
                    if (user.userKey == userBase.nUserKey) clubMgr.mainInfo.currOccupy.fieldID = user.fieldIdx;
                }
                party.Sort_Party();
                clubMgr.occupyMgr.myClub.Add(party);

                // After the party is stored, the field's memberCount is recomputed from the
                // party's joined users, replacing the count from the field list.
                var field = clubMgr.occupyMgr.myClub.At_Field(fieldIdx);
                if (field != null)
                {
                    field.memberCount = party.GetJoinUserCount();
                }
            }
            return new Result(state);
        }
        #endregion

        #region 점령전 참가 신청
        public static Result OnSend_R_CLUB_OCCUPY_PARTY_REGIST(int fieldIdx, int slotIdx)
        {
            if(!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_REGIST))
            {
                return Result.Locked;
            }
            WaitingUI.Active(true);

            var send = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_REGIST);
            send.Serialize((byte)fieldIdx);
            send.Serialize((byte)slotIdx);
			return send.SendPacketCx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_CLUB_OCCUPY_PARTY_REGIST(PacketRead reader, out int fieldIdx, out int slotIdx)
        {
            Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_REGIST);
            WaitingUI.Active(false);

            // On success the reply gives the new field, the new slot and the field the user left.
            var state = reader.ReadByte();
            fieldIdx = 0;
            slotIdx = 0;

            if(state == 0)
            {
                fieldIdx = reader.ReadByte();
                slotIdx = reader.ReadByte();
                var localFieldIdx = reader.ReadByte();

                // The old field loses its join flag and one member. The count is clamped at 0, so
                // a field already at 0 stays at 0.
                var localField = clubMgr.occupyMgr.myClub.At_Field(localFieldIdx);
                if (localField != null)
                {
                    localField.isJoin = false;
                    localField.memberCount--;
                    if (localField.memberCount < 1) localField.memberCount = 0;
                }

                // The new field gains one member, clamped to 0 through Club.Utility.fieldMaxCount.
                // For example, if fieldMaxCount were 5 and the count were already 5, the increment
                // gives 6 and the clamp sets it back to 5.
                var field = clubMgr.occupyMgr.myClub.At_Field(fieldIdx);
                if (field != null)
                {
                    int maxSlotCount = Club.Utility.fieldMaxCount;
                    field.isJoin = true;
                    field.memberCount++;
                    if (field.memberCount < 1) field.memberCount = 0;
                    if (maxSlotCount < field.memberCount) field.memberCount = maxSlotCount;
                }

                // Reset_UserInfo on myClub runs before the target party is refreshed, so the local
                // user is placed only in the new field's slot.
                clubMgr.occupyMgr.myClub.Reset_UserInfo();

                var party = clubMgr.occupyMgr.myClub.At_Party(fieldIdx);
                if (party != null)
                {
                    var user = new OccupyUser();
                    // The new slot entry is built from clubMgr.myMemberInfo, then stamped with the
                    // field and slot the server confirmed.
                    user.CopyTo(clubMgr.myMemberInfo);
                    user.fieldIdx = fieldIdx;
                    user.slotIdx = slotIdx;
                    party.Refresh_UserInfo(fieldIdx, slotIdx, user);
                }
                // currOccupy.fieldID now names the joined field. The cancel path sets it to 0.
                clubMgr.mainInfo.currOccupy.fieldID = fieldIdx;
            }
            return new Result(state);
        }
        #endregion

        #region 점령전 참가 취소
        public static Result OnSend_R_CLUB_OCCUPY_PARTY_REGIST_CANCLE()
        {
            if (!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_REGIST_CANCLE))
            {
                return Result.Locked;
            }
            WaitingUI.Active(true);

            var send = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_REGIST_CANCLE);
            return send.SendPacketCx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_CLUB_OCCUPY_PARTY_REGIST_CANCLE(PacketRead reader, out int fieldIdx, out int slotIdx)
        {
            Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_REGIST_CANCLE);
            WaitingUI.Active(false);

            // Here the field and slot indices are read before the state check, so they are filled
            // for every state.
            var state = reader.ReadByte();
            fieldIdx = 0;
            slotIdx = 0;

            fieldIdx = reader.ReadByte();
            slotIdx = reader.ReadByte();

            if (state == 0)
            {
                var field = clubMgr.occupyMgr.myClub.At_Field(fieldIdx);
                if (field != null)
                {
                    field.isJoin = false;
                    field.memberCount--;
                    // The count is clamped at 0 so a cancel never drives it below zero.
                    if (field.memberCount < 1) field.memberCount = 0;
                }

                var party = clubMgr.occupyMgr.myClub.At_Party(fieldIdx);
                // The local user is cleared from the party by user key, and fieldID 0 marks the
                // user as not joined.
                if (party != null) party.Reset_UserInfo(userBase.nUserKey);
                clubMgr.mainInfo.currOccupy.fieldID = 0;
            }
            return new Result(state);
        }
        #endregion

        #region 점령전 참가 맴버 변경 신청
        public static Result OnSend_R_CLUB_OCCUPY_CHANGE_SEND(int fieldIdx, int slotIdx)
        {
            // The lock type is PARTY_CHANGE_SEND, and OnRecv_A_CLUB_OCCUPY_CHANGE_SEND releases
            // the same type.
            if (!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_SEND))
            {
                return Result.Locked;
            }
            WaitingUI.Active(true);

            var send = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_SEND);
            send.Serialize((byte)fieldIdx);
            send.Serialize((byte)slotIdx);

            return send.SendPacketCx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_CLUB_OCCUPY_CHANGE_SEND(PacketRead reader, out int fieldIdx, out int slotIdx, out int userKey, out int registSec)
        {
            Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_SEND);
            WaitingUI.Active(false);

			var state = reader.ReadByte();
			fieldIdx = 0;
			slotIdx = 0;
			userKey = 0;
			registSec = 0;

            // On success the target field, slot and user key are read and passed to the party's
            // change info.
            if (state == 0)
            {
                fieldIdx = reader.ReadByte();
                slotIdx = reader.ReadByte();
                userKey = reader.ReadInt32();

                var party = clubMgr.occupyMgr.myClub.At_Party(fieldIdx);
                if (party != null) party.Refresh_ChangeInfo(userKey, registSec);
            }
            return new Result(state);
        }
        #endregion

        #region 점령전 참가 맴버 변경 취소
        public static Result OnSend_R_CLUB_OCCUPY_PARTY_CHANGE_CANCEL()
        {
            if (!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_CANCLE))
            {
                return Result.Locked;
            }
            WaitingUI.Active(true);

            var send = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_CANCLE);
            return send.SendPacketCx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_CLUB_OCCUPY_PARTY_CHANGE_CANCEL(PacketRead reader, out int fieldIdx, out int slotIdx, out int userKey)
        {
            Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_CANCLE);
            WaitingUI.Active(false);

			var state = reader.ReadByte();
			fieldIdx = 0;
			slotIdx = 0;
			userKey = 0;

			// On success the cancelled request's field, slot and user key are read, and that
			// user's change info is cleared in the party.
			if (state == 0)
            {
                fieldIdx = reader.ReadByte();
                slotIdx = reader.ReadByte();
                userKey = reader.ReadInt32();

				var party = clubMgr.occupyMgr.myClub.At_Party(fieldIdx);
                if (party != null) party.Reset_ChangeInfo(userKey);
            }
            return new Result(state);
        }
        #endregion

        #region 점령전 참가 맴버 변경 동의(상대방)
        public static Result OnSend_R_CLUB_OCCUPY_PARTY_CHANGE_CONFIRM()
        {
            if (!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_CONFIRM))
            {
                return Result.Locked;
            }
            WaitingUI.Active(true);

            var send = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_CONFIRM);
            return send.SendPacketCx() ? Result.OK : Result.Failed;
        }


        public static Result OnRecv_A_CLUB_OCCUPY_PARTY_CHANGE_CONFIRM(PacketRead reader, out int fieldIdx, out int slotIdx, out int userKey, out int destFieldIdx)
        {
            Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_CONFIRM);
            WaitingUI.Active(false);

			var state = reader.ReadByte();
			fieldIdx = 0;
			slotIdx = 0;
			userKey = 0;
			destFieldIdx = 0;

			// The field and slot indices are read before the state check, so states 2 and 3 also
			// return them.
			fieldIdx = reader.ReadByte();
            slotIdx = reader.ReadByte();

            if(state == 0)
			{
				userKey = reader.ReadInt32();
                destFieldIdx = reader.ReadByte();

                // Every field loses its join flag, then only the destination field is flagged. The
                // source field's change count drops to 0 because the swap is complete.
                clubMgr.occupyMgr.myClub.SetJoinFields(false);
                var field = clubMgr.occupyMgr.myClub.At_Field(destFieldIdx);
                if (field != null) field.isJoin = true;
                var localField = clubMgr.occupyMgr.myClub.At_Field(fieldIdx);
                if (localField != null) localField.changeCount = 0;

                var party = clubMgr.occupyMgr.myClub.At_Party(fieldIdx);
                if (party != null)
                {
                    var user = new OccupyUser();
                    // When the user key is not a known member, the slot is refreshed with a
                    // default OccupyUser carrying no member data.
                    var member = clubMgr.members.Find(userKey);
                    if (member != null)
                    {
                        user.CopyTo(member);
                        user.fieldIdx = fieldIdx;
                        user.slotIdx = slotIdx;
                    }
                    party.Refresh_UserInfo(fieldIdx, slotIdx, user);
                }
                // The local user's current field becomes the destination field.
                clubMgr.mainInfo.currOccupy.fieldID = destFieldIdx;
            }
            //2: 중(상대+자신 중복 신청)
            //3: 중(상대진영의 진행중인 변경예약 건 적용으로 실패)
            if (state == 3)
            {
                // On state 3 the source field's pending change count is cleared even though the
                // swap was not applied.
                var localField = clubMgr.occupyMgr.myClub.At_Field(fieldIdx);
                if (localField != null)
                {
                    localField.changeCount = 0;
                }
            }
            return new Result(state);
        }
        #endregion

        #region 점령전 참가 맴버 변경 거부(상대방)
        public static Result OnSend_R_CLUB_OCCUPY_PARTY_CHANGE_DENY()
        {
            if (!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_DENY))
            {
                return Result.Locked;
            }
            WaitingUI.Active(true);

            var send = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_DENY);
            return send.SendPacketCx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_CLUB_OCCUPY_PARTY_CHANGE_DENY(PacketRead reader, out int fieldIdx, out int slotIdx, out int userKey)
        {
            Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_DENY);
            WaitingUI.Active(false);

			var state = reader.ReadByte();
			fieldIdx = 0;
			slotIdx = 0;
			userKey = 0;

            // As with confirm, the field and slot indices are read for every state before the user
            // key.
            fieldIdx = reader.ReadByte();
            slotIdx = reader.ReadByte();

            if (state == 0)
			{
				userKey = reader.ReadInt32();
                var party = clubMgr.occupyMgr.myClub.At_Party(fieldIdx);
                if (party != null)
                {
                    var user = new OccupyUser();
                    var member = clubMgr.members.Find(userKey);
                    if (member != null)
                    {
                        user.CopyTo(member);
                        user.fieldIdx = fieldIdx;
                        user.slotIdx = slotIdx;
                    }

                    // Only the change request is cleared. The slot itself is not refreshed, so the
                    // party keeps its current occupant.
                    party.Reset_ChangeInfo(userKey);
                }
            }
            //2: 중(상대+자신 중복 신청)
            //3: 중(상대진영의 진행중인 변경예약 건 적용으로 실패)
            if (state == 2)
            {
                // Only state 2 clears the change count here, whereas confirm clears it on state 3.
                var localField = clubMgr.occupyMgr.myClub.At_Field(fieldIdx);
                if (localField != null)
                {
                    localField.changeCount = 0;
                }
            }
            return new Result(state);
        }
        #endregion

        #region 점령전 전투매칭리스트
        public static Result OnSend_R_CLUB_OCCUPY_PARTYMATCH_INFO(int stadiumID)
        {
            if (!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTYMATCH_INFO))
            {
                return Result.Locked;
            }
            WaitingUI.Active(true);

            var send = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTYMATCH_INFO);
            // The stadium ID goes out as a full int, unlike the field and slot indices, which are
            // sent as bytes.
            send.Serialize(stadiumID);

            return send.SendPacketCx() ? Result.OK : Result.Failed;
        }
        #endregion
    }
}
