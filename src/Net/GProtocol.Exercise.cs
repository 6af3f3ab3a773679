/*
 * Builds and parses the network packets for versus matchmaking, friendly (exercise) matches and
 * spectating. Request senders (OnSend_R_*) take a per-protocol Packet lock, mostly show WaitingUI,
 * write fields in a fixed order and report only whether the send went out. The matching OnRecv_A_*
 * handlers release that lock, hide WaitingUI and read a result byte. Notification senders
 * (OnSend_N_*) take no lock, and server events (OnRecv_E_*) have none to release; these write what
 * they parse into versusMgr state, friendMgr or player cards. Every reader must consume fields in
 * exactly the server's order, because a skipped or extra read shifts every field after it.
 */
using Club;
using Manage;
using UnityEngine;
using Utility = Manage.Utility;

namespace Net
{
    /// <summary>
    /// 처리에 대한 프로토콜 처리
    /// </summary>
    public static partial class GProtocol
    {
        #region [class]
        // netMgr, friendMgr and versusMgr are declared with the others in GProtocol.Versus.cs.
        #endregion

        #region [public] 야구장 정보 요청
        /// <summary>
        /// 대전 정보 셋업
        /// </summary>
        /// <param name="sInfo"></param>
        /// <returns></returns>
        public static Result OnSend_R_VERSUS_JOIN(VersusSetInfo sInfo)
        {
            // Packet.Lock fails while a request of this type is still open, and the method then
            // returns Result.Locked without sending. The lock stays held until
            // OnRecv_A_VERSUS_JOIN unlocks it. Unlike the other R_ senders, this one does not show
            // WaitingUI, although the answer handler hides it.
            if (!Packet.Lock(PROTOCOL_TYPE.R_VERSUS_JOIN))
                return Result.Locked;

            // PacketEx starts a writer for this protocol with no encryption. The Serialize calls
            // that follow define the wire layout, so adding, removing or reordering any of them
            // changes what the server reads.
            PacketWriter pt = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_JOIN, PACKET_ENCRYPT_TYPE.pET_NONE);
            pt.Serialize(sInfo.btRosterNum);   // 로스터번호 0~4까지
            pt.Serialize(sInfo.btVersusType);  // 대전타입 0:Normal, 1:Rank

            // Both enums are cast to byte, so each takes one byte on the wire, and only values up
            // to 255 survive the cast.
            pt.Serialize((byte)sInfo.ruleType);    // 규칙종류
            pt.Serialize((byte)sInfo.inningType);  // 이닝종류

            //상대 calc를 위해
            pt.Serialize((byte)Utility.GetLineupTotalOverall(sInfo.btRosterNum));

            // OK here only means the packet was handed off for sending. The server's verdict
            // arrives later as the result byte in OnRecv_A_VERSUS_JOIN.
            return pt.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// 대전 정보 받기
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static Result OnRecv_A_VERSUS_JOIN(PacketRead reader)
        {
            // The lock is released before anything is read. A read that throws therefore cannot
            // leave R_VERSUS_JOIN locked and block later join requests.
            Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_JOIN);
            WaitingUI.Active(false);

            // The answer holds only a result byte. Elsewhere in this file, 0 is the code that is
            // followed by a success payload.
            byte resultCode = reader.ReadByte();
            Debug.LogWarning(string.Format("A_VERSUS_JOIN {0}", resultCode));

            // The raw code is passed on to Result unchanged, so the caller decides what each value
            // means.
            return new Result(resultCode);
        }

        /// <summary>
        /// 매칭 취소 
        /// </summary>
        /// <returns></returns>
        public static Result OnSend_R_VERSUS_CANCEL()
        {
            // If a cancel is already open, the method returns Locked before WaitingUI is shown, so
            // no second waiting indicator appears without a matching answer.
            if (!Packet.Lock(PROTOCOL_TYPE.R_VERSUS_CANCEL))
                return Result.Locked;
            WaitingUI.Active(true);

            PacketWriter pt = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_CANCEL, PACKET_ENCRYPT_TYPE.pET_NONE);
            // The cancel request has no payload; the protocol type alone identifies it.
            return pt.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// 매칭 취소에 대한 응답
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static Result OnRecv_A_VERSUS_CANCEL(PacketRead reader)
        {
            // This releases the lock taken by OnSend_R_VERSUS_CANCEL. Without it, every later
            // cancel would return Locked.
            Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_CANCEL);
            WaitingUI.Active(false);

