/*
 * Sends and receives the club requests and replies and writes the replies into the shared club and
 * user state. Most requests take a per-type lock through Packet.Lock, show the waiting overlay,
 * and serialize their fields in a fixed order. The matching OnRecv handler calls Packet.Unlock
 * with the same R_ type, hides the overlay and reads a leading result byte. Only on the result
 * codes it checks does it read the rest of the payload, in exact wire order, into clubMgr,
 * userBase or netMgr. OnRead_ClubDetail parses the club record shared by the search,
 * sent-application and invitation lists. The E_ and N_ messages skip the lock and the overlay.
 */
using System;
using System.Collections.Generic;

namespace Net
{
    public static partial class GProtocol
    {
        /// <summary>
        /// Reads one club record from the stream in fixed order: int32 key, string name, int32
        /// emblem key, int32 stadium, byte win count, then nation, level, current and maximum
        /// members and overall (one byte each). These are followed by two int64 values, the
        /// description string, an int32 creation time, join and access type bytes, and an int32
        /// ranking. Every list reader here depends on this layout, so adding or reordering a field
        /// shifts every read that follows it.
        /// </summary>
        static void OnRead_ClubDetail(PacketRead reader, ref Club.ClubBase clubBase)
        {
            // clubBase is passed by ref, so a new instance created here replaces the caller's
            // variable or field; callers that pass a fresh ClubSearch rely on this.
            if (clubBase == null)
                clubBase = new Club.ClubBase();

            clubBase.clubKey = reader.ReadInt32();
            clubBase.clubName = reader.ReadString();
            clubBase.emblemKey = reader.ReadInt32();
            // The emblem fields are written straight into clubBase.emblem, so ClubBase must supply
            // that object itself; nothing here creates it.
            clubBase.emblem.stadiumID = reader.ReadInt32();
            clubBase.emblem.winCount = reader.ReadByte();
            clubBase.nationNO = reader.ReadByte();
            clubBase.level = reader.ReadByte();
            clubBase.curMemberCnt = reader.ReadByte();
            clubBase.maxMemberCnt = reader.ReadByte();
            clubBase.overall = reader.ReadByte();
            clubBase.clubExp = reader.ReadInt64();                                              // 클럽멤버 주간 누적 경험치
            clubBase.actionPoint = reader.ReadInt64();
            string temp = reader.ReadString();
            // The server sends line breaks as the two characters backslash and n; for example,
            // "Hi\nAll" written with a literal backslash becomes two lines using the platform
            // newline.
            clubBase.description = temp.Replace("\\n", System.Environment.NewLine);
            // The raw int32 time value is not stored; only the result of Club.Utility.GetLocalTime
            // is kept.
            clubBase.createTime = Club.Utility.GetLocalTime(reader.ReadInt32());
            // The byte is cast to the enum without a range check, so a value the enum does not
            // define is still stored as-is.
            clubBase.joinType = (Club.JoinType)reader.ReadByte();
            clubBase.accessType = (Club.AccessType)reader.ReadByte();
            clubBase.ranking = reader.ReadInt32();                                              // 어드민 문의사항 : 클럽 상세정보에도 랭킹정보 부탁드립니다.
        }

        #region [34000 ~ 34009] C.Connect
        /// <summary>
        /// 34000 : PROTOCOL_TYPE.R_CLUB_CONNECT : 클럽서버 접속요청
        /// </summary>
        /// <returns></returns>
        public static Result OnSend_R_CLUB_CONNECT()
        {
            // When Packet.Lock returns false, nothing is sent and Result.Locked is returned. The
            // lock is released only by Packet.Unlock in OnRecv_A_CLUB_CONNECT.
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_CONNECT))
                return Result.Locked;

