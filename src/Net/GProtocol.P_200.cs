/*
 * Paired request and response handlers for the season and scout network protocol, split across a
 * static partial class that shares the managers netMgr, seasonMgr, userBase, itemMgr and scoutMgr.
 * Each OnSend builds a packet for one PROTOCOL_TYPE, usually takes a Packet lock and shows the
 * waiting UI. The matching OnRecv releases that lock, hides the UI, reads fields in the exact byte
 * order and widths the server writes, and pushes them into season, team, player-card, item and
 * currency state. ROUND and RECORD_AI responses can arrive in several parts, and their lock and UI
 * are released only on the last part. Season status moves through Load_MyRecord, Load_AIRecord and
 * Load_Schedule as the info and record responses arrive.
 */
using System.Collections.Generic;
using Season;
using Match;
using Manage;
using UnityEngine;
using System;

namespace Net
{
    public static partial class GProtocol
    {
        /// <summary>
        /// Unlike the season requests, this takes no Packet lock, so repeated calls can each send.
        /// The waiting UI turned on here is turned off by OnRecv_A_SCOUT_RELEASE. Returns OK only
        /// when SendPacketEx reports true.
        /// </summary>
        public static Result OnSend_R_SCOUT_RELEASE(byte btScoutKind)
        {
            WaitingUI.Active(true);

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SCOUT_RELEASE);
            writer.Serialize(btScoutKind);

            return (writer.SendPacketEx() == true) ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// The scout kind byte follows the result byte and is returned through releaseKind even
        /// when the result is nonzero. Only a zero result breaks the scout list for that kind and
        /// resets the previous-exchange state in userBase.
        /// </summary>
        public static Result OnRecv_A_SCOUT_RELEASE(PacketRead reader, out byte releaseKind)
        {
            WaitingUI.Active(false);

            int result = reader.ReadByte();
            byte btScoutKind = reader.ReadByte();
            releaseKind = btScoutKind;

            if (result == 0)
            {
                scoutMgr.SetScoutListBreak(btScoutKind);
                userBase.InitPrevExchange();
            }

            return new Result(result);
        }