            byte resultCode = reader.ReadByte();
            Debug.LogWarning(string.Format("OnRecv_A_VERSUS_CANCEL {0}", resultCode));
            return new Result(resultCode);
        }

        /// <summary>
        /// 매칭 취소 받기
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static Result OnRecv_E_VERSUS_CANCEL(PacketRead reader)
        {
            // This is a server-pushed cancel, so no lock is released and WaitingUI is not touched.
            // The single reason byte becomes the Result code.
            byte reason = reader.ReadByte();

            return new Result(reason);
        }

        #endregion

        #region [public] 매칭, 대전신청
        /// <summary>
        /// 매칭
        /// </summary>
        /// <returns></returns>
        public static Result OnRecv_E_VERSUS_MATCHING(PacketRead reader, out int eventType)
        {
            // Read order is wait type (byte), match ID (uint32), server IP (ReadStringA) and port
            // (uint16). IP and port are read back to back, with nothing between them.
            byte btWaitType = reader.ReadByte();
            uint uMatchID = reader.ReadUInt32();
            string strIP = reader.ReadStringA();
            ushort uPortID = reader.ReadUInt16();

            // The wait type is widened to int and handed back to the caller; this method does not
            // interpret it.
            eventType = btWaitType;
            // Match ID, IP and port are stored in versusMgr. OnRecv_A_VERSUS_DETAIL_VIEW stores
            // the same trio through the same call.
            versusMgr.SetMatchInfo(uMatchID, strIP, uPortID);

            return Result.OK;
        }

        public static Result OnRecv_E_VERSUS_MATCHSTART(PacketRead reader)
        {
            // Two int32 counters come first and go to vsDescInfo. A per-card recharge list
            // follows.
            int matchTicketStamina = reader.ReadInt32();
            int matchEnergy = reader.ReadInt32();

            versusMgr.vsDescInfo.SetTicketCount(matchTicketStamina, matchEnergy);

            // The count is a byte, so the list holds at most 255 entries. Each entry is an int32
            // card id followed by one byte. For example, a count of 3 means 15 bytes follow.
            byte count = reader.ReadByte();
            #region 선수 재충전정보
            for (int i = 0; i < count; i++)
            {
                int id = reader.ReadInt32();
                int remainRecharter = reader.ReadByte();

                // FindPlayerCard may return null for an id the client does not hold. That entry is
                // skipped, but its bytes have already been read, so the entries after it stay
                // aligned.
                PlayerBase charterData = Utility.FindPlayerCard(id);
                if (charterData != null)
                    charterData.remainRecharter = remainRecharter;

            }
            #endregion

            return Result.OK;
        }


        /// <summary>
        /// Field order is open-match flag, versus type, inning and roster number. Unlike
        /// R_VERSUS_JOIN, this request sends no rule type and no lineup overall.
        /// </summary>
        public static Result OnSend_R_EXERCISE_CREATE(VersusSetInfo setInfo)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_CREATE))
                return Result.Locked;
            WaitingUI.Active(true);

            PacketWriter pt = netMgr.PacketEx(PROTOCOL_TYPE.R_EXERCISE_CREATE, PACKET_ENCRYPT_TYPE.pET_NONE);
            pt.Serialize(setInfo.IsOpenMatch);
            pt.Serialize(setInfo.btVersusType);
            pt.Serialize(setInfo.btMatchInning);
            pt.Serialize(setInfo.btRosterNum);  // 로스터번호 0~4까지
            return pt.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_EXERCISE_CREATE(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_CREATE);
            WaitingUI.Active(false);

            byte resultCode = reader.ReadByte();
            // A payload follows only when the result code is 0. With any other code the packet
            // ends after that byte, and the Friendly set info is left as it was.
            if (resultCode == 0)
            {
                // 그간 마스터 정보에서 관리하던 exerciseID를 서버로 넘긴다.
                VersusInfo versusInfo = versusMgr.GetVersusInfo(Versus.eModeType.Friendly);
                if (versusInfo != null)
                {
                    // The server echo inserts an int32 stadium ID between inning and roster,
                    // unlike the request layout. That makes 4 bytes plus 4 int32 bytes, 8 bytes in
                    // total.
                    versusInfo.setInfo.IsOpenMatch = reader.ReadByte();
                    versusInfo.setInfo.btVersusType = reader.ReadByte();
                    versusInfo.setInfo.btMatchInning = reader.ReadByte();
                    versusInfo.setInfo.nStadiumID = reader.ReadInt32();
                    versusInfo.setInfo.btRosterNum = reader.ReadByte();
                }
            }

            return new Result(resultCode);
        }

        /// <summary>
        /// Quick join sends versus type, inning and roster. There is no open-match flag, unlike
        /// OnSend_R_EXERCISE_CREATE.
        /// </summary>
        public static Result OnSend_R_EXERCISE_QUICK_JOIN(VersusSetInfo setInfo)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_QUICK_JOIN))
                return Result.Locked;
            WaitingUI.Active(true);

            PacketWriter pt = netMgr.PacketEx(PROTOCOL_TYPE.R_EXERCISE_QUICK_JOIN, PACKET_ENCRYPT_TYPE.pET_NONE);
            pt.Serialize(setInfo.btVersusType);
            pt.Serialize(setInfo.btMatchInning);
            pt.Serialize(setInfo.btRosterNum);
            return pt.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_EXERCISE_QUICK_JOIN(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_QUICK_JOIN);
            WaitingUI.Active(false);

            // Only the result code is returned. Matching details for a quick join arrive through
            // separate events such as E_EXERCISE_INFO.
            byte resultCode = reader.ReadByte();

            return new Result(resultCode);
        }

        public static Result OnSend_R_EXERCISE_QUICK_JOIN_CANCEL()
        {
            // This uses its own lock, separate from R_EXERCISE_QUICK_JOIN, so a cancel can be sent
            // while the join request is still open.
            if (!Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_QUICK_JOIN_CANCEL))
                return Result.Locked;
            WaitingUI.Active(true);

            PacketWriter pt = netMgr.PacketEx(PROTOCOL_TYPE.R_EXERCISE_QUICK_JOIN_CANCEL, PACKET_ENCRYPT_TYPE.pET_NONE);
            return pt.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_EXERCISE_QUICK_JOIN_CANCEL(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_QUICK_JOIN_CANCEL);
            WaitingUI.Active(false);

            byte resultCode = reader.ReadByte();
            return new Result(resultCode);
        }

        /// <summary>
        /// 친구 목록 요청
        /// </summary>
        /// <returns></returns>
        public static Result OnSend_R_EXERCISE_FRIEND(bool messageView = false)
        {
            // The request has no payload, and the friend list comes back in
            // OnRecv_A_EXERCISE_FRIEND.
            if (!Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_FRIEND))
                return Result.Locked;
            WaitingUI.Active(true);

            PacketWriter pt = netMgr.PacketEx(PROTOCOL_TYPE.R_EXERCISE_FRIEND, PACKET_ENCRYPT_TYPE.pET_NONE);
            return pt.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// 친구 목록 응답
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static Result OnRecv_A_EXERCISE_FRIEND(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_FRIEND);
            WaitingUI.Active(false);

            // The friend manager is emptied before it is refilled, so the list reflects only this
            // answer. A count of 0 leaves it empty.
            friendMgr.Clear();

            // The count is a byte, capping the list at 255 friends per answer.
            byte count = reader.ReadByte();
            for (int i = 0; i < count; i++)
            {
                // Each entry reads team number (byte), index (int32), division (byte) and name, in
                // that order. Every friend is added with FriendType.Accept and false as the third
                // argument.
                var data = new FriendData();
                data.friendTeamNo = reader.ReadByte();
                data.friendIndex = reader.ReadInt32();
                data.friendDivision = reader.ReadByte();
                data.friendName = reader.ReadString();
                friendMgr.AddFriend(FriendType.Accept, data, false);
            }

            return Result.OK;
        }

        /// <summary>
        /// 친구 요청
        /// </summary>
        /// <param name="friendKey"></param>
        /// <returns></returns>
        public static Result OnSend_R_EXERCISE_INVITE_SEND(int friendKey)
        {
            // The lock allows only one open invite per type. The friend key is the only payload.
            if (!Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_INVITE_SEND))
                return Result.Locked;
            WaitingUI.Active(true);

            PacketWriter pt = netMgr.PacketEx(PROTOCOL_TYPE.R_EXERCISE_INVITE_SEND, PACKET_ENCRYPT_TYPE.pET_NONE);
            pt.Serialize(friendKey);
            return pt.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// 완료
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static Result OnRecv_A_EXERCISE_INVITE_SEND(PacketRead reader)
        {
            // This releases the invite lock. The result code says whether the server took the
            // invite.
            Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_INVITE_SEND);
            WaitingUI.Active(false);

            byte resultCode = reader.ReadByte();
            return new Result(resultCode);
        }

        /// <summary>
        /// 친구 초대 취소
        /// </summary>
        /// <returns></returns>
        public static Result OnSend_R_EXERCISE_INVITE_SEND_CANCEL()
        {
            // Cancelling sends no target, so the request carries no payload.
            if (!Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_INVITE_SEND_CANCEL))
                return Result.Locked;
            WaitingUI.Active(true);

            PacketWriter pt = netMgr.PacketEx(PROTOCOL_TYPE.R_EXERCISE_INVITE_SEND_CANCEL, PACKET_ENCRYPT_TYPE.pET_NONE);
            return pt.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// 친구 초대 취소에 대한 응답
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static Result OnRecv_A_EXERCISE_INVITE_SEND_CANCEL(PacketRead reader)
        {
            // This releases the cancel lock taken by OnSend_R_EXERCISE_INVITE_SEND_CANCEL.
            Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_INVITE_SEND_CANCEL);
            WaitingUI.Active(false);

            byte resultCode = reader.ReadByte();
            return new Result(resultCode);
        }

        /// <summary>
        /// 친구초대 받기
        /// </summary>
        public static Result OnRecv_E_EXERCISE_INVITE(PacketRead reader)
        {
            // The invitation carries exercise ID (uint32), inviter name and division as an int32.
            // The friend list, by contrast, sends division as a byte.
            uint exerciseID = reader.ReadUInt32();
            string name = reader.ReadString();
            int division = reader.ReadInt32();

            // Storing these in vsInvitation is what lets OnSend_R_EXERCISE_INVITE_JOIN and
            // OnSend_N_EXERCISE_INVITE_DENY pass their isActive check and send this exerciseID
            // back.
            versusMgr.vsInvitation.Active(exerciseID, name, division);

            return Result.OK;
        }

        /// <summary>
        /// 친선경기 참여 요청
        /// </summary>
        /// <param name="playRosterNo"></param>
        /// <returns></returns>
        public static Result OnSend_R_EXERCISE_INVITE_JOIN(int playRosterNo)
        {
            VersusInvitation invitation = versusMgr.vsInvitation;

            // This check runs before Packet.Lock. With no active invitation, the method returns a
            // Result built from 0 and VERSUS_INVITE_PROGRESS, and it neither locks nor shows
            // WaitingUI.
            if (!invitation.isActive)
            {
                Debug.LogError("[VERSUS] invitation isn't active");
                return new Result(0, (ushort)GlobalDefine.ContentsResultType.VERSUS_INVITE_PROGRESS);
            }

            if (!Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_INVITE_JOIN))
                return Result.Locked;
            WaitingUI.Active(true);

            PacketWriter pt = netMgr.PacketEx(PROTOCOL_TYPE.R_EXERCISE_INVITE_JOIN, PACKET_ENCRYPT_TYPE.pET_NONE);
            // The exercise ID comes from the stored invitation, not from the playRosterNo
            // argument. It is sent as a uint32.
            pt.Serialize(invitation.exerciseID);
            return pt.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// 친선경기 참여 요청 대한 응답
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static Result OnRecv_A_EXERCISE_INVITE_JOIN(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_INVITE_JOIN);
            WaitingUI.Active(false);

            // The join answer holds only a result code, and this handler changes no invitation
            // state.
            byte resultCode = reader.ReadByte();
            return new Result(resultCode);
        }

        /// <summary>
        /// 친선경기 초대 거절
        /// </summary>
        /// <returns></returns>
        public static Result OnSend_N_EXERCISE_INVITE_DENY()
        {
            // Deny goes out as an N_ notification, so there is no lock, no WaitingUI and no answer
            // handler. The same isActive guard as the join request stops it from running without
            // an invitation.
            VersusInvitation invitation = versusMgr.vsInvitation;

            if (!invitation.isActive)
            {
                Debug.LogError("[VERSUS] invitation isn't active");
                return new Result(0, (ushort)GlobalDefine.ContentsResultType.VERSUS_INVITE_PROGRESS);
            }

            PacketWriter pt = netMgr.PacketEx(PROTOCOL_TYPE.N_EXERCISE_INVITE_DENY, PACKET_ENCRYPT_TYPE.pET_NONE);
            // The server is told which invitation is declined by the stored exercise ID.
            pt.Serialize(invitation.exerciseID);
            return pt.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// 친선경기 초대 거절에 대한 응답
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static Result OnRecv_E_EXERCISE_INVITE_DENY(PacketRead reader)
        {
            // This is a server event rather than an answer to OnSend_N_EXERCISE_INVITE_DENY, so it
            // releases nothing and only returns the code.
            byte resultCode = reader.ReadByte();
            return new Result(resultCode);
        }
        #endregion

        #region [public] 친선경기
        /// <summary>
        /// 대결 정보 받기
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static Result OnRecv_E_EXERCISE_INFO(PacketRead reader)
        {
            // The packet holds six header fields, then an away block, then a home block. The
            // header values are held in locals and applied only after both blocks have been read.
            byte btIsPlayTeam = reader.ReadByte();
            byte IsOpenMatch = reader.ReadByte();
            byte btVersusType = reader.ReadByte();
            byte btActionType = reader.ReadByte();
            byte btMatchInning = reader.ReadByte();
            int nStadiumID = reader.ReadInt32();

            Versus.MatchInfo matchInfo = versusMgr.vsFriendly.vsMatchInfo;

            // A value of 0 marks the away side as the playing team, and 1 marks the home side. Any
            // other value leaves both sides false.
            matchInfo.awayTeam.isPlayTeam = btIsPlayTeam == 0x00 ? true : false;

            // Each team block is read in this order: user key, division, team ID, nation, name,
            // roster, starter, six pitcher fields, 6 parts entries, 14 training bytes, uniform ID.
            matchInfo.awayTeam.userKey = reader.ReadInt32();
            matchInfo.awayTeam.userDevision = reader.ReadByte();
            matchInfo.awayTeam.teamID = reader.ReadInt32();
            matchInfo.awayTeam.nation = reader.ReadByte();
            matchInfo.awayTeam.teamName = reader.ReadString();
            matchInfo.awayTeam.btRoster = reader.ReadByte();
            matchInfo.awayTeam.starter = reader.ReadByte();  // 0번 부터 시작
            int pitcherID = reader.ReadInt32();
            byte pitcherOVR = reader.ReadByte();
            int pitcherReaminRecharger = reader.ReadInt32();
            byte pitcherRentalType = reader.ReadByte();
            byte pitcherPosition = reader.ReadByte();
            string pitcherBTArcadeName = reader.ReadString();

            // A card is built only when the user key is non-zero. With a key of 0 the pitcher is
            // null, but the pitcher fields have already been read, so the stream stays aligned.
            matchInfo.awayTeam.pitcher = matchInfo.awayTeam.userKey != 0 ? PlayerFactory.BuildNewCard(pitcherID, pitcherOVR
                                        , pitcherPosition, pitcherReaminRecharger) : null;
            PlayerBase p = matchInfo.awayTeam.pitcher;
            if (p != null)
            {
                p.SetRentalState(pitcherRentalType);
                p.breakTeamName = pitcherBTArcadeName;
            }

            // Six parts slots are always read. Each is 4+1+1 bytes, 36 bytes in all. A slot whose
            // id is 0 or below is read and dropped.
            for (int i = 0; i < 6; ++i)
            {
                int pitcherPartsID = reader.ReadInt32();
                byte pitcherArcadeType = reader.ReadByte();
                byte pitcherBonus = reader.ReadByte();

                if (pitcherPartsID > 0)
                {
                    // Each equipped part gets exactly one tuning stat, built from the slot's type
                    // byte and bonus byte, before it is attached to the pitcher.
                    EquipBase equip = new EquipBase(0, pitcherPartsID);
                    AddStatData data = new AddStatData((PlayerAddStat)pitcherArcadeType, pitcherBonus);
                    equip.SetTuning(new AddStatData[] { data });
                    p.OnEquip(equip);
                }
            }

            // Fourteen training bytes are always read. The loop index is cast to PlayerAddStat, so
            // byte i sets stat value i. With no pitcher, the bytes are skipped but still consumed.
            for (int i = 0; i < 14; ++i)
            {
                int trainVal = reader.ReadByte();
                if (p != null)
                {
                    p.trainingStatus.Set((PlayerAddStat)i, trainVal);
                }
            }

            // 어웨이팀의 경우 상대에게 유니폼을 변경 요청기에 사용된다.
            // 요청유니폼 번호 40000~40004
            int awayTeamUniformID = reader.ReadInt32();
            // The wire value is converted by GetUniformSpecID before it is stored, so
            // teamUniformID holds the converted ID, not the raw one.
            matchInfo.awayTeam.teamUniformID = Utility.GetUniformSpecID(awayTeamUniformID);


            // The home block repeats the away layout exactly. Any change to one side's reading
            // must be made to the other as well.
            matchInfo.homeTeam.isPlayTeam = btIsPlayTeam == 0x01 ? true : false;

            matchInfo.homeTeam.userKey = reader.ReadInt32();
            matchInfo.homeTeam.userDevision = reader.ReadByte();
            matchInfo.homeTeam.teamID = reader.ReadInt32();
            matchInfo.homeTeam.nation = reader.ReadByte();
            matchInfo.homeTeam.teamName = reader.ReadString();
            matchInfo.homeTeam.btRoster = reader.ReadByte();
            matchInfo.homeTeam.starter = reader.ReadByte();  // 0번 부터 시작
            int pitcherID2 = reader.ReadInt32();
            byte pitcherOVR2 = reader.ReadByte();
            int pitcherReaminRecharger2 = reader.ReadInt32();
            byte pitcherRentalType2 = reader.ReadByte();
            byte pitcherPosition2 = reader.ReadByte();
            string pitcherBTArcadeName2 = reader.ReadString();

            // As for the away side, a home user key of 0 leaves the home pitcher null.
            matchInfo.homeTeam.pitcher = matchInfo.homeTeam.userKey != 0 ? PlayerFactory.BuildNewCard(pitcherID2, pitcherOVR2
                                        , pitcherPosition2, pitcherReaminRecharger2) : null;
            PlayerBase p2 = matchInfo.homeTeam.pitcher;
            if (p2 != null)
            {
                p2.SetRentalState(pitcherRentalType2);
                p2.breakTeamName = pitcherBTArcadeName2;
            }

            // These are the same six 6-byte parts slots as the away side, 36 bytes in total.
            for (int i = 0; i < 6; ++i)
            {
                int pitcherPartsID = reader.ReadInt32();
                byte pitcherArcadeType = reader.ReadByte();
                byte pitcherBonus = reader.ReadByte();

                if (pitcherPartsID > 0)
                {
                    EquipBase equip = new EquipBase(0, pitcherPartsID);
                    AddStatData data = new AddStatData((PlayerAddStat)pitcherArcadeType, pitcherBonus);
                    equip.SetTuning(new AddStatData[] { data });
                    p2.OnEquip(equip);
                }
            }

            // These are the same fourteen training bytes, mapped by index to PlayerAddStat.
            for (int i = 0; i < 14; ++i)
            {
                int trainVal = reader.ReadByte();
                if (p2 != null)
                {
                    p2.trainingStatus.Set((PlayerAddStat)i, trainVal);
                }
            }

            // 요청유니폼 번호 40000~40004
            int homeTeamUniformID = reader.ReadInt32();
            matchInfo.homeTeam.teamUniformID = Utility.GetUniformSpecID(homeTeamUniformID);


            // The Friendly VersusInfo is fetched, and the mode is switched to Friendly, before the
            // header values are applied.
            VersusInfo versusInfo = versusMgr.GetVersusInfo(Versus.eModeType.Friendly);
            // 변경된 배틀구장 ID를 다시 셋팅 한다.
            versusMgr.SetModeType(Versus.eModeType.Friendly);

            if (versusInfo != null)
            {
                // The header values read at the top are written only here. If the Friendly entry
                // is missing, they are discarded.
                versusInfo.setInfo.IsOpenMatch = IsOpenMatch;
                versusInfo.setInfo.btVersusType = btVersusType;
                versusInfo.setInfo.btMatchInning = btMatchInning;
                versusInfo.setInfo.nStadiumID = nStadiumID;
                // IsReady is reset to 0 on every info packet, so a ready state from an earlier
                // layout does not carry over.
                versusInfo.setInfo.IsReady = 0x00;
                versusInfo.setInfo.btActionType = btActionType;
            }
            return Result.OK;
        }

        /// <summary>
        /// This sends the stadium ID (int32), then versus type, action type and inning as bytes.
        /// OnRecv_E_EXERCISE_MATCH_INFO reads the same four fields in the same order.
        /// </summary>
        public static Result OnSend_N_EXERCISE_MATCH_INFO(int nStadiumID, byte btVersusType, byte btActionType, byte btMatchInning)
        {
            PacketWriter pt = netMgr.PacketEx(PROTOCOL_TYPE.N_EXERCISE_MATCH_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
            pt.Serialize(nStadiumID);
            pt.Serialize(btVersusType);
            pt.Serialize(btActionType);
            pt.Serialize(btMatchInning);
            return pt.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_E_EXERCISE_MATCH_INFO(PacketRead reader)
        {
            // The four fields are read in the order OnSend_N_EXERCISE_MATCH_INFO writes them.
            // Unlike the neighbouring handlers, this one has no null check on the Friendly entry.
            VersusInfo versusInfo = versusMgr.GetVersusInfo(Versus.eModeType.Friendly);
            versusInfo.setInfo.nStadiumID = reader.ReadInt32();
            versusInfo.setInfo.btVersusType = reader.ReadByte();
            versusInfo.setInfo.btActionType = reader.ReadByte();
            versusInfo.setInfo.btMatchInning = reader.ReadByte();

            return Result.OK;
        }

        /// <summary>
        /// The pitcher index is passed as int but sent as one byte. The cast keeps the low 8 bits,
        /// so 258 would go out as 2.
        /// </summary>
        public static Result OnSend_N_EXERCISE_PLAYER_INFO(byte btRosterNum, int btPitcherIndex)
        {
            PacketWriter pt = netMgr.PacketEx(PROTOCOL_TYPE.N_EXERCISE_PLAYER_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
            pt.Serialize(btRosterNum);
            pt.Serialize((byte)btPitcherIndex);
            return pt.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_E_EXERCISE_PLAYER_INFO(PacketRead reader)
        {
            // This is a reduced team block: no division, team ID, nation, name or uniform. It
            // updates the existing Friendly match info in place.
            Versus.MatchInfo matchInfo = null;
            VersusInfo versusInfo = versusMgr.GetVersusInfo(Versus.eModeType.Friendly);
            if (versusInfo != null)
            { matchInfo = versusInfo.vsMatchInfo; }

            // When the Friendly match info is missing, this logs an error and pauses the editor
            // with Debug.Break. The packet body is then left unread.
            if (matchInfo == null)
            {
                Debug.LogError("[VERSUS] Versus.MatchInfo is error!");
                Debug.Break();
            }

            if (matchInfo != null)
            {
                // Away fields come in this order: user key, roster, starter, then the same six
                // pitcher fields as E_EXERCISE_INFO.
                matchInfo.awayTeam.userKey = reader.ReadInt32();
                matchInfo.awayTeam.btRoster = reader.ReadByte();
                matchInfo.awayTeam.starter = reader.ReadByte();  // 0번 부터 시작
                int pitcherID = reader.ReadInt32();
                byte pitcherOVR = reader.ReadByte();
                int pitcherReaminRecharger = reader.ReadInt32();
                byte pitcherRentalType = reader.ReadByte();
                byte pitcherPosition = reader.ReadByte();
                string pitcherBTArcadeName = reader.ReadString();

                // With a user key of 0 the away pitcher is null, which handles an empty slot.
                matchInfo.awayTeam.pitcher = matchInfo.awayTeam.userKey != 0 ? PlayerFactory.BuildNewCard(pitcherID, pitcherOVR
                                            , pitcherPosition, pitcherReaminRecharger) : null;

                PlayerBase p = matchInfo.awayTeam.pitcher;
                if (p != null)
                {
                    p.SetRentalState(pitcherRentalType);
                    p.breakTeamName = pitcherBTArcadeName;
                }

                // This is the same 6-slot parts layout as E_EXERCISE_INFO, each slot taking 6
                // bytes.
                for (int i = 0; i < 6; ++i)
                {
                    int pitcherPartsID = reader.ReadInt32();
                    byte pitcherArcadeType = reader.ReadByte();
                    byte pitcherBonus = reader.ReadByte();

                    if (pitcherPartsID > 0)
                    {
                        EquipBase equip = new EquipBase(0, pitcherPartsID);
                        AddStatData data = new AddStatData((PlayerAddStat)pitcherArcadeType, pitcherBonus);
                        equip.SetTuning(new AddStatData[] { data });
                        p.OnEquip(equip);
                    }
                }

                // There are fourteen training bytes, with byte i mapped to PlayerAddStat value i.
                for (int i = 0; i < 14; ++i)
                {
                    int trainVal = reader.ReadByte();
                    if (p != null)
                    {
                        p.trainingStatus.Set((PlayerAddStat)i, trainVal);
                    }
                }

                // The home block follows directly with the same reduced layout as the away block
                // above.
                matchInfo.homeTeam.userKey = reader.ReadInt32();
                matchInfo.homeTeam.btRoster = reader.ReadByte();
                matchInfo.homeTeam.starter = reader.ReadByte();  // 0번 부터 시작
                int pitcherID2 = reader.ReadInt32();
                byte pitcherOVR2 = reader.ReadByte();
                int pitcherReaminRecharger2 = reader.ReadInt32();
                byte pitcherRentalType2 = reader.ReadByte();
                byte pitcherPosition2 = reader.ReadByte();
                string pitcherBTArcadeName2 = reader.ReadString();

                // A home pitcher is built only for a non-zero home user key.
                matchInfo.homeTeam.pitcher = matchInfo.homeTeam.userKey != 0 ? PlayerFactory.BuildNewCard(pitcherID2, pitcherOVR2
                                            , pitcherPosition2, pitcherReaminRecharger2) : null;
                PlayerBase p2 = matchInfo.homeTeam.pitcher;
                if (p2 != null)
                {
                    p2.SetRentalState(pitcherRentalType2);
                    p2.breakTeamName = pitcherBTArcadeName2;
                }

                // These are the same 6-slot parts entries for the home pitcher.
                for (int i = 0; i < 6; ++i)
                {
                    int pitcherPartsID = reader.ReadInt32();
                    byte pitcherArcadeType = reader.ReadByte();
                    byte pitcherBonus = reader.ReadByte();

                    if (pitcherPartsID > 0)
                    {
                        EquipBase equip = new EquipBase(0, pitcherPartsID);
                        AddStatData data = new AddStatData((PlayerAddStat)pitcherArcadeType, pitcherBonus);
                        equip.SetTuning(new AddStatData[] { data });
                        p2.OnEquip(equip);
                    }
                }

                // These are the same fourteen home training bytes, read even when the home pitcher
                // is null.
                for (int i = 0; i < 14; ++i)
                {
                    int trainVal = reader.ReadByte();
                    if (p2 != null)
                    {
                        p2.trainingStatus.Set((PlayerAddStat)i, trainVal);
                    }
                }
            }


            return Result.OK;
        }


        public static Result OnSend_R_EXERCISE_PLAYER_KICK(int userKey)
        {
            // The target user key is the only payload, and the lock holds until
            // OnRecv_A_EXERCISE_PLAYER_KICK.
            if (!Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_PLAYER_KICK))
                return Result.Locked;
            WaitingUI.Active(true);

            PacketWriter pt = netMgr.PacketEx(PROTOCOL_TYPE.R_EXERCISE_PLAYER_KICK, PACKET_ENCRYPT_TYPE.pET_NONE);
            pt.Serialize(userKey);
            return pt.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_EXERCISE_PLAYER_KICK(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_PLAYER_KICK);
            WaitingUI.Active(false);

            // The answer carries the result code followed by the kicked user's key. Only the code
            // reaches the caller.
            byte resultCode = reader.ReadByte();
            int userKey = reader.ReadInt32();
            return new Result(resultCode);
        }

        public static Result OnRecv_E_EXERCISE_PLAYER_KICK(PacketRead reader)
        {
            // The reason byte is read, but the handler returns OK whatever its value.
            byte reason = reader.ReadByte();

            return Result.OK;
        }

        public static Result OnSend_R_EXERCISE_PLAYER_EXIT()
        {
            // Leaving sends no payload, and the lock holds until OnRecv_A_EXERCISE_PLAYER_EXIT.
            if (!Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_PLAYER_EXIT))
                return Result.Locked;
            WaitingUI.Active(true);

            PacketWriter pt = netMgr.PacketEx(PROTOCOL_TYPE.R_EXERCISE_PLAYER_EXIT, PACKET_ENCRYPT_TYPE.pET_NONE);
            return pt.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_EXERCISE_PLAYER_EXIT(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_PLAYER_EXIT);
            WaitingUI.Active(false);

            byte resultCode = reader.ReadByte();
            return new Result(resultCode);
        }

        public static Result OnRecv_E_EXERCISE_PLAYER_EXIT(PacketRead reader)
        {
            // This event carries only the user key of the player who left, and the handler returns
            // OK.
            int userKey = reader.ReadInt32();

            return Result.OK;
        }


        public static Result OnSend_N_EXERCISE_READY(byte btReady)
        {
            // The ready flag is sent as a single byte. As an N_ notification it takes no lock.
            PacketWriter pt = netMgr.PacketEx(PROTOCOL_TYPE.N_EXERCISE_READY, PACKET_ENCRYPT_TYPE.pET_NONE);
            pt.Serialize(btReady);
            return pt.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_E_EXERCISE_READY(PacketRead reader, out byte btReady)
        {
            // The flag is returned to the caller through the out parameter and also stored in the
            // Friendly set info when that entry exists.
            btReady = reader.ReadByte();

            VersusInfo versusInfo = versusMgr.GetVersusInfo(Versus.eModeType.Friendly);
            if (versusInfo != null)
            {
                versusInfo.setInfo.IsReady = btReady;
            }

            return Result.OK;
        }

        public static Result OnSend_N_EXERCISE_START()
        {
            // The start notification has no payload. Its outcome arrives in
            // OnRecv_E_EXERCISE_START.
            PacketWriter pt = netMgr.PacketEx(PROTOCOL_TYPE.N_EXERCISE_START, PACKET_ENCRYPT_TYPE.pET_NONE);
            return pt.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_E_EXERCISE_START(PacketRead reader)
        {
            // WaitingUI is hidden even though no lock is involved, then the result code is
            // returned.
            WaitingUI.Active(false);

            byte resultCode = reader.ReadByte();
            return new Result(resultCode);
        }

        public static Result OnRecv_E_EXERCISE_MATCHSTART(PacketRead reader)
        {
            // This is the same recharge list as in E_VERSUS_MATCHSTART (byte count, then int32 id
            // plus byte per entry), but without the two leading ticket counters.
            byte count = reader.ReadByte();
            for (int i = 0; i < count; i++)
            {
                int id = reader.ReadInt32();
                int remainRecharter = reader.ReadByte();

                // Unknown card ids are skipped after their bytes are consumed, so later entries
                // stay aligned.
                PlayerBase charterData = Utility.FindPlayerCard(id);
                if(charterData != null)
                    charterData.remainRecharter = remainRecharter;
            }

            return Result.OK;
        }
        #endregion

        #region [public] 관전
        /// <summary>
        /// 상세보기
        /// </summary>
        public static Result OnSend_R_VERSUS_DETAIL_VIEW(int userIndex, byte division)
        {
            // The request sends a user index (int32) and a division byte. It shares the
            // R_VERSUS_DETAIL_VIEW lock with the EX variant.
            if (!Packet.Lock(PROTOCOL_TYPE.R_VERSUS_DETAIL_VIEW))
                return Result.Locked;
            WaitingUI.Active(true);

            PacketWriter pt = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_DETAIL_VIEW, PACKET_ENCRYPT_TYPE.pET_NONE);
            pt.Serialize(userIndex);
            pt.Serialize(division);           // 0(일반), 1(랭크)
            return pt.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// 직접 입력
        /// </summary>
        /// <param name="uMatchID"></param>
        /// <returns></returns>
        public static Result OnSend_R_VERSUS_DETAIL_VIEW_EX(uint uMatchID)
        {
            // This locks R_VERSUS_DETAIL_VIEW but sends an R_VERSUS_DETAIL_VIEW_EX packet. Both
            // variants therefore share one lock, which OnRecv_A_VERSUS_DETAIL_VIEW releases.
            if (!Packet.Lock(PROTOCOL_TYPE.R_VERSUS_DETAIL_VIEW))
                return Result.Locked;
            WaitingUI.Active(true);

            PacketWriter pt = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_DETAIL_VIEW_EX, PACKET_ENCRYPT_TYPE.pET_NONE);
            pt.Serialize(uMatchID);
            return pt.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_VERSUS_DETAIL_VIEW(PacketRead reader, WatchDetilInfo versusInfo, out byte IsTeamWatch)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_DETAIL_VIEW);
            WaitingUI.Active(false);

            // The out parameter must be set on every path. On a non-zero code it is set to 0, and
            // the method returns before anything else is read.
            byte resultCode = reader.ReadByte();
            if (resultCode != 0)
            {
                IsTeamWatch = 0;
                return new Result(resultCode);
            }

            // On success the order is team-watch flag, match ID, IP and port, the four header
            // fields, then the away and home team blocks.
            IsTeamWatch = reader.ReadByte();
            uint uMatchID = reader.ReadUInt32();
            string strIP = reader.ReadStringA();
            ushort uPortID = reader.ReadUInt16();
            // As in E_VERSUS_MATCHING, the match ID, IP and port are stored in versusMgr.
            versusMgr.SetMatchInfo(uMatchID, strIP, uPortID);

            versusInfo.versusSeason = reader.ReadInt32();
            versusInfo.versusType = reader.ReadByte();
            versusInfo.isExercise = reader.ReadByte();
            versusInfo.isSurvival = reader.ReadByte();
            versusInfo.nowInning = reader.ReadByte();

            // Each WatchTeam block reads index, division, team name, club name, team ID, OVR,
            // ranking, points, price (int64), then win, lose and draw counts. That is 41 bytes
            // plus the two strings.
            WatchTeam away = new WatchTeam();
            away.userIndex = reader.ReadInt32();
            away.division = reader.ReadByte();
            away.strTeamName = reader.ReadString();
            away.strClubName = reader.ReadString();
            away.teamID = reader.ReadInt32();
            away.teamOVR = reader.ReadByte();
            away.ranking = reader.ReadInt32();
            away.rankingPoint = reader.ReadInt32();
            away.teamPrice = reader.ReadInt64();
            away.winCount = reader.ReadInt32();
            away.loseCount = reader.ReadInt32();
            away.drawCount = reader.ReadInt32();

            // The home block uses the same layout as the away block and must be read second.
            WatchTeam home = new WatchTeam();
            home.userIndex = reader.ReadInt32();
            home.division = reader.ReadByte();
            home.strTeamName = reader.ReadString();
            home.strClubName = reader.ReadString();
            home.teamID = reader.ReadInt32();
            home.teamOVR = reader.ReadByte();
            home.ranking = reader.ReadInt32();
            home.rankingPoint = reader.ReadInt32();
            home.teamPrice = reader.ReadInt64();
            home.winCount = reader.ReadInt32();
            home.loseCount = reader.ReadInt32();
            home.drawCount = reader.ReadInt32();

            // Both teams are passed to versusInfo together, once both blocks have been fully read.
            versusInfo.SetVersusTeam(away, home);
            return new Result(resultCode);
        }

        /// <summary>
        /// 실시간 대전중 랭킹권자 리스트
        /// </summary>
        /// <returns></returns>
        public static Result OnSend_R_VERSUS_TOP_RANKER_ROOM(byte versusType)
        {
            // The requested versus type is the only payload. The answer is parsed by
            // OnRecv_A_VERSUS_TOP_RANKER_ROOM.
            if (!Packet.Lock(PROTOCOL_TYPE.R_VERSUS_TOP_RANKER_ROOM))
                return Result.Locked;
            WaitingUI.Active(true);    // 팝업으로 띄워야되는데, 창이 많아질거 같아서 로딩아이콘에 패킷 락으로 대체

            PacketWriter pt = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_TOP_RANKER_ROOM, PACKET_ENCRYPT_TYPE.pET_NONE);
            pt.Serialize(versusType);
            return pt.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_VERSUS_TOP_RANKER_ROOM(PacketRead reader, WatchingRankInfoList watchInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_TOP_RANKER_ROOM);
            WaitingUI.Active(false);

            byte resultCode = reader.ReadByte();
            // On a non-zero code nothing is added to watchInfo.
            if (resultCode != 0)
                return new Result(resultCode);

            // A byte count caps the room list at 255 entries. New entries are appended, and this
            // method never clears watchInfo first.
            byte count = reader.ReadByte();
            for (int i = 0; i < count; i++)
            {
                // Each entry reads match ID and versus type, then for away and then home: user
                // key, team name, team ID, ranking and ranking points.
                WatchingRankInfo info = new WatchingRankInfo();
                info.uMatchID = reader.ReadUInt32();
                info.versusType = reader.ReadByte();
                info.awayTeam.userKey = reader.ReadInt32();
                info.awayTeam.teamName = reader.ReadString();
                info.awayTeam.teamID = reader.ReadInt32();
                info.awayTeam.nowRanking = reader.ReadInt32();
                info.awayTeam.rakingPoint = reader.ReadInt32();
                info.homeTeam.userKey = reader.ReadInt32();
                info.homeTeam.teamName = reader.ReadString();
                info.homeTeam.teamID = reader.ReadInt32();
                info.homeTeam.nowRanking = reader.ReadInt32();
                info.homeTeam.rakingPoint = reader.ReadInt32();

                watchInfo.Add(info);
            }

            return new Result(resultCode);
        }

        /// <summary>
        /// 관전방 실입장
        /// </summary>
        /// <param name="playerID"></param>
        /// <param name="buildMarket"></param>
        /// <returns></returns>
        public static Result OnSend_R_USER_JOIN(string playerID, string versionName, byte buildMarket, int watchIndex = 0, byte IsTeamWatch = 0)
        {
            // This uses the PROTOCOL_TYPE_AX enum and SendPacketAx instead of the PacketEx send
            // path used elsewhere in this file.
            if (!Packet.Lock(PROTOCOL_TYPE_AX.R_USER_JOIN))
                return Result.Locked;
            WaitingUI.Active(true);

            PacketWriter pt = netMgr.PacketEx(PROTOCOL_TYPE_AX.R_USER_JOIN, PACKET_ENCRYPT_TYPE.pET_NONE);
            // The match ID comes from versusMgr rather than from a parameter, so the match info
            // must be stored before this is called.
            pt.Serialize(versusMgr.matchID);              // uint
            // Player ID and version name are written with SerializeA. The build market then
            // follows as a single byte.
            pt.SerializeA(playerID);                      // varchar
            pt.SerializeA(versionName); //apk ver           // varchar
            pt.Serialize(buildMarket);            // OS 0 : 안드로이드 구글 마켓 1 : 어플스토어
            // The watch index (int32) and the team-watch flag (byte) are always sent, even when
            // left at their defaults of 0.
            pt.Serialize(watchIndex);
            pt.Serialize(IsTeamWatch);
            return pt.SendPacketAx(false) ? Result.OK : Result.Failed;
        }
        #endregion
    }
}