            // This request has no body; only the protocol type goes out, with encryption type
            // pET_NONE.
            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_CONNECT, PACKET_ENCRYPT_TYPE.pET_NONE);
            // Only the boolean from SendPacketEx is reported back; the server's answer arrives
            // later through the matching OnRecv handler.
            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// 34001 : PROTOCOL_TYPE.A_CLUB_CONNECT : 클럽서버 접속요청 응답
        /// </summary>
        /// <returns></returns>
        public static Result OnRecv_A_CLUB_CONNECT(PacketRead reader)
        {
            //~ Unlock
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_CONNECT);
            // The first byte is always the result code; the address fields after it exist only
            // when it is 0.
            byte result = reader.ReadByte();

            if (result == 0)
            {
                // The address is read with ReadStringA rather than ReadString, so it must match
                // whatever encoding the server uses for that call.
                string ip = reader.ReadStringA();
                ushort port = reader.ReadUInt16();
                // netMgr records the address under SERVER_TYPE.CSERVER.
                netMgr.UpdateServerInfo(SERVER_TYPE.CSERVER, ip, port);
            }

            // The raw code is wrapped unchanged, so callers can tell apart any non-zero server
            // code.
            return new Result(result);
        }

        #endregion
        #region [34010 ~ 34019] C.Club
        /// <summary>
        /// 34010 : PROTOCOL_TYPE.R_CLUB_CREATE : 클럽생성 요청
        /// </summary>
        /// <returns></returns>
        public static Result OnSend_R_CLUB_CREATE(string name, string introduce, int emblemKey, byte joinType, byte accessType, byte overall, byte nationID)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_CREATE))
                return Result.Locked;

            // The overlay shown here is hidden only in OnRecv_A_CLUB_CREATE.
            WaitingUI.Active(true, true);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_CREATE, PACKET_ENCRYPT_TYPE.pET_NONE);
            // The wire order is overall, name, introduce, emblem key, join type, access type,
            // nation. This differs from the parameter order, and the server reads the fields in
            // this order.
            packet.Serialize(overall);                                                      // 클럽 오버롤 정보
            packet.Serialize(name);                                                         // 클럽명
            packet.Serialize(introduce);                                                    // 클럽 소개
            packet.Serialize(emblemKey);                                                    // 사용할 마크키 값
            packet.Serialize(joinType);                                                     // 클럽 자동가입 유무
            packet.Serialize(accessType);                                                   // 클럽 공개타입
            packet.Serialize(nationID);                                                     // 클럽 국가ID
            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// 34011 : PROTOCOL_TYPE.A_CLUB_CREATE : 클럽생성 요청 응답
        /// </summary>
        /// <returns></returns>
        public static Result OnRecv_A_CLUB_CREATE(PacketRead reader)
        {
            //~ Unlock
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_CREATE);
            WaitingUI.Active(false, true);
            byte result = reader.ReadByte();

            // The new key and the two balances are only present when the result is 0; any other
            // code ends the read after the result byte.
            if (result == 0)
            {
                // The new key is stored first and SetDefault is called afterwards on the same
                // clubBase.
                clubMgr.userClub.clubBase.clubKey = reader.ReadInt32();
                clubMgr.userClub.clubBase.SetDefault();
                // The creator is marked Manager locally; when myMemberInfo is null, no local
                // member record is changed.
                if (clubMgr.myMemberInfo != null)
                {
                    clubMgr.myMemberInfo.authLevel = ClubMemberLevel.Manager;
                }

                // 업적 수정으로 인해 클럽 생성시 소모한 다이아/골드 수정
                long money = reader.ReadInt64();
                long cash = reader.ReadInt64();

                // Called before either balance is changed.
                userBase.InitPrevExchange();

                // The value -1 means "unchanged". For example, cash = -1 and money = 5000 calls
                // only Point_Change(5000).
                if (cash != -1)
                    userBase.Cash_Change(cash);

                if (money != -1)
                    userBase.Point_Change(money);
            }

            return new Result(result);
        }
        /// <summary>
        /// 34012 : PROTOCOL_TYPE.R_CLUB_SEARCH : 참가할 클럽 검색 요청
        /// </summary>
        /// <param name="name">공백일 시 모두 검색</param>
        /// <param name="level"></param>
        /// <param name="filterType"></param>
        /// <param name="searchType"></param>
        /// <param name="pageNO">시작 페이지 번호</param>
        /// <returns></returns>
        public static Result OnSend_R_CLUB_SEARCH(string name, byte level, byte filterType, byte searchType, byte pageNO)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_SEARCH))
                return Result.Locked;

            WaitingUI.Active(true, true);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_SEARCH, PACKET_ENCRYPT_TYPE.pET_NONE);
            // A null name is sent as an empty string so Serialize always gets a string; the
            // parameter doc says an empty name searches all clubs.
            packet.Serialize(string.IsNullOrEmpty(name) ? string.Empty : name);
            packet.Serialize(level);
            packet.Serialize(filterType);                                     // 가입 필터 타입 : 0 => 모두, 1 => 일반 참가, 2 => 즉시 참가
            packet.Serialize(searchType);                                     // 검색 타입      : 0 => 클럽 명 검색, 1 => 클럽 무작위 추출
            // The page number is one byte, so it can only be 0 to 255.
            packet.Serialize(pageNO);
            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// 34013 : PROTOCOL_TYPE.A_CLUB_SEARCH : 참가할 클럽 검색 요청 응답 (검색 이전 데이터는 모두 삭제해줌)
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="resultInfo"></param>
        /// <returns></returns>
        public static Result OnRecv_A_CLUB_SEARCH(PacketRead reader, out SearchResultInfo resultInfo)
        {
            //~ Unlock
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_SEARCH);
            WaitingUI.Active(false, true);

            byte result = reader.ReadByte();
            // resultInfo stays null for every result other than 0 and 1, so callers must check for
            // null before using the list.
            resultInfo = null;

            // Result 1 carries a list like result 0 does; further down it also sets
            // clubMgr.searchInfo.isLastPage.
            if (result == 0 || result == 1)
            {

                resultInfo = new SearchResultInfo();

                // This reply sends the invite count before the club list and the applied-club keys
                // after it. The join-send and invite list replies put both counts first.
                resultInfo.inviteColunt = reader.ReadByte();                                   

                // The entry count is one byte, so one reply holds at most 255 clubs.
                int count = reader.ReadByte();

                resultInfo.lstSearch = new List<Club.ClubSearch>(count);

                for (int i = 0; i < count; i++)
                {
                    // The ClubSearch is constructed with null, and OnRead_ClubDetail then fills
                    // its clubBase field through ref, creating a ClubBase when that field is null.
                    Club.ClubSearch search = new Club.ClubSearch(null);
                    OnRead_ClubDetail(reader, ref search.clubBase);

                    // Stops reading and returns the server result together with 1001 as the second
                    // Result argument; entries already added stay in resultInfo.
                    if (search == null || search.clubBase == null)
                        return new Result(result, 1001);

                    // Buffs are sized from the club's level before equipping. Each entry then
                    // carries five int32 values, one per slot 0 to 4, and 0 is passed as the third
                    // Equip argument because this list sends no second key.
                    search.buffs.Initialize(search.clubBase.level);
                    for (int j = 0; j < 5; ++j)
                        search.buffs.Equip(j, reader.ReadInt32(), 0);

                    resultInfo.lstSearch.Add(search);
                }

                // Lists the keys of clubs the user has already applied to. Each key is matched
                // against the clubs on this page.
                resultInfo.joinSendCount = reader.ReadByte();
                for (int i = 0; i < resultInfo.joinSendCount; i++)
                {
                    int clubKey = reader.ReadInt32();

                    // Keys not on this page match nothing and are ignored. For example, with clubs
                    // 10 and 20 listed and applied keys 20 and 99, only club 20 gets isWait.
                    for (int k = 0; k < resultInfo.lstSearch.Count; k++)
                    {
                        if (resultInfo.lstSearch[k].clubKey == clubKey)
                        {
                            resultInfo.lstSearch[k].isWait = true;
                        }
                    }
                }
            }

            if (result == 1)
            {
                // Set only for result 1; this handler writes nothing to isLastPage for result 0.
                clubMgr.searchInfo.isLastPage = true;
            }

            return new Result(result);
        }
        /// <summary>
        /// 34014 : N_CLUB_JOIN_SEND : 클럽 자동 가입 요청
        /// </summary>
        /// <param name="clubKey">대상 클럽키 값</param>
        /// <param name="introduce">가입 요청 인사</param>
        /// <returns></returns>
        public static Result OnSend_N_CLUB_JOIN_SEND(int clubKey, string introduce, byte overall)
        {
            // Unlike the R_ requests, this one takes no lock and shows no overlay. The wire order
            // is club key, overall, introduce, which differs from the parameter order.
            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.N_CLUB_JOIN_SEND, PACKET_ENCRYPT_TYPE.pET_NONE);
            packet.Serialize(clubKey);
            packet.Serialize(overall);
            packet.Serialize(introduce);
            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// 34015 : E_CLUB_JOIN_FINISH : 클럽 가입 완료 : 서버에서 클라이언트로 강제로 전송되는 패킷
        /// </summary>
        /// <returns></returns>
        public static Result OnRecv_E_CLUB_JOIN_FINISH(PacketRead reader, out int clubKey)
        {
            // Server push with no lock to release. clubKey stays 0 for any result code other than
            // 0, 4 and 10.
            clubKey = 0;

            byte result = reader.ReadByte();

            /// 0 : 클럽 일반가입 서버 수락 : 즉시 가입
            /// 10 : 클럽 즉시가입 완료       : 즉시가입, 일반가입 리턴
            /// 4 : 클럽 일반가입 서버 거절
            if (result == 0 || result == 10)
            {
                // The chained assignment stores the joined club's key both in the out value and in
                // clubMgr.clubBase.
                clubKey = clubMgr.clubBase.clubKey = reader.ReadInt32();
                if (clubMgr.myMemberInfo != null)
                {
                    // A newly joined member is set to Athlete locally; when myMemberInfo is null,
                    // nothing changes.
                    clubMgr.myMemberInfo.authLevel = ClubMemberLevel.Athlete;
                }
            }
            else if (result == 4)
            {
                // On rejection the key is only reported to the caller; club state is not touched.
                clubKey = reader.ReadInt32();                   // 관리자에게 반려받은 요청 클럽키
            }

            return new Result(result);
        }
        /// <summary>
        /// 34016 : PROTOCOL_TYPE.R_CLUB_MYCLUB_INFO : 클럽화면 들어오기전 클럽정보 요청(0923 개편 패킷)
        /// </summary>
        /// <returns></returns>
        public static Result OnSend_R_CLUB_MYCLUB_INFO()
        {
            // The lock and overlay are released in OnRecv_A_CLUB_MYCLUB_INFO.
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_MYCLUB_INFO))
                return Result.Locked;

            WaitingUI.Active(true, true);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_MYCLUB_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// 34017 : PROTOCOL_TYPE.A_CLUB_MYCLUB_INFO : 클럽화면 들어오기전 클럽정보 요청 응답(0923 개편 패킷)
        /// </summary>
        /// <returns></returns>
        public static Result OnRecv_A_CLUB_MYCLUB_INFO(PacketRead reader)
        {
            //~ Unlock            
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_MYCLUB_INFO);
            WaitingUI.Active(false, true);

            byte result = reader.ReadByte();
            // Everything after the result byte is read only on 0, in this order: club detail,
            // activity fields, five buff slots, owned emblems.
            if (result == 0)
            {
                // 클럽 기본정보
                OnRead_ClubDetail(reader, ref clubMgr.userClub.clubBase);

                // 클럽 활성정보
                clubMgr.clubBase.clubPoint = reader.ReadInt64();            // 클럽 포인트
                // Any non-zero byte counts as checked.
                clubMgr.dailyCheck.isCheck = reader.ReadByte() == 0 ? false : true;             // 클럽 출석체크 상태
                // This value is later adjusted by the join-request handlers, which subtract from
                // it and clamp at 0.
                clubMgr.joinRecvCount = reader.ReadByte();                  // 가입신청인원 숫자

                // 클럽 버프정보
                clubMgr.buffs.Initialize(clubMgr.clubBase.level);
                // Each of the five slots carries two int32 values here, 8 bytes per slot. The
                // search-style lists send one int32 per slot and pass 0 as the second key.
                for (int i = 0, count = 5; i < count; ++i)
                {
                    int cardKey = reader.ReadInt32();       // 버프효과
                    int buffKey = reader.ReadInt32();       // 버프키
                    clubMgr.buffs.Equip(i, cardKey, buffKey);
                }

                // 클럽 엠블럼 보유정보
                byte emblemCount = reader.ReadByte();
                // The count is one byte, and each stadium id is a single byte widened to int
                // before being added to clubMgr.ownedEmblem.
                for (int i = 0; i < emblemCount; ++i)
                {
                    int stadiumID = reader.ReadByte();
                    clubMgr.ownedEmblem.Add(stadiumID);
                }

            }
            return new Result(result);
        }

        /// <summary>
        /// Server push with no result byte and no lock. The handler reads the total club count, the
        /// previous occupation block and then the current occupation block, and always returns OK.
        /// </summary>
        public static Result OnRecv_E_CLUB_MYCLUB_INFO_OCCUPY(PacketRead reader)
        {

            clubMgr.mainInfo.totalClubCount = reader.ReadInt32(); // 전체 클럽 수
            /// 이전점령정보
            clubMgr.mainInfo.prevOccupy.weeklyIndex = reader.ReadInt32(); // 이전점령 주간인덱스 
            clubMgr.mainInfo.prevOccupy.stadiumID = reader.ReadInt32(); // 이전 점령 스타디움 ID
            // 이전클럽
            clubMgr.mainInfo.prevOccupy.ownerClub = new Club.MainInfo.ClubOccupy();
            clubMgr.mainInfo.prevOccupy.ownerClub.clubBase.clubKey = reader.ReadInt32(); // 이전 클럽키
            clubMgr.mainInfo.prevOccupy.ownerClub.clubBase.clubName = reader.ReadString(); // 이전 클럽명
            clubMgr.mainInfo.prevOccupy.ownerClub.clubBase.emblemKey = reader.ReadInt32(); // 이전 클럽 마크키
            clubMgr.mainInfo.prevOccupy.ownerClub.clubBase.nationNO = reader.ReadByte(); // 이전 클럽 국가코드
            clubMgr.mainInfo.prevOccupy.ownerClub.clubBase.level = reader.ReadByte(); // 이전 클럽 레벨
            clubMgr.mainInfo.prevOccupy.ownerClub.clubBase.ranking = reader.ReadInt32(); // 이전 클럽 랭킹
            clubMgr.mainInfo.prevOccupy.ownerClub.point = reader.ReadInt64(); // 이전 클럽 포인트
            // In the previous-owner block, the win-field and win-streak bytes come last, after the
            // int64 point. The current block reads its streak byte right after the emblem key, so
            // the two layouts must not be merged.
            clubMgr.mainInfo.prevOccupy.ownerClub.winFieldCount = reader.ReadByte(); // 이전 클럽 승리한맵수
            clubMgr.mainInfo.prevOccupy.ownerClub.winStreekCount = reader.ReadByte(); // 이전 클럽 연승여부

            // 이전클럽 Emblem 정보 추가.
            clubMgr.mainInfo.prevOccupy.ownerClub.clubBase.emblem.stadiumID = clubMgr.mainInfo.prevOccupy.stadiumID;
            clubMgr.mainInfo.prevOccupy.ownerClub.clubBase.emblem.winCount = clubMgr.mainInfo.prevOccupy.ownerClub.winStreekCount;

            // 이전클럽 개인정보
            clubMgr.mainInfo.prevOccupy.myClubPoint = reader.ReadInt64(); // 이전 점령에 대한 개인점수
            clubMgr.mainInfo.prevOccupy.myClubRank = reader.ReadInt32(); // 이전 점령에 대한 개인랭킹

            /// 현재점령정보
            clubMgr.mainInfo.currOccupy.weeklyIndex = reader.ReadInt32(); // 현재점령 주간인덱스
            clubMgr.mainInfo.currOccupy.stadiumID = reader.ReadInt32(); // 현재점령 스타디움ID
            // Both timers are set before isPlaying is derived below, because the derivation reads
            // their isExpire state.
            clubMgr.mainInfo.startTimer.Time = reader.ReadInt32(); // 현재점령 시작 남은시간
            clubMgr.mainInfo.endTimer.Time = reader.ReadInt32(); // 현재점령 종료 남은시간
            // isPlaying is true only when startTimer reports expired and endTimer does not. It is
            // evaluated once here and not updated as the timers run.
            clubMgr.mainInfo.isPlaying = clubMgr.mainInfo.startTimer.isExpire && !clubMgr.mainInfo.endTimer.isExpire ? true : false;
            clubMgr.mainInfo.regStadiumCount = reader.ReadInt32(); // 현재 점령 맵수
            clubMgr.mainInfo.currOccupy.fieldID = reader.ReadByte(); // 현재 점령 중인 맵번호
            clubMgr.mainInfo.regFieldCount = reader.ReadInt32(); // 현재 점령 중인 맵에 대한 대표된 횟수
            // 개인정보
            clubMgr.mainInfo.currOccupy.myFieldPoint = reader.ReadInt64(); // 현재 맵에 대한 개인포인트
            clubMgr.mainInfo.currOccupy.myFieldRank = reader.ReadByte(); // 현재 맵에 대한 개인 순위
            // 클럽정보
            clubMgr.mainInfo.currOccupy.ownerClub = new Club.MainInfo.ClubOccupy();
            clubMgr.mainInfo.currOccupy.ownerClub.clubBase.clubKey = reader.ReadInt32(); // 현재 클럽키
            clubMgr.mainInfo.currOccupy.ownerClub.clubBase.clubName = reader.ReadString(); // 현재 클럽명
            clubMgr.mainInfo.currOccupy.ownerClub.clubBase.emblemKey = reader.ReadInt32(); // 현재 클럽 마크키
            // In this block the streak byte precedes nation, level and ranking.
            clubMgr.mainInfo.currOccupy.ownerClub.winStreekCount = reader.ReadByte(); // 우리 클럽 연승여부
            clubMgr.mainInfo.currOccupy.ownerClub.clubBase.nationNO = reader.ReadByte(); // 현재 클럽 국가코드
            clubMgr.mainInfo.currOccupy.ownerClub.clubBase.level = reader.ReadByte(); // 현재 클럽 레벨
            clubMgr.mainInfo.currOccupy.ownerClub.clubBase.ranking = reader.ReadInt32(); // 현재 클럽 랭킹
            clubMgr.mainInfo.currOccupy.ownerClub.point = reader.ReadInt64(); // 현재 클럽 포인트
                                                                              // 현재클럽 Emblem 정보 추가.
            clubMgr.mainInfo.currOccupy.ownerClub.clubBase.emblem.stadiumID = clubMgr.mainInfo.currOccupy.stadiumID;
            clubMgr.mainInfo.currOccupy.ownerClub.clubBase.emblem.winCount = clubMgr.mainInfo.currOccupy.ownerClub.winStreekCount;

            // No result code is read, so this handler cannot report a server-side failure.
            return Result.OK;
        }
        #endregion
        #region [34020 ~ 34029] C.Member
        /// <summary>
        /// 34020 : PROTOCOL_TYPE.R_CLUB_MEMBER_INFO : 멤버 상세정보 요청
        /// </summary>
        public static Result OnSend_R_CLUB_MEMBER_INFO(int userKey)
        {
            // The lock and overlay are released in OnRecv_A_CLUB_MEMBER_INFO.
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_MEMBER_INFO))
                return Result.Locked;

            WaitingUI.Active(true, true);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_MEMBER_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
            packet.Serialize(userKey);
            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// 34021 : PROTOCOL_TYPE.A_CLUB_MEMBER_INFO : 멤버 상세정보 요청 응답
        /// </summary>
        /// <param name="infos"></param>
        /// <returns></returns>
        public static Result OnRecv_A_CLUB_MEMBER_INFO(PacketRead reader, ref MemberWeeklyInfos infos)
        {
            //~ Unlock
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_MEMBER_INFO);
            WaitingUI.Active(false, true);

            byte result = reader.ReadByte();
            // Result 0 carries the full profile, result 2 carries only the key of a user who is no
            // longer a member, and other codes carry nothing after the result byte.
            switch (result)
            {
                case 0:
                    {
                        // All eleven profile fields must be read to keep the stream position right
                        // for the weekly records, even though only weeks, btFriend and userKey are
                        // used afterwards.
                        int weeks = reader.ReadInt32();
                        byte btFriend = reader.ReadByte();
                        int userKey = reader.ReadInt32();
                        byte teamNO = reader.ReadByte();
                        string userName = reader.ReadString();
                        byte level = reader.ReadByte();
                        byte nationNO = reader.ReadByte();
                        byte authLevel = reader.ReadByte();
                        long bestScoutScore = reader.ReadInt64();
                        byte overall = reader.ReadByte();
                        int titleKey = reader.ReadInt32();

                        // infos is a ref parameter, so only result 0 replaces the caller's object;
                        // other codes leave it as passed in.
                        infos = new MemberWeeklyInfos(weeks);
                        // The profile is linked only when the user is already in the local member
                        // list; otherwise infos.user is left as the constructor set it.
                        Club.User user = clubMgr.members.Find(userKey);
                        if (user != null)
                        {
                            user.btFriend = btFriend;
                            infos.user = user;
                        }
                        // One byte of count, then 24 bytes per week: two int32 values and two
                        // int64 values.
                        byte count = reader.ReadByte();
                        for (int i = 0; i < count; ++i)
                        {
                            MemberWeeklyInfo info = new MemberWeeklyInfo();
                            info.dateIndex = reader.ReadInt32();
                            info.weekNo = reader.ReadInt32();
                            info.accExp = reader.ReadInt64();
                            info.donate = reader.ReadInt64();
                            infos.AddData(info);
                        }
                        break;
                    }
                case 2:
                    {
                        // The user is dropped locally and curMemberCnt is recomputed from the list
                        // length rather than decremented.
                        int userKey = reader.ReadInt32();
                        clubMgr.members.Remove(userKey);
                        clubMgr.clubBase.curMemberCnt = (uint)clubMgr.members.length;
                        break;
                    }
            }

            return new Result(result);
        }

        /// <summary>
        /// 34022 : PROTOCOL_TYPE.R_CLUB_MEMBER_SYNC : 멤버권한 최신화 요청
        /// </summary>
        public static Result OnSend_R_CLUB_MEMBER_SYNC()
        {
            // The lock and overlay are released in OnRecv_A_CLUB_MEMBER_SYNC.
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_MEMBER_SYNC))
                return Result.Locked;

            WaitingUI.Active(true, true);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_MEMBER_SYNC, PACKET_ENCRYPT_TYPE.pET_NONE);
            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// 34023 : PROTOCOL_TYPE.A_CLUB_MEMBER_SYNC : 멤버권한 최신화 응답
        /// </summary>
        /// <returns></returns>
        public static Result OnRecv_A_CLUB_MEMBER_SYNC(PacketRead reader)
        {
            //~ Unlock
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_MEMBER_SYNC);
            WaitingUI.Active(false, true);

            byte result = reader.ReadByte();
            if (result == 0)
            {
                // One byte of count, then one int32 user key and one byte level per member, 5
                // bytes each.
                int count = reader.ReadByte();
                List<int> lstKey = new List<int>(count);
                for (int i = 0; i < count; ++i)
                {
                    int userKey = reader.ReadInt32();
                    byte authLevel = reader.ReadByte();

                    Club.User user = clubMgr.members.Find(userKey);
                    if (user != null)
                    {
                        user.authLevel = (ClubMemberLevel)authLevel;
                    }
                    // Every key the server sends is collected, whether or not it was found
                    // locally, and the full list is passed to members.Clean.
                    lstKey.Add(userKey);
                }
                clubMgr.members.Clean(lstKey);
                // The club overall is recomputed from the member list after Clean has run.
                clubMgr.clubBase.overall = clubMgr.members.CalcAvgOveall();
            }

            return new Result(result);
        }
        #endregion
        #region [34032 ~ 34049] C.JoinSend
        /// <summary>
        /// 34032 : PROTOCOL_TYPE.R_CLUB_JOIN_SEND_INFO : 내가 보낸 가입 신청 목록 요청
        /// </summary>
        /// <returns></returns>
        public static Result OnSend_R_CLUB_JOIN_SEND_INFO()
        {
            // The lock and overlay are released in OnRecv_A_CLUB_JOIN_SEND_INFO.
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_JOIN_SEND_INFO))
                return Result.Locked;

            WaitingUI.Active(true, true);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_JOIN_SEND_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// 34033 : PROTOCOL_TYPE.A_CLUB_JOIN_SEND_INFO : 내가 보낸 가입 신청 목록 응답  
        /// </summary>
        /// <param name="resultInfo"></param>
        /// <returns></returns>
        public static Result OnRecv_A_CLUB_JOIN_SEND_INFO(PacketRead reader, out SearchResultInfo resultInfo)
        {
            //~ Unlock
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_JOIN_SEND_INFO);
            WaitingUI.Active(false, true);

            byte result = reader.ReadByte();
            resultInfo = null;
            if (result == 0)
            {
                resultInfo = new SearchResultInfo();

                // Both counts come before the list here, join-send first. The search reply uses a
                // different order.
                resultInfo.joinSendCount = reader.ReadByte();
                resultInfo.inviteColunt = reader.ReadByte();

                // One byte of count; each entry is a club detail record followed by five int32
                // buff values.
                int count = reader.ReadByte();
                resultInfo.lstSearch = new List<Club.ClubSearch>(count);
                for (int i = 0; i < count; i++)
                {
                    Club.ClubSearch search = new Club.ClubSearch(null);
                    OnRead_ClubDetail(reader, ref search.clubBase);
                    if (search == null || search.clubBase == null)
                        return new Result(result, 1001);

                    // Every club in this list is one the user has applied to, so isWait is set for
                    // all entries without matching keys.
                    search.isWait = true;
                    search.buffs.Initialize(search.clubBase.level);
                    for (int j = 0; j < 5; ++j)
                        search.buffs.Equip(j, reader.ReadInt32(), 0);

                    resultInfo.lstSearch.Add(search);
                }
            }
            return new Result(result);
        }
        /// <summary>
        /// 34034 : PROTOCOL_TYPE.R_CLUB_JOIN_SEND_CANCEL : 가입 신청 철회 요청
        /// </summary>
        /// <param name="clubKey"></param>
        /// <returns></returns>
        public static Result OnSend_R_CLUB_JOIN_SEND_CANCEL(int clubKey)
        {
            // The lock and overlay are released by OnSend_A_CLUB_JOIN_SEND_CANCEL, the receive
            // side of this request.
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_JOIN_SEND_CANCEL))
                return Result.Locked;

            WaitingUI.Active(true, true);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_JOIN_SEND_CANCEL, PACKET_ENCRYPT_TYPE.pET_NONE);
            packet.Serialize(clubKey);
            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// 34035 : PROTOCOL_TYPE.A_CLUB_JOIN_SEND_CANCEL : 가입 신청 철회 요청  응답
        /// </summary>
        /// <param name="clubKey"></param>
        /// <returns></returns>
        public static Result OnSend_A_CLUB_JOIN_SEND_CANCEL(PacketRead reader, out int clubKey)
        {
            //~ Unlock
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_JOIN_SEND_CANCEL);
            WaitingUI.Active(false, true);

            byte result = reader.ReadByte();
            // The club key is read whatever the result is, so the server must always send it after
            // the result byte.
            clubKey = reader.ReadInt32();

            return new Result(result);
        }
        #endregion
        #region [34050 ~ 34059] C.JoinRecv
        /// <summary>
        /// 34050 : PROTOCOL_TYPE.R_CLUB_JOIN_RECV_INFO : 가입 신청 받은 내역 리스트 요청
        /// </summary>
        /// <returns></returns>
        public static Result OnSend_R_CLUB_JOIN_RECV_INFO(byte authLevel, byte pageNO)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_INFO))
                return Result.Locked;

            WaitingUI.Active(true, true);

            // The request goes through Singleton<NetworkManager>.Inst rather than the netMgr
            // member.
            PacketWriter packet = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
            packet.Serialize(authLevel);    // 권한
            packet.Serialize(pageNO);       // 페이징 번호 (디폴트 1등록)

            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// 34051 : PROTOCOL_TYPE.A_CLUB_JOIN_RECV_INFO : 가입 신청 받은 내역 리스트 응답      
        /// 클럽장 및 운영진일 경우 호출
        /// </summary>
        /// <returns></returns>
        public static Result OnRecv_A_CLUB_JOIN_RECV_INFO(PacketRead reader, out byte pageNO)
        {
            //~ Unlock
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_INFO);
            WaitingUI.Active(false, true);

            pageNO = 0;

            byte result = reader.ReadByte();
            // Results 0 and 4 both carry a page; any other code leaves pageNO at 0 and
            // waitingUsers untouched.
            if (result == 0 || result == 4)
            {
                pageNO = reader.ReadByte();

                int userCount = reader.ReadByte();
                // The list is cleared before filling, so it holds only the page just received.
                clubMgr.waitingUsers.Clear();

                for (int i = 0; i < userCount; ++i)
                {
                    Club.User user = new Club.User();

                    // Per user: int32 key, byte division, name string, team byte, nation byte,
                    // introduce string, overall byte.
                    user.userKey = reader.ReadInt32();
                    user.divisionNo = reader.ReadByte();
                    user.userName = reader.ReadString();
                    user.teamNO = reader.ReadByte();
                    user.nationNO = reader.ReadByte();
                    user.introduce = reader.ReadString();
                    user.overall = reader.ReadByte();

                    clubMgr.waitingUsers.Add(user);
                }

                // The pending-request total follows the user list and replaces the stored value.
                clubMgr.joinRecvCount = reader.ReadByte();
            }
            return new Result(result);
        }
        /// <summary>
        /// 34052 : PROTOCOL_TYPE.R_CLUB_JOIN_RECV_CONFIRM : 참가신청 승인 요청
        /// </summary>
        /// <param name="userKey"></param>
        /// <returns></returns>
        public static Result OnSend_R_CLUB_JOIN_RECV_CONFIRM(int userKey, byte authLevel)
        {
            // The lock and overlay are released in OnRecv_A_CLUB_JOIN_RECV_CONFIRM.
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_CONFIRM))
                return Result.Locked;

            WaitingUI.Active(true, true);

            PacketWriter packet = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_CONFIRM, PACKET_ENCRYPT_TYPE.pET_NONE);
            packet.Serialize(userKey);
            packet.Serialize(authLevel);
            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// 34053 : PROTOCOL_TYPE.A_CLUB_JOIN_RECV_CONFIRM : 참가신청 승인 응답
        /// </summary>
        /// <returns></returns>
        public static Result OnRecv_A_CLUB_JOIN_RECV_CONFIRM(PacketRead reader, out int JoinUserIndex)
        {
            //~ Unlock
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_CONFIRM);
            WaitingUI.Active(false, true);
            JoinUserIndex = 0;

            byte result = reader.ReadByte();
            // The user key is read for every result code, so the server must always send it.
            int userKey = reader.ReadInt32();
            switch (result)
            {
                case 0:
                    {
                        // On success the applicant leaves the waiting list and a member record is
                        // built from the name, team, nation and level that follow.
                        clubMgr.waitingUsers.Remove(userKey);

                        Club.User user = new Club.User();

                        user.userKey = userKey;
                        user.userName = reader.ReadString();
                        user.teamNO = reader.ReadByte();
                        user.nationNO = reader.ReadByte();
                        user.authLevel = (ClubMemberLevel)reader.ReadByte();
                        user.weekEXP = 0; // 신입회원은 주간누적 경험치가 없으므로 0

                        JoinUserIndex = user.userKey;

                        // 강제로 가입시킨 사람 처리                        
                        clubMgr.userClub.members.Remove(user.userKey);
                        clubMgr.userClub.members.Add(user);

                        // The count is clamped so it cannot go below 0; for example, 0 stays 0.
                        clubMgr.joinRecvCount = Math.Max(0, clubMgr.joinRecvCount - 1);
                    }
                    break;
                case 2:
                case 5:
                // Codes 2, 5 and 7 carry no member data; the request is only removed from the
                // waiting list and the pending count.
                case 7:
                    {
                        clubMgr.waitingUsers.Remove(userKey);
                        clubMgr.joinRecvCount = Math.Max(0, clubMgr.joinRecvCount - 1);
                    }
                    break;
            }
            return new Result(result);
        }
        /// <summary>
        /// 34054 : PROTOCOL_TYPE.R_CLUB_JOIN_RECV_DENY : 가입신청 거절 요청
        /// </summary>
        /// <param name="userKeys"></param>
        /// <returns></returns>
        public static Result OnSend_R_CLUB_JOIN_RECV_DENY(List<int> userKeys, byte authLevel)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_DENY))
                return Result.Locked;

            WaitingUI.Active(true, true);

            PacketWriter packet = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_DENY, PACKET_ENCRYPT_TYPE.pET_NONE);
            packet.Serialize(authLevel);        // authLevel
            // The count is sent as one byte, so the list must hold at most 255 keys. With 256 keys
            // the count byte would be 0 while 256 keys were still written.
            packet.Serialize((byte)userKeys.Count);
            for (int i = 0; i < userKeys.Count; ++i)
            {
                packet.Serialize(userKeys[i]);
            }
            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// 34055 : PROTOCOL_TYPE.A_CLUB_JOIN_RECV_DENY : 가입신청 거절 응답
        /// </summary>
        /// <returns></returns>
        public static Result OnRecv_A_CLUB_JOIN_RECV_DENY(PacketRead reader)
        {
            //~ Unlock
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_DENY);
            WaitingUI.Active(false, true);

            byte result = reader.ReadByte();
            // Codes 0, 2 and 6 each carry the list of keys that were removed; other codes read
            // nothing more.
            switch (result)
            {
                case 0:
                case 2:
                case 6:
                    {
                        int count = reader.ReadByte();
                        for (int i = 0; i < count; ++i)
                        {
                            int userKey = reader.ReadInt32();
                            clubMgr.waitingUsers.Remove(userKey);
                        }

                        // The whole count is subtracted at once and clamped at 0; for example, 3
                        // pending and 5 removed gives 0.
                        clubMgr.joinRecvCount = Math.Max(0, clubMgr.joinRecvCount - count);
                    }
                    break;
            }

            return new Result(result);
        }
        #endregion
        #region [34060 ~ 34079] C.Invite,Quit
        /// <summary>
        /// 34060 : PROTOCOL_TYPE.R_CLUB_INVITE_SEND : 클럽 초대 전송 요청
        /// </summary>
        /// <param name="friendName"></param>
        /// <returns></returns>
        public static Result OnSend_R_CLUB_INVITE_SEND(string friendName)
        {
            // The lock and overlay are released in OnRecv_A_CLUB_INVITE_SEND.
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_INVITE_SEND))
                return Result.Locked;

            WaitingUI.Active(true, true);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_INVITE_SEND, PACKET_ENCRYPT_TYPE.pET_NONE);
            packet.Serialize(friendName);
            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// 34061 : PROTOCOL_TYPE.A_CLUB_INVITE_SEND : 클럽 초대 전송 응답
        /// </summary>
        /// <returns></returns>
        public static Result OnRecv_A_CLUB_INVITE_SEND(PacketRead reader, out string friendName)
        {
            //~ Unlock
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_INVITE_SEND);
            WaitingUI.Active(false, true);

            friendName = null;

            byte result = reader.ReadByte();
            if (result == 0)
            {
                // The friend name is present only on success; otherwise the out value stays null.
                friendName = reader.ReadString();
            }

            return new Result(result);
        }

        /// <summary>
        /// 34062 : PROTOCOL_TYPE.R_CLUB_INVITE_RECV_INFO : 클럽 초대받은 목록 요청
        /// </summary>
        /// <returns></returns>
        public static Result OnSend_R_CLUB_INVITE_RECV_INFO()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_INVITE_RECV_INFO))
                return Result.Locked;

            WaitingUI.Active(true, true);

            PacketWriter packet = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_INVITE_RECV_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// 34063 : PROTOCOL_TYPE.A_CLUB_INVITE_RECV_INFO : 클럽 초대받은 목록 응답
        /// </summary>
        /// <returns></returns>
        public static Result OnRecv_A_CLUB_INVITE_RECV_INFO(PacketRead reader, out SearchResultInfo resultInfo)
        {
            //~ Unlock
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_INVITE_RECV_INFO);
            WaitingUI.Active(false, true);

            byte result = reader.ReadByte();
            resultInfo = null;

            // The layout matches the join-send list reply, but isWait is left unset because these
            // are invitations, not applications.
            if (result == 0)
            {
                resultInfo = new SearchResultInfo();

                resultInfo.joinSendCount = reader.ReadByte();
                resultInfo.inviteColunt = reader.ReadByte();
                int count = reader.ReadByte();
                resultInfo.lstSearch = new List<Club.ClubSearch>(count);
                for (int i = 0; i < count; i++)
                {
                    Club.ClubSearch search = new Club.ClubSearch(null);
                    OnRead_ClubDetail(reader, ref search.clubBase);
                    if (search == null || search.clubBase == null)
                        return new Result(result, 1001);

                    search.buffs.Initialize(search.clubBase.level);
                    for (int j = 0; j < 5; ++j)
                        search.buffs.Equip(j, reader.ReadInt32(), 0);

                    resultInfo.lstSearch.Add(search);
                }
            }

            return new Result(result);
        }

        /// <summary>
        /// 34070 : PROTOCOL_TYPE.R_CLUB_QUIT : 클럽 탈퇴 요청
        /// </summary>
        /// <returns></returns>
        public static Result OnSend_R_CLUB_QUIT()
        { 
            // The lock and overlay are released in OnRecv_A_CLUB_QUIT.
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_QUIT))
                return Result.Locked;

            WaitingUI.Active(true, true);

            PacketWriter packet = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_QUIT, PACKET_ENCRYPT_TYPE.pET_NONE);
            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// 34071 : PROTOCOL_TYPE.A_CLUB_QUIT : 클럽 탈퇴 응답
        /// </summary>
        /// <returns></returns>
        public static Result OnRecv_A_CLUB_QUIT(PacketRead reader, out int QuitClubIndex)
        {
            //~ Unlock
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_QUIT);
            WaitingUI.Active(false, true);
            QuitClubIndex = 0;

            byte result = reader.ReadByte();
            if (result == 0)
            {
                // The key is captured before clubMgr.OnLeaveClub runs, so the value returned is
                // the one held before leaving.
                QuitClubIndex = clubMgr.userClub.clubBase.clubKey;
                clubMgr.OnLeaveClub();
            }

            return new Result(result);
        }
        #endregion
        #region [34080 ~ 34089] C.MemberEdit, Expel
        /// <summary>
        /// 34080 : PROTOCOL_TYPE.R_CLUB_MEMBER_EXPEL : 멤버 추방 요청
        /// </summary>
        /// <param name="userKey"></param>
        /// <returns></returns>
        public static Result OnSned_R_CLUB_MEMBER_EXPEL(int userKey, byte myAuthLevel)
        {
            // The lock and overlay are released in OnRecv_A_CLUB_MEMBER_EXPEL. Wire order is the
            // target key, then the sender's level.
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_MEMBER_EXPEL))
                return Result.Locked;

            WaitingUI.Active(true, true);

            PacketWriter packet = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_MEMBER_EXPEL, PACKET_ENCRYPT_TYPE.pET_NONE);
            packet.Serialize(userKey);
            packet.Serialize(myAuthLevel);      // myAuthLevel
            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// 34081 : PROTOCOL_TYPE.A_CLUB_MEMBER_EXPEL : 멤버 추방 응답
        /// </summary>
        /// <returns></returns>
        public static Result OnRecv_A_CLUB_MEMBER_EXPEL(PacketRead reader, out string userName, out int ExpelUserIndex)
        {
            //~ Unlock
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_MEMBER_EXPEL);
            WaitingUI.Active(false, true);
            userName = null;
            ExpelUserIndex = 0;

            byte result = reader.ReadByte();
            if (result == 0)
            {
                // When the key is not in the local member list, Result.Failed is returned and the
                // remaining int64 is left unread.
                int userKey = reader.ReadInt32();
                Club.User user = clubMgr.userClub.members.Find(userKey);
                if (user == null)
                    return Result.Failed;

                // The name is taken before the member is removed, because it comes from the local
                // record.
                userName = user.userName;
                ExpelUserIndex = userKey;
                clubMgr.userClub.members.Remove(userKey);

                long money = reader.ReadInt64();
                // The value -1 means "unchanged"; any value of 0 or more replaces the club's point
                // total.
                if (-1 < money)
                {
                    clubMgr.userClub.clubBase.clubPoint = money;
                }
            }

            // The second Result argument is always 0 here.
            return new Result(result, (ushort)0);
        }
        /// <summary>
        /// 34082 : PROTOCOL_TYPE.E_CLUB_EXPELLED : 클럽에서 추방되었음을 알림
        /// 로그인 이외에도 언제든지 올 수 있으므로 UI 업데이트를 무조건해주는 것이 좋아보임
        /// </summary>
        /// <returns></returns>
        public static Result OnRecv_E_CLUB_EXPELLED(PacketRead reader)
        {
            // Server push: the club key is read from the stream but not used to choose any action.
            int clubKey = reader.ReadInt32();
            // OnExpelClub(true) runs and OK is returned only when OnLeaveClub reports true;
            // otherwise nothing else happens and Failed is returned.
            if (clubMgr.OnLeaveClub())
            {
                clubMgr.OnExpelClub(true);
                return Result.OK;
            }
            return Result.Failed;
        }
        /// <summary>
        /// 34083 : PROTOCOL_TYPE.R_CLUB_MEMBER_LEVEL_CHANGE : 유저 계급 변경 요청
        /// </summary>
        /// <returns></returns>
        public static Result OnSend_R_CLUB_MEMBER_LEVEL_CHANGE(byte myAuthLevel, int userKey, byte authLevel)
        {
            // The lock and overlay are released in OnRecv_A_CLUB_MEMBER_LEVEL_CHANGE. Wire order
            // is the sender's level, the target key, then the new level.
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_MEMBER_LEVEL_CHANGE))
                return Result.Locked;

            WaitingUI.Active(true, true);

            PacketWriter packet = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_MEMBER_LEVEL_CHANGE, PACKET_ENCRYPT_TYPE.pET_NONE);
            packet.Serialize(myAuthLevel);
            packet.Serialize(userKey);
            packet.Serialize(authLevel);
            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// 34084 : PROTOCOL_TYPE.A_CLUB_MEMBER_LEVEL_CHANGE : 유저 계급 변경 응답
        /// </summary>
        /// <returns></returns>
        public static Result OnRecv_A_CLUB_MEMBER_LEVEL_CHANGE(PacketRead reader)
        {
            //~ Unlock
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_MEMBER_LEVEL_CHANGE);
            WaitingUI.Active(false, true);

            byte result = reader.ReadByte();
            switch (result)
            {
                case 0:           // 정상적으로 계급이 바뀌었음
                    {
                        // On success the reply carries the target key and two level bytes, the
                        // earlier level and the new one.
                        int userKey = reader.ReadInt32();
                        byte preLevel = reader.ReadByte();
                        byte chgLevel = reader.ReadByte();
                        
                        // The target is looked up in userClub.members, but the change is applied
                        // through clubMgr.members.AuthLevelChange.
                        Club.User user = clubMgr.userClub.members.Find(userKey);
                        if (user != null)
                        {
                            clubMgr.members.AuthLevelChange(userKey, (ClubMemberLevel)chgLevel);
                        }

                        Club.User me = clubMgr.myMemberInfo;
                        // When the local member's level as a byte differs from preLevel, it is set
                        // to preLevel. For example, a stored 3 with preLevel 2 becomes 2.
                        if (me != null && (byte)me.authLevel != preLevel)
                        {
                            clubMgr.members.AuthLevelChange(me.userKey, (ClubMemberLevel)preLevel);
                        }
                    }
                    break;
                case 2:
                    {
                        // Code 2 carries the key of a user no longer in the club. The user is
                        // removed and curMemberCnt is recomputed from the list length.
                        int userKey = reader.ReadInt32();
                        clubMgr.members.Remove(userKey);
                        clubMgr.clubBase.curMemberCnt = (uint)clubMgr.members.length;
                    }
                    break;
            }

            return new Result(result);
        }
        #endregion

    }
}
