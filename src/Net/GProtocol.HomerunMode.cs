/*
 * Sends and parses client–server packets for hall-of-fame rankings, the homerun minigame,
 * integrated batter, pitcher and team records, item use and delete, draft card selection and card
 * or package opening. Most request senders call Packet.Lock for their protocol type and return
 * Locked while a request of that type is outstanding; the matching reply handler calls
 * Packet.Unlock first and usually hides the waiting UI shown by the sender. Each handler reads
 * fields strictly in wire order, so every field must be consumed even when it is not kept, or
 * every later field shifts. Parsed values go into shared managers and state (halloffameMgr,
 * homerunMgr, integRecordMgr, itemMgr, cardMgr, collectionMgr, userBase) rather than being
 * returned, except where out or ref parameters carry them back. Handlers named with E_ are
 * server-pushed events: the reward events touch neither a lock nor the waiting UI.
 */
using System.Diagnostics;
using System.Collections.Generic;

namespace Net
{
	using Debug = UnityEngine.Debug;
	public static partial class GProtocol
	{
		// R_HOF_LIST
        public static Result OnRecv_A_HOF_LIST(PacketRead reader)
        {
            // Releases the R_HOF_LIST lock and hides the waiting UI before parsing, so the UI is
            // closed even though this handler has no result byte to check.
            Packet.Unlock(PROTOCOL_TYPE.R_HOF_LIST);
            WaitingUI.Active(false);

            // The header is the week number followed by an int handed to the weekly rank expiry
            // timer; both come before the first list count.
            halloffameMgr.Weekly = reader.ReadInt32();
            halloffameMgr.WekklyRankExpireTime.Active(reader.ReadInt32());

            // Each of the four lists is prefixed by a byte count, so a list holds at most 255
            // entries, and a count of 0 skips its loop entirely.
            byte size = reader.ReadByte();
            for(byte i = 0; i < size; ++i)
            {
                // A full entry is uid, int64 record, rank, medal count, team number, team name,
                // nation and guild byte; all eight are read in this order to keep the reader
                // aligned for the next entry.
                int uid = reader.ReadInt32();
                long totalRecord = reader.ReadInt64();
                int rank = reader.ReadInt32();
                int medalCount = reader.ReadInt32();
                byte teamNo = reader.ReadByte();
                string teamName = reader.ReadString();
                byte nation = reader.ReadByte();
                byte guildID = reader.ReadByte();
                // Only uid, record, rank, team name and nation reach the manager; the TYPE
                // argument chooses which ranking the entry belongs to.
                halloffameMgr.ApplyData(HallofFameManager.TYPE.TOTAL, uid, totalRecord, rank, teamName, nation);
            }

            // The weekly list has the same eight-field layout as the total list and differs only
            // in being applied under TYPE.WEEKLY.
            size = reader.ReadByte();
            for(byte i = 0; i < size; ++i)
            {
                int uid = reader.ReadInt32();
                long weeklyRecord = reader.ReadInt64();
                int rank = reader.ReadInt32();
                int medalCount = reader.ReadInt32();
                byte teamNo = reader.ReadByte();
                string teamName = reader.ReadString();
                byte nation = reader.ReadByte();
                byte guildID = reader.ReadByte();
                halloffameMgr.ApplyData(HallofFameManager.TYPE.WEEKLY, uid, weeklyRecord, rank, teamName, nation);
            }

            // The third and fourth lists are the user's own lines of each kind: only uid, record and
            // rank. They are applied with an empty team name and nation -1.
            size = reader.ReadByte();
            for(byte i = 0; i < size; ++i)
            {
                int uid = reader.ReadInt32();
                long totalRecord = reader.ReadInt64();
                int rank = reader.ReadInt32();
                halloffameMgr.ApplyData(HallofFameManager.TYPE.TOTAL, uid, totalRecord, rank, string.Empty, -1);
                // The user ranked first is applied a second time with the user's team name and
                // nation, as the leader of the kind.
                if(rank == 1)
                    halloffameMgr.ApplyData(HallofFameManager.TYPE.TOTAL, uid, totalRecord, rank, userBase.TeamName, userBase.nNation);
            }

            // Weekly counterpart of the previous loop, with the same three fields and the same
            // rank 1 special case under TYPE.WEEKLY.
            size = reader.ReadByte();
            for(byte i = 0; i < size; ++i)
            {
                int uid = reader.ReadInt32();
                long weeklyRecord = reader.ReadInt64();
                int rank = reader.ReadInt32();
                halloffameMgr.ApplyData(HallofFameManager.TYPE.WEEKLY, uid, weeklyRecord, rank, string.Empty, -1);
                if(rank == 1)
                    halloffameMgr.ApplyData(HallofFameManager.TYPE.WEEKLY, uid, weeklyRecord, rank, userBase.TeamName, userBase.nNation);
            }

            // The reply carries no result code, so parsing to the end always reports OK.
            return Result.OK;
        }

        // R_HOF_RANK
        public static Result OnSend_R_HOF_RANK(byte type, int UID, int weekly)
        {
            // If a R_HOF_RANK request is still waiting for its reply, nothing is sent and no
            // waiting UI is shown.
            if(!Packet.Lock(PROTOCOL_TYPE.R_HOF_RANK))
                return Result.Locked;
            // The waiting UI opened here is hidden again by OnRecv_A_HOF_RANK.
            WaitingUI.Active(true, true);

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_HOF_RANK, PACKET_ENCRYPT_TYPE.pET_NONE);
            // Body layout is the type byte, then UID and weekly as ints; the reply begins with a
            // type byte, a sub type int and a weekly int.
            writer.Serialize(type);
            writer.Serialize(UID);
            writer.Serialize(weekly);

            // OK only tells that SendPacketEx accepted the packet; the ranking itself arrives
            // later through OnRecv_A_HOF_RANK.
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        public static Result OnRecv_A_HOF_RANK(PacketRead reader, out HofRankTypeInfo typeInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_HOF_RANK);
            WaitingUI.Active(false);

            // typeInfo is an out parameter, so it is created before any read and the caller always
            // receives a fresh object.
            typeInfo = new HofRankTypeInfo();
            typeInfo.type = (HallofFameManager.TYPE)reader.ReadByte();
            typeInfo.subType = reader.ReadInt32();
            typeInfo.weekly = reader.ReadInt32();

            // Collects only the entries from the packet; the host entry is kept apart until after
            // sorting.
            List<HallofFameRankingData> rankData = new List<HallofFameRankingData>();

            // host player
            int myRank = reader.ReadInt32();
            // The local player's rank, record and rank change come before the ranking list and
            // must be read first.
            long myRecord = reader.ReadInt64();
            int myRankChange = reader.ReadInt32();
            // The host entry carries the received rank and gm count -1 and takes team and nation
            // from userBase rather than from the packet.
            HallofFameRankingData hostPlayerData = new HallofFameRankingData(typeInfo.subType, myRankChange, userBase.TeamNo, userBase.TeamName, myRecord, -1, myRank, userBase.nNation);

