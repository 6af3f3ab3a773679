/*
 * Builds and parses the packets of a turn-based versus match. Each R_ sender takes a Packet lock
 * for its protocol type, and some also show the waiting UI. The A_ handlers here release the lock
 * for their type and read a result byte, where zero means the rest of the payload follows. The
 * match-info and match-play handlers fill a Match.DataLoader (teams, players, staff) and a
 * Match.GameLoader (inning progress, records, substitutions, situations) through the private
 * OnRead helpers, in a fixed order that mirrors the wire layout, then apply both to the shared
 * turnVsMgr.matchDataMgr. The turn-end and inning-end senders pack the current GameKeeper and
 * GameManager state with the OnPack helpers.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Net
{
    public static partial class GProtocol
    {
        /// <summary>
        /// Parses a match-info reply into the two loaders and applies them to
        /// turnVsMgr.matchDataMgr. On success it stores a MatchInfoEx snapshot through turnVsMgr.
        /// matchIDx is assigned only when the result byte is zero; otherwise the caller's value is
        /// left unchanged. The returned Result wraps the server's result byte.
        /// </summary>
        public static Result OnRecv_A_TURNVERSUS_MATCH_INFO(PacketRead reader, ref uint matchIDx)
        {
            // The lock is released before the result is read, so it is freed even when the server
            // reports a non-zero result.
            Packet.Unlock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_INFO);
            WaitingUI.Active(bActive: false);

            // Zero means success. Any other value skips all further reads, and only this byte is
            // consumed.
            byte btResult = reader.ReadByte();
            if (btResult == 0)
            {
                Match.DataLoader mdLoader = new Match.DataLoader();

                Match.GameLoader gmLoader = new Match.GameLoader();

                // Every field is read in strict wire order. Moving or dropping any read shifts all
                // later fields and corrupts the rest of the parse.
                matchIDx = reader.ReadUInt32();
                int nMatchState = reader.ReadByte();
                int nPlayInning = reader.ReadByte();
                int nPlayInningType = reader.ReadByte();
                string strAwayTeamName = reader.ReadString();
                string strHomeTeamName = reader.ReadString();
                int nAwayUserName = reader.ReadInt32();
                int nHomeUserName = reader.ReadInt32();
                int nAwayTeamNO = reader.ReadByte();
                int nHomeTeamNO = reader.ReadByte();
                int nAwayCountryCode = reader.ReadByte();
                int nHomeCountryCode = reader.ReadByte();

                mdLoader.gameNo = (int)matchIDx;
                mdLoader.awayTeamData.userID = gmLoader.awayTeamInfo.userID = nAwayUserName;
                mdLoader.homeTeamData.userID = gmLoader.homeTeamInfo.userID = nHomeUserName;
                mdLoader.awayTeamData.countryCode = nAwayCountryCode;
                mdLoader.homeTeamData.countryCode = nHomeCountryCode;
                // The local user owns the away team when the user key equals the away user ID. Any
                // other key, including one matching neither side, marks the home team as the
                // user's.
                if (userBase.nUserKey == nAwayUserName)
                {
                    mdLoader.awayTeamData.isUserTeam = true;
                    mdLoader.homeTeamData.isUserTeam = false;
                }
                else
                {
                    mdLoader.homeTeamData.isUserTeam = true;
                    mdLoader.awayTeamData.isUserTeam = false;
                }
                // Team numbers from the packet are mapped to team IDs. The stadium then comes from
                // the home team's ID, so homeTeamData.teamID must be set before the stadium
                // lookup.
                mdLoader.awayTeamData.teamID = gmLoader.awayTeamInfo.teamID = Manage.Utility.GetTeamIDFromTeamNO(nAwayTeamNO);
                mdLoader.homeTeamData.teamID = gmLoader.homeTeamInfo.teamID = Manage.Utility.GetTeamIDFromTeamNO(nHomeTeamNO);
                mdLoader.homeTeamData.teamName = strHomeTeamName;
                mdLoader.awayTeamData.teamName = strAwayTeamName;
                mdLoader.stadiumID = Manage.Utility.GetStadiumIDFromTeamID(mdLoader.homeTeamData.teamID);

                gmLoader.playInning = nPlayInning;
                gmLoader.playInningType = (Match.InningType)nPlayInningType;

                // Starter bytes are read away then home, followed by the three pitcher decision
                // IDs in win, lose, save order.
                mdLoader.awayTeamData.starter = reader.ReadByte();
                mdLoader.homeTeamData.starter = reader.ReadByte();
                gmLoader.winPitcherID = reader.ReadInt32();
                gmLoader.losePitcherID = reader.ReadInt32();
                gmLoader.savePitcherID = reader.ReadInt32();

                // Each inning-score entry is 4 bytes: inning byte, half type byte and a 16-bit
                // score. Top halves go to the away team and Bottom halves to the home team; any
                // other type is read and dropped. Example: entries (1, Top, 2) and (1, Bottom, 0)
                // add a score of 2 for inning 1 to away and 0 to home.
                int nInningInfoCount = reader.ReadInt16();
                for (int i = 0; i < nInningInfoCount; i++)
                {
                    int nInning = reader.ReadByte();
                    int nInningType = reader.ReadByte();
                    int nInningScore = reader.ReadInt16();
                    switch ((Match.InningType)nInningType)
                    {
                        case Match.InningType.Top:
                            gmLoader.awayTeamInfo.inningScore.Add(new Match.xInningScore(nInning, nInningScore));
                            break;
                        case Match.InningType.Bottom:
                            gmLoader.homeTeamInfo.inningScore.Add(new Match.xInningScore(nInning, nInningScore));
                            break;
                    }
                }

                // Player lists must be read before the stat block, because the stat reader finds
                // players by uniqueID inside these lists.
                OnRead_A_TURNVERSUS_MATCH_P_LIST(reader, out mdLoader.awayTeamData.players);
                OnRead_A_TURNVERSUS_MATCH_P_LIST(reader, out mdLoader.homeTeamData.players);

                OnRead_A_TURNVERSUS_MATCH_P_STAT(reader, ref mdLoader.awayTeamData.players);
                OnRead_A_TURNVERSUS_MATCH_P_STAT(reader, ref mdLoader.homeTeamData.players);

                // Substitutions come first, then records in away pitcher, away batter, home
                // pitcher, home batter order.
                OnRead_A_TURNVERSUS_MATCH_P_CHANGE(reader, out gmLoader.awayTeamInfo.changeDatas);
                OnRead_A_TURNVERSUS_MATCH_P_CHANGE(reader, out gmLoader.homeTeamInfo.changeDatas);

                OnRead_A_TURNVERSUS_MATCH_P_RECORD(reader, out gmLoader.awayTeamInfo.pitcherRecords);
                OnRead_A_TURNVERSUS_MATCH_P_RECORD(reader, out gmLoader.awayTeamInfo.batterRecords);

                OnRead_A_TURNVERSUS_MATCH_P_RECORD(reader, out gmLoader.homeTeamInfo.pitcherRecords);
                OnRead_A_TURNVERSUS_MATCH_P_RECORD(reader, out gmLoader.homeTeamInfo.batterRecords);

                OnRead_A_TURNVERSUS_MATCH_SITUATION(reader, out gmLoader.gameSituation);

                // ApplyMatchData is called on the manager shared through turnVsMgr. Only when it
                // returns true are the game loader and result applied.
                Match.DataManager dataMgr = turnVsMgr.matchDataMgr;
                if (mdLoader.ApplyMatchData(dataMgr, 0) == true)
                {
                    // The player lists are handed to the game loader after ApplyGameLoader and
                    // before ApplyMatchResult. Each is a new list that holds the same player
                    // objects as the data loader's list.
                    dataMgr.ApplyGameLoader(gmLoader);

                    gmLoader.awayTeamInfo.players = new List<Match.xPlayerData>(mdLoader.awayTeamData.players.Count);
                    foreach (Match.xPlayerData playerData in mdLoader.awayTeamData.players)
                        gmLoader.awayTeamInfo.players.Add(playerData);

                    gmLoader.homeTeamInfo.players = new List<Match.xPlayerData>(mdLoader.homeTeamData.players.Count);
                    foreach (Match.xPlayerData playerData in mdLoader.homeTeamData.players)
                        gmLoader.homeTeamInfo.players.Add(playerData);

                    if (gmLoader.ApplyMatchResult(dataMgr) == true)
                    {
                        // The snapshot holds the team objects from teamMgr by reference and a
                        // separate GameResult filled by CopyTo. The copy is taken before Destroy
                        // runs on the manager.
                        TurnVersus.MatchInfoEx matchInfoEx = new TurnVersus.MatchInfoEx();

                        matchInfoEx.matchIDx = matchIDx;
                        // A match state above zero marks the match as ended; zero means it is
                        // still in progress.
                        matchInfoEx.isMatchEnd = 0 < nMatchState ? true : false;
                        matchInfoEx.awayTeamInfo = dataMgr.teamMgr.awayTeam;
                        matchInfoEx.homeTeamInfo = dataMgr.teamMgr.homeTeam;
                        matchInfoEx.matchResult = new Match.GameResult();
                        dataMgr.gameResult.CopyTo(matchInfoEx.matchResult);

                        dataMgr.Destroy();

                        turnVsMgr.AddMatchInfoEx(matchInfoEx, true);
                    }
                }
                else
                {
                    // A false return from ApplyMatchData logs and pauses the editor via
                    // Debug.Break. The method still returns the server's result byte.
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                }
            }

            return new Result(btResult);
        }

        /// <summary>
        /// Requests play of a match and returns Locked, without sending, while this protocol type
        /// is already locked. The waiting UI is switched on here; OnRecv_A_TURNVERSUS_MATCH_PLAY
        /// switches it off and releases the lock. The payload is a matching flag byte, a roster
        /// number byte and the 32-bit match index.
        /// </summary>
        public static Result OnSend_R_TURNVERSUS_MATCH_PLAY(byte btIsMatching, byte btRosterNo, uint matchIDx)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAY))
            {
                return Result.Locked;
            }
            WaitingUI.Active(bActive: true);
            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAY, PACKET_ENCRYPT_TYPE.pET_NONE);
            pw.Serialize(btIsMatching);
            pw.Serialize(btRosterNo);
            pw.Serialize(matchIDx);
            return pw.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Parses the play reply. It carries more than the info reply: a continue flag, uniforms,
        /// batter indices, hold conditions, pitch counts, synergies, occupied stadiums, staff lists
        /// and staff skill logs. It fills the shared matchDataMgr, but unlike the info reply it
        /// adds no MatchInfoEx and does not destroy the manager.
        /// </summary>
        public static Result OnRecv_A_TURNVERSUS_MATCH_PLAY(PacketRead reader, ref uint matchIDx)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAY);
            WaitingUI.Active(bActive: false);

            byte btResult = reader.ReadByte();
            if (btResult == 0)
            {
                Match.DataLoader mdLoader = new Match.DataLoader();

                Match.GameLoader gmLoader = new Match.GameLoader();

                // A zero byte means the match is being continued; any non-zero value means it is
                // not.
                gmLoader.isContinue = reader.ReadByte() == 0 ? true : false;

                matchIDx = reader.ReadUInt32();
                gmLoader.playInning = reader.ReadByte();
                gmLoader.playInningType = (Match.InningType)reader.ReadByte();
                string strAwayTeamName = reader.ReadString();
                string strHomeTeamName = reader.ReadString();

                int nAwayUserName = reader.ReadInt32();
                int nHomeUserName = reader.ReadInt32();
                int nAwayTeamNO = reader.ReadByte();
                int nHomeTeamNO = reader.ReadByte();
                int nAwayCountryCode = reader.ReadByte();
                int nHomeCountryCode = reader.ReadByte();

                mdLoader.gameNo = (int)matchIDx;
                // The user's side is taken from the current half. Top marks away as the user's
                // team and Bottom marks home; any other inning type leaves both flags false.
                mdLoader.awayTeamData.isUserTeam = gmLoader.playInningType == Match.InningType.Top;
                mdLoader.homeTeamData.isUserTeam = gmLoader.playInningType == Match.InningType.Bottom;

                mdLoader.awayTeamData.userID = gmLoader.awayTeamInfo.userID = nAwayUserName;
                mdLoader.homeTeamData.userID = gmLoader.homeTeamInfo.userID = nHomeUserName;
                mdLoader.awayTeamData.teamID = gmLoader.awayTeamInfo.teamID = Manage.Utility.GetTeamIDFromTeamNO(nAwayTeamNO);
                mdLoader.homeTeamData.teamID = gmLoader.homeTeamInfo.teamID = Manage.Utility.GetTeamIDFromTeamNO(nHomeTeamNO);
                mdLoader.awayTeamData.countryCode = nAwayCountryCode;
                mdLoader.homeTeamData.countryCode = nHomeCountryCode;
                mdLoader.homeTeamData.teamName = strHomeTeamName;
                mdLoader.awayTeamData.teamName = strAwayTeamName;
                mdLoader.stadiumID = Manage.Utility.GetStadiumIDFromTeamID(mdLoader.homeTeamData.teamID);

                // The 32-bit uniform ID is read before the null check, so the stream position does
                // not depend on it. The raw ID is mapped to a spec ID, then to that side's game
                // uniform.
                int originalUniID_away = reader.ReadInt32();
                Match.xTeamLoadData awayTeamData = mdLoader.awayTeamData;
                if (awayTeamData != null)
                {
                    awayTeamData.teamUniformID = Manage.Utility.GetUniformSpecID(originalUniID_away);
                    awayTeamData.awayUniformID = Manage.Utility.GetGameUniformID(FieldType.Away, awayTeamData.teamUniformID, awayTeamData.teamID);
                }

                int originalUniID_Home = reader.ReadInt32();
                Match.xTeamLoadData homeTeamData = mdLoader.homeTeamData;
                if (homeTeamData != null)
                {
                    homeTeamData.teamUniformID = Manage.Utility.GetUniformSpecID(originalUniID_Home);
                    homeTeamData.homeUniformID = Manage.Utility.GetGameUniformID(FieldType.Home, homeTeamData.teamUniformID, homeTeamData.teamID);
                }

                // Per-team game state follows in away, home pairs: batter index, starter, hold
                // condition (one byte each), then pitch count (32-bit).
                gmLoader.awayTeamInfo.batterIndex = reader.ReadByte();
                gmLoader.homeTeamInfo.batterIndex = reader.ReadByte();

                mdLoader.awayTeamData.starter = reader.ReadByte();
                mdLoader.homeTeamData.starter = reader.ReadByte();

                gmLoader.awayTeamInfo.holdCondition = reader.ReadByte();
                gmLoader.homeTeamInfo.holdCondition = reader.ReadByte();

                gmLoader.awayTeamInfo.pitchCount = reader.ReadInt32();
                gmLoader.homeTeamInfo.pitchCount = reader.ReadInt32();

                int nInningInfoCount = reader.ReadInt16();
                for (int i = 0; i < nInningInfoCount; i++)
                {
                    int nInning = reader.ReadByte();
                    int nInningType = reader.ReadByte();
                    int nInningScore = reader.ReadInt16();
                    switch ((Match.InningType)nInningType)
                    {
                    case Match.InningType.Top:
                        gmLoader.awayTeamInfo.inningScore.Add(new Match.xInningScore(nInning, nInningScore));
                        break;
                    case Match.InningType.Bottom:
                        gmLoader.homeTeamInfo.inningScore.Add(new Match.xInningScore(nInning, nInningScore));
                        break;
                    }
                }

                // Same block order as the info reply, with synergy IDs placed between the player
                // lists and the stat block.
                OnRead_A_TURNVERSUS_MATCH_P_LIST(reader, out mdLoader.awayTeamData.players);
                OnRead_A_TURNVERSUS_MATCH_P_LIST(reader, out mdLoader.homeTeamData.players);

                OnRead_A_TURNVERSUS_MATCH_SYNERGY(reader, ref mdLoader.awayTeamData.synergyIDs);
                OnRead_A_TURNVERSUS_MATCH_SYNERGY(reader, ref mdLoader.homeTeamData.synergyIDs);

                OnRead_A_TURNVERSUS_MATCH_P_STAT(reader, ref mdLoader.awayTeamData.players);
                OnRead_A_TURNVERSUS_MATCH_P_STAT(reader, ref mdLoader.homeTeamData.players);

                OnRead_A_TURNVERSUS_MATCH_P_CHANGE(reader, out gmLoader.awayTeamInfo.changeDatas);
                OnRead_A_TURNVERSUS_MATCH_P_CHANGE(reader, out gmLoader.homeTeamInfo.changeDatas);

                OnRead_A_TURNVERSUS_MATCH_P_RECORD(reader, out gmLoader.awayTeamInfo.pitcherRecords);
                OnRead_A_TURNVERSUS_MATCH_P_RECORD(reader, out gmLoader.awayTeamInfo.batterRecords);

                OnRead_A_TURNVERSUS_MATCH_P_RECORD(reader, out gmLoader.homeTeamInfo.pitcherRecords);
                OnRead_A_TURNVERSUS_MATCH_P_RECORD(reader, out gmLoader.homeTeamInfo.batterRecords);

                // After the situations come blocks the info reply lacks: occupied stadium ID,
                // staff list and staff skill logs, each away then home.
                OnRead_A_TURNVERSUS_MATCH_SITUATION(reader, out gmLoader.gameSituation);

                OnRead_A_TURNVERSUS_MATCH_OCCUPY(reader, ref mdLoader.awayTeamData);
                OnRead_A_TURNVERSUS_MATCH_OCCUPY(reader, ref mdLoader.homeTeamData);

                OnRead_A_TURNVERSUS_MATCH_STAFF(reader, out mdLoader.awayTeamData.staffs);
                OnRead_A_TURNVERSUS_MATCH_STAFF(reader, out mdLoader.homeTeamData.staffs);

                OnRead_A_TURNVERSUS_MATCH_STAFF_OP(reader, ref gmLoader.awayStaffSkill);
                OnRead_A_TURNVERSUS_MATCH_STAFF_OP(reader, ref gmLoader.homeStaffSkill);

                Match.DataManager dataMgr = turnVsMgr.matchDataMgr;
                if (mdLoader.ApplyMatchData(dataMgr, 0) == true)
                {
                    dataMgr.ApplyGameLoader(gmLoader);

                    // Real player records are built for both sides. Because || short-circuits, the
                    // home build is skipped when the away build returns false.
                    if (TurnVersus.Utility.BuildRealPlayerRecords(dataMgr, FieldType.Away) == false ||
                        TurnVersus.Utility.BuildRealPlayerRecords(dataMgr, FieldType.Home) == false)
                    {
                        Debug.LogError("!!!--ERROR--!!!");
                        Debug.Break();
                    }
                }
                else
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                }
            }

            return new Result(btResult);
        }

        /// <summary>
        /// Reads a byte count of players (0 to 255) into a new list; a count of zero yields an
        /// empty list. Each entry has fixed-size fields, one string, exactly six equipment entries
        /// and four position bytes.
        /// </summary>
        private static void OnRead_A_TURNVERSUS_MATCH_P_LIST(PacketRead reader, out List<Match.xPlayerData> list)
        {
            int nListCount = reader.ReadByte();
            list = new List<Match.xPlayerData>(nListCount);
            for (int i = 0; i < nListCount; i++)
            {
                Match.xPlayerData pData = new Match.xPlayerData();
                pData.uniqueID = reader.ReadInt32();
                pData.playerID = reader.ReadInt32();
                pData.enchant = reader.ReadByte();
                pData.skillID = reader.ReadInt32();
                pData.exp = reader.ReadInt32();
                // Any non-zero byte marks the player as rental.
                pData.isRental = 0 < reader.ReadByte() ? true : false;
                pData.breakValue = reader.ReadByte();
                pData.breakTeamName = reader.ReadString();
                pData.staminaScaling = reader.ReadUInt16();
                pData.condition = reader.ReadByte();

                pData.listEquipData = new List<Match.xEquipData>();
                // There are always six equipment slots, each an int followed by two bytes. C#
                // evaluates constructor arguments left to right, so the reads happen in int, byte,
                // byte order.
                for (int j = 0; j < 6; j++)
                {
                    pData.listEquipData.Add(new Match.xEquipData(reader.ReadInt32(), reader.ReadByte(), reader.ReadByte()));
                }

                pData.pitcher_pos = reader.ReadByte();
                pData.pitcher_idx = reader.ReadByte();
                pData.batter_pos = reader.ReadByte();
                pData.batter_idx = reader.ReadByte();

                list.Add(pData);
            }
        }

        /// <summary>
        /// Adds stats to players already in the list. Each entry is a uniqueID, a stat index and a
        /// value byte. The last found player is kept between entries, so consecutive entries for
        /// the same player skip the search.
        /// </summary>
        private static void OnRead_A_TURNVERSUS_MATCH_P_STAT(PacketRead reader, ref List<Match.xPlayerData> list)
        {
            Match.xPlayerData pData = null;

            int count = reader.ReadByte();
            for (int i = 0; i < count; i++)
            {
                int uniqueID = reader.ReadInt32();
                int statIndex = reader.ReadByte();
                int addStatValue = reader.ReadByte();

                // Stats for a uniqueID not in the list are read and dropped.
                if (pData == null || pData.uniqueID != uniqueID)
                {
                    pData = null;
                    // The search does not stop at the first match, so when uniqueIDs repeat, the
                    // last matching player receives the stat.
                    foreach (Match.xPlayerData data in list)
                    {
                        if (data.uniqueID == uniqueID)
                        {
                            pData = data;
                        }
                    }
                }

                if (pData != null)
                {
                    pData.SetAddStat(statIndex, addStatValue);
                }
            }
        }

        /// <summary>
        /// Reads a byte count of substitutions (sequence number, out ID, in ID). When there are two
        /// or more, they are sorted with xChangeData.Compare.
        /// </summary>
        private static void OnRead_A_TURNVERSUS_MATCH_P_CHANGE(PacketRead reader, out List<Match.xChangeData> list)
        {
            int nListCount = reader.ReadByte();

            list = new List<Match.xChangeData>(nListCount);
            for (int i = 0; i < nListCount; i++)
            {
                Match.xChangeData pData = new Match.xChangeData();
                pData.seqNO = reader.ReadInt32();
                pData.outPlayerID = reader.ReadInt32();
                pData.inPlayerID = reader.ReadInt32();

                list.Add(pData);
            }

            if (1 < nListCount)
                list.Sort(Match.xChangeData.Compare);
        }

        /// <summary>
        /// Adds IDs to the existing synergy collection rather than creating a new one. A count of
        /// zero adds nothing.
        /// </summary>
        private static void OnRead_A_TURNVERSUS_MATCH_SYNERGY(PacketRead reader, ref Synergy.IDs data)
        {
            int nCount = reader.ReadByte();
            for (int i = 0; i < nCount; i++)
                data.Add(reader.ReadInt32());
        }

        /// <summary>
        /// Each record is a 32-bit player ID followed by a type byte and a value byte, so the value
        /// arrives in the range 0 to 255.
        /// </summary>
        private static void OnRead_A_TURNVERSUS_MATCH_P_RECORD(PacketRead reader, out List<Match.xPlayerRecord> list)
        {
            int nListCount = reader.ReadByte();

            list = new List<Match.xPlayerRecord>(nListCount);
            for (int i = 0; i < nListCount; i++)
            {
                int nPlayerID = reader.ReadInt32();
                int nRecordType = reader.ReadByte();
                int nRecordValue = reader.ReadByte();
                list.Add(new Match.xPlayerRecord(nPlayerID, nRecordType, nRecordValue));
            }
        }

        /// <summary>
        /// Each streak entry is a 32-bit player ID, a type byte, and two 16-bit values (stack and
        /// best) wrapped in StreakRecord.Value.
        /// </summary>
        private static void OnRead_A_TURNVERSUS_MATCH_P_STREAK(PacketRead reader, out List<Match.xStreakRecord> list)
        {
            int nListCount = reader.ReadByte();

            list = new List<Match.xStreakRecord>(nListCount);
            for (int i = 0; i < nListCount; i++)
            {
                int nPlayerID = reader.ReadInt32();
                int nStreakType = reader.ReadByte();
                int nStreakStack = reader.ReadUInt16();
                int nStreakBest = reader.ReadUInt16();
                list.Add(new Match.xStreakRecord(nPlayerID, nStreakType, new StreakRecord.Value(nStreakStack, nStreakBest)));
            }
        }

        /// <summary>
        /// Builds a GameSituation sized by the count and adds each entry through Happend in arrival
        /// order. Sort is called once after all entries are added. Each entry is a 32-bit sequence,
        /// a 32-bit player ID and nine bytes.
        /// </summary>
        private static void OnRead_A_TURNVERSUS_MATCH_SITUATION(PacketRead reader, out Match.GameSituation data)
        {
            int count = reader.ReadByte();

            data = new Match.GameSituation(count);
            for (int i = 0; i < count; i++)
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
        /// Reads the first-base and second-base runner IDs into one xRunnerData.
        /// </summary>
        private static void OnRead_A_TURNVERSUS_MATCH_RUNNER(PacketRead reader, out Match.xRunnerData data)
        {
            int runner1stID = reader.ReadInt32();
            int runner2ndID = reader.ReadInt32();

            data = new Match.xRunnerData(runner1stID, runner2ndID);
        }

        /// <summary>
        /// The stadium ID is always read, even for a null team, so later fields stay aligned.
        /// </summary>
        private static void OnRead_A_TURNVERSUS_MATCH_OCCUPY(PacketRead reader, ref Match.xTeamLoadData team)
        {
            int occupyStadiumID = reader.ReadInt32();

            if (team != null)
            {
                team.occupyStadiumID = occupyStadiumID;
            }
        }

        /// <summary>
        /// Each staff entry holds a unique ID, staff ID, grade byte, enchant deck ID, two skill
        /// IDs, then one byte per stat slot.
        /// </summary>
        private static void OnRead_A_TURNVERSUS_MATCH_STAFF(PacketRead reader, out List<Match.xStaffData> list)
        {
            byte listCount = reader.ReadByte();

            list = new List<Match.xStaffData>(listCount);
            for (int paramIndex = 0; paramIndex < listCount; paramIndex++)
            {
                Match.xStaffData data = new Match.xStaffData();

                data.uniqueID = reader.ReadInt32();
                data.staffID = reader.ReadInt32();
                data.grade = reader.ReadByte();
                data.enchantDeckID = reader.ReadInt32();

                data.skillIDs = new int[2];
                data.skillIDs[0] = reader.ReadInt32();
                data.skillIDs[1] = reader.ReadInt32();

                data.addStat = new int[StaffStat.Max];
                for (int byteIndex = 0; byteIndex < StaffStat.Max; byteIndex++)
                {
                    // StaffStat.None has no byte on the wire; its slot keeps the default 0, and
                    // every other slot consumes one byte.
                    if (byteIndex == StaffStat.None)
                    {
                        continue;
                    }
                    data.addStat[byteIndex] = reader.ReadByte();
                }

                list.Add(data);
            }
        }

        /// <summary>
        /// Appends logs to the existing data.skillLogs. Each log is four 32-bit fields in ticket,
        /// skill, staff, time order.
        /// </summary>
        private static void OnRead_A_TURNVERSUS_MATCH_STAFF_OP(PacketRead reader, ref Match.xStaffSkillData data)
        {
            byte count = reader.ReadByte();

            for (int index = 0; index < count; index++)
            {
                int ticketID = reader.ReadInt32();
                int staffSkillID = reader.ReadInt32();
                int staffID = reader.ReadInt32();
                int currentTime = reader.ReadInt32();

                Match.xStaffSkillLog log = new Match.xStaffSkillLog();

                log.ticketID = ticketID;
                log.staffSkillID = staffSkillID;
                log.staffID = staffID;
                log.currentTime = currentTime;

                data.skillLogs.Add(log);
            }
        }

        /// <summary>
        /// Sends one staff skill use with AES packet encryption and no waiting UI. The leading byte
        /// 1 is the entry count, the same layout the list overload writes.
        /// </summary>
        public static Result OnSend_R_TURNVERSUS_MATCH_STAFF_OPERATION(FieldType fieldType, int staffID, int skillID)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_STAFF_OPERATION))
            {
                return Result.Locked;
            }

            PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_STAFF_OPERATION, PACKET_ENCRYPT_TYPE.pET_AES);
            pw.Serialize((byte)1);
            pw.Serialize((byte)fieldType);
            pw.Serialize(staffID);
            pw.Serialize(skillID);
            // If sending fails the lock is released and Failed is returned. Otherwise the protocol
            // lock stays held until the reply unlocks it.
            if (pw.SendPacketEx(false) == false)
            {
                Packet.Unlock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_STAFF_OPERATION);
                return Result.Failed;
            }

            return Result.OK;
        }

        /// <summary>
        /// Sends several skill uses in one packet: a count byte, then per entry the field type
        /// byte, staff ID and skill ID. The lock is released only when the send fails.
        /// </summary>
        public static Result OnSend_R_TURNVERSUS_MATCH_STAFF_OPERATION(List<Match.StaffSkillSendData> lstSkills)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_STAFF_OPERATION))
            {
                return Result.Locked;
            }

            PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_STAFF_OPERATION, PACKET_ENCRYPT_TYPE.pET_AES);
            pw.Serialize((byte)lstSkills.Count);
            for (int i = 0; i < lstSkills.Count; i++)
            {
                pw.Serialize((byte)lstSkills[i].fieldType);
                pw.Serialize(lstSkills[i].staffID);
                pw.Serialize(lstSkills[i].skillID);
            }
            if (pw.SendPacketEx(false) == false)
            {
                Packet.Unlock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_STAFF_OPERATION);
                return Result.Failed;
            }

            return Result.OK;
        }

        /// <summary>
        /// Releases the staff operation lock. On success, forwards each reported skill use to
        /// gameMgr.gameInterface. The staff ID is read to keep the stream aligned but is not passed
        /// on.
        /// </summary>
        public static Result OnRecv_A_TURNVERSUS_MATCH_STAFF_OPERATION(PacketRead reader, Match.GameManager gameMgr)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_STAFF_OPERATION);

            byte btResult = reader.ReadByte();
            if (btResult == 0)
            {
                int nCount = reader.ReadByte();

                for (int i = 0; i < nCount; ++i)
                {
                    int nTicketID = reader.ReadInt32();
                    FieldType fieldType = (FieldType)reader.ReadByte();
                    int nStaffID = reader.ReadInt32();
                    int nStaffSkillID = reader.ReadInt32();
                    gameMgr.gameInterface.OnActionStaffSkill(fieldType, nStaffSkillID, nTicketID);
                }
            }

            return new Result(btResult);
        }

        /// <summary>
        /// Writes 0 for the away side and 1 for home, then a count byte and one out, in player ID
        /// pair per change. A failed send logs the error and releases the lock before returning
        /// Failed.
        /// </summary>
        public static Result OnSend_R_TURNVERSUS_MATCH_PLAYER_CHANGE(bool isAway, List<Match.ChangeData> changeList)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAYER_CHANGE))
            {
                return Result.Locked;
            }
            WaitingUI.Active(bActive: true);

            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAYER_CHANGE, PACKET_ENCRYPT_TYPE.pET_NONE);

            pw.Serialize((byte)(isAway ? 0 : 1));
            pw.Serialize((byte)changeList.Count);
            for (int i = 0; i < changeList.Count; i++)
            {
                pw.Serialize(changeList[i].outPlayerID);
                pw.Serialize(changeList[i].inPlayerID);
            }

            if (pw.SendPacketEx(false) == false)
            {
                // ERROR! ERROR! ERROR! ERROR! ERROR! ERROR! ERROR! ERROR! ERROR! ERROR!
                Debug.LogError("[INGAME] OnSend_R_SEASON_INGAME_PLAYER_CHANGE error!");
                Packet.Unlock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAYER_CHANGE);
                return Result.Failed;
            }

            return Result.OK;
        }

        /// <summary>
        /// Applies a substitution the server confirmed. teamType is set to FieldType.Max first and
        /// stays there when the result byte is non-zero.
        /// </summary>
        public static Result OnRecv_A_TURNVERSUS_MATCH_PLAYER_CHANGE(PacketRead reader, Match.GameManager gameMgr, out FieldType teamType)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAYER_CHANGE);
            WaitingUI.Active(bActive: false);

            teamType = FieldType.Max;

            byte btResult = reader.ReadByte();
            if (btResult == 0)
            {
                // Runner IDs for first, second and third base are captured before the change is
                // applied, with 0 where no runner is found. Example: runners only on first and
                // third give {id1, 0, id3}.
                int[] pitcherRunnerIDs = new int[3] {0, 0, 0};
                if (!gameMgr.playerMgr.IsEmptyRunner())
                {
                    Match.Player player = null;
                    for (int i = 0; i < 3; i++)
                    {
                        // The three runner positions are reached by adding i to ePP_RUNNER_1B.
                        player = gameMgr.playerMgr.GetPlayer((E_PLAYER_POSITION)((int)E_PLAYER_POSITION.ePP_RUNNER_1B + i));
                        if (player != null)
                        {
                            pitcherRunnerIDs[i] = player.playerID;
                        }
                    }
                }

                teamType = (FieldType)reader.ReadByte();
                int nChangeCount = reader.ReadByte();
                List<Match.ChangeData> ptList = new List<Match.ChangeData>(nChangeCount);
                for (int index = 0; index < nChangeCount; index++)
                {
                    // Each pair arrives as the in-player ID first, then the out-player ID, the
                    // reverse of the order the sender writes, and is stored as ChangeData(out,
                    // in).
                    int nInPlayerID = reader.ReadInt32();
                    int nOutPlayerID = reader.ReadInt32();
                    ptList.Add(new Match.ChangeData(nOutPlayerID, nInPlayerID));
                }

                gameMgr.ChangePlayer(teamType, ptList, pitcherRunnerIDs);

                // The state switch is forced after ChangePlayer has updated the teams.
                gameMgr.SetGameState(Match.StateType.ChangePlayer, force: true);
            }

            return new Result(btResult);
        }

        /// <summary>
        /// Sends a notice with no protocol lock and no waiting UI. It writes the team side and that
        /// team's hold condition from gameRecorder, one byte each.
        /// </summary>
        public static Result OnSend_N_TURNVERSUS_MATCH_HOLD_CONDITION(bool isAway, Match.GameManager gameMgr)
        {
            PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.N_TURNVERSUS_MATCH_HOLD_CONDITION, PACKET_ENCRYPT_TYPE.pET_NONE);

            FieldType teamType = isAway == true ? FieldType.Away : FieldType.Home;
            int nHoldCondition = isAway == true ? gameMgr.gameRecorder.awayTeam.holdCondition : gameMgr.gameRecorder.homeTeam.holdCondition;

            pw.Serialize((byte)teamType);
            pw.Serialize((byte)nHoldCondition);

            if (pw.SendPacketEx(false) == false)
            {
                // ERROR! ERROR! ERROR! ERROR! ERROR! ERROR! ERROR! ERROR! ERROR! ERROR!
                Debug.LogError("[INGAME] OnSend_N_TURNVERSUS_MATCH_HOLD_CONDITION error!");
                return Result.Failed;
            }

            return Result.OK;
        }

        /// <summary>
        /// Sends the end-of-turn state from the GameKeeper and calls Reset only after a successful
        /// send, so a failed send leaves the keeper's data in place. A null keeper logs, pauses the
        /// editor and returns Result(0, 1001) without sending.
        /// </summary>
        public static Result OnSend_N_TURNVERSUS_MATCH_TURN_END(Match.GameKeeper gKeeper)
        {
            if (gKeeper == null)
            {
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
                return new Result(0, 1001);
            }
            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.N_TURNVERSUS_MATCH_TURN_END, PACKET_ENCRYPT_TYPE.pET_NONE);

            // The score is sent as a ushort, and the stamina and batter index as a byte each.
            pw.Serialize((ushort)gKeeper.playInningScore);
            pw.Serialize(gKeeper.pitcherStamina);
            pw.Serialize(gKeeper.pitchCount);
            pw.Serialize(gKeeper.batterIndex);

            // Records go in away pitcher, away batter, home pitcher, home batter order, the same
            // order the match handlers read them.
            OnPack_N_TURNVERSUS_MATCH_RECORD(pw, gKeeper.awayTeamData.pitcherRecords);
            OnPack_N_TURNVERSUS_MATCH_RECORD(pw, gKeeper.awayTeamData.batterRecords);
            OnPack_N_TURNVERSUS_MATCH_RECORD(pw, gKeeper.homeTeamData.pitcherRecords);
            OnPack_N_TURNVERSUS_MATCH_RECORD(pw, gKeeper.homeTeamData.batterRecords);

            OnPack_N_SEASON_INGAME_SITUATION(pw, gKeeper);

            // Staff skill refresh data follows for the away team, then the home team of the
            // GameManager.
            OnPack_N_TURNVERSUS_MATCH_OPREFRESH(pw, gKeeper.gameMgr.awayTeam);
            OnPack_N_TURNVERSUS_MATCH_OPREFRESH(pw, gKeeper.gameMgr.homeTeam);

            if (pw.SendPacketEx(false) == true)
            {
                // Situation logging runs before Reset on the keeper.
                gKeeper.LOG_GameSituations();
                gKeeper.Reset();
                return Result.OK;
            }
            else
            {
                // ERROR! ERROR! ERROR! ERROR! ERROR! ERROR! ERROR! ERROR! ERROR! ERROR!
                Debug.LogError("[INGAME] OnSend_N_TURNVERSUS_MATCH_TURN_END error!");
            }

            return Result.Failed;
        }

        /// <summary>
        /// Writes a byte count, then per record a 32-bit player ID and two byte-cast fields. The
        /// casts keep only the low 8 bits of the type and value.
        /// </summary>
        private static void OnPack_N_TURNVERSUS_MATCH_RECORD(PacketWriter pw, List<Match.xPlayerRecord> records)
        {
            pw.Serialize((byte)records.Count);
            foreach (Match.xPlayerRecord record in records)
            {
                pw.Serialize(record.playerID);
                pw.Serialize((byte)record.recordType);
                pw.Serialize((byte)record.recordValue);
            }
        }

        /// <summary>
        /// Writes the keeper's situations as a byte count followed, per entry, by the player ID and
        /// nine byte fields. These are the fields OnRead_A_TURNVERSUS_MATCH_SITUATION reads, minus
        /// the sequence number.
        /// </summary>
        private static void OnPack_N_TURNVERSUS_MATCH_SITUATION(PacketWriter pw, Match.GameKeeper gKeeper)
        {
            byte count = gKeeper.situationCount;
            pw.Serialize(count);
            for (int i = 0; i < count; i++)
            {
                Match.GameSituationInfo info = gKeeper.GetSituation(i);
                if (info == null)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                }
                pw.Serialize(info.playerID);
                pw.Serialize((byte)info.inning);
                pw.Serialize((byte)info.inningType);
                pw.Serialize((byte)info.situation);
                pw.Serialize((byte)info.enchant);
                pw.Serialize((byte)info.limitBreak);
                pw.Serialize((byte)info.position);
                pw.Serialize((byte)info.index);
                pw.Serialize((byte)info.overall);
                pw.Serialize((byte)info.extraValue);
            }
        }

        /// <summary>
        /// Writes actionCount as a byte, then the ticket ID and duration of each skill whose state
        /// is Active or Action. Skills in any other state are not written.
        /// </summary>
        private static void OnPack_N_TURNVERSUS_MATCH_OPREFRESH(PacketWriter pw, Match.Team team)
        {
            pw.Serialize((byte)team.sSkillMgr.actionCount);
            for (int i = 0; i < team.sSkillMgr.lstSkills.Count; i++)
            {
                if (team.sSkillMgr.lstSkills[i].state == Match.StaffSkillState.Active || team.sSkillMgr.lstSkills[i].state == Match.StaffSkillState.Action)
                {
                    pw.Serialize(team.sSkillMgr.lstSkills[i].ticketID);
                    pw.Serialize(team.sSkillMgr.lstSkills[i].duration);
                }
            }
        }

        /// <summary>
        /// Sends the inning-end request: game number, a game-end byte (1 when gameInfo reports the
        /// game is over, else 0), then the win, lose and save pitcher IDs. Waiting UI is switched
        /// on, and Locked is returned if the type is already locked.
        /// </summary>
        public static Result OnSend_R_TURNVERSUS_MATCH_INNING_END(uint matchID, Match.GameManager gameMgr)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_INNING_END))
            {
                return Result.Locked;
            }
            WaitingUI.Active(bActive: true);

            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_INNING_END, PACKET_ENCRYPT_TYPE.pET_NONE);

            TurnVersus.MatchInfo matchInfo = turnVsMgr.GetMatchInfo(matchID);

            pw.Serialize(gameMgr.gameKeeper.gameNo);
            pw.Serialize((byte)(gameMgr.gameInfo.IsGameEnd() ? 1 : 0));

            pw.Serialize(gameMgr.gameKeeper.winPitcherID);
            pw.Serialize(gameMgr.gameKeeper.losePitcherID);
            pw.Serialize(gameMgr.gameKeeper.savePitcherID);

            return pw.SendPacketEx(false) ? Result.OK : Result.Failed;
        }
    }
}