        /// <summary>
        /// When Packet.Lock returns false, nothing is sent and Result.Locked is returned. The lock
        /// taken here is released at the top of OnRecv_A_SEASON_INFO.
        /// </summary>
        public static Result OnSend_R_SEASON_INFO()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_INFO) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_INFO);
            return (writer.SendPacketEx() == true) ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// A result of 1 means season creation, reported as Result(1, 1001). Only a result of 0
        /// carries the season payload. Any other value returns Result(packetResult) with nothing
        /// else read.
        /// </summary>
        public static Result OnRecv_A_SEASON_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_INFO);
            WaitingUI.Active(false);

            int packetResult = reader.ReadByte();
            if (packetResult == 1)
            {
                seasonMgr.OnStatus(SeasonStatus.Create);
                return new Result(1, 1001);
            }
            else if (packetResult == 0)
            {
                // These fixed-width fields must be read in this order with these widths. For
                // example, the year is a UInt16 and the point and mission values are Int32, and
                // any mismatch shifts every later read.
                int seasonTeamID = reader.ReadInt32();
                int seasonYear = reader.ReadUInt16();
                int seasonSeries = reader.ReadByte();
                int seasonLevel = reader.ReadByte();
                int seasonRound = reader.ReadByte();
                int seasonMatchState = reader.ReadByte();
                int hrdIndex = reader.ReadByte();
                int allstarIndex = reader.ReadByte();
                int consecutiveNoWin = reader.ReadByte();
                int consecutiveWin = reader.ReadByte();
                int consecutiveDraw = reader.ReadByte();
                int seasonPoint = reader.ReadInt32();
                int isFirstPlay = reader.ReadByte();
                int missionExtra = reader.ReadInt32();
                int missionValue1 = reader.ReadInt32();
                int missionValue2 = reader.ReadInt32();
                int handicap = reader.ReadByte();
                int seedParticipatedOffseasonPeriod = reader.ReadInt32();
                int seedEventPoint = reader.ReadInt32();

                // Series 8 and 7 end the handler early with Create/1001 or Ending/1002. The team
                // ranking, player, resume and event-time blocks that follow in the packet are then
                // left unread.
                if (seasonSeries == 8)
                {
                    seasonMgr.OnStatus(SeasonStatus.Create);
                    return new Result(0, 1001);
                }
                else if (seasonSeries == 7)
                {
                    seasonMgr.OnStatus(SeasonStatus.Ending);
                    return new Result(0, 1002);
                }

                // Validation runs after the header is read but before any manager is touched. On
                // failure packetResult is still 0 on this branch, so the returned Result carries
                // 0.
                if (Season.Utility.IsVaildSeason(seasonLevel, seasonTeamID) == false)
                {
                    Debug.LogErrorFormat("[SEASON] season(year.{0}, team.{1}) data error!", seasonYear, seasonTeamID);

                    return new Result(packetResult);
                }

                // Start runs before Reset, Result and the setters so they act on the started
                // season. The last argument is false here, where OnRecv_A_SEASON_START passes
                // true, and the fourth argument is seedEventPoint, where START passes its event
                // index.
                seasonMgr.Start(seasonYear, seasonLevel, seasonTeamID, seedEventPoint, false);
                seasonMgr.Reset((SeasonSeries)seasonSeries, seasonRound, (SeasonMatchStatus)seasonMatchState);
                // The draw count is reduced to a flag: 0 gives false, and any positive count, such
                // as 2, gives true.
                seasonMgr.Result(consecutiveWin, consecutiveNoWin, ((0 < consecutiveDraw) ? true : false));
                seasonMgr.SetHRDerby(hrdIndex);
                seasonMgr.SetAllStar(allstarIndex);
                seasonMgr.SetActionPoint(seedParticipatedOffseasonPeriod);
                // The argument order differs from the read order: seasonPoint, isFirstPlay, then
                // both mission values, then missionExtra, then handicap.
                seasonMgr.matchMission.ApplyMission(seasonPoint, isFirstPlay, missionValue1, missionValue2, missionExtra, handicap);

                // Each ranking entry is 12 bytes: an Int32 team ID, six bytes and an Int16 win
                // rate. Every entry is fully read even when its team is not found, which keeps the
                // stream aligned.
                int teamRankCount = reader.ReadByte();
                for (int i = 0; i < teamRankCount; i++)
                {
                    int teamID = reader.ReadInt32();
                    byte teamWin = reader.ReadByte();
                    byte teamDraw = reader.ReadByte();
                    byte teamNoResult = reader.ReadByte();
                    short teamWinRate = reader.ReadInt16();
                    byte gamesBehindFirst = reader.ReadByte();
                    byte winstreak = reader.ReadByte();
                    byte rankPlace = reader.ReadByte();

                    // Server team IDs pass through ConvertToUserTeamID before lookup, the same
                    // conversion applied to both clubs in OnRecv_A_SEASON_ROUND.
                    teamID = seasonMgr.ConvertToUserTeamID(teamID);
                    var teamInfo = seasonMgr.teamMgr.FindTeam(teamID);
                    if (teamInfo != null)
                    {
                        teamInfo.rankInfo.ApplyTeamRecord(teamWin, teamDraw, teamNoResult, teamWinRate);
                        teamInfo.recordInfo.ApplyOtherRecord(gamesBehindFirst, winstreak, rankPlace);
                        // Called after ApplyTeamRecord so it works from the freshly applied rank
                        // record.
                        teamInfo.SetGameCountFromRankInfo();
                    }
                }
                // With zero entries, ApplyRanking is skipped and the existing ranking is left as
                // it was.
                if (0 < teamRankCount)
                {
                    seasonMgr.teamRanking.ApplyRanking();
                }

                // Each player entry is 7 bytes: an Int32 UID, a condition byte cast to
                // ConditionState, and an Int16 stored as staminaScaling. Unknown UIDs are read and
                // skipped.
                int playerCount = reader.ReadByte();
                for (int i = 0; i < playerCount; i++)
                {
                    int playerUID = reader.ReadInt32();
                    int condition = reader.ReadByte();
                    int stamina = reader.ReadInt16();

                    var playerCard = Manage.Utility.FindPlayerCard(playerUID);
                    if (playerCard != null)
                    {
                        playerCard.condition = (ConditionState)condition;
                        playerCard.staminaScaling = stamina;
                    }
                }

                // Status changes to Load_MyRecord before the resume block and event time are read.
                // Both are still consumed below.
                seasonMgr.OnStatus(SeasonStatus.Load_MyRecord);

                // The resume fields are always present, but they are applied only when the match
                // state is 1. Otherwise they are read and discarded so that eventTime lands at the
                // right offset.
                int loaded_inning = reader.ReadByte();
                int loaded_inningType = reader.ReadByte();
                int loaded_awayScore = reader.ReadInt32();
                int loaded_homeScore = reader.ReadInt32();
                if (seasonMatchState == 1)
                {
                    seasonMgr.resumeInfo.SetInning(loaded_inning, (InningType)loaded_inningType);
                    seasonMgr.resumeInfo.SetScore(loaded_awayScore, loaded_homeScore);
                }

                int eventTime = reader.ReadInt32();
                seasonMgr.SetEventTime(eventTime);
            }

            return new Result(packetResult);
        }

        /// <summary>
        /// Same lock-and-wait pattern as the other season requests. The lock is released in
        /// OnRecv_A_SEASON_LIST.
        /// </summary>
        public static Result OnSend_R_SEASON_LIST()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_LIST) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_LIST);
            return (writer.SendPacketEx() == true) ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// This response has no result byte, and the handler always returns OK once the lists are
        /// read.
        /// </summary>
        public static Result OnRecv_A_SEASON_LIST(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_LIST);
            WaitingUI.Active(false);

            // Only the event list is cleared before refilling. Base entries go through
            // AddCreateInfo without any clearing here.
            seasonMgr.createInfo.lstEventInfo.Clear();

            // openedYear acts as a 0/1 flag. openedLevel takes the tabYear of the last entry whose
            // beginner byte is positive. For example, with tabYears 3, 4, 5 and beginner flags 0,
            // 1, 1, the flag becomes 1 and openedLevel becomes 5.
            byte openedYear = 0;
            byte openedLevel = 0;

            int baseCount = reader.ReadByte();
            for (int i = 0; i < baseCount; i++)
            {
                byte tabYear = reader.ReadByte();
                byte tabLevel = reader.ReadByte();
                // endDate comes before startDate on the wire, and the CreateBaseInfo constructor
                // takes them in that same order.
                int endDate = reader.ReadInt32();
                int startDate = reader.ReadInt32();
                int beginner = reader.ReadByte();
                if (beginner > 0)
                {
                    openedYear = 1;
                    openedLevel = tabYear;
                }

                Season.CreateBaseInfo createInfo = new Season.CreateBaseInfo(tabYear, tabLevel, endDate, startDate);
                seasonMgr.createInfo.AddCreateInfo(createInfo);
            }
            seasonMgr.createInfo.SetNewSeasonOpenState((openedYear == 1 ? true : false), openedLevel);

            // Each event entry is 52 bytes. The two doubles for start and end time are read only
            // to advance the stream and are not passed on.
            int eventCount = reader.ReadByte();
            for (int i = 0; i < eventCount; i++)
            {
                int participationIndex = reader.ReadInt32();              // UniqueID
                int eventID = reader.ReadInt32();                         // EventKey  
                byte seasonYear = reader.ReadByte();                      // 시즌연도
                byte seasonLevel = reader.ReadByte();                     // 시즌난이도
                byte useSet = reader.ReadByte();                          // [1:세트사용, 0:사용안함]
                int rule = reader.ReadInt32();                            // [bit_level_rule : bit_custom_rule]
                byte playLevel = reader.ReadByte();                       // 경기난이도
                int seedPoint = reader.ReadInt32();                       // Seed Point
                double startTime = reader.ReadDouble();                   // 시작일시
                double endTime = reader.ReadDouble();                     // 종료일시
                int stadiumClass = reader.ReadInt32();                    // 풍벽
                int missionIDs = reader.ReadInt32();                      // 미션Key
                int buffItemClass = reader.ReadInt32();                   // 아이템타입
                int buffItemID = reader.ReadInt32();                      // 아이템ID

                // The constructor order does not follow the read order. It takes seasonYear, the
                // literals 1 and 0, and buffItemID ahead of participationIndex and the rest. Keep
                // both sides in step when either changes.
                Season.CreateEventInfo createInfo = new Season.CreateEventInfo(seasonYear, 1, 0, buffItemID, participationIndex, eventID, seasonLevel, useSet, rule, playLevel, seedPoint, stadiumClass, missionIDs, buffItemClass);
                seasonMgr.createInfo.AddCreateInfo(createInfo);
            }

            return Result.OK;
        }

        /// <summary>
        /// The year is written as a UInt16 and the level as a byte. eventIndex is written without a
        /// cast, so its wire width follows the declared type of that field.
        /// </summary>
        public static Result OnSend_R_SEASON_START(SeasonSetInfo setInfo)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_START) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_START);

            writer.Serialize((ushort)setInfo.seasonYear);
            writer.Serialize((byte)setInfo.seasonLevel);
            writer.Serialize(setInfo.eventIndex);

            return (writer.SendPacketEx() == true) ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// The season level and event index are copied to the ref parameters before validation, so
        /// the caller receives them even when validation fails. Unlike SEASON_INFO, the HR derby
        /// and all-star indexes arrive as Int32 here.
        /// </summary>
        public static Result OnRecv_A_SEASON_START(PacketRead reader, ref int _seasonLv, ref int _evtIndex)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_START);
            WaitingUI.Active(false);

            int packetResult = reader.ReadByte();
            if (packetResult == 0)
            {
                int seasonTeamID = reader.ReadInt32();
                int seasonYear = reader.ReadUInt16();
                int seasonLevel = reader.ReadByte();
                int eventIndex = reader.ReadInt32();
                int wildIndex = reader.ReadInt32();
                int ownMatchAll = reader.ReadByte();
                int hrdIndex = reader.ReadInt32();
                int allstarIndex = reader.ReadInt32();

                _seasonLv = seasonLevel;
                _evtIndex = eventIndex;

                // Each best-record entry is 13 bytes (a type byte, an Int32 value and a double
                // date), the same layout OnRecv_A_SEASON_RECORD_I reads.
                SeasonTeamBestRocrd _seasonBestRecord = new SeasonTeamBestRocrd();

                int _seanBestRecord_count = reader.ReadByte();
                for (int i = 0; i < _seanBestRecord_count; i++)
                {
                    byte _type = reader.ReadByte();
                    int _best_value = reader.ReadInt32();
                    double _best_date = reader.ReadDouble();
                    _seasonBestRecord.Add(new BestRecord(_type, _best_value, _best_date));
                }

                // The three 64-bit currency values are read before validation so the event time
                // that follows can be reached.
                long point = reader.ReadInt64();
                long cash = reader.ReadInt64();
                long mileage = reader.ReadInt64();

                int eventTime = reader.ReadInt32();

                // Validation runs only after the whole packet is read. On failure it logs, pauses
                // the Unity editor with Debug.Break and returns before any state changes.
                if (Season.Utility.IsVaildSeason(seasonLevel, seasonTeamID) == false)
                {
                    Debug.LogErrorFormat("[SEASON] season(level.{0}, team.{1}) data error!", seasonLevel, seasonTeamID);
                    Debug.Break();

                    return new Result(packetResult);
                }

                // Stamina fill and the currency updates happen before seasonMgr.Start, and
                // InitPrevExchange runs before the Point, Cash and Mileage changes.
                Season.Utility.ApplyFillFullStamina();

                userBase.InitPrevExchange();
                userBase.Point_Change(point);
                userBase.Cash_Change(cash);
                userBase.Mileage_Change(mileage);

                seasonMgr.Start(seasonYear, seasonLevel, seasonTeamID, eventIndex, true);
                seasonMgr.SetEventTime(eventTime);

                // A new season is always reset to the pennant race, round 0, waiting status,
                // unlike OnRecv_A_SEASON_INFO, which restores the series, round and state from the
                // packet.
                seasonMgr.Reset(SeasonSeries.PennantRace, 0, SeasonMatchStatus.Waiting);
                // The same ApplyMission call as in OnRecv_A_SEASON_INFO, fed here with wildIndex,
                // ownMatchAll, hrdIndex, allstarIndex and two zeros.
                seasonMgr.matchMission.ApplyMission(wildIndex, ownMatchAll, hrdIndex, allstarIndex, 0, 0);

                // The user team is looked up after Start and Reset. If it is missing, the best
                // records received above are dropped and the handler continues to ApplyNextRound.
                var teamInfo = seasonMgr.teamMgr.FindTeam(seasonMgr.userTeamID);
                if (teamInfo == null)
                {
                    Debug.LogErrorFormat("[SEASON] user team({0}) find is failed!", seasonMgr.userTeamID);
                    Debug.Break();
                }
                else
                {
                    // The old best records are cleared before the new set is applied, so no
                    // entries from an earlier season remain.
                    teamInfo.bestRecord.Clear();
                    teamInfo.SetBestSeasonRecore(_seasonBestRecord);
                }

                // Status changes to Playing only when ApplyNextRound returns true. Otherwise it
                // logs and the status stays unchanged, while the response still returns
                // packetResult.
                if (seasonMgr.ApplyNextRound() == true)
                {
                    seasonMgr.OnStatus(SeasonStatus.Playing);
                }
                else
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                }
            }

            return new Result(packetResult);
        }

        public static Result OnSend_R_SEASON_ROUND()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_ROUND) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_ROUND);
            return (writer.SendPacketEx() == true) ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// The first byte marks the last part of a multi-part reply. The lock and waiting UI are
        /// released only on that part, so a second R_SEASON_ROUND stays blocked until every part
        /// has arrived.
        /// </summary>
        public static Result OnRecv_A_SEASON_ROUND(PacketRead reader, out bool isLast)
        {
            isLast = (0 < reader.ReadByte()) ? true : false;
            if (isLast == true)
            {
                Packet.Unlock(PROTOCOL_TYPE.R_SEASON_ROUND);
                WaitingUI.Active(false);
            }

            var pennant = seasonMgr.pennantRace;
            // An invalid manager or pennant race is only logged and paused on. The match list
            // below is still read and applied.
            if (seasonMgr.isValid == false || seasonMgr.pennantRace.isValid == false)
            {
                Debug.LogErrorFormat("[SEASON] Pennant-Race object isn't valid!");
                Debug.Break();
            }

            // Each match entry is 21 bytes, and the count here is a UInt16 rather than a byte.
            // Both club IDs are converted before matching the schedule entry by round, away and
            // home.
            int matchCount = reader.ReadUInt16();
            for (int i = 0; i < matchCount; i++)
            {
                int round = reader.ReadByte();
                int awayClubID = reader.ReadInt32();
                int homeClubID = reader.ReadInt32();
                int awayTeamRecord = reader.ReadInt16();
                int homeTeamRecord = reader.ReadInt16();
                int awayScore = reader.ReadInt32();
                int homeScore = reader.ReadInt32();

                awayClubID = seasonMgr.ConvertToUserTeamID(awayClubID);
                homeClubID = seasonMgr.ConvertToUserTeamID(homeClubID);

                var matchInfo = pennant.matchSchedule.Find(round, awayClubID, homeClubID);
                if (matchInfo != null)
                {
                    // Result receives the two Int16 team records and ResultEx the two Int32
                    // scores. Entries with no schedule match are only logged, and their data is
                    // dropped.
                    matchInfo.Result(awayTeamRecord, homeTeamRecord);
                    matchInfo.ResultEx(awayScore, homeScore);
                }
                else
                {
                    Debug.LogErrorFormat("[SEASON] round({0}) match({1} vs {2}) find is faild!", round, awayClubID, homeClubID);
                }
            }

            return Result.OK;
        }

        public static Result OnSend_R_SEASON_RECORD_I()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_RECORD_I) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_RECORD_I);
            return (writer.SendPacketEx() == true) ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// Records are attached only to the user team. If that team cannot be found, the status
        /// still advances to Load_AIRecord and the rest of the packet is left unread.
        /// </summary>
        public static Result OnRecv_A_SEASON_RECORD_I(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_RECORD_I);
            WaitingUI.Active(false);

            if (seasonMgr.isValid == false)
            {
                Debug.LogErrorFormat("[SEASON] season manager isn't valid!");
                Debug.Break();
            }

            var teamInfo = seasonMgr.teamMgr.FindTeam(seasonMgr.userTeamID);
            if (teamInfo == null)
            {
                Debug.LogErrorFormat("[SEASON] user team({0}) find is failed!", seasonMgr.userTeamID);
                Debug.Break();

                seasonMgr.OnStatus(SeasonStatus.Load_AIRecord);
                return Result.OK;
            }

            // Mathf.Max(18, 10) gives an 18-slot buffer shared by all three player blocks, sized
            // for the widest entry of 18 values.
            int[] values = new int[Mathf.Max(18, 10)];

            // The first block holds streak records: each entry is an Int32 UID followed by 10
            // UInt16 values, mapped to StreakRecord types 0 through 9. The values are read before
            // the card lookup, so unknown UIDs stay aligned.
            int batterCount = reader.ReadByte();
            for (int i = 0; i < batterCount; i++)
            {
                int playerUID = reader.ReadInt32();
                for (int j = 0; j < 10; j++)
                {
                    values[j] = reader.ReadUInt16();
                }

                var playerCard = Manage.Utility.FindPlayerCard(playerUID);
                if (playerCard != null)
                {
                    var streakInfo = new StreakRecord(playerCard.uniqueID, playerCard.playerID, teamInfo.teamID, playerCard.playerEnchant, playerCard.breakValue);
                    for (int j = 0; j < 10; j++)
                    {
                        streakInfo.SetRecord((StreakRecord.Type)j, new StreakRecord.Value(values[j]));
                    }
                    teamInfo.recordInfo.InsertStreakRecord(streakInfo, false);
                }
            }

            // The second block holds batter records: 18 Int16 values per entry, of which only
            // slots 0 through 14 become BatterRecord types. The last 3 are read only to keep the
            // stream aligned.
            batterCount = reader.ReadByte();
            for (int i = 0; i < batterCount; i++)
            {
                int playerUID = reader.ReadInt32();
                for (int j = 0; j < (8 + 10); j++)
                {
                    values[j] = reader.ReadInt16();
                }

                var playerCard = Manage.Utility.FindPlayerCard(playerUID);
                if (playerCard != null)
                {
                    var batterRecord = new BatterRecord(playerCard.uniqueID, playerCard.playerID, teamInfo.teamID);
                    for (int j = 0; j < 15; j++)
                    {
                        batterRecord.SetRecord((BatterRecord.Type)j, values[j]);
                    }

                    batterRecord.SetBaseInfo(playerCard.playerEnchant, (int)playerCard.mainPosition, playerCard.breakValue);
                    teamInfo.recordInfo.InsertBatterRecord(batterRecord, true);
                }
            }

            // The third block reuses batterCount but holds pitcher records, and all 18 Int16
            // values map to PitcherRecord types 0 through 17.
            batterCount = reader.ReadByte();
            for (int i = 0; i < batterCount; i++)
            {
                int playerUID = reader.ReadInt32();
                for (int j = 0; j < (8 + 10); j++)
                {
                    values[j] = reader.ReadInt16();
                }

                var playerCard = Manage.Utility.FindPlayerCard(playerUID);
                if (playerCard != null)
                {
                    var pitcherRecord = new PitcherRecord(playerCard.uniqueID, playerCard.playerID, teamInfo.teamID);
                    for (int j = 0; j < (8 + 10); j++)
                    {
                        pitcherRecord.SetRecord((PitcherRecord.Type)j, values[j]);
                    }

                    pitcherRecord.SetBaseInfo(playerCard.playerEnchant, (int)playerCard.mainPosition, playerCard.breakValue);
                    teamInfo.recordInfo.InsertPitcherRecord(pitcherRecord, true);
                }
            }

            // The team totals follow as 18 Int32 values for batting, of which only the first 15
            // are stored, and then 18 Int32 values for pitching, all stored.
            var totalRecord = teamInfo.recordInfo.totalRecord;
            for (int i = 0; i < (8 + 10); i++)
            {
                int value = reader.ReadInt32();
                if (i < 15)
                    totalRecord.batterRecords.SetRecord((BatterRecord.Type)i, value);
            }

            for (int i = 0; i < (8 + 10); i++)
            {
                int value = reader.ReadInt32();
                if (i < (8 + 10))
                    totalRecord.pitcherRecords.SetRecord((PitcherRecord.Type)i, value);
            }

            // The user team's best-record list is cleared and refilled in place from 13-byte
            // entries, the same layout as in OnRecv_A_SEASON_START.
            SeasonTeamBestRocrd seasonBestRecord = teamInfo.bestRecord;
            seasonBestRecord.Clear();
            int count = reader.ReadByte();
            for (int i = 0; i < count; i++)
            {
                byte bestIndex = reader.ReadByte();
                int bestValue = reader.ReadInt32();
                double bestDate = reader.ReadDouble();
                seasonBestRecord.Add(new BestRecord(bestIndex, bestValue, bestDate));
            }

            seasonMgr.OnStatus(SeasonStatus.Load_AIRecord);
            return Result.OK;
        }

        public static Result OnSend_R_SEASON_RECORD_AI()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_RECORD_AI) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_RECORD_AI);
            return (writer.SendPacketEx() == true) ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// Multi-part like OnRecv_A_SEASON_ROUND: the lock and waiting UI are released and the
        /// status advances only when the first byte marks the last part. An invalid manager is
        /// logged, and reading continues.
        /// </summary>
        public static Result OnRecv_A_SEASON_RECORD_AI(PacketRead reader, out bool isLast)
        {
            isLast = (0 < reader.ReadByte()) ? true : false;
            if (isLast == true)
            {
                Packet.Unlock(PROTOCOL_TYPE.R_SEASON_RECORD_AI);
                WaitingUI.Active(false);
            }

            if (seasonMgr.isValid == false)
            {
                Debug.LogErrorFormat("[SEASON] season manager isn't valid!");
                Debug.Break();
            }

            // Every AI record is given the same enchant, derived from the season level, and a
            // break value of 0. The player UID fills both ID slots because no player card is
            // looked up here.
            int seasonDifficultEnchant = Season.Utility.GetSeasonDifficultEnchant(seasonMgr.seasonSetInfo.seasonLevel);

            // This team reference is cached across every entry in both loops.
            // FindSeasonTeamFromPlayerID looks up a team only when the player's season team
            // changes, so consecutive players on the same team cost one FindTeam call.
            var seasonTeamInfo = (Season.Team)null;
            int[] values = new int[8 + 10];

            // The counts are UInt16 here, where OnRecv_A_SEASON_RECORD_I uses bytes. Each entry is
            // an Int32 UID plus 18 Int16 values, read before the team check so that skipped
            // entries keep alignment.
            int batterCount = reader.ReadUInt16();
            for (int i = 0; i < batterCount; i++)
            {
                int playerUID = reader.ReadInt32();
                for (int j = 0; j < (8 + 10); j++)
                {
                    values[j] = reader.ReadInt16();
                }

                if (FindSeasonTeamFromPlayerID(playerUID, ref seasonTeamInfo) == true)
                {
                    var batterRecord = new BatterRecord(playerUID, playerUID, seasonTeamInfo.teamID);
                    for (int j = 0; j < 15; j++)
                    {
                        batterRecord.SetRecord((BatterRecord.Type)j, values[j]);
                    }

                    batterRecord.SetBaseInfo(seasonDifficultEnchant, (int)Manage.Utility.GetPlayerMainPosition(playerUID), 0);
                    seasonTeamInfo.recordInfo.InsertBatterRecord(batterRecord, true);
                }
            }

            batterCount = reader.ReadUInt16();
            for (int i = 0; i < batterCount; i++)
            {
                int playerUID = reader.ReadInt32();
                for (int j = 0; j < (8 + 10); j++)
                {
                    values[j] = reader.ReadInt16();
                }

                if (FindSeasonTeamFromPlayerID(playerUID, ref seasonTeamInfo) == true)
                {
                    var pitcherRecord = new PitcherRecord(playerUID, playerUID, seasonTeamInfo.teamID);
                    for (int j = 0; j < (8 + 10); j++)
                    {
                        pitcherRecord.SetRecord((PitcherRecord.Type)j, values[j]);
                    }

                    pitcherRecord.SetBaseInfo(seasonDifficultEnchant, (int)Manage.Utility.GetPlayerMainPosition(playerUID), 0);
                    seasonTeamInfo.recordInfo.InsertPitcherRecord(pitcherRecord, true);
                }
            }

            if (isLast == true)
            {
                seasonMgr.OnStatus(SeasonStatus.Load_Schedule);
            }

            return Result.OK;
        }

        /// <summary>
        /// Derives the season team ID from the season level and the player ID, and keeps the passed
        /// team if it already has that ID. Otherwise it replaces the team with FindTeam's result,
        /// which may be null, so a failed lookup forces a new lookup on the next call. Returns
        /// whether a team is now held.
        /// </summary>
        private static bool FindSeasonTeamFromPlayerID(int playerID, ref Season.Team team)
        {
            int seasonTeamID = Season.Utility.GetSeasonTeamIDFromPlayerID(seasonMgr.seasonLevel, playerID);

            if (team == null || team.teamID != seasonTeamID)
            {
                team = seasonMgr.teamMgr.FindTeam(seasonTeamID);
                if (team == null)
                {
                    Debug.LogErrorFormat("[SEASON] team({0}/{1}) find is failed!", seasonTeamID, playerID);
                }
            }

            return ((team != null) ? true : false);
        }

        /// <summary>
        /// The ID count is written as a byte, so uniqueIDs must hold 255 entries or fewer. Every ID
        /// is then written in list order after the item ID.
        /// </summary>
        public static Result OnSend_R_SEASON_CONDITION(int itemID, List<int> uniqueIDs)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_CONDITION) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_CONDITION);

            writer.Serialize(itemID);
            writer.Serialize((byte)uniqueIDs.Count);
            foreach (var uID in uniqueIDs)
            {
                writer.Serialize(uID);
            }

            return (writer.SendPacketEx() == true) ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// info is filled only on a zero result. remainCount is the item's current stack minus the
        /// returned used count, taken before UseItem. For example, a stack of 5 with 2 used gives
        /// 3. UseItem runs even when the item lookup fails, leaving itemID and the category
        /// untouched.
        /// </summary>
        public static Result OnRecv_A_SEASON_CONDITION(PacketRead reader, ref UsedItemInfo info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_CONDITION);
            WaitingUI.Active(false);

            int packetResult = reader.ReadByte();
            if (packetResult == 0)
            {
                info.uID = reader.ReadInt32();            // ex) 입력 UniqueID
                info.usedCount = reader.ReadInt32();      // ex) 갱신된 개수

                ItemData itemData = null;
                if (itemMgr.GetItemByUniqueID(info.uID, out itemData) == true)
                {
                    info.itemID = itemData.nItemID;
                    info.effectCategory = itemData.nItemEffCategory;
                    info.remainCount = itemData.nStackCount - info.usedCount;
                }

                itemMgr.UseItem(info.uID, info.usedCount);

                // Each entry is 5 bytes: an Int32 UID and a condition byte. The old and new
                // condition are logged before the card is overwritten. Unknown UIDs are logged and
                // skipped.
                int playerCount = reader.ReadByte();
                for (var i = 0; i < playerCount; i++)
                {
                    int uID = reader.ReadInt32();
                    int condition = reader.ReadByte();

                    var playerCard = Manage.Utility.FindPlayerCard(uID);
                    if (playerCard != null)
                    {
                        Debug.LogFormat("[선수:상태] uID.({0}) pID.({1}) name({2}) condition({3}>{4})",
                            playerCard.uniqueID, playerCard.playerID, playerCard.name, playerCard.condition.ToString(), ((ConditionState)condition).ToString());

                        playerCard.condition = (ConditionState)condition;
                    }
                    else
                    {
                        Debug.LogErrorFormat("[SEASON] Condition : player({0}/{1}) find is failed!", uID, condition);
                    }
                }

                // The team status is refreshed once, after every card has been updated.
                TeamFactory.RefreshMyTeamPlayerStatus(seasonMgr.matchDataMgr.userTeamInfo);
            }

            return new Result(packetResult);
        }

        /// <summary>
        /// Same layout as OnSend_R_SEASON_CONDITION: the item ID, a byte count that must stay at
        /// 255 or less, then each unique ID.
        /// </summary>
        public static Result OnSend_R_SEASON_STAMINA(int itemID, List<int> uniqueIDs)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_STAMINA) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_STAMINA);

            writer.Serialize(itemID);
            writer.Serialize((byte)uniqueIDs.Count);
            foreach (var uID in uniqueIDs)
            {
                writer.Serialize(uID);
            }

            return (writer.SendPacketEx() == true) ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// Mirrors OnRecv_A_SEASON_CONDITION, except that each player entry carries a UInt16
        /// stamina instead of a condition byte, making it 6 bytes. The log shows staminaRate before
        /// staminaScaling is overwritten.
        /// </summary>
        public static Result OnRecv_A_SEASON_STAMINA(PacketRead reader, ref UsedItemInfo info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_STAMINA);
            WaitingUI.Active(false);

            int packetResult = reader.ReadByte();
            if (packetResult == 0)
            {
                info.uID = reader.ReadInt32();            // ex) 입력 UniqueID
                info.usedCount = reader.ReadInt32();      // ex) 갱신된 개수

                ItemData itemData = null;
                if (itemMgr.GetItemByUniqueID(info.uID, out itemData) == true)
                {
                    info.itemID = itemData.nItemID;
                    info.effectCategory = itemData.nItemEffCategory;
                    info.remainCount = itemData.nStackCount - info.usedCount;
                }

                itemMgr.UseItem(info.uID, info.usedCount);

                int playerCount = reader.ReadByte();
                for (var i = 0; i < playerCount; i++)
                {
                    int uID = reader.ReadInt32();
                    int stamina = reader.ReadUInt16();

                    var playerCard = Manage.Utility.FindPlayerCard(uID);
                    if (playerCard != null)
                    {
                        Debug.LogFormat("[선수:체력] uID.({0}) pID.({1}) name({2}) stamina({3}>{4})",
                            playerCard.uniqueID, playerCard.playerID, playerCard.name, playerCard.staminaRate, stamina);

                        playerCard.staminaScaling = stamina;
                    }
                    else
                    {
                        Debug.LogErrorFormat("[SEASON] Stamina : player({0}/{1}) find is failed!", uID, stamina);
                    }
                }

                TeamFactory.RefreshMyTeamPlayerStatus(seasonMgr.matchDataMgr.userTeamInfo);
            }

            return new Result(packetResult);
        }

        /// <summary>
        /// When the season is not waiting for a match, it returns Result(0, 1001) before taking the
        /// lock or showing the waiting UI. The packet comes from
        /// Singleton&lt;NetworkManager&gt;.Inst rather than netMgr.
        /// </summary>
        public static Result OnSend_R_SEASON_MATCHSTART(int homeTeam, int awayTeam, int playRoster, PlayType playType, PlayStyle playStyle, int passInning, int uItemID)
        {
            var info = seasonMgr.seasonInfo;
            if (info.isMatchWaiting == false)
            {
                Debug.LogError("[SEASON] match start error! (match playing is exists)");
                Debug.Break();

                return new Result(0, 1001);
            }

            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_MATCHSTART) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_SEASON_MATCHSTART);

            // The four settings are truncated to bytes. The buff UniqueID follows, then the home
            // team ID before the away team ID, both converted with ConvertToSeasonTeamID, the
            // reverse of the conversion used on received IDs.
            writer.Serialize((byte)playRoster);     //----------------------- 0:5인, 1:12인
            writer.Serialize((byte)playType);       //----------------------- 0:일반, 1:퀵, 2:리셋, 3:스킵
            writer.Serialize((byte)playStyle);      //----------------------- 0:대충, 1:정복
            writer.Serialize((byte)passInning);     //----------------------- PASS 이닝  
            writer.Serialize(uItemID);                 //----------------------- 버프 UniqueID
            writer.Serialize(seasonMgr.ConvertToSeasonTeamID(homeTeam));          //----------------------- 홈팀ID
            writer.Serialize(seasonMgr.ConvertToSeasonTeamID(awayTeam));          //----------------------- 어웨이팀ID

            return (writer.SendPacketEx() == true) ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// The lock is released first, so the early returns below with 1001 or 1002 leave no lock
        /// held.
        /// </summary>
        public static Result OnRecv_A_SEASON_MATCHSTART(PacketRead reader, ref int usedItemID)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_MATCHSTART);
            WaitingUI.Active(false);

            int packetResult = reader.ReadByte();
            if (packetResult == 0)
            {
                var data = seasonMgr.matchDataMgr;
                // The play settings are copied from seasonMgr into matchDataMgr and adjusted by
                // AdjustPlayType before GetModuleType reads data.playType, so the module type
                // follows the adjusted value.
                data.SetPlayType(seasonMgr.playType);
                data.SetPlayQuick(seasonMgr.playQuick);
                data.SetPlayStyle(seasonMgr.playStyle);
                data.SetPassInning(seasonMgr.passInning);
                data.AdjustPlayType();

                data.SetModuleType(Season.Utility.GetModuleType(data.playType));

                // A positive UID means the buff item was consumed. One unit is used, and
                // usedItemID is set only when the item is found locally.
                int itemUID = reader.ReadInt32();
                if (itemUID > 0)
                {
                    ItemData aItem = null;
                    if (itemMgr.GetItemByUniqueID(itemUID, out aItem) == true)
                    {
                        usedItemID = aItem.nItemID;
                        itemMgr.UseItem(itemUID, 1);
                    }
                }

                // Each entry is 5 bytes: an Int32 player UID and a byte of remaining matches,
                // stored in remainRecharter. Unknown UIDs are skipped.
                int disabled_pCount = reader.ReadByte();
                for (int i = 0; i < disabled_pCount; i++)
                {
                    int pUID = reader.ReadInt32();
                    int match_remain = reader.ReadByte();

                    var playerCard = Manage.Utility.FindPlayerCard(pUID);
                    if (playerCard != null)
                    {
                        playerCard.remainRecharter = match_remain;
                    }
                }

                Match.DataLoader loader = new Match.DataLoader();

                Match.TeamInfo awayTeamInfo = data.teamMgr.awayTeam;
                Match.TeamInfo homeTeamInfo = data.teamMgr.homeTeam;

                // If either side is missing, it returns 1001 with the rest of the packet unread.
                if (awayTeamInfo == null || homeTeamInfo == null)
                {
                    return new Result(0, 1001);
                }

                loader.gameNo = data.gameNo;
                loader.gameRule = Match.GameRule.Normal;
                loader.gameLevel = Season.Utility.GetSeasonDifficultAISensitive(seasonMgr.seasonLevel);
                loader.gameInning = Season.Utility.gamePlayInning;
                loader.playStyle = data.playStyle;
                loader.passInning = seasonMgr.passInning;
                // The stadium and the designated-hitter rule both come from the home team.
                loader.stadiumID = Season.Utility.GetSeasonMatchStadiumID(homeTeamInfo.teamID, null);
                loader.isWithDH = Manage.Utility.IsWithDHFromTeamID(homeTeamInfo.teamID);
                loader.isAllStar = false;

                loader.awayTeamData.userID = awayTeamInfo.teamID;
                loader.awayTeamData.teamID = awayTeamInfo.teamID;
                loader.awayTeamData.teamName = awayTeamInfo.teamName;
                loader.awayTeamData.isUserTeam = awayTeamInfo.isUserTeam;
                loader.awayTeamData.countryCode = awayTeamInfo.countryCode;
                loader.awayTeamData.teamDeckIDs = awayTeamInfo.teamDeckIDs;
                // The away starter byte is read before the home starter byte, and each block below
                // is likewise read away first, then home. The block order of staff, player list,
                // stats, synergy, uniform and occupy must match the server.
                loader.awayTeamData.starter = reader.ReadByte();
                loader.homeTeamData.userID = homeTeamInfo.teamID;
                loader.homeTeamData.teamID = homeTeamInfo.teamID;
                loader.homeTeamData.teamName = homeTeamInfo.teamName;
                loader.homeTeamData.isUserTeam = homeTeamInfo.isUserTeam;
                loader.homeTeamData.countryCode = homeTeamInfo.countryCode;
                loader.homeTeamData.teamDeckIDs = homeTeamInfo.teamDeckIDs;
                loader.homeTeamData.starter = reader.ReadByte();

                OnRead_A_SEASON_ONGAME_STAFF(reader, out loader.awayTeamData.staffs, ref loader);
                OnRead_A_SEASON_ONGAME_STAFF(reader, out loader.homeTeamData.staffs, ref loader);

                OnRead_A_SEASON_ONGAME_P_LIST(reader, out loader.awayTeamData.players);
                OnRead_A_SEASON_ONGAME_P_LIST(reader, out loader.homeTeamData.players);

                OnRead_A_SEASON_ONGAME_P_STAT(reader, ref loader.awayTeamData.players);
                OnRead_A_SEASON_ONGAME_P_STAT(reader, ref loader.homeTeamData.players);

                OnRead_A_SEASON_ONGAME_SYNERGY(reader, ref loader.awayTeamData.synergyIDs);
                OnRead_A_SEASON_ONGAME_SYNERGY(reader, ref loader.homeTeamData.synergyIDs);

                OnRead_A_SEASON_ONGAME_UNIFORM(reader, ref loader.awayTeamData);
                OnRead_A_SEASON_ONGAME_UNIFORM(reader, ref loader.homeTeamData);

                OnRead_A_SEASON_ONGAME_OCCUPY(reader, ref loader);

                // Failure to apply the loaded data returns 1002 before any record building.
                if (loader.ApplyMatchData(data, seasonMgr.seasonLevel) == false)
                {
                    return new Result(0, 1002);
                }

                // Streak records are built for every match, while rank info and season player
                // records are skipped for quick play. Failures are logged and paused on but do not
                // change the returned result.
                if (Season.Utility.BuildUserStreakRecords(data) == false)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                }

                if (data.isQuickPlay == false)
                {
                    if (Season.Utility.BuildPlayerRecRankInfo(data, FieldType.Away, 5) == false ||
                        Season.Utility.BuildPlayerRecRankInfo(data, FieldType.Home, 5) == false)
                    {
                        Debug.LogError("!!!--ERROR--!!!");
                        Debug.Break();
                    }

                    if (Season.Utility.BuildSeasonPlayerRecords(data, FieldType.Away) == false ||
                        Season.Utility.BuildSeasonPlayerRecords(data, FieldType.Home) == false)
                    {
                        Debug.LogError("!!!--ERROR--!!!");
                        Debug.Break();
                    }
                }

                Debug.LogFormat("#Network : Season PR MatchStart {0} {1}", seasonMgr.roundNumber, seasonMgr.seriesType);
            }

            return new Result(packetResult);
        }
    }
}
