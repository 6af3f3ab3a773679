/*
 * Encodes club occupation match requests and decodes the server's answers: player substitutions,
 * staff skill use, hold condition and play type notices, match end results, club, user and stadium
 * records, the club shop list and season rewards. Most request senders take a per-protocol lock
 * through Packet.Lock and show the waiting UI, and the matching OnRecv handler releases that lock
 * and hides the UI. A request of the same protocol therefore cannot be sent again until its answer
 * has been handled. The private OnRead helpers each decode one sub-block of match load data into
 * Match objects. Every reader consumes fields in a fixed order and width, so any change must match
 * the server layout exactly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace Net
{
    public static partial class GProtocol
    {
        /// <summary>
        /// Handles the answer to a substitution request. It releases the lock and the waiting UI,
        /// then on success records the current runners, reads the team side and the (out, in) ID
        /// pairs, and passes them to the game manager before switching to the ChangePlayer state.
        /// teamType stays FieldType.Max when the result is not OK, so a caller can tell that no
        /// change was applied.
        /// </summary>
        static public Result OnRecv_A_CLUB_OCCUPY_MATCH_PLAYER_CHANGE(PacketRead reader, Match.GameManager gameMgr, out FieldType teamType)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_PLAYER_CHANGE);
            WaitingUI.Active(false);

            teamType = FieldType.Max;

            byte result = reader.ReadByte();
            if (result == (byte)PROTOCOL_RESULT.RESULT_OK)
            {
                // Runner IDs are captured before ChangePlayer runs, so the game manager receives
                // who was on base before the substitution; empty slots stay 0.
                int[] playerIDs = new int[3];

                // When IsEmptyRunner is true, the loop is skipped and all three IDs stay 0.
                if (!gameMgr.playerMgr.IsEmptyRunner())
                {
                    Match.Player player = null;
                    for (int i = 0; i < 3; ++i)
                    {
                        // Walks three consecutive positions starting at ePP_RUNNER_1B; for
                        // example, i = 2 gives ePP_RUNNER_1B + 2.
                        player = gameMgr.playerMgr.GetPlayer((E_PLAYER_POSITION)((int)E_PLAYER_POSITION.ePP_RUNNER_1B + i));
                        if (player != null)
                        {
                            playerIDs[i] = player.playerID;
                        }
                    }
                }

                // After the result byte, the wire order is a side byte, a pair count byte, then
                // count pairs of Int32 out ID followed by Int32 in ID.
                teamType = (FieldType)reader.ReadByte();
                byte count = reader.ReadByte();
                List<Match.ChangeData> lstData = new List<Match.ChangeData>(count);
                int outID = 0, inID = 0;

                for (int i = 0; i < count; ++i)
                {
                    outID = reader.ReadInt32();
                    inID = reader.ReadInt32();
                    // ChangeData takes the incoming ID first, so the argument order is swapped
                    // relative to the wire order.
                    lstData.Add(new Match.ChangeData(inID, outID));
                }

                // The state change is requested only after the lineup has been updated with the
                // decoded pairs.
                gameMgr.ChangePlayer(teamType, lstData, playerIDs);
                gameMgr.SetGameState(Match.StateType.ChangePlayer, true);
            }

            return new Result(result);
        }

        /// <summary>
        /// Sends a single staff skill use as a leading count of 1 followed by one side, staff and
        /// skill entry. This is the same layout the list overload produces for a one-element list.
        /// </summary>
        static public Result OnSend_R_CLUB_OCCUPY_MATCH_STAFF_OPERATION(FieldType fieldType, int staffID, int skillID)
        {
            // Returns Locked without sending while a request of this protocol is still waiting for
            // its answer; OnRecv_A_CLUB_OCCUPY_MATCH_STAFF_OPERATION releases the lock.
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_STAFF_OPERATION)) return Result.Locked;

            // This payload is AES encrypted, while the hold condition and play type notices below
            // use pET_NONE.
            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_STAFF_OPERATION, PACKET_ENCRYPT_TYPE.pET_AES);
            packet.Serialize((byte)1);//클라이언트에서 명령을 내렸기에 무조건 1을 보냄.
            packet.Serialize((byte)fieldType);
            packet.Serialize(staffID);
            packet.Serialize(skillID);

            packet.SendPacketEx();
            return Result.OK;
        }

        /// <summary>
        /// Batch form: one count byte, then for each entry a side byte, an Int32 staff ID and an
        /// Int32 skill ID. An empty list sends a count of 0 and nothing else. The count is written
        /// as a byte, so the list is expected to hold at most 255 entries.
        /// </summary>
        static public Result OnSend_R_CLUB_OCCUPY_MATCH_STAFF_OPERATION(List<Match.StaffSkillSendData> lstSkills)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_STAFF_OPERATION)) return Result.Locked;

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_STAFF_OPERATION, PACKET_ENCRYPT_TYPE.pET_AES);
            packet.Serialize((byte)lstSkills.Count);

            for (int i = 0; i < lstSkills.Count; i++)
            {
                packet.Serialize((byte)lstSkills[i].fieldType);
                packet.Serialize(lstSkills[i].staffID);
                packet.Serialize(lstSkills[i].skillID);
            }

            packet.SendPacketEx();
            return Result.OK;
        }
        /// <summary>
        /// Releases the staff operation lock and, on success, reads count entries of staff ID, side
        /// byte, skill level and skill ID. Each entry is forwarded to the game interface in side,
        /// skill, staff order. The skill level is read only to move the reader past it. The waiting
        /// UI is not touched here, matching the senders, which do not show it.
        /// </summary>
        static public Result OnRecv_A_CLUB_OCCUPY_MATCH_STAFF_OPERATION(PacketRead reader, Match.GameManager gameMgr)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_STAFF_OPERATION);

            byte result = reader.ReadByte();
            if (result == (byte)PROTOCOL_RESULT.RESULT_OK)
            {
                byte count = reader.ReadByte();
                for (int i = 0; i < count; i++)
                {
                    int staffID = reader.ReadInt32();
                    FieldType fieldType = (FieldType)reader.ReadByte();
                    int skillLevel = reader.ReadInt32();
                    int skillID = reader.ReadInt32();

                    gameMgr.gameInterface.OnActionStaffSkill(fieldType, skillID, staffID);
                }
            }

            return new Result(result);
        }

        /// <summary>
        /// Notifies the server of one team's hold condition without taking a lock or expecting a
        /// reply. isAway selects both the side byte and which team's holdCondition in the game
        /// recorder is sent, and the condition is narrowed to a byte. When the send reports
        /// failure, the method logs an error and returns Failed.
        /// </summary>
        static public Result OnSend_N_CLUB_OCCUPY_MATCH_UPDATE_HOLD_CONDITION(bool isAway, Match.GameManager gameMgr)
        {
            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.N_CLUB_OCCUPY_MATCH_UPDATE_HOLD_CONDITION, PACKET_ENCRYPT_TYPE.pET_NONE);

            FieldType fieldType = isAway ? FieldType.Away : FieldType.Home;
            Match.GameData gameRecord = gameMgr.gameRecorder;
            byte condition = (byte)(isAway ? gameRecord.awayTeam.holdCondition : gameRecord.homeTeam.holdCondition);

            packet.Serialize((byte)fieldType);
            packet.Serialize(condition);
            if (!packet.SendPacketEx())
            {
                Debug.LogError("[INGAME] OnSend_N_CLUB_OCCUPY_MATCH_UPDATE_HOLD_CONDITION error!");
                return Result.Failed;
            }
            
            return Result.OK;
        }

        /// <summary>
        /// Builds and sends an unencrypted notice carrying the play type as one byte. No lock is
        /// taken, so each call sends a packet, and a failed send is logged and returns Failed.
        /// </summary>
        static public Result OnRecv_N_CLUB_OCCUPY_MATCH_PLAYTYPE_CHANGE(Match.PlayType type)
        {
            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.N_CLUB_OCCUPY_MATCH_PLAYTYPE_CHANGE, PACKET_ENCRYPT_TYPE.pET_NONE);

            byte playType = (byte)type;

            packet.Serialize(playType);
            if (!packet.SendPacketEx())
            {
                Debug.LogError("[INGAME] OnRecv_N_CLUB_OCCUPY_MATCH_PLAYTYPE_CHANGE error!");
                return Result.Failed;
            }
            
            return Result.OK;
        }

        /// <summary>
        /// Reports a stadium match's final score, with both scores narrowed to short on the wire.
        /// The lock and the waiting UI set here are cleared in OnRecv_A_CLUB_OCCUPY_MATCH_END. When
        /// SendPacketEx reports failure, Failed is returned and neither is released by this method.
        /// </summary>
        static public Result OnSend_R_CLUB_OCCUPY_MATCH_END(int stadiumID, int homeScore, int awayScore)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_END)) return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_END);
            writer.Serialize(stadiumID);
            writer.Serialize((short)homeScore);
            writer.Serialize((short)awayScore);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Reads the match end answer into occupyMgr's resultInfo, which is cleared first so that
        /// no field from an earlier match remains. The fields after the result byte are read
        /// whatever the result value is. The user's points change only when the separate Int64
        /// reward value is not negative.
        /// </summary>
        static public Result OnRecv_A_CLUB_OCCUPY_MATCH_END(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_END);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();

            occupyMgr.matchInfo.resultInfo.Clear();
            occupyMgr.matchInfo.resultInfo.stadiumID = reader.ReadInt32();
            occupyMgr.matchInfo.resultInfo.fieldIdx = reader.ReadByte();
            occupyMgr.matchInfo.resultInfo.rewardGold = reader.ReadInt32();
            // This Int64 is kept locally for the point change below and is distinct from the Int32
            // stored as resultInfo.rewardPoint on the next line.
            long rewardPoint = reader.ReadInt64();
            occupyMgr.matchInfo.resultInfo.rewardPoint = reader.ReadInt32();
            occupyMgr.matchInfo.resultInfo.remainPoint = reader.ReadInt64();
            occupyMgr.matchInfo.resultInfo.remainPartyPoint = reader.ReadInt64();
            occupyMgr.matchInfo.resultInfo.rank = reader.ReadByte();
            
            userBase.InitPrevExchange();

            // A negative value, for example -1, leaves the user's points unchanged; 0 and above
            // are passed to Point_Change after InitPrevExchange has run.
            if (-1 < rewardPoint)
            {
                userBase.Point_Change(rewardPoint);
            }

            return new Result(result);
        }

        /// <summary>
        /// Decodes a count-prefixed player list. Each entry holds fixed scalar fields, a rental
        /// flag where any non-zero byte means true, a team name string, exactly six equipment
        /// entries and four position and index bytes. The list is created here, so a count of 0
        /// yields an empty list rather than null.
        /// </summary>
        static void OnRead_A_CLUB_OCCUPY_MATCH_P_LIST(PacketRead reader, out List<Match.xPlayerData> list)
        {
            byte count = reader.ReadByte();
            list = new List<Match.xPlayerData>(count);
            for (int i = 0; i < count; ++i)
            {
                Match.xPlayerData data = new Match.xPlayerData();
                data.uniqueID = reader.ReadInt32();
                data.playerID = reader.ReadInt32();
                data.enchant = reader.ReadByte();
                data.skillID = reader.ReadInt32();
                data.exp = reader.ReadInt32();
                data.isRental = (reader.ReadByte() > 0 ? true : false);
                data.breakValue = reader.ReadByte();
                data.breakTeamName = reader.ReadString();
                data.staminaScaling = reader.ReadUInt16();
                data.condition = reader.ReadByte();
                data.listEquipData = new List<Match.xEquipData>();

                for (int j = 0; j < 6; j++)
                {
                    // C# evaluates arguments left to right, so the Int32 and the two bytes of each
                    // equipment entry are consumed in wire order.
                    data.listEquipData.Add(new Match.xEquipData(reader.ReadInt32(), reader.ReadByte(), reader.ReadByte()));
                }

                data.pitcher_pos = reader.ReadByte();
                data.pitcher_idx = reader.ReadByte();
                data.batter_pos = reader.ReadByte();
                data.batter_idx = reader.ReadByte();
                list.Add(data);
            }
        }

        /// <summary>
        /// Appends count Int32 IDs to data without clearing it, so entries added earlier are kept.
        /// </summary>
        static void OnRead_A_CLUB_OCCUPY_SYNERGY(PacketRead reader, ref Synergy.IDs data)
        {
            byte count = reader.ReadByte();
            for (int i = 0; i < count; ++i)
            {
                data.Add(reader.ReadInt32());
            }
        }
        /// <summary>
        /// Applies count (unique ID, stat index, value) triples to players already in list. Triples
        /// whose ID matches no player are still read and then dropped. The last matched player is
        /// cached, so a run of triples for the same ID searches only once; for example, three
        /// triples for ID 7 in a row scan the list a single time.
        /// </summary>
        static void OnRead_A_CLUB_OCCUPY_P_STAT(PacketRead reader, ref List<Match.xPlayerData> list)
        {
            Match.xPlayerData data = null;
            byte count = reader.ReadByte();
            for (int i = 0; i < count; ++i)
            {
                int id = reader.ReadInt32();
                byte index = reader.ReadByte();
                byte value = reader.ReadByte();

                if (data == null || data.uniqueID != id)
                {
                    data = null;
                    // The scan does not stop at the first match, so if two players share a unique
                    // ID, the last one in the list receives the stat.
                    foreach (var e in list)
                    {
                        if (e.uniqueID != id) continue;
                        data = e;
                    }
                }
                if (data != null) data.SetAddStat(index, value);
            }
        }

        /// <summary>
        /// Always reads the Int32 uniform value, even when team is null, so the reader stays
        /// aligned for the next block.
        /// </summary>
        static void OnRead_A_CLUB_OCCUPY_UNIFORM(PacketRead reader, ref Match.xTeamLoadData team)
        {
            int uniformExID = reader.ReadInt32();

            if (team != null)
            {
                team.teamUniformID = Manage.Utility.GetUniformSpecID(uniformExID);   //경기중 특별 유니폼 설정하는 값 (경기가 끝나면 이 값을 0으로 초기화)
                // The away and home IDs are both derived from the teamUniformID assigned just
                // above, together with the team ID, so this order must be kept.
                team.awayUniformID = Manage.Utility.GetGameUniformID(FieldType.Away, team.teamUniformID, team.teamID);
                team.homeUniformID = Manage.Utility.GetGameUniformID(FieldType.Home, team.teamUniformID, team.teamID);
            }
        }

        /// <summary>
        /// Reads count substitution phases as sequence number, out ID and in ID. Sorting with
        /// xChangeData.Compare is skipped for zero or one entry, where the order cannot change.
        /// </summary>
        static void OnRead_A_CLUB_OCCUPY_P_CHANGE(PacketRead reader, out List<Match.xChangeData> list)
        {
            byte count = reader.ReadByte();
            list = new List<Match.xChangeData>(count);
            for (int i = 0; i < count; ++i)
            {
                Match.xChangeData phase = new Match.xChangeData();
                phase.seqNO = reader.ReadInt32();
                phase.outPlayerID = reader.ReadInt32();
                phase.inPlayerID = reader.ReadInt32();
                list.Add(phase);
            }

            if (1 < count)
            {
                list.Sort(Match.xChangeData.Compare);
            }
        }

        /// <summary>
        /// Reads count (player ID, index byte, value byte) records and stores them in wire order,
        /// with no sorting or merging.
        /// </summary>
        static void OnRead_A_CLUB_OCCUPY_P_RECORD(PacketRead reader, out List<Match.xPlayerRecord> list)
        {
            byte count = reader.ReadByte();
            list = new List<Match.xPlayerRecord>(count);
            for (int i = 0; i < count; ++i)
            {
                int playerID = reader.ReadInt32();
                byte idx = reader.ReadByte();
                byte value = reader.ReadByte();
                list.Add(new Match.xPlayerRecord(playerID, idx, value));
            }
        }
        /// <summary>
        /// Builds a GameSituation sized by the count byte. Each entry has eleven fields in a fixed
        /// order: two Int32 values, then nine bytes, several of them cast to enums. Each entry is
        /// recorded through Happend, and the whole set is sorted once after every entry has been
        /// added.
        /// </summary>
        static void OnRead_A_CLUB_OCCUPY_SITUATION(PacketRead reader, out Match.GameSituation data)
        {
            byte dataCount = reader.ReadByte();

            data = new Match.GameSituation(dataCount);

            for (int i = 0; i < dataCount; ++i)
            {
                Match.GameSituationInfo info = new Match.GameSituationInfo();
                info.sequence = reader.ReadInt32();
                info.playerID = reader.ReadInt32();
                info.inning = reader.ReadByte();
                info.inningType = (Match.InningType)reader.ReadByte();
                info.situation = (Match.GameSituationType)reader.ReadByte();
                info.enchant = reader.ReadByte();
                info.limitBreak = reader.ReadByte();
                info.position = (PlayerPosition)reader.ReadByte();
                info.index = reader.ReadByte();
                info.overall = reader.ReadByte();
                info.extraValue = reader.ReadByte();
                data.Happend(info);
            }

            data.Sort();
        }
        /// <summary>
        /// Reads exactly two Int32 player IDs in the order the xRunnerData constructor takes them.
        /// </summary>
        static void OnRead_A_CLUB_OCCUPY_RUNNER(PacketRead reader, out Match.xRunnerData data)
        {
            int playerID1 = reader.ReadInt32();
            int playerID2 = reader.ReadInt32();
            data = new Match.xRunnerData(playerID1, playerID2);
        }

        /// <summary>
        /// Replaces team.seasonRecords with a new list, then reads a count-prefixed block of batter
        /// records followed by a count-prefixed block of pitcher records. Each record has an Int32
        /// ID and eighteen Int16 values written through the record's indexer. The same ID is passed
        /// as both of the first two constructor arguments. Batters are added before pitchers, so
        /// the list order follows the wire order.
        /// </summary>
        static void OnRead_A_CLUB_OCCUPY_SEASON_RECORD(PacketRead reader, ref Match.xTeamLoadInfo team)
        {
            // 32 is only the initial capacity; the list grows if more records arrive.
            team.seasonRecords = new List<IRecord>(32);

            BatterRecord batter = null;
            byte batterCount = reader.ReadByte();
            for (int i = 0; i < batterCount; ++i)
            {
                int id = reader.ReadInt32();
                batter = new BatterRecord(id, id, team.teamID);
                for (int j = 0; j < 18; j++)
                {
                    batter[j] = reader.ReadInt16();
                }
                team.seasonRecords.Add(batter);
            }

            PitcherRecord pitcher = null;
            byte pitcherCount = reader.ReadByte();
            for (int i = 0; i < pitcherCount; ++i)
            {
                int id = reader.ReadInt32();
                pitcher = new PitcherRecord(id, id, team.teamID);
                for (int j = 0; j < 18; j++)
                {
                    pitcher[j] = reader.ReadInt16();
                }
                team.seasonRecords.Add(pitcher);
            }
        }

        /// <summary>
        /// Like the uniform reader, this always reads the Int32 even when team is null, so later
        /// blocks stay aligned.
        /// </summary>
        static void OnRead_A_CLUB_OCCUPY_STADIUM_BUFF(PacketRead reader, ref Match.xTeamLoadData team)
        {
            int buffStadiumID = reader.ReadInt32();

            if (team != null)
            {
                team.occupyStadiumID = buffStadiumID;
            }
        }

        /// <summary>
        /// Reads count staff entries: unique ID, staff ID, grade, enchant deck ID, exactly two
        /// skill IDs, then the stat bytes for a 14-slot array.
        /// </summary>
        static void OnRead_A_CLUB_OCCUPY_MATCH_S_LIST(PacketRead reader, out List<Match.xStaffData> list)
        {
            byte count = reader.ReadByte();

            list = new List<Match.xStaffData>(count);
            for (int i = 0; i < count; ++i)
            {
                Match.xStaffData data = new Match.xStaffData();
                data.uniqueID = reader.ReadInt32();
                data.staffID = reader.ReadInt32();
                data.grade = reader.ReadByte();
                data.enchantDeckID = reader.ReadInt32();
                data.skillIDs = new int[2];
                data.skillIDs[0] = reader.ReadInt32();
                data.skillIDs[1] = reader.ReadInt32();
                data.addStat = new int[14];
                for(int j = 0; j < 14; j++)
                {
                    // Index 0 is never read from the wire and stays 0, so each staff entry
                    // consumes 13 stat bytes, not 14.
                    if (j == 0) continue;

                    data.addStat[j] = reader.ReadByte();
                }
                list.Add(data);
            }
        }

        /// <summary>
        /// Appends one log for each entry, read as ticket, skill, staff and time, all Int32 in that
        /// order, to data.skillLogs without clearing earlier logs.
        /// </summary>
        static void OnRead_A_CLUB_OCCUPY_S_SKILL(PacketRead reader, ref Match.xStaffSkillData data)
        {
            byte count = reader.ReadByte();

            for (int i = 0; i < count; ++i)
            {
                int ticketID = reader.ReadInt32();
                int skillID = reader.ReadInt32();
                int staffID = reader.ReadInt32();
                int currentTime = reader.ReadInt32();

                Match.xStaffSkillLog log = new Match.xStaffSkillLog();
                log.ticketID = ticketID;
                log.staffSkillID = skillID;
                log.staffID = staffID;
                log.currentTime = currentTime;
                data.skillLogs.Add(log);
            }
        }
        /// <summary>
        /// Requests the club shop goods for one category. The category's current goods are removed
        /// before the request is sent, so the category stays empty until OnRecv_A_SHOP_CLUB_LIST
        /// refills it. If the lock is held, nothing is removed and Locked is returned.
        /// </summary>
        static public Result OnSend_R_SHOP_CLUB_LIST(byte category)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_SHOP_CLUB_LIST)) return Result.Locked;

            goodsMgr.RemoveGoods(category);

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SHOP_CLUB_LIST);
            writer.Serialize(category);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Fills the goods manager from the shop answer: a mileage reset timer, then count goods,
        /// each with GoodsData.slotMaxCount slots. No result byte is read, and OK is returned once
        /// the whole block has been read. Goods are sorted once after all of them have been added.
        /// </summary>
        static public Result OnRecv_A_SHOP_CLUB_LIST(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SHOP_CLUB_LIST);

            WaitingUI.Active(false);

            int resetMileage = reader.ReadInt32();
            goodsMgr.mileageReset.SetTimer(resetMileage);

            byte goodsCount = reader.ReadByte();
            for (int i = 0; i < goodsCount; i++)
            {
                GoodsData data = new GoodsData();
                data.goodsID = reader.ReadInt32();
                data.btGoodsCategory = reader.ReadByte();
                data.subCategory = reader.ReadByte();
                data.btBuyMethod = reader.ReadByte();
                data.itemUID = reader.ReadInt32();
                data.chargeID = reader.ReadInt32();
                // Every slot is read even when it is empty. For example, with three slots of which
                // only one has a positive sale count, three slots are consumed and one is kept.
                for (byte j = 0; j < GoodsData.slotMaxCount; j++)
                {
                    GoodsSlotData slot = new GoodsSlotData();
                    slot.saleCount = reader.ReadInt32();
                    slot.salePrice = reader.ReadInt32();
                    slot.realPrice = reader.ReadInt32();
                    slot.bonusItemUID = reader.ReadInt32();
                    slot.bonusCount = reader.ReadInt32();
                    if (0 < slot.saleCount)
                    {
                        data.slotData.Add(slot);
                    }
                }
                data.chargeTag = reader.ReadByte();
                data.btTag = reader.ReadByte();
                data.tagText = reader.ReadString();
                data.btBackGround = reader.ReadByte();
                data.order = reader.ReadInt32();
                data.btGoodsEventType = reader.ReadByte();
                data.limitCount = reader.ReadInt32();
                data.nEndSaleTime = reader.ReadInt32();
                data.limitNowCount = reader.ReadInt32();
                data.btGoodsState = reader.ReadByte();
                data.btShowData = reader.ReadByte();
                data.clubLevel = reader.ReadByte();

                // check data
                ItemTBLData itemTable = ItemTBL.GetData(data.itemUID);
                // A good whose item UID ItemTBL does not know is dropped only after all of its
                // bytes have been read, so the next good still starts at the right offset.
                if (itemTable != null)
                {
                    goodsMgr.AddGoods(data);
                }
            }

            goodsMgr.SortGoods();

            return Result.OK;
        }

        /// <summary>
        /// Decodes a reward event with no lock and no result byte. isOccupy is true when the
        /// occupied club key equals this user's club key. Three count-prefixed lists of (item UID,
        /// count) pairs follow, in this order: occupy rewards, club rank rewards and user rewards.
        /// The current match info is cleared once all of them have been read.
        /// </summary>
        public static Result OnRecv_E_CLUB_OCCUPY_REWARD_RECV(PacketRead reader, out OccupyReward reward)
        {
            reward = new OccupyReward();
            reward.clubKey = clubMgr.clubKey;

            reward.occupiedClubKey = reader.ReadInt32();
            reward.successive = reader.ReadInt32();
            reward.isOccupy = (clubMgr.clubKey == reward.occupiedClubKey ? true : false);
            reward.staidumID = reader.ReadInt32();
            reward.turningCount = reader.ReadInt32();
            reward.clubRank = reader.ReadInt32();
            reward.clubPoint = reader.ReadInt64();
            reward.userPoint = reader.ReadInt64();

            byte rewardCount = reader.ReadByte();
            for (int i = 0; i < rewardCount; ++i)
            {
                int itemUID = reader.ReadInt32();
                int itemCount = reader.ReadInt32();
                reward.occupyReward.Add(new ItemUnit(itemUID, itemCount));
            }

            rewardCount = reader.ReadByte();
            for (int i = 0; i < rewardCount; ++i)
            {
                int itemUID = reader.ReadInt32();
                int itemCount = reader.ReadInt32();
                reward.clubRankReward.Add(new ItemUnit(itemUID, itemCount));
            }

            rewardCount = reader.ReadByte();
            for (int i = 0; i < rewardCount; ++i)
            {
                int itemUID = reader.ReadInt32();
                int itemCount = reader.ReadInt32();
                reward.userReward.Add(new ItemUnit(itemUID, itemCount));
            }

            clubMgr.occupyMgr.matchInfo.Clear();
            return Result.OK;
        }

        /// <summary>
        /// Requests club occupation records. prevRecord is narrowed to a byte, so values outside 0
        /// to 255 wrap. The lock and the waiting UI are released in
        /// OnRecv_A_CLUB_OCCUPY_RECORD_CLUB.
        /// </summary>
        static public Result OnSend_R_CLUB_OCCUPY_RECORD_CLUB(int prevRecord)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_OCCUPY_RECORD_CLUB)) return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_OCCUPY_RECORD_CLUB);
            writer.Serialize((byte)prevRecord);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// On success, reads the period selector, stadium, turn count, club rank and points, then
        /// one field's rate info for each participating member. Only members found in
        /// clubMgr.members are copied into the member data and returned. Users are sorted by occupy
        /// rate and given point ranks, then five default fields are merged with the server's
        /// per-field entries through Club.Utility.AddField.
        /// </summary>
        static public Result OnRecv_A_CLUB_OCCUPY_RECORD_CLUB(PacketRead reader, out List<Club.OccupyUser> users, out List<Club.OccupyField> fields, out byte prevRecord, out int stadiumID, out int rank, out long point, out int turningCount)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_OCCUPY_RECORD_CLUB);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();
            // Every out is assigned before the result check because C# requires all outs to be set
            // on each return path; a failed result returns these zero or empty defaults.
            prevRecord = 0;
            stadiumID = 0;
            rank = 0;
            point = 0;
            turningCount = 0;
            users = new List<Club.OccupyUser>();
            fields = new List<Club.OccupyField>();

            if (result == (byte)PROTOCOL_RESULT.RESULT_OK)
            {
                prevRecord = reader.ReadByte();                             // 선점확정시점이 3턴전, 2턴전, 1턴전인지 구분
                stadiumID = reader.ReadInt32();
                turningCount = reader.ReadInt32();

                rank = reader.ReadByte();                                   // 클럽 랭킹
                point = reader.ReadInt64();                                 // 클럽 획득점수

                byte count = reader.ReadByte();                             // 클럽원중에서 1경기 이상 참가한 인원
                for (int i = 0; i < count; ++i)
                {
                    Club.OccupyUser data = new Club.OccupyUser();
                    data.userKey = reader.ReadInt32();                      // 해당 구단원 고유Key

                    int fieldIdx = reader.ReadByte();
                    data.fieldIdx = fieldIdx;

                    Club.OccupyRateInfo rateInfo = new Club.OccupyRateInfo(fieldIdx);
                    rateInfo.point = reader.ReadInt64();                    // 해당 구단원 획득점수(총합)
                    rateInfo.win = reader.ReadInt32();                      // 승리횟수
                    rateInfo.draw = reader.ReadInt32();                     // 무승부 횟수
                    rateInfo.lose = reader.ReadInt32();                     // 패배횟수
                    data.rateInfos.Add(rateInfo);
                    data.rateInfos.SortByField();                           // 1. OccupyRateInfo 로 데이터 구성 필드별로 경기결과 (rateInfos 만들어짐)

                    // Members not found locally are still fully read but left out of users, so
                    // users can hold fewer entries than count.
                    Club.User user = clubMgr.members.Find(data.userKey);
                    if (user != null)
                    {
                        data.CopyTo(user);                                  // 2. ClubUserInfo 갱신
                        users.Add(data);                                    // 3. 리스트에 추가
                    }
                }

                users.Sort(Club.Utility.CompareByOccupyRate);
                // The shared RankingMaker is started before ranking. GetRanking is then called
                // once per user, in the sorted order, with each user's total rate points.
                Singleton<RankingMaker>.Inst.Start();

                for (int i = 0; i < users.Count; i++)
                {
                    users[i].pointRank = Singleton<RankingMaker>.Inst.GetRanking(users[i].rateInfos.totalRate.point);
                }

                // Five placeholder fields with indices 1 to 5 are created first, so fields with no
                // recorded match still appear. The entries read below are merged into them through
                // AddField.
                for (int i = 0; i < 5; ++i)
                {
                    Club.OccupyField field = new Club.OccupyField();
                    field.stadiumID = stadiumID;
                    field.fieldIdx = i + 1;
                    fields.Add(field);
                }

                count = reader.ReadByte();                                  // 한 명 이라도 경기를 참여한 필드 존재
                for (int i = 0; i < count; ++i)                             // count : 경기한 필드
                {
                    Club.OccupyField data = new Club.OccupyField();         // * 서버가 모든 구장에 대해 정보를 보내주진 않음.(경기한 구장만)
                    data.stadiumID = stadiumID;
                    data.fieldIdx = reader.ReadByte();
                    data.rank = reader.ReadByte();                          // 랭킹
                    data.fieldPoint = reader.ReadInt64();                   // 획득점수
                    Club.Utility.AddField(fields, data);                    // fields에 포함시킨다.
                }
            }

            return new Result(result);
        }

        /// <summary>
        /// Requests this user's own occupation records, with prevRecord narrowed to a byte. The
        /// lock and the waiting UI are released in OnRecv_A_CLUB_OCCUPY_RECORD_I.
        /// </summary>
        static public Result OnSend_R_CLUB_OCCUPY_RECORD_I(int prevRecord)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_OCCUPY_RECORD_I)) return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_OCCUPY_RECORD_I);
            writer.Serialize((byte)prevRecord);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// On success, clears occupyMgr's stored records, then reads the user's point total, the
        /// match records and two count-prefixed blocks of batter and pitcher stats. Match records
        /// go into the returned records object, while batter and pitcher stats are stored through
        /// occupyMgr. Each stat block holds eighteen Int16 values per card.
        /// </summary>
        public static Result OnRecv_A_CLUB_OCCUPY_RECORD_I(PacketRead reader, out Club.OccupyMatchRecords records, out byte prevRecord, out int turningCount)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_OCCUPY_RECORD_I);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();
            records = new Club.OccupyMatchRecords();
            prevRecord = 0;
            turningCount = 0;

            if (result == (byte)PROTOCOL_RESULT.RESULT_OK)
            {
                // The reset happens only on success, so a failed answer leaves the records already
                // held by occupyMgr in place.
                occupyMgr.ResetRecords();

                prevRecord = reader.ReadByte();
                turningCount = reader.ReadInt32();

                records.userPoint = reader.ReadInt64();

                byte count = reader.ReadByte();
                for (int i = 0; i < count; ++i)
                {
                    Club.OccupyMatchRecord record = new Club.OccupyMatchRecord();
                    record.clubBase.clubKey = reader.ReadInt32();
                    record.clubBase.clubName = reader.ReadString();
                    record.clubBase.emblem.emblemKey = reader.ReadInt32();
                    record.user.userKey = reader.ReadInt32();
                    record.user.userName = reader.ReadString();
                    record.user.teamNO = reader.ReadByte();
                    record.user.nationNO = reader.ReadByte();
                    record.user.overall = reader.ReadByte();
                    record.user.authLevel = (ClubMemberLevel)reader.ReadByte();
                    record.result = reader.ReadByte();
                    record.homeScore = reader.ReadInt16();
                    record.awayScore = reader.ReadInt16();
                    record.resultPoint = reader.ReadInt32();
                    records.records.Add(record);
                }

                int teamID = Singleton<UserBase>.Inst.TeamID;
                // The same buffer is reused for every card. All eighteen values are read each
                // time, so the reader stays aligned even when a card is not found locally.
                int[] tempData = new int[18];

                count = reader.ReadByte();
                for (int i = 0; i < count; i++)
                {
                    int uniqueID = reader.ReadInt32();

                    for (int j = 0; j < 18; j++)
                    {                        
                        tempData[j] = reader.ReadInt16();
                    }

                    PlayerBase playerData = Manage.Utility.FindPlayerCard(uniqueID);

                    if (playerData != null)
                    {
                        BatterRecord record = occupyMgr.MakeBatterRecord(playerData.uniqueID, playerData.playerID, teamID);

                        // Only the first fifteen of the eighteen values are applied to batter
                        // records; values 15 to 17 are read but not stored.
                        for (int j = 0; j < 15; j++)
                        {
                            record.SetRecord((BatterRecord.Type)j, tempData[j]);
                        }

                        record.SetBaseInfo(playerData.playerEnchant, (int)playerData.mainPosition, playerData.breakValue);
                    }
                }

                count = reader.ReadByte();
                for (int i = 0; i < count; i++)
                {
                    int uniqueID = reader.ReadInt32();

                    for (int j = 0; j < 18; j++)
                    {
                        tempData[j] = reader.ReadInt16();
                    }

                    PlayerBase playerData = Manage.Utility.FindPlayerCard(uniqueID);

                    if (playerData != null)
                    {
                        PitcherRecord record = occupyMgr.MakePitcherRecord(playerData.uniqueID, playerData.playerID, teamID);

                        // Pitcher records take all eighteen values, each cast to
                        // PitcherRecord.Type in index order.
                        for (int j = 0; j < 18; j++)
                        {
                            record.SetRecord((PitcherRecord.Type)j, tempData[j]);
                        }

                        record.SetBaseInfo(playerData.playerEnchant, (int)playerData.mainPosition, playerData.breakValue);
                    }
                }
            }

            return new Result(result);
        }
        /// <summary>
        /// Requests the records of one stadium, with prevRecord sent as a byte and stadiumID as an
        /// Int32. The lock and the waiting UI are released in OnRecv_A_CLUB_OCCUPY_RECORD_STADIUM.
        /// </summary>
        static public Result OnSend_R_CLUB_OCCUPY_RECORD_STADIUM(int prevRecord, int stadiumID)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_OCCUPY_RECORD_STADIUM)) return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_OCCUPY_RECORD_STADIUM);
            writer.Serialize((byte)prevRecord);
            writer.Serialize(stadiumID);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// On success, reads the period selector, stadium and turn count. It then reads the
        /// occupying club with its five field rate infos, followed by a count-prefixed list of
        /// challenging clubs in the same layout. The occupier becomes winnerRecord only when its
        /// club key is positive; a key of 0 or below leaves winnerRecord unset. Challengers are
        /// sorted by rank at the end.
        /// </summary>
        static public Result OnRecv_A_CLUB_OCCUPY_RECORD_STADIUM(
            PacketRead reader,
            out Club.OccupyStadiumRecords records,
            out int prevRecord,
            out int stadiumID,
            out int turningCount)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_OCCUPY_RECORD_STADIUM);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();
            records = new Club.OccupyStadiumRecords();
            prevRecord = 0;
            stadiumID = 0;
            turningCount = 0;

            if (result == (byte)PROTOCOL_RESULT.RESULT_OK)
            {
                prevRecord = reader.ReadByte();
                stadiumID = reader.ReadInt32();
                turningCount = reader.ReadInt32();

                //선점한 클럽 정보
                Club.OccupyStadiumRecord occupyRecord = new Club.OccupyStadiumRecord();
                occupyRecord.clubBase.clubKey = reader.ReadInt32();
                occupyRecord.clubBase.clubName = reader.ReadString();
                occupyRecord.rank = reader.ReadInt32();
                occupyRecord.clubBase.emblem.emblemKey = reader.ReadInt32();
                occupyRecord.clubBase.level = reader.ReadByte();
                occupyRecord.clubBase.overall = reader.ReadByte();
                // The occupier's emblem is tagged with the stadium ID; a challenger gets the same
                // tag only when its key equals the occupier's key.
                occupyRecord.clubBase.emblem.stadiumID = stadiumID;

                for (int i = 0; i < 5; ++i)
                {
                    // Field indices run from 1 to 5, the same numbering used for the placeholder
                    // fields in OnRecv_A_CLUB_OCCUPY_RECORD_CLUB.
                    Club.OccupyRateInfo rateInfo = new Club.OccupyRateInfo(i + 1);
                    OnRecv_A_CLUB_OCCUPY_RECORD_RATE(reader, ref rateInfo);
                    occupyRecord.rateInfos.Add(rateInfo);
                }

                // The occupier's bytes are always consumed before this check, so the challenger
                // list is read at the right offset whether or not a winner is set.
                if (0 < occupyRecord.clubBase.clubKey)
                {
                    records.winnerRecord = occupyRecord;
                }

                //도전한 클럽 정보
                int count = reader.ReadByte();
                for (int i = 0; i < count; ++i)
                {
                    Club.OccupyStadiumRecord record = new Club.OccupyStadiumRecord();
                    record.clubBase.clubKey = reader.ReadInt32();
                    if (occupyRecord.clubBase.clubKey == record.clubBase.clubKey)
                    {
                        record.clubBase.emblem.stadiumID = stadiumID;
                    }
                    record.clubBase.clubName = reader.ReadString();
                    record.rank = reader.ReadInt32();
                    record.clubBase.emblem.emblemKey = reader.ReadInt32();
                    record.clubBase.level = reader.ReadByte();
                    record.clubBase.overall = reader.ReadByte();

                    for (int j = 0; j < 5; ++j)
                    {
                        Club.OccupyRateInfo rateInfo = new Club.OccupyRateInfo(j + 1);
                        OnRecv_A_CLUB_OCCUPY_RECORD_RATE(reader, ref rateInfo);
                        record.rateInfos.Add(rateInfo);
                    }

                    records.records.Add(record);
                }

                records.SortByRank();
            }

            return new Result(result);
        }

        /// <summary>
        /// Reads one rate block: an Int64 point total, then win, draw and lose counts as Int32, 20
        /// bytes in all (8 + 4 + 4 + 4).
        /// </summary>
        static void OnRecv_A_CLUB_OCCUPY_RECORD_RATE(PacketRead reader, ref Club.OccupyRateInfo rateInfo)
        {
            rateInfo.point = reader.ReadInt64();
            rateInfo.win = reader.ReadInt32();
            rateInfo.draw = reader.ReadInt32();
            rateInfo.lose = reader.ReadInt32();
        }

        /// <summary>
        /// Joins the club server. pID and versionName are written with SerializeA, and the packet
        /// goes out through SendPacketCx on the PROTOCOL_TYPE_CX set instead of SendPacketEx. No
        /// waiting UI is shown, and the lock is released in OnRecv_A_CLUB_USERJOIN.
        /// </summary>
        public static Result OnSend_R_CLUB_USERJOIN(string pID, string versionName, byte buildMarket, int clubKey)
        {
            if (!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_USERJOIN)) return Result.Locked;

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_USERJOIN);
            writer.SerializeA(pID);
            writer.SerializeA(versionName);
            writer.Serialize(buildMarket);
            writer.Serialize(clubKey);
            return writer.SendPacketCx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Releases the join lock and logs a connection message only when the result is OK; the
        /// result is returned in every case.
        /// </summary>
        static public Result OnRecv_A_CLUB_USERJOIN(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_USERJOIN);

            byte result = reader.ReadByte();

            if (result == (byte)PROTOCOL_RESULT.RESULT_OK)
            {
                Debug.Log("[CLUB] CServer Connected !!");
            }

            return new Result(result);
        }

        /// <summary>
        /// Requests community info for a club over the CX connection, taking the protocol lock and
        /// showing the waiting UI before sending; a failed send returns Failed.
        /// </summary>
        static public Result OnSend_R_CLUB_COMMUNITY_INFO(int clubKey)
        {
            if (!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_COMMUNITY_INFO)) return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_COMMUNITY_INFO);
            writer.Serialize(clubKey);
            return writer.SendPacketCx() ? Result.OK : Result.Failed;
        }
    }
}