            // ranking
            byte size = reader.ReadByte();
            // Each entry is uid, int64 record, rank change, rank, gm count byte, team name, isRank
            // byte and country byte; uid is read but not passed on, and isRank goes into the
            // constructor slot where the host entry passes its team number.
            for(byte i = 0; i < size; ++i)
            {
                int uid = reader.ReadInt32();
                long record = reader.ReadInt64();
                int rankChange = reader.ReadInt32();
                int rank = reader.ReadInt32();
                byte gmCount = reader.ReadByte();
                string teamName = reader.ReadString();
                byte isRank = reader.ReadByte();
                byte country = reader.ReadByte();
                rankData.Add(new HallofFameRankingData(typeInfo.subType, rankChange, isRank, teamName, record, gmCount, rank, country));
            }

            size = (byte)rankData.Count;
            // Sorts ascending by rank so display order does not depend on the order the server
            // sent; for ranks 3, 1, 2 the list becomes 1, 2, 3. List.Sort is not stable, so
            // entries with equal rank may swap.
            rankData.Sort(delegate (HallofFameRankingData a, HallofFameRankingData b) 
                          { 
                              return a.rank.CompareTo(b.rank); 
                          });

            // Inserting at index 0 after the sort keeps the host first whatever its rank: host
            // rank 5 with entries 1, 2, 3 gives 5, 1, 2, 3.
            rankData.Insert(0, hostPlayerData);

            // Total rankings are stored with INVALID_INDEX in place of a week, while every other
            // type is stored under the weekly number read from the packet.
            if(typeInfo.type == HallofFameManager.TYPE.TOTAL)
                halloffameMgr.ApplyRankingPlayer(StaticFunc.INVALID_INDEX, typeInfo.subType, rankData);

            else
                halloffameMgr.ApplyRankingPlayer(typeInfo.weekly, typeInfo.subType, rankData);

            return Result.OK;
        }

        /// <summary>
        /// Event handler with no lock or waiting UI. The count byte comes first, and a count of 0
        /// returns HOF_REWARD_FAIL_NONE without reading more and without touching ranks.
        /// </summary>
        public static Result OnRecv_E_HOF_REWARD(PacketRead reader, ref List<HallofFameRankingData> ranks)
        {
            int rwdCnt = reader.ReadByte();
            if(rwdCnt == 0)
                return new Result(0, (ushort)PROTOCOL_RESULT_CODE.HOF_REWARD_FAIL_NONE);

            // ranks is replaced by a new list sized to the count, so entries from earlier calls
            // never remain in it.
            ranks = new List<HallofFameRankingData>(rwdCnt);
            for(int i = 0; i < rwdCnt; i++)
            {
                // Each reward entry is refer, int64 record, rank and gem, in that order; gem is
                // consumed but not stored.
                int refer = reader.ReadInt32();
                long record = reader.ReadInt64();
                int rank = reader.ReadInt32();
                int gem = reader.ReadInt32();
                // Fields this packet lacks are filled with 0, string.Empty and INVALID_INDEX,
                // while refer and rank take the first two constructor slots.
                ranks.Add(new HallofFameRankingData(refer, rank, 0, string.Empty, record, StaticFunc.INVALID_INDEX, StaticFunc.INVALID_INDEX, StaticFunc.INVALID_INDEX));
            }

            // Runs only after every entry has been read, and only when the count was non-zero.
            Manage.Utility.CheckNoticeMark_HallofFame(StaticFunc.INVALID_INDEX);

            return Result.OK;
        }

        ////////////////////////////////////////////////   솔로 공식 홈런왕 선발 대회 (미니게임 홈런왕)    ///////////////////////////
        //

        public static Result OnSend_R_HOMERUNMODE_INFO()
        {
            // The info request has an empty body; only the protocol type is sent.
            if(!Packet.Lock(PROTOCOL_TYPE.R_HOMERUNMODE_INFO))
                return Result.Locked;
            WaitingUI.Active(true, true);

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_HOMERUNMODE_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        public static Result OnRecv_A_HOMERUNMODE_INFO(PacketRead reader)
        {
            // Unlocks R_HOMERUNMODE_INFO and hides the UI shown by OnSend_R_HOMERUNMODE_INFO.
            Packet.Unlock(PROTOCOL_TYPE.R_HOMERUNMODE_INFO);
            WaitingUI.Active(false);

            // baseInfo is the manager's own object, so the fields assigned to it here update
            // homerunMgr directly.
            Homerun.BaseInfo baseInfo = homerunMgr.GetBaseInfo();
            baseInfo.weeklyIndex = reader.ReadInt32();           // 대회 주차번호.
            int rankRemainTime = reader.ReadInt32();    // 경기 진행 주간 랭크 리셋일 (주간보상 지급날)까지 남은 시간
            // The remaining time before the weekly rank reset starts the rankRemainTime countdown.
            baseInfo.rankRemainTime.Active(rankRemainTime);


            // 플레이어 기록정보.
            int   playerRecordPoint =       reader.ReadInt32();  // 플레이어 점수 기록.
            int   playerRecordHomerun   =   reader.ReadInt32();  // 플레이어 홈런수 기록.
            int   playerRecordDistance  =   reader.ReadInt32();  // 플레이어 거리(미터) 기록.
            // Combo and free ticket count are single bytes, unlike the 4-byte point, homerun and
            // distance fields before them.
            byte  playerRecordCombo     =   reader.ReadByte();  // 플레이어 콤보수 기록.
            byte freeTicket =               reader.ReadByte();   // 무료 판돌리기 기회 수.(총 무료 횟수만 전송. 차감은 패킷전송하지 않는다) 
            // The reset comes before GetRankInfo, SetMyRankInfo and the entry loop, so it acts on
            // the rank info before this reply fills it.
            homerunMgr.ResetRankInfo();
            // The same RankRecordInfo object, built from homerun count and points, is set as the
            // player's own rank line and also passed to AddRecordInfo.
            Homerun.RankRecordInfo rankRecordInfo = new Homerun.RankRecordInfo(playerRecordHomerun, playerRecordPoint);
            Homerun.RankListInfo rankInfo = homerunMgr.GetRankInfo();
            rankInfo.SetMyRankInfo(rankRecordInfo);
            homerunMgr.AddRecordInfo(rankRecordInfo);

            // 특수구종 정보.
            Homerun.SpecialBallEventInfo specialBallInfo = homerunMgr.GetSpecialBallInfo();
            int groupId = reader.ReadInt32();                   // 사용할 특수구종 그룹 id.
            // The group id stored here is what OnSend_R_HOMERUNMODE_START later serializes from
            // GetSpecialBallInfo().specialBallGroupID.
            homerunMgr.SetSpecialBallGroupID(groupId);
            string desc = reader.ReadString();                  // 특수구종 설명 텍스트.
            specialBallInfo.SetEventDesc(desc);
            int listenStartTime = reader.ReadInt32();           // 이벤트 수신시간(현재시간. 이벤트 남은시간을 계산해서 사용하실때 기준시간.)
            // The int read just before is the server time at reception, and the event's remaining
            // time is computed against it.
            specialBallInfo.SetEventRemainTime(listenStartTime);

            // 랭킹 정보.       
            byte rankEntryCount = reader.ReadByte();            // 랭킹 Entry 개수.(0이면, 랭킹정보 일체 없음 의미)
            // A count of 0 means the reply carries no ranking at all; the loop is skipped and only
            // the player's own line set above stays in rankInfo.
            for(int i = 0 ; i <  rankEntryCount ; ++i)
            {
                // Each entry reads point, distance, guild id, gm byte, nation byte, sort record,
                // rank byte, guild name and change flag in this exact order.
                int   rankRecordPoint       = reader.ReadInt32();   // USER 점수정보. (위와 정보는 동일하나 타입은 다름)
                int   rankRecordDistance    = reader.ReadInt32();
                int   guildId               = reader.ReadInt32();   // 팀길드 아이디. (팀이름과 연결하여 사용)
                byte  gm                    = reader.ReadByte();    // Game Master  권한 유저.
                byte  nation                = reader.ReadByte();    // national Flag 국가 표기 Flag.
                int   rankRecord            = reader.ReadInt32();   // 현재정보로 보여질 랭킹 시 정렬기준 점수정보.
                byte  rank                  = reader.ReadByte();    // USER 등수정보.
                string  guildName           = reader.ReadString();  // 길드명
                // With a change flag of 0 for a fall, 1 for a rise and 2 for the stated third
                // case, the UI can choose the arrow shown.
                byte  rankChange            = reader.ReadByte();    // changeFlag - 0: 하락  1 : 상승  2 : 틔여있슴(이걸 이용해서 화살표 방향이나 요런거 표시해주시면 됨더다)

                Homerun.UserRankInfo userRankInfo = new Homerun.UserRankInfo();
                // The entry's record is built from distance and points, and the sort record is
                // passed on separately to SetUserRankInfo.
                userRankInfo.recordInfo = new Homerun.RankRecordInfo(rankRecordDistance, rankRecordPoint);
                userRankInfo.SetUserRankInfo(rankRecord, rankChange, rank, guildName, guildId, gm, nation);
                rankInfo.AddUserRankInfo(userRankInfo);
            }

            // The filled rank info is handed back to the manager only after every entry has been
            // added.
            homerunMgr.AddRankInfo(rankInfo);
            return Result.OK;
        }
        public static Result OnSend_R_HOMERUNMODE_TICKET()
        {
            // The ticket request has an empty body and uses its own lock, separate from the info
            // request.
            if(!Packet.Lock(PROTOCOL_TYPE.R_HOMERUNMODE_TICKET))
                return Result.Locked;
            WaitingUI.Active(true, true);

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_HOMERUNMODE_TICKET, PACKET_ENCRYPT_TYPE.pET_NONE);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        public static Result OnRecv_A_HOMERUNMODE_TICKET(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_HOMERUNMODE_TICKET);            
            WaitingUI.Active(false);

            Homerun.BaseInfo baseInfo = homerunMgr.GetBaseInfo();
            // Overwrites the free ticket count with a 4-byte int; the info reply sends its ticket
            // count as a single byte.
            baseInfo.freeTicketCount = reader.ReadInt32();                                              // 무료 판돌리기 횟수.

            
            return Result.OK;
        }

        public static Result OnSend_R_HOMERUNMODE_START(Homerun.GameSetInfo info)
        {
            // Returns Locked without sending if a start request is still waiting for its reply.
            if(!Packet.Lock(PROTOCOL_TYPE.R_HOMERUNMODE_START))
                return Result.Locked;
            WaitingUI.Active(true, true);

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_HOMERUNMODE_START, PACKET_ENCRYPT_TYPE.pET_NONE);

            var buffState = info.selectBuffItemInfo;
            // Each buff goes out as one byte, 1 when selected and 0 otherwise, in the fixed order
            // Power, Combo_Add, Combo_Shield, Time.
            byte buf_1 = (byte)(buffState.GetBuffItemState(BuffItemEffectType.Buff_Power) ? 1 : 0);           // 파워히트 강화       // 1: 선택, 0 : 선택 안함
            byte buf_2 = (byte)(buffState.GetBuffItemState(BuffItemEffectType.Buff_Combo_Add) ? 1 : 0);        // 콤보히트 강화       
            byte buf_3 = (byte)(buffState.GetBuffItemState(BuffItemEffectType.Buff_Combo_Shield) ? 1 : 0);     // 콤보 흔색뿅
            byte buf_4 = (byte)(buffState.GetBuffItemState(BuffItemEffectType.Buff_Time) ? 1 : 0);             // 시범경기 시간 stop

            writer.Serialize(buf_1);
            writer.Serialize(buf_2);
            writer.Serialize(buf_3);
            writer.Serialize(buf_4);
            // After the four buff bytes come the special ball group id from the info reply, then
            // the point cost and the cash cost of the selected buffs.
            writer.Serialize(homerunMgr.GetSpecialBallInfo().specialBallGroupID);
            writer.Serialize(homerunMgr.GetBuffItemCost(E_GAME_MONEY.eGM_POINT));       // 사용 Point
            writer.Serialize(homerunMgr.GetBuffItemCost(E_GAME_MONEY.eGM_CASH));        // 사용 캐쉬

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_HOMERUNMODE_START(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_HOMERUNMODE_START);
            WaitingUI.Active(false, true);

            //0:  OK
            //1:  FAIL - Point 부족
            //2: FAIL - Cash 부족
            byte result = reader.ReadByte();
            // A result of 0 means success and is followed by buff states and balances; 1 means not
            // enough Point and 2 not enough Cash, and for a non-zero result nothing more is read.
            if(result == 0)
            {
                var setInfo = homerunMgr.GetGameSetInfo();
                // Without game set info the handler logs, pauses the editor through Debug.Break
                // and returns HOMERUN_RECORD_FAIL_NONE, leaving the remaining bytes unread.
                if(setInfo == null)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                    return new Result(0, (ushort)PROTOCOL_RESULT_CODE.RESULT_CODE_HOMERUN_RECORD_FAIL_NONE);
                }

                // Reads one byte per BuffItemEffectType up to e_MAX, so the count depends on the
                // enum size rather than the four bytes sent; only the value 1 activates a buff,
                // and any other value turns it off.
                for(int i = 0 ; i < (int)BuffItemEffectType.e_MAX ; ++i)
                {
                    byte state = reader.ReadByte();
                    bool buffState = (state == 1) ? true : false;
                    setInfo.ActiveBuffItem((BuffItemEffectType)i, buffState);
                }

                // InitPrevExchange is called before the balances are changed, so it runs while
                // they still hold their values from before this start.
                userBase.InitPrevExchange();

                long remainedPoint = reader.ReadInt64();
                long remainedCash = reader.ReadInt64();
                // Both balances are int64, and each is applied only when greater than 0.
                if(0 < remainedPoint)
                    userBase.Point_Change(remainedPoint);
                if(0 < remainedCash)
                    userBase.Cash_Change(remainedCash);
            }

            // The returned Result carries the raw result byte, so a caller can tell a Point
            // shortage (1) from a Cash shortage (2).
            return new Result(result);
        }


        public static Result OnSend_R_HOMERUNMODE_END(int recordPoint, int recordHomrun, int recordCombo, int recordDistance, int playerInvenUID, int[] specialBallList)
        {
            // The end request shows the waiting UI until OnRecv_A_HOMERUNMODE_END hides it.
            if(!Packet.Lock(PROTOCOL_TYPE.R_HOMERUNMODE_END))
                return Result.Locked;
            WaitingUI.Active(true, true);

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_HOMERUNMODE_END, PACKET_ENCRYPT_TYPE.pET_NONE);
            // Wire order is point, homerun, combo, distance, each as an int; the reply returns
            // medal, point, homerun and distance in a different order.
            writer.Serialize(recordPoint);      // 플레이어 게임 기록 Point
            writer.Serialize(recordHomrun);     // 플레이어 게임 기록 홈런수
            writer.Serialize(recordCombo);      // 플레이어 게임 기록 콤보
            writer.Serialize(recordDistance);   // 플레이어 기록 거리(M)

            writer.Serialize(playerInvenUID);   // 플레이어 UniqueID 전송.(출전 플레이어)
            // specialBallList must not be null, and it should hold at most 255 entries, because
            // the count goes out as one byte while the loop writes every element.
            int listCount = specialBallList.Length;         // 적중시킨 특수구종의 수.
            writer.Serialize((byte)listCount);              // 실제 Byte 최대값 255개까지.
            for(int i = 0 ; i < listCount ; ++i)
            {
                int specilaBallIndex = specialBallList[i];
                writer.Serialize(specilaBallIndex);
            }

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        public static Result OnRecv_A_HOMERUNMODE_END(PacketRead reader, ref Homerun.ResultInfo resultInfo, ref Homerun.RewardInfo rewardInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_HOMERUNMODE_END);
            WaitingUI.Active(false, true);


            // Only a value of 0 is followed by record and reward data; any other value ends
            // parsing and is returned as the result.
            byte recordError = reader.ReadByte();        // 0 - OK!(정상기록) / 1 - NG!(기록시스템 오류)
            if(recordError == 0)
            {
                resultInfo = homerunMgr.GetResult();
                // The null checks for result and reward info each log, call Debug.Break and return
                // before the remaining reward fields are read.
                if(resultInfo == null)
                {
                    Debug.LogError("!!!--ERROR--!!!");                    
                    Debug.Break();
                    return new Result(0, (ushort)PROTOCOL_RESULT_CODE.RESULT_CODE_HOMERUN_RECORD_FAIL_NONE);
                }
                
                // The medal count is the first field and is read before points, homeruns and
                // distance, but is not passed to Refresh.
                int recordMedal = reader.ReadInt32();
                int recordPoint = reader.ReadInt32();
                int recordHomrun = reader.ReadInt32();
                int recordDistance = reader.ReadInt32();
                if(resultInfo != null)
                {
                    // The reply carries no combo, so Refresh is given the combo already stored in
                    // resultInfo.
                    resultInfo.Refresh(recordPoint, recordHomrun, resultInfo.combo, recordDistance);
                }
            
                rewardInfo = homerunMgr.GetRewardInfo();        // 보상 수령정보.
                if(rewardInfo == null)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                    return new Result(0, 2002);
                }
                // The reward info is cleared before anything is added, so items from an earlier
                // game never appear with this one.
                rewardInfo.Clear();                            // 보상 정보 초기화.

                // 골드, 캐쉬는 거래소 타입(무료, 유료 타입)을 따로 표시하지 않는다.
                userBase.InitPrevExchange();
                // Point and Cash rewards are shown as reward items: each is turned into an
                // ItemUnitEx from the item table's GameMoney or Cash entry, and it is skipped when
                // the amount is 0 or less, the table has no entry or the unit is invalid.
                int rewardGold = reader.ReadInt32();           // 보상. (Point)
                int rewardCash = reader.ReadInt32();           // 보상. (Cash)
                if(0 < rewardGold)
                {
                    ItemTBLData itemData = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.GameMoney);
                    if(itemData != null)
                    {
                        ItemUnitEx dummyUnit = new ItemUnitEx(itemData.uID, rewardGold);
                        if(dummyUnit.isValid)
                            rewardInfo.AddRewardItem(dummyUnit);
                    }
                }
                if(0 < rewardCash)
                {
                    ItemTBLData itemData = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.Cash);
                    if(itemData != null)
                    {
                        ItemUnitEx dummyUnit = new ItemUnitEx(itemData.uID, rewardCash);
                        if(dummyUnit.isValid)
                            rewardInfo.AddRewardItem(dummyUnit);
                    }
                }
                // The new balances after the reward are int64, and like in the start reply only
                // positive values are applied.
                long remainGold = reader.ReadInt64();             // 보상으로 갱신된 남은 Point.
                long remainCash = reader.ReadInt64();             // 보상으로 갱신된 남은 Cash.
                if(0 < remainGold)
                    userBase.Point_Change(remainGold);
                if(0 < remainCash)
                    userBase.Cash_Change(remainCash);
            
                // Random item rewards are id and count pairs as ints; invalid units are left out
                // of the reward list, but their bytes are still consumed.
                byte rewardSize = reader.ReadByte();             // 랜덤 보상 (아이템 지급) 타입 개수.
                for(int i = 0 ; i < rewardSize ; ++i)
                {
                    int rewardItemId = reader.ReadInt32();
                    int rewardItemCount = reader.ReadInt32();
                    ItemUnitEx dummyUnit = new ItemUnitEx(rewardItemId, rewardItemCount);
                    if(dummyUnit.isValid)
                        rewardInfo.AddRewardItem(dummyUnit);
                }

            }

            // On success this is Result(0); otherwise the record error byte passes through to the
            // caller.
            return new Result(recordError);
        }

        public static Result OnRecv_E_HOMERUNMODE_REWARD(PacketRead reader)
        {
            // Server-pushed weekly reward event: it takes no lock and leaves the waiting UI as it
            // is.
            Homerun.WeeklyRewardInfo weeklyInfo = homerunMgr.GetWeeklyRewardInfo();
            if(weeklyInfo == null)
            {
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
                return new Result(0, (ushort)PROTOCOL_RESULT_CODE.RESULT_CODE_HOMERUN_RECORD_FAIL_NONE);
            }
            // Cleared before the week index, record and rewards are set, so a second event does
            // not mix with the first.
            weeklyInfo.Clear();

            int weeklyId =          reader.ReadInt32();        // 지급된 보상(대회) 주차 아이디.
            weeklyInfo.SetRewardWeeklyIndex(weeklyId);

            // 플레이어 기록정보.
            int   playerRecordPoint =       reader.ReadInt32();  // 플레이어 점수 기록.
            int   playerRecordHomerun =     reader.ReadInt32();  // 플레이어 홈런수 기록.
            int playerRecordDistance =      reader.ReadInt32();  // 플레이어 거리(미터) 기록.
            byte  playerRecordCombo =       reader.ReadByte();   // 플레이어 콤보수 기록.
            // As in the info reply, the record holds homerun count and points; the distance and
            // combo read just before are not part of it.
            Homerun.RankRecordInfo recordInfo = new Homerun.RankRecordInfo(playerRecordHomerun, playerRecordPoint);
            weeklyInfo.AddMyRecord(recordInfo);


            // 기록보상.
            int moneyReward = reader.ReadInt32();       // 보상 위닝코인.
            // The reward amount is stored even when it is 0.
            weeklyInfo.SetRewardMoney(moneyReward);
            // The int64 balance is present only when the reward is positive: for a reward of 0 the
            // very next byte is the item count, so this condition has to match the server's layout
            // exactly.
            if(0 < moneyReward)
            {
                userBase.InitPrevExchange();
                long remainGold = reader.ReadInt64();       // 보상으로 갱신된 남은 Point.
                if(0 < remainGold)
                    userBase.Point_Change(remainGold);
            }
            
            // Random item rewards follow as id and count int pairs, and only valid units are added
            // to the weekly info.
            byte rewardSize = reader.ReadByte();        // 랜덤 보상 (아이템 지급) 타입 개수.
            for(byte i = 0 ; i < rewardSize ; ++i)
            {
                int rewardItemId = reader.ReadInt32();
                int rewardItemCount = reader.ReadInt32();
                ItemUnitEx dummyUnit = new ItemUnitEx(rewardItemId, rewardItemCount);
                if(dummyUnit.isValid)
                    weeklyInfo.AddRewardItemInfo(dummyUnit);
            }

            return Result.OK;
        }


        //
        //
        ////////////////////////////////////////////////   솔로 공식 홈런왕 선발 대회 (미니게임 홈런왕)    ///////////////////////////







        /////////////////////////////////////////////////////////////////////////
		/////////////////             UDP 패킷

        // N_HOMERUNMODE_DATA
        public static Result OnSend_N_HOMERUNMODE_DATA(int point, bool isHomerun, int combo, int distance)
        {
            // Per-event UDP data goes out with no lock and no waiting UI, so it can be sent many
            // times while a game is running.
            var writer = netMgr.PacketEx(PROTOCOL_TYPE.N_HOMERUNMODE_DATA, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(point);
            // isHomerun?1:0 is an int expression, so the flag goes out as an int rather than a
            // bool.
            writer.Serialize(isHomerun?1:0);
            writer.Serialize(combo);
            writer.Serialize(distance);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        ////////////////////////////////////////////////   Pitcher - Batter -  Team 통합 기록    //////////////////
        //

        // R_RECORD_LOAD
        public static Result OnSend_R_RECORD_LOAD(byte loadType)
        {
            // Record loading takes a lock but shows no waiting UI, and the reply handler does not
            // touch the UI either.
            if(!Packet.Lock(PROTOCOL_TYPE.R_RECORD_LOAD))
                return Result.Locked;

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_RECORD_LOAD, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(loadType);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        public static Result OnRecv_A_RECORD_LOAD(PacketRead reader, ref int mode)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_RECORD_LOAD);
            // Only result 0 is followed by record data, and mode is assigned only in that case, so
            // on failure the caller's ref value stays as it was.
            byte result = reader.ReadByte();
            if(result == 0)
            {
                byte mode_type = reader.ReadByte();
                // The mode byte from the packet is turned into the mode key through
                // ConvertByModeType; that key is used both for the new record and for storing it
                // at the end.
                mode = (int)Integration.Record.SetInfo.ConvertByModeType(mode_type);
                Integration.Record.ModeRecordInfo record = new Integration.Record.ModeRecordInfo(mode, userBase.nUserKey, userBase.TeamID, true);
                
                // Every batter and pitcher entry carries 18 ints, and the team total carries 18
                // for each side.
                int recordSize = 18;
                int[] dummyArray = new int[recordSize];
                // The sections have to be read in this order: batters, pitchers, team totals, then
                // win, lose and draw counts.
                OnRead_A_RECORD_LOAD_BATTER(reader, recordSize, ref record);
                OnRead_A_RECORD_LOAD_PITCHER(reader, recordSize, ref record);
                OnRead_A_RECORD_LOAD_TOTAL(reader, ref record);
                Integration.Record.OtherRecord other  = record.otherRecord;
                other.winCount  = reader.ReadInt32();
                other.loseCount = reader.ReadInt32();
                other.drawCount = reader.ReadInt32();

                // Ranking records are applied after every section is loaded, and only then is the
                // record stored under its mode.
                record.ApplyRankingRecord();
                record.recRanking.RefreshPlayerRecRanking(Singleton<UserBase>.Inst.TeamID);             // 시즌전시합 팀상 처리.

                integRecordMgr.Set(mode, record);
            }

            return new Result(result);
        }

        private static void OnRead_A_RECORD_LOAD_BATTER(PacketRead reader, int count, ref Integration.Record.ModeRecordInfo recordInfo)
        {
            // The data buffer is reused for every entry and completely overwritten each time,
            // since all count values are read.
            int[] data = new int[count];
            byte batter = reader.ReadByte();
            for(byte i = 0 ; i < batter ; ++i )
            {
                // All values are read before the card lookup, so an entry whose player card is not
                // found is still consumed and the stream stays aligned.
                int playerId = reader.ReadInt32();
                for(int j = 0 ; j < count ; ++j )
                {
                    data[j] = reader.ReadInt32();
                }

                PlayerBase player = Manage.Utility.FindPlayerCard(playerId);
                if(player != null)
                {
                    // The record is keyed by the card's unique id and player id plus the user's
                    // team id, not by the raw id from the packet.
                    BatterRecord batterRecord = new BatterRecord(player.uniqueID, player.playerID, userBase.TeamID);
                    // Only the types below RecordMax are taken from the packet. The higher batter
                    // slots are read but dropped.
                    for( int k = 0 ; k < ((int)BatterRecord.Type.RecordMax) ; ++k )
                    {
                        batterRecord.SetRecord((BatterRecord.Type)k, data[k]);
                    }
                    // Enchant, main position and break value come from the local card rather than
                    // from the packet.
                    batterRecord.SetBaseInfo(player.playerEnchant, (int)player.mainPosition, player.breakValue);

                    recordInfo.InsertBatterRecord(batterRecord);
                }
            }
        }
        private static void OnRead_A_RECORD_LOAD_PITCHER(PacketRead reader, int count, ref Integration.Record.ModeRecordInfo recordInfo)
        {
            // Same layout and lookup as the batter section, but pitchers keep all 18 values.
            int[] data = new int[count];
            byte pitcher = reader.ReadByte();
            for(byte i = 0 ; i < pitcher ; ++i )
            {
                int playerId = reader.ReadInt32();
                for(int j = 0 ; j < count ; ++j )
                {
                    data[j] = reader.ReadInt32();
                }

                PlayerBase player = Manage.Utility.FindPlayerCard(playerId);
                if(player != null)
                {
                    PitcherRecord pitcherRecord = new PitcherRecord(player.uniqueID, player.playerID, userBase.TeamID);
                    // Every one of the 18 values is set, mapped by index onto PitcherRecord.Type.
                    for(int k = 0 ; k < 18 ; ++k )
                    {
                        pitcherRecord.SetRecord((PitcherRecord.Type)k, data[k]);
                    }
                    pitcherRecord.SetBaseInfo(player.playerEnchant, (int)player.mainPosition, player.breakValue);

                    recordInfo.InsertPitcherRecord(pitcherRecord);
                }
            }
        }

        private static void OnRead_A_RECORD_LOAD_TOTAL(PacketRead reader, ref Integration.Record.ModeRecordInfo recordInfo)
        {
            // The values are written into the record's existing totalRecord object rather than
            // into a new one.
            TeamTotalRecord total = recordInfo.totalRecord;
            // Team totals are 18 batter ints followed by 18 pitcher ints. As with the player
            // records, batter values from RecordMax upward are dropped.
            for(int i = 0 ; i < 18; ++i)
            {
                // Each value is read before the index check, so values that are dropped still
                // advance the reader.
                int value = reader.ReadInt32();
                if(i < (int)BatterRecord.Type.RecordMax)
                {
                    total.batterRecords.SetRecord((BatterRecord.Type)i, value);
                }
            }
            for(int i = 0 ; i < 18 ; ++i)
            {
                int value = reader.ReadInt32();
                if(i < 18)
                {
                    total.pitcherRecords.SetRecord((PitcherRecord.Type)i, value);
                }
            }
        }



        // R_RECORD_HOMERUN
        public static Result OnSend_R_RECORD_HOMERUN()
        {
            // The homerun record request has an empty body and no waiting UI.
            if(!Packet.Lock(PROTOCOL_TYPE.R_RECORD_HOMERUN))
                return Result.Locked;

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_RECORD_HOMERUN, PACKET_ENCRYPT_TYPE.pET_NONE);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        public static Result OnRecv_A_RECORD_HOMERUN(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_RECORD_HOMERUN);            

            // Only result 0 is followed by the four ranking lists.
            byte result = reader.ReadByte();
            if(result == 0)
            {
                // The previous homerun lists are cleared before reading, so a reply replaces them
                // completely.
                integRecordMgr.homerunInfo.Clear();
                Integration.Record.HomerunRacePlayerRecord pData = null;
                // All four lists use the same entry layout (uid, group byte, medal int, double
                // sort score) and are added in the order point, distance, homerun, combo.
                byte loopPoint = reader.ReadByte();     // 홈런왕 pdata 개수.
                for(int i = 0 ; i < loopPoint ; ++i)
                {
                    int nUID = reader.ReadInt32();          // 플레이어 고유번호.
                    byte group = reader.ReadByte();         // 플레이어 그룹.
                    int medal = reader.ReadInt32();         // 획득메달.
                    double score = reader.ReadDouble();     // 정렬기준 점수.
                    pData = new Integration.Record.HomerunRacePlayerRecord(nUID, group, medal, score);
                    integRecordMgr.homerunInfo.AddPoint(pData);
                }

                loopPoint = reader.ReadByte();     // 홈런왕 pdata 개수.
                for(int i = 0 ; i < loopPoint ; ++i)
                {
                    int nUID = reader.ReadInt32();          // 플레이어 고유번호.
                    byte group = reader.ReadByte();         // 플레이어 그룹.
                    int medal = reader.ReadInt32();         // 획득메달.
                    double score = reader.ReadDouble();     // 정렬기준 점수.
                    pData = new Integration.Record.HomerunRacePlayerRecord(nUID, group, medal, score);
                    integRecordMgr.homerunInfo.AddDistance(pData);
                }

                loopPoint = reader.ReadByte();     // 홈런왕 pdata 개수.
                for(int i = 0 ; i < loopPoint ; ++i)
                {
                    int nUID = reader.ReadInt32();          // 플레이어 고유번호.
                    byte group = reader.ReadByte();         // 플레이어 그룹.
                    int medal = reader.ReadInt32();         // 획득메달.
                    double score = reader.ReadDouble();     // 정렬기준 점수.
                    pData = new Integration.Record.HomerunRacePlayerRecord(nUID, group, medal, score);
                    integRecordMgr.homerunInfo.AddHomerun(pData);
                }

                loopPoint = reader.ReadByte();     // 홈런왕 pdata 개수.
                for(int i = 0 ; i < loopPoint ; ++i)
                {
                    int nUID = reader.ReadInt32();          // 플레이어 고유번호.
                    byte group = reader.ReadByte();         // 플레이어 그룹.
                    int medal = reader.ReadInt32();         // 획득메달.
                    double score = reader.ReadDouble();     // 정렬기준 점수.
                    pData = new Integration.Record.HomerunRacePlayerRecord(nUID, group, medal, score);
                    integRecordMgr.homerunInfo.AddCombo(pData);
                }

                // Sorting runs once, after all four lists are filled.
                integRecordMgr.homerunInfo.Sort();
            }

            return new Result(result);
        }

        //
        //
        ////////////////////////////////////////////////   Pitcher - Batter -  Team 통합 기록    //////////////////
        /////////////////////////////////////////////////////////////////////////


        ////////////////////////////////////////////////////  아이템 이벤트    //////////////////////////////////////////////
        //
        public static Result OnSend_R_ITEM_USE(int nItemUniqueID, int nUseCount, int opt1, int opt2)
        {
            if(!Packet.Lock(PROTOCOL_TYPE.R_ITEM_USE))
                return Result.Locked;
            WaitingUI.Active(true, true);

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_ITEM_USE, PACKET_ENCRYPT_TYPE.pET_NONE);
            // Body is the item unique id, the use count and two option ints, all as ints.
            writer.Serialize(nItemUniqueID);
            writer.Serialize(nUseCount);
            writer.Serialize(opt1);
            writer.Serialize(opt2);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_ITEM_USE(PacketRead reader, ref ItemUseInfo useInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_ITEM_USE);
            WaitingUI.Active(false, true);

            // Result, item uid, remaining count and alert type are read whatever the result is.
            byte result = reader.ReadByte();
            int itemUID = reader.ReadInt32();
            int remainItem = reader.ReadInt32();
            byte alertType= reader.ReadByte();          // SPIN Item use alert Type. 0 - not alert on SPIN result 1 - alert on SPIN reult.
            // With alert type 1 the waiting UI is shown again straight after being hidden, so it
            // stays up after this handler returns.
            if(alertType == 1)
            {
                WaitingUI.Active(true, true);
            }
            // Only the OK and SLOT_UNLOCK codes change local state; every other code is returned
            // unchanged with nothing updated.
            switch(result)
            {
                case (byte)RESULT_CODE.RESULT_CODE_ITEM_USE_OK:
                case (byte)RESULT_CODE.RESULT_CODE_ITEM_USE_SLOT_UNLOCK:
                    {
                        ItemData item = null;
                        // If the item is not in the local inventory, the handler logs it and
                        // returns ITEM_USE_FAIL_NONE.
                        if(!itemMgr.GetItemByUniqueID(itemUID, out item))
                        {
                            Debug.LogErrorFormat("Item unique id({0}) find failed!", itemUID);
                            return new Result(result, (ushort)PROTOCOL_RESULT_CODE.RESULT_CODE_ITEM_USE_FAIL_NONE);
                        }

                        useInfo = new ItemUseInfo();
                        useInfo.useItemID = item.nItemID;
                        // The used count is worked out from the local stack before ChangeItemCount
                        // is called: a stack of 10 with 7 remaining gives 3.
                        useInfo.useCount = item.nStackCount - remainItem;
                        useInfo.remainCount = remainItem;
                        itemMgr.ChangeItemCount(itemUID, remainItem);
                    }
                    break;
            }

            return new Result(result);
        }

        ////////////////////////////////////////////////////  아이템 이벤트    //////////////////////////////////////////////
        //
        public static Result OnSend_R_ITEM_DELETE(int nItemUniqueID, int nDeleteCount)
        {
            if(!Packet.Lock(PROTOCOL_TYPE.R_ITEM_DELETE))
                return Result.Locked;
            WaitingUI.Active(true, true);

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_ITEM_DELETE, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(nItemUniqueID);
            writer.Serialize(nDeleteCount);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_ITEM_DELETE(PacketRead reader, ref ItemUseInfo useInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_ITEM_DELETE);
            WaitingUI.Active(false, true);

            // Unlike item use, the uid and counts follow only on result 0, and the used count
            // comes straight from the packet.
            byte result = reader.ReadByte();
            if(result == 0)
            {
                int nItemUID = reader.ReadInt32();
                int decreaseCount = reader.ReadInt32();
                int remainStack = reader.ReadInt32();

                ItemData item = null;
                if(!itemMgr.GetItemByUniqueID(nItemUID, out item))
                {
                    Debug.LogErrorFormat("Item unique id({0}) find failed!", nItemUID);
                    return new Result(0, (ushort)PROTOCOL_RESULT_CODE.RESULT_CODE_ITEM_USE_FAIL_NONE);
                }

                useInfo = new ItemUseInfo();
                useInfo.useItemID = item.nItemID;
                useInfo.useCount = decreaseCount;
                useInfo.remainCount = remainStack;
                // The local stack is set to the remaining count sent by the server.
                itemMgr.ChangeItemCount(nItemUID, remainStack);
            }

            return new Result(result);
        }

        ////////////////////////////////////////////////////  드래프트 선발    //////////////////////////////////////////////
        //
        public static Result OnSend_N_CARD_SELECT(int slot)
        {
            // Card selection takes a lock but shows no waiting UI, and the slot is cast to a byte,
            // so callers must keep it between 0 and 255.
            if(!Packet.Lock(PROTOCOL_TYPE.N_CARD_SELECT))
                return Result.Locked;

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.N_CARD_SELECT, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize((byte)slot);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_E_CARD_SELECT(PacketRead reader, out DraftSelectInfo selectInfo, out PlayerBase selCard)
        {
            // The N_CARD_SELECT lock is released by this event handler, since there is no A_ reply
            // for it.
            WaitingUI.Active(false, true);
            Packet.Unlock(PROTOCOL_TYPE.N_CARD_SELECT);

            selCard = null;
            // selCard starts as null and stays null if the second list is empty.
            selectInfo = new DraftSelectInfo(5);

            byte selSlot = reader.ReadByte();
            int openItem = reader.ReadInt32();
            byte cardCount = reader.ReadByte();
            byte itemCount = reader.ReadByte();

            selectInfo.selectSlot = selSlot;
            selectInfo.openItemID = openItem;
            selectInfo.selectCount = cardCount;
            selectInfo.openItemCount = itemCount;

            // The first list holds the offered cards: slot, pick type, player id, training point
            // byte, skill uid, contract remain, extra time byte, int64 price and star level, in
            // that order.
            int loop = reader.ReadByte();
            for(int i = 0 ; i < loop ; i++)
            {
                // common card info read
                byte curSlot = reader.ReadByte();
                byte picktype = reader.ReadByte();
                int nPlayerID = reader.ReadInt32();
                int trainingPt = reader.ReadByte();     // 행사의 여파로 32 -> byte로 변경
                byte pickup_num = 0;
                int skillUID = reader.ReadInt32();
                byte contractRemain = reader.ReadByte();
                int extraTime = reader.ReadByte();
                long playerPrice = reader.ReadInt64();
                byte starLv = reader.ReadByte();
                // Offered cards are built with pickup number 0 and are not registered with
                // cardMgr.
                PlayerBase playerCard = PlayerFactory.BuildNewCard(nPlayerID, trainingPt, pickup_num,0);
                if(playerCard != null)
                {
                    playerCard.remainRecharter = extraTime;
                    playerCard.SetRentalState(contractRemain);
                    playerCard.isLock = false;
                    playerCard.skillUID = skillUID;
                    playerCard.price = playerPrice;
                    // A star level greater than 0 is passed to AddList as true, and 0 as false.
                    selectInfo.AddList((starLv > 0 ? true : false), curSlot, picktype, playerCard);
                }
            }

            // The second list holds the card actually obtained, with a different field order from
            // the first list: out id, player id, pickup byte, extra time, skill uid, price,
            // contract remain.
            loop = reader.ReadByte();
            for(int i = 0 ; i < loop ; i++)
            {
                int nOutID = reader.ReadInt32();
                int nPlayerID = reader.ReadInt32();
                int pickup_num = reader.ReadByte();
                byte posIndex = 0;
                int extraTime = reader.ReadByte();
                int skillUID = reader.ReadInt32();
                long playerPrice = reader.ReadInt64();
                byte contractRemain = reader.ReadByte();
                // cardMgr.BuildCard creates the owned card under the server's out id; its training
                // values are reset and it is checked against the collection.
                PlayerBase playerCard = cardMgr.BuildCard(nOutID, nPlayerID, pickup_num, posIndex);
                if(playerCard != null)
                {
                    playerCard.trainingEXP = 0;
                    playerCard.trainingPoint = 0;
                    playerCard.remainRecharter = extraTime;
                    playerCard.SetRentalState(contractRemain);
                    playerCard.isLock = false;
                    playerCard.skillUID = skillUID;
                    playerCard.price = playerPrice;
                    collectionMgr.CheckingCard(playerCard);
                }

                // A separate card is also built through PlayerFactory for the caller, and with
                // several entries selCard ends up as the last one read.
                selCard = PlayerFactory.BuildNewCard(nPlayerID, pickup_num, posIndex, 0);
                if(selCard != null)
                {
                    selCard.remainRecharter = extraTime;
                    selCard.SetRentalState(contractRemain);
                    selCard.isLock = false;
                    selCard.skillUID = skillUID;
                    selCard.price = playerPrice;
                }
            }

            // Validity is judged by DraftSelectInfo itself; otherwise CARD_SELECT_FAIL_NONE is
            // returned.
            return selectInfo.isValid ? Result.OK : new Result(0, (ushort)PROTOCOL_RESULT_CODE.RESULT_CODE_CARD_SELECT_FAIL_NONE);
        }

        ////////////////////////////////////////////////////  드래프트 선발 결과 카드 오픈    //////////////////////////////////////////////
        //

        public static Result OnRecv_E_CARD_OPEN(PacketRead reader, out CardOpenInfo openInfo)
        {
            // Event handler: it hides the waiting UI but releases no lock.
            WaitingUI.Active(false, true);

            openInfo = new CardOpenInfo(10);

            // The opened item id comes first, followed by a byte count of cards.
            openInfo.openItemID = reader.ReadInt32();
            int loop = reader.ReadByte();
            for(int i = 0 ; i < loop ; i++)
            {
                int nOutID = reader.ReadInt32();
                int nPlayerID = reader.ReadInt32();
                int pickup_num = reader.ReadByte();
                byte posIndex = 0;
                int cardRentalRemain = reader.ReadByte();
                int skillUID = reader.ReadInt32();
                long playerPrice = reader.ReadInt64();
                byte contractRemain = reader.ReadByte();
                // Each card is built by cardMgr under its out id and only added to obtainCards
                // when the build succeeds; the rental remain byte goes into remainRecharter.
                PlayerBase playerCard = cardMgr.BuildCard(nOutID, nPlayerID, pickup_num, posIndex);
                if(playerCard != null)
                {
                    playerCard.trainingEXP = 0;
                    playerCard.trainingPoint = 0;
                    playerCard.remainRecharter = cardRentalRemain;
                    playerCard.SetRentalState(contractRemain);
                    playerCard.isLock = false;
                    playerCard.skillUID = skillUID;
                    playerCard.price = playerPrice;
                    openInfo.obtainCards.Add(playerCard);
                    collectionMgr.CheckingCard(playerCard);
                }
            }
            // The result depends on CardOpenInfo.isValid, not on whether any card was built.
            return openInfo.isValid ? Result.OK : new Result(0, (ushort)PROTOCOL_RESULT_CODE.RESULT_CODE_CARD_SELECT_FAIL_NONE);
        }

        //
        //
        ////////////////////////////////////////////////////  드래프트 선발    //////////////////////////////////////////////
        ////////////////////////////////////////////////////  드래프트 선발 결과 카드 오픈    //////////////////////////////////////////////


        public static Result OnRecv_E_PACKAGE_OPEN(PacketRead reader, out ItemOpenInfo openInfo)
        {
            WaitingUI.Active(false, true);

            // packageType is read first and stored at the end so the caller can tell which kind of
            // package was opened.
            openInfo = new ItemOpenInfo(8);

            byte packageType = reader.ReadByte();            // 박스 타입 참조를 위해서..
            int itemCount = reader.ReadByte();

            // Items in this first list use an int64 count and only go into obtainItems for
            // display.
            for(int i = 0 ; i < itemCount; ++i)
            {
                int rewardItemId = reader.ReadInt32();
                long rewardItemCount = reader.ReadInt64();
                ItemUnitEx addInven = new ItemUnitEx(rewardItemId, rewardItemCount);
                if(addInven.isValid)
                    openInfo.obtainItems.Add(addInven);
            }

            // Items in this second list carry a unique id and an int count; they are added to
            // itemMgr and not to obtainItems, with the ItemUnitEx used only to check validity.
            int newItemCount = reader.ReadByte();
            for(int i = 0 ; i < newItemCount ; ++i )
            {
                int reward_Item_uniqueID = reader.ReadInt32();
                int rewardItemId = reader.ReadInt32();
                int rewardItemCount = reader.ReadInt32();

                ItemUnitEx addInven = new ItemUnitEx(rewardItemId, rewardItemCount);
                if(addInven.isValid)
                    itemMgr.AddItem(reward_Item_uniqueID, rewardItemId, rewardItemCount, false, 0, 0);
            }

            // Each equipment entry is id, level, evolve grade and an experience byte, and it is
            // added to the EquipManager singleton.
            int equipmentCount = reader.ReadByte();
            for(int i = 0 ; i < equipmentCount ; ++i )     // 장비
            {
                int rewardEquipID = reader.ReadInt32();
                int rewardULevel = reader.ReadInt32();
                int rewardEvolGrade = reader.ReadInt32();
                byte rewardUExPoint = reader.ReadByte();
                EquipBase new_equip = new EquipBase(rewardEquipID, rewardULevel, rewardEvolGrade, rewardUExPoint);
                if(new_equip != null)
                {
                    Singleton<EquipManager>.Inst.AddEquip(new_equip);
                }
            }

            // These three values are read and not kept, so that the balance fields after them are
            // read from the right position.
            reader.ReadInt64();
            reader.ReadInt32();
            reader.ReadInt32();

            // The remaining Point, Cash and mileage are copied into openInfo rather than applied
            // to userBase here.
            long last_point = reader.ReadInt64();
            long last_cash = reader.ReadInt64();
            long last_mileage = reader.ReadInt64();

            int selectItemID = reader.ReadInt32();

            openInfo.remainPoint = last_point;
            openInfo.remainCash = last_cash;
            openInfo.remainMileage = last_mileage;
            openInfo.openItemID = selectItemID;
            openInfo.packageType = packageType;

            // On an invalid result DRAFT_PACKAGE_FAIL_NONE is returned, but the items and
            // equipment added above stay added.
            return openInfo.isValid ? Result.OK : new Result(0, (ushort)PROTOCOL_RESULT_CODE.RESULT_CODE_DRAFT_PACKAGE_FAIL_NONE);
        }


    }
}
