/*
 * Reads and writes the versus match packets of the partial GProtocol class, plus a set of club
 * data holders. OnRecv_A_USER_JOIN and OnRecv_E_MATCH_GAME_RESULT each read one long packet in a
 * fixed field order through PacketRead, hand nested sections to OnRead_* helpers, then push the
 * results into the shared versusMgr and its matchDataMgr. The join handler fills a DataLoader and
 * a GameLoader, and the result handler builds a GameReward and GameLoader and writes them back
 * into the same match manager. Because every read advances the one reader, each helper must
 * consume exactly the bytes the sender wrote, in the same order. The small send methods update
 * local match status before serializing, and the club classes are plain holders with a few derived
 * date and ownership helpers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Versus;

namespace Net
{
    public static partial class GProtocol
    {
        #region Receive Packets
        //////////////////////////////////////////////////////////////////////////////////////////////////
        // Receive
        //////////////////////////////////////////////////////////////////////////////////////////////////
        public static Result OnRecv_A_USER_JOIN(PacketRead reader)
        {
            // Unlock runs before the result code is read, so the R_USER_JOIN lock is released
            // whether the join succeeded, failed or returned an unhandled code.
            Packet.Unlock(PROTOCOL_TYPE_AX.R_USER_JOIN);
            // Switches the waiting indicator off here, where OnRecv_E_MATCH_RECREATE switches it
            // on with the same second argument.
            WaitingUI.Active(false, true);
			
            byte resultCode = reader.ReadByte();
            Debug.LogWarning(string.Format("A_USER_JOIN {0}", resultCode));
            // Code 0 parses the full match state and code 1 drops the ASERVER connection. Any
            // other code does nothing beyond being returned in the Result.
            switch (resultCode)
            {
                case 0:
                    {
                        // Clears the previous exchange state before any match data from this
                        // packet is applied.
                        userBase.InitPrevExchange();
                        byte btType = reader.ReadByte();		// 0 : 유저1(방장), 1 : 유저2(도전자), 2 : 관전자1, 3 : 관전자2 ..
                        // Each header byte is read in sender order, and the stadium ID is an int
                        // sitting between the byte fields, so the reads cannot be regrouped.
                        byte btMatchStatus = reader.ReadByte();
                        byte btMatchType = reader.ReadByte();
                        byte btAILevel = reader.ReadByte();
                        byte btMatchRule = reader.ReadByte();
						byte btStadiumType = reader.ReadByte();
                        int _stadiumID = reader.ReadInt32();
                        byte flagEnemyAI = reader.ReadByte();

                        // The mode type is derived from three header bytes together and then used
                        // for the versus info lookup, the stadium choice and the logs.
                        eModeType modeType = Utility.GetModeType(btMatchType, btMatchRule, btStadiumType);
						// Slots 0 and 1 are the two players and take their play type from the
						// match type; any slot from 2 up, such as btType 2, becomes Watch.
						Match.PlayType recvPlayType = (btType == 0 || btType == 1) ? Utility.GetPlayType(btMatchType) : Match.PlayType.Watch;
						
						versusMgr.SetModeType(modeType);
                        versusMgr.SetMatchStatus((Match.MatchStatus)btMatchStatus);
                            
                        Match.DataLoader matchData = new Match.DataLoader();
                        Match.GameLoader gameReload = new Match.GameLoader();

                        // Mirrors the play type rule: btType 2 or higher marks the loader as
                        // spectating.
                        gameReload.isWatch = (2 <= btType) ? true : false;
                        gameReload.isNetMode = true;
                        gameReload.isContinue = true;
                        // The game number comes from the match ID already stored on versusMgr, not
                        // from this packet.
                        matchData.gameNo = (int)versusMgr.matchID;
						gameReload.playType = recvPlayType;
                        matchData.gameRule = (Match.GameRule)btMatchRule;
                        matchData.gameLevel = Utility.GetAILevel(btMatchType);
						Debug.LogError(string.Format("Versus ({0}) : join >> match status : {1} ailevel {2}", modeType.ToString(), btMatchStatus, matchData.gameLevel));

						// Away
						matchData.awayTeamData.userID = reader.ReadInt32();
						// Away team fields arrive as user ID, name, team ID, uniform pack ID,
						// country and starter, in that order.
						matchData.awayTeamData.teamName = reader.ReadString();
						matchData.awayTeamData.teamID = reader.ReadInt32();
						int awayUniformPackID = reader.ReadInt32();
						if (matchData.awayTeamData != null)
						{
							// The uniform pack ID is first turned into a spec ID, and the away kit
							// ID is then derived from that spec ID for the Away field type.
							matchData.awayTeamData.teamUniformID = Manage.Utility.GetUniformSpecID(awayUniformPackID);
							matchData.awayTeamData.awayUniformID = Manage.Utility.GetGameUniformID(FieldType.Away, matchData.awayTeamData.teamUniformID);
						}
						matchData.awayTeamData.countryCode = reader.ReadByte();
						matchData.awayTeamData.starter = reader.ReadByte();
						// Away is the local user's team only when this client is slot 0. For
						// spectators neither side is marked.
						matchData.awayTeamData.isUserTeam = (btType == 0) ? true : false;
						
                        // The loader side keeps only user and team IDs. Full team data stays in
                        // matchData.
                        gameReload.awayTeamInfo.userID = matchData.awayTeamData.userID;
                        gameReload.awayTeamInfo.teamID = matchData.awayTeamData.teamID;
						
						// away 랭킹 정보
						int recv_awayNowRanking = reader.ReadInt32();
						// These away ranking fields are held in locals because the team objects
						// that receive them only exist after ApplyMatchData succeeds.
						int recv_awayNowRankingPoint = reader.ReadInt32();
						int recv_awayNowSuccessive = reader.ReadInt32();
						string recv_awayClubName = reader.ReadString();
						byte recv_awayClubAuthLevel = reader.ReadByte();
						Int64 recv_awayTeamPrice = reader.ReadInt64();
						byte recv_awayUserCode = reader.ReadByte();
						
                        // Home
                        matchData.homeTeamData.userID = reader.ReadInt32();
						// Home fields use the same layout as the away block above.
						matchData.homeTeamData.teamName = reader.ReadString();
                        matchData.homeTeamData.teamID = reader.ReadInt32();
						int homeUniformPackID = reader.ReadInt32();
						if (matchData.homeTeamData != null)
						{
							matchData.homeTeamData.teamUniformID = Manage.Utility.GetUniformSpecID(homeUniformPackID);
							// Same two-step uniform lookup as for away, but resolved for the Home
							// field type.
							matchData.homeTeamData.homeUniformID = Manage.Utility.GetGameUniformID(FieldType.Home, matchData.homeTeamData.teamUniformID);
						}
						matchData.homeTeamData.countryCode = reader.ReadByte();
						matchData.homeTeamData.starter = reader.ReadByte();
						// Home is the local user's team only when this client is slot 1.
						matchData.homeTeamData.isUserTeam = (btType == 1) ? true : false;
						
                        gameReload.homeTeamInfo.userID = matchData.homeTeamData.userID;
                        // homeTeamInfo.teamID must be set here, because the season record reader
                        // and the stadium lookup both read it later.
                        gameReload.homeTeamInfo.teamID = matchData.homeTeamData.teamID;

						// home 랭킹 정보
						int recv_homeNowRanking = reader.ReadInt32();
						// The home ranking block has the same layout as the away one and is
						// likewise applied only after ApplyMatchData.
						int recv_homeNowRankingPoint = reader.ReadInt32();
						int recv_homeNowSuccessive = reader.ReadInt32();
						string recv_homeClubName = reader.ReadString();
						byte recv_homeClubAuthLevel = reader.ReadByte();
						Int64 recv_homeTeamPrice = reader.ReadInt64();
						byte recv_homeUserCode = reader.ReadByte();
						
						
						Debug.LogWarning(string.Format("A_USER_JOIN : Match({0}), Team({1}, {2})", versusMgr.matchStatus, matchData.awayTeamData.teamName, matchData.homeTeamData.teamName));
						
                        // away info
                        OnRead_A_USER_JOIN_STAFF(reader, out matchData.awayTeamData.staffs);
                        // home info
                        OnRead_A_USER_JOIN_STAFF(reader, out matchData.homeTeamData.staffs);
						
                        // away info
                        OnRead_A_USER_JOIN_STAFF_OP(reader, ref gameReload.awayStaffSkill);
                        // home info
                        OnRead_A_USER_JOIN_STAFF_OP(reader, ref gameReload.homeStaffSkill);

                        // away info
                        OnRead_A_USER_JOIN_P_LIST(reader, out matchData.awayTeamData.players);
                        // home info
                        OnRead_A_USER_JOIN_P_LIST(reader, out matchData.homeTeamData.players);

                        // away info
                        OnRead_A_USER_JOIN_P_CHANGE(reader, out gameReload.awayTeamInfo.changeDatas);
                        // home info
                        OnRead_A_USER_JOIN_P_CHANGE(reader, out gameReload.homeTeamInfo.changeDatas);

                        // away info
                        OnRead_A_USER_JOIN_SYNERGY(reader, ref matchData.awayTeamData.synergyIDs);
                        // home info
                        OnRead_A_USER_JOIN_SYNERGY(reader, ref matchData.homeTeamData.synergyIDs);

                        // away info
                        OnRead_A_USER_JOIN_SEASON_RECORD(reader, ref gameReload.awayTeamInfo); 
                        // home info
                        OnRead_A_USER_JOIN_SEASON_RECORD(reader, ref gameReload.homeTeamInfo);

                        // The occupy stadium ID is read as its own away field and then a home
                        // field, after both sides' season records.
                        OnRead_A_USER_JOIN_OCCUPY(reader, ref matchData.awayTeamData);

                        OnRead_A_USER_JOIN_OCCUPY(reader, ref matchData.homeTeamData);
						
                        // Survival counts come as away win, away lose, home win, home lose, and
                        // are stored on the user info later.
                        int awaySurvivalWinCount = reader.ReadInt32();
                        int awaySurvivalLoseCount = reader.ReadInt32();
                        int homeSurvivalWinCount = reader.ReadInt32();
                        int homeSurvivalLoseCount = reader.ReadInt32();

                        // If no versus info exists for the mode, the stadium, inning count,
                        // starting inning and AI flag are all left unset on the loaders.
                        VersusInfo versusInfo = versusMgr.GetVersusInfo(modeType);
                        if (versusInfo != null)
                        {
                            // Only Friendly matches use the stadium ID sent in the header. Every
                            // other mode takes the stadium tied to the home team ID.
                            matchData.stadiumID = (modeType == eModeType.Friendly) ? _stadiumID : Manage.Utility.GetStadiumIDFromTeamID(gameReload.homeTeamInfo.teamID);
                            matchData.gameInning = (int)versusInfo.inningType;
                            // A join always starts the loader at the top of the first inning.
                            gameReload.playInning = 1;
                            gameReload.playInningType = Match.InningType.Top;
                            versusInfo.aiMatch = flagEnemyAI;
						}

						Match.DataManager matchMgr = versusMgr.matchDataMgr;

						// A penalty forces View mode on both the loader and the local
						// recvPlayType, so the module type chosen at the end also reflects the
						// penalty.
						if (versusInfo != null && versusInfo.isPenalty == true)
						{
							recvPlayType = Match.PlayType.View;
							gameReload.playType = Match.PlayType.View;
							matchMgr.isPanelty = true;
						}

						// When ApplyMatchData returns false, the loader, user infos and mode info
						// are skipped, but game mode and module type are still set below.
						if (matchData.ApplyMatchData(matchMgr, 0) == true)
						{
		                    // ApplyGameLoader runs before the team infos are read back, so the
		                    // team objects used below reflect this loader.
		                    matchMgr.ApplyGameLoader(gameReload);

		                    if (matchMgr.teamMgr.awayTeam != null)
		                    {
		                        Match.TeamInfo team = matchMgr.teamMgr.awayTeam;
		                        // Each side gets a fresh UserInfo built from the ranking values
		                        // read earlier.
		                        team.userInfo = new Match.UserInfo();
		                        team.userInfo.userStatus = (Match.MatchPlayerStatus)recv_awayUserCode;
		                        team.userInfo.nowRanking = recv_awayNowRanking;
		                        team.userInfo.nowRankingPoint = recv_awayNowRankingPoint;
		                        // Negative streak values are clamped, so -3 becomes 0 and 5 stays
		                        // 5.
		                        team.userInfo.nowSuccessive = (recv_awayNowSuccessive < 0 ? 0 : recv_awayNowSuccessive);
		                        team.userInfo.clubName = recv_awayClubName;
		                        team.userInfo.clubAuthLevel = (ClubMemberLevel)recv_awayClubAuthLevel;
		                        team.userInfo.teamPrice = recv_awayTeamPrice;
                                team.userInfo.survivalWinCount = awaySurvivalWinCount;
                                team.userInfo.survivalLoseCount = awaySurvivalLoseCount;
		                    }
		                    if (matchMgr.teamMgr.homeTeam != null)
		                    {
		                        Match.TeamInfo team = matchMgr.teamMgr.homeTeam;
		                        team.userInfo = new Match.UserInfo();
		                        team.userInfo.userStatus = (Match.MatchPlayerStatus)recv_homeUserCode;
		                        team.userInfo.nowRanking = recv_homeNowRanking;
		                        team.userInfo.nowRankingPoint = recv_homeNowRankingPoint;
		                        // Same clamp for the home streak.
		                        team.userInfo.nowSuccessive = (recv_homeNowSuccessive < 0 ? 0 : recv_homeNowSuccessive);
		                        team.userInfo.clubName = recv_homeClubName;
		                        team.userInfo.clubAuthLevel = (ClubMemberLevel)recv_homeClubAuthLevel;
		                        team.userInfo.teamPrice = recv_homeTeamPrice;
                                team.userInfo.survivalWinCount = homeSurvivalWinCount;
                                team.userInfo.survivalLoseCount = homeSurvivalLoseCount;
		                    }
							
		                    // Mode info is built from versusMgr after the team infos are filled,
		                    // so it sees the updated state.
		                    Match.GameModeInfo gameMode = VersusModeInfo.MakeModeInfo(versusMgr);
		                    matchMgr.ApplyGameModeInfo(gameMode);
						}
				
                        Debug.LogFormat("[VERSUS] match status : {0}", versusMgr.matchStatus);

                        // These two calls run for every code-0 join, even when ApplyMatchData
                        // failed.
                        GameData.OnMatchMode(Match.GameMode.Versus);
                        matchMgr.SetModuleType(Utility.GetModuleType(recvPlayType));
                    }
                    break;
                // Result code 1 drops the ASERVER connection without reading any further fields.
                case 1:
                    {
                        netMgr.Disconnect(SERVER_TYPE.ASERVER);
                    }
                    break;
            }

            return new Result(resultCode);
        }

        /// <summary>
        /// Reads one team's staff section: a byte count, so at most 255 entries, then one
        /// fixed-layout record per staff member. The list is always created, and is empty when the
        /// count is 0.
        /// </summary>
        static void OnRead_A_USER_JOIN_STAFF(PacketRead reader, out List<Match.xStaffData> list)
        {
            byte staffCount = reader.ReadByte();
            list = new List<Match.xStaffData>(staffCount);
            for (int i = 0; i < staffCount; i++)
            {
                Match.xStaffData staffData = new Match.xStaffData();
                staffData.uniqueID = reader.ReadInt32();
                staffData.staffID = reader.ReadInt32();
                staffData.grade = reader.ReadByte();
                staffData.enchantDeckID = reader.ReadInt32();

                // Each staff member carries exactly two skill IDs, read as two ints.
                staffData.skillIDs = new int[2];
                staffData.skillIDs[0] = reader.ReadInt32();
                staffData.skillIDs[1] = reader.ReadInt32();

                // The stat array has e_pStat_Max slots, but no byte is sent for the e_pStat_Index
                // slot. That slot stays 0, and one byte fewer than the slot count is read per
                // staff member.
                staffData.addStat = new int[(int)ePlayerStat.e_pStat_Max];
                for (int j = 0; j < (int)ePlayerStat.e_pStat_Max; j++)
                {
                    if (j == (int)ePlayerStat.e_pStat_Index)
                        continue;

                    staffData.addStat[j] = reader.ReadByte();
                }

				list.Add(staffData);
            }
        }

        /// <summary>
        /// Appends staff skill log entries to data.skillLogs instead of creating a list, so the
        /// caller's loader must already hold a non-null list. A count of 0 leaves it unchanged.
        /// </summary>
        static void OnRead_A_USER_JOIN_STAFF_OP(PacketRead reader, ref Match.xStaffSkillData data)
        {
            byte staffSLCount = reader.ReadByte();
            for (int i = 0; i < staffSLCount; i++)
            {
                // Each log entry is four ints in a fixed order: ticket, skill, staff and time.
                int ticketID = reader.ReadInt32();
                int staffSkillID = reader.ReadInt32();
                int staffID = reader.ReadInt32();
                int currentTime = reader.ReadInt32();

                Match.xStaffSkillLog staffSL = new Match.xStaffSkillLog();
                staffSL.ticketID = ticketID;
                staffSL.staffSkillID = staffSkillID;
                staffSL.staffID = staffID;
                staffSL.currentTime = currentTime;

                data.skillLogs.Add(staffSL);
            }
        }

        /// <summary>
        /// Reads one team's player list. Unlike the staff reader, every stat slot up to e_pStat_Max
        /// gets a byte, including e_pStat_Index.
        /// </summary>
        static void OnRead_A_USER_JOIN_P_LIST(PacketRead reader, out List<Match.xPlayerData> list)
        {
            int playerCount = reader.ReadByte();
            list = new List<Match.xPlayerData>(playerCount);
            for (int i = 0; i < playerCount; i++)
            {
                Match.xPlayerData pData = new Match.xPlayerData();
                pData.uniqueID = reader.ReadInt32();
                pData.playerID = reader.ReadInt32();
                pData.enchant = reader.ReadByte();
                pData.skillID = reader.ReadInt32();
                pData.exp = reader.ReadInt32();
                // Any nonzero byte counts as rental, so 0 means false and 1 or 200 both mean true.
                pData.isRental = (0 < reader.ReadByte()) ? true : false;
                pData.breakValue = reader.ReadByte();
				pData.breakTeamName = reader.ReadString();
                // Stamina scaling is the only unsigned 16-bit field in the player record.
                pData.staminaScaling = reader.ReadUInt16();
                pData.condition = reader.ReadByte();
                pData.pitcher_pos = reader.ReadByte();
                pData.pitcher_idx = reader.ReadByte();
                pData.batter_pos = reader.ReadByte();
                pData.batter_idx = reader.ReadByte();

                for (int j = 0; j < (int)ePlayerStat.e_pStat_Max; ++j)
                {
                    pData.SetAddStat(j, reader.ReadByte());
                }

                pData.listEquipData = new List<Match.xEquipData>();
                // Reads exactly e_equip_max equipment slots per player, so empty slots must still
                // be present in the packet.
                for (int equipSlotIndex = 0; equipSlotIndex < (int)ePlayerEquip.e_equip_max; ++equipSlotIndex)
                {
                    // C# evaluates arguments left to right, so the int is read first and then the
                    // two bytes, matching the wire order.
                    pData.listEquipData.Add(new Match.xEquipData(reader.ReadInt32(), reader.ReadByte(), reader.ReadByte()));
                }

                list.Add(pData);
            }
        }

        /// <summary>
        /// Reads one team's substitution list of sequence number plus outgoing and incoming player
        /// IDs. It sorts with xChangeData.Compare only when there are two or more entries.
        /// </summary>
        static void OnRead_A_USER_JOIN_P_CHANGE(PacketRead reader, out List<Match.xChangeData> list)
        {
            int chCount = reader.ReadByte();
            list = new List<Match.xChangeData>(chCount);
            for (int i = 0; i < chCount; i++)
            {
                Match.xChangeData changeData = new Match.xChangeData();
                changeData.seqNO = reader.ReadInt32();
                changeData.outPlayerID = reader.ReadInt32();
                changeData.inPlayerID = reader.ReadInt32();
                list.Add(changeData);
            }

            if (1 < chCount)
            {
                list.Sort(Match.xChangeData.Compare);
            }
        }

        /// <summary>
        /// Appends synergy IDs to the existing collection without clearing it, so IDs already
        /// present are kept.
        /// </summary>
        static void OnRead_A_USER_JOIN_SYNERGY(PacketRead reader, ref Synergy.IDs data)
        {
            int synergyCount = reader.ReadByte();
            for (int i = 0; i < synergyCount; i++)
            {
                data.Add(reader.ReadInt32());
            }
        }

        /// <summary>
        /// Reads a game situation list with a byte count. Each entry is added through Happend, and
        /// the whole set is sorted once all entries are in.
        /// </summary>
        static void OnRead_A_USER_JOIN_SITUATION(PacketRead reader, out Match.GameSituation data)
        {
            int infoCount = reader.ReadByte();
            data = new Match.GameSituation(infoCount);
            for (int i = 0; i < infoCount; i++)
            {
                Match.GameSituationInfo s = new Match.GameSituationInfo();
                // Entry layout is two ints followed by nine bytes, several of them cast to enums.
                s.sequence = reader.ReadInt32();
                s.playerID = reader.ReadInt32();
                s.inning = reader.ReadByte();
                s.inningType = (Match.InningType)reader.ReadByte();
                s.situation = (Match.GameSituationType)reader.ReadByte();
                s.enchant = reader.ReadByte();
                s.limitBreak = reader.ReadByte();
                s.position = (PlayerPosition)reader.ReadByte();
                s.index = reader.ReadByte();
                s.overall = reader.ReadByte();
                s.extraValue = reader.ReadByte();

                data.Happend(s);
            }

            data.Sort();
        }

        /// <summary>
        /// Replaces the team's season records with a new list and fills it with batter records
        /// first, then pitcher records. Each section has its own byte count.
        /// </summary>
        static void OnRead_A_USER_JOIN_SEASON_RECORD(PacketRead reader, ref Match.xTeamLoadInfo team)
        {
            team.seasonRecords = new List<IRecord>(32);

            BatterRecord batterSeason = null;
            int hitterCount = reader.ReadByte();
            for (int i = 0; i < hitterCount; i++)
            {
                int batterID = reader.ReadInt32();

                // The player ID is passed as both of the first two constructor arguments, and the
                // team ID comes from the loader, so it must be set before this call.
                batterSeason = new BatterRecord(batterID, batterID, team.teamID);

                for (int j = 0; j < (int)BatterRecord.Type.RecordMax; ++j)
                    batterSeason[j] = reader.ReadInt16();

                team.seasonRecords.Add(batterSeason);
            }

            PitcherRecord pitcherSeason = null;
            int pitcherCount = reader.ReadByte();
            for (int i = 0; i < pitcherCount; i++)
            {
                int pitcherID = reader.ReadInt32();

                pitcherSeason = new PitcherRecord(pitcherID, pitcherID, team.teamID);

                for (int j = 0; j < (int)PitcherRecord.Type.RecordMax; ++j)
                    pitcherSeason[j] = reader.ReadInt16();

                team.seasonRecords.Add(pitcherSeason);
            }
        }

        /// <summary>
        /// The stadium ID is read before the null check, so the reader advances by four bytes even
        /// when there is no team to store it on.
        /// </summary>
        static void OnRead_A_USER_JOIN_OCCUPY(PacketRead reader, ref Match.xTeamLoadData team)
        {
            int occupyStadiumID = reader.ReadInt32();

            if (team != null)
            {
                team.occupyStadiumID = occupyStadiumID;
            }
        }

        /// <summary>
        /// Handles a match re-creation: it releases the same R_USER_JOIN lock, shows the waiting
        /// indicator, and swaps in the new match ID while keeping the stored IP and port.
        /// </summary>
        static public Result OnRecv_E_MATCH_RECREATE(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE_AX.R_USER_JOIN);

            WaitingUI.Active(true, true);

            uint matchID = reader.ReadUInt32();
            // Reuses the current net address and port from versusMgr, so only the match ID
            // changes.
            versusMgr.SetMatchInfo(matchID, versusMgr.matchNetIP, versusMgr.matchNetPort);

            return Result.OK;
        }

        /// <summary>
        /// Reads exactly two user entries, the two match slots, and pushes each status into
        /// versusMgr by user key. A watcher count and entries follow.
        /// </summary>
        public static Result OnRecv_E_PLAYER_STATUS(PacketRead reader)
		{
			byte btResultCode = reader.ReadByte();		// 결과값
            byte btBoolInviteSuccessive = reader.ReadByte();  // 초대하기를 통해온 정보인지 여부
            // The player slot count is fixed at two, so this packet always carries two key and
            // status pairs before the watcher section.
            for(int i = 0; i < 2; ++i)
			{
				int nUserKey = reader.ReadInt32();              // user code
                byte btUserStatus = reader.ReadByte();
				versusMgr.UpdateUserStatus(nUserKey, (Match.MatchPlayerStatus)btUserStatus);
			}

            byte watcherCnt = reader.ReadByte();
            for(int i = 0; i < watcherCnt; ++i)
            {
                int nMemberKey = reader.ReadInt32();
                byte btUserStatus = reader.ReadByte();
            }

            return Result.OK;
        }

        /// <summary>
        /// Sets the local match status before building the packet, so the local state changes even
        /// when SendPacketAx fails and Failed is returned.
        /// </summary>
        public static Result OnSend_N_MATCH_STATUS(Match.MatchStatus matchStatusType)
        {
			versusMgr.SetMatchStatus(matchStatusType);
			
			PacketWriter packet = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_STATUS, PACKET_ENCRYPT_TYPE.pET_NONE);
			packet.Serialize((byte)matchStatusType);
			return packet.SendPacketAx() ? Result.OK : Result.Failed;
		}

        /// <summary>
        /// Only Buff and Ready update versusMgr. Any other status is just logged and returned
        /// through the out parameter for the caller to handle.
        /// </summary>
        public static Result OnRecv_E_MATCH_STATUS(PacketRead reader, out Match.MatchStatus status)
        {
            status = (Match.MatchStatus)reader.ReadByte();

            Debug.LogWarningFormat("E_MATCH_STATUS {0}", status);

            switch (status)
            {
                case Match.MatchStatus.Buff:
                    {
                        versusMgr.SetMatchStatus(Match.MatchStatus.Buff);
                    }
                    break;
                case Match.MatchStatus.Ready:
                    {
                        versusMgr.SetMatchStatus(Match.MatchStatus.Ready);
                    }
                    break;
            }

            return Result.OK;
        }

        /// <summary>
        /// Switches the local status to Buff, then sends a packet with no body.
        /// </summary>
        static public Result OnSend_N_MATCH_BUFFITEM()
        {
            versusMgr.SetMatchStatus(Match.MatchStatus.Buff);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_BUFFITEM, PACKET_ENCRYPT_TYPE.pET_NONE);
            return packet.SendPacketAx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Returns both values through out parameters. The handler itself stores nothing.
        /// </summary>
        static public Result OnRecv_E_MATCH_LATENCY(PacketRead reader, out uint uTime, out uint uLatencyGap)
        {
            uTime = reader.ReadUInt32();
            uLatencyGap = reader.ReadUInt32();					// 두개의 userRttGab 차이 값
			return Result.OK;
        }

        /// <summary>
        /// Sends the given time value as the only field.
        /// </summary>
        static public Result OnSend_N_MATCH_LATENCY(uint uTime)
        {
			PacketWriter packet = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_LATENCY, PACKET_ENCRYPT_TYPE.pET_NONE);
			packet.Serialize(uTime);
			return packet.SendPacketAx() ? Result.OK : Result.Failed;
        }

		/// <summary>
		/// Reads the final result of a versus match, rebuilds a GameLoader and GameReward from it,
		/// fills info, moves versusMgr to MatchResult and disconnects from ASERVER. The team
		/// lookups further down need the team manager from the join to still hold both teams.
		/// </summary>
		static public Result OnRecv_E_MATCH_GAME_RESULT(PacketRead reader, ref VersusMatchResult info)
		{
			Debug.LogFormat("Recv - {0}", PROTOCOL_TYPE_AX.E_MATCH_GAME_RESULT);
			byte btNoneResult = reader.ReadByte();
			byte btPlayType = reader.ReadByte();
			byte btStadiumType = reader.ReadByte();
			byte btMatchType = reader.ReadByte();
			byte btMatchRule = reader.ReadByte();
			byte btResultCode = reader.ReadByte();		// 결과값

			// 실제 받는 정보는 관전자 여부 -> PlayType 설정
			Versus.eModeType modeType = Utility.GetModeType(btMatchType, btMatchRule, btStadiumType);
			Match.PlayType playType = Match.PlayType.Play;

			// A play type byte of 1 marks a spectator: Action maps to Watch and Simulation to
			// WatchSimul, while any other mode keeps the default Play.
			if (btPlayType == 1)
			{
				switch (modeType)
				{
					case Versus.eModeType.Action : playType = Match.PlayType.Watch; break;
					case Versus.eModeType.Simulation : playType = Match.PlayType.WatchSimul; break;
					default : break;
				}
			}
			else
			{
				playType = Utility.GetPlayType(btMatchType);
			}

			// The bottom inning score byte comes before the top one on the wire.
			int nBottomInningScore = reader.ReadByte();
			int nTopInningScore = reader.ReadByte();
			byte btGameInningType = reader.ReadByte();
			byte btGameInning = reader.ReadByte();		// 현재 이닝
			int nCurrentRank = reader.ReadInt32();			// 현재 순위
			int nSeasonPoint = reader.ReadInt32();			// 시즌 점수
			int nSuccessive = reader.ReadInt32();			// 연승 횟수
			// The three buff rates are passed together to AddRewardPoint once the reward object
			// exists.
			int buff_item_rate     = reader.ReadInt32();    //! 아이템 기회
			int buff_money_rate    = reader.ReadInt32();    //! 게임머니 기회
			int buff_event_rate    = reader.ReadInt32();    //! 이벤트 기회
			// The pick ID and count go to SetPickItem, and the two pick rates that follow go to
			// SetEventRate.
			int pro_item_pick_id = reader.ReadInt32();	// 추첨 아이템 ID
			int pro_item_pick_count = reader.ReadInt32();	//! 추첨 아이템 수
			int pro_bonus_item_pick_rate = reader.ReadInt32();
			int pro_item_pick_rate = reader.ReadInt32();
			
            Match.DataManager matchMgr = versusMgr.matchDataMgr;
            Match.GameLoader gameReload = new Match.GameLoader();
			gameReload.isNetMode = true;
			gameReload.isContinue = true;
			gameReload.playType = playType;

			gameReload.homeTeamInfo.teamID = matchMgr.homeTeamID;
			// User IDs come from the team manager, not the packet, so homeTeam and awayTeam must
			// be non-null from the earlier join.
			gameReload.homeTeamInfo.userID = matchMgr.teamMgr.homeTeam.userCode;
			
			gameReload.awayTeamInfo.teamID = matchMgr.awayTeamID;
			gameReload.awayTeamInfo.userID = matchMgr.teamMgr.awayTeam.userCode;

            gameReload.playInning = btGameInning;
            gameReload.playInningType = (Match.InningType)btGameInningType;
            {
                // The inning score count is a 16-bit value. Top half scores go to the away team,
                // Bottom half to the home team, and any other inning type is read and dropped.
                int count = reader.ReadInt16();
                for (int i = 0; i < count; i++)
                {
                    int boardIndex = reader.ReadByte();
                    int inningType = reader.ReadByte();
                    int score = reader.ReadInt16();
                    switch ((Match.InningType)inningType)
                    {
                        case Match.InningType.Top: gameReload.awayTeamInfo.inningScore.Add(new Match.xInningScore(boardIndex, score)); break;
                        case Match.InningType.Bottom: gameReload.homeTeamInfo.inningScore.Add(new Match.xInningScore(boardIndex, score)); break;
                    }
                }
            }

            // away info
            OnRead_E_MATCH_GAME_RESULT_P_LIST(reader, out gameReload.awayTeamInfo.players);
            // home info
            OnRead_E_MATCH_GAME_RESULT_P_LIST(reader, out gameReload.homeTeamInfo.players);

            // away info
            OnRead_E_MATCH_GAME_RESULT_CHANGE_LIST(reader, out gameReload.awayTeamInfo.changeDatas);
            // home info
            OnRead_E_MATCH_GAME_RESULT_CHANGE_LIST(reader, out gameReload.homeTeamInfo.changeDatas);
			
            // home info
            OnRead_E_MATCH_GAME_RESULT_RECORD(reader, out gameReload.homeTeamInfo.pitcherRecords);
            // Record sections come home first and then away, each pitcher then batter, which
            // reverses the away-first order of the player and change lists.
            OnRead_E_MATCH_GAME_RESULT_RECORD(reader, out gameReload.homeTeamInfo.batterRecords);
            // away info
            OnRead_E_MATCH_GAME_RESULT_RECORD(reader, out gameReload.awayTeamInfo.pitcherRecords);
            OnRead_E_MATCH_GAME_RESULT_RECORD(reader, out gameReload.awayTeamInfo.batterRecords);

			// Win, lose and save pitcher IDs are three ints read straight after the records.
			gameReload.winPitcherID = reader.ReadInt32();
			gameReload.losePitcherID = reader.ReadInt32();
			gameReload.savePitcherID = reader.ReadInt32();

            // The byte count sizes the player experience list before the loop fills it.
            byte btCount = reader.ReadByte();
            Match.GameReward reward = new Match.GameReward();
            reward.SetPickItem(pro_item_pick_id, pro_item_pick_count);
            reward.SetEventRate(pro_bonus_item_pick_rate, pro_item_pick_rate);
            reward.AddRewardPoint(buff_item_rate, buff_money_rate, buff_event_rate);
            reward.NewPlayerExp(btCount);
			for (int i = 0; i < btCount; i++)
			{
				int playerCode = reader.ReadInt32();
				byte enchant = reader.ReadByte();
				int exp = reader.ReadInt32();
                int point = reader.ReadInt32();

                // Entries whose card is not found are still fully read, which keeps the reader
                // aligned, but they change nothing.
                PlayerBase player = Manage.Utility.FindPlayerCard(playerCode);
                if (player != null)
                {
                    // The gain is the new total minus the stored total. With a stored 120 and a
                    // received 150, addExp is 30 and a reward entry is added; with 150 again it is
                    // 0 and only the totals are overwritten.
                    int addExp = exp - player.trainingEXP;
                    player.trainingEXP = exp;
                    player.trainingPoint = point;

                    if (0 < addExp)
                    {
                        reward.AddPlayerExp(player, addExp, player.trainingEXP, enchant);
                    }
                }
			}

            OnRead_E_MATCH_GAME_RESULT_SITUATION(reader, out gameReload.gameSituation);
			
			// matchTime
			double recordedTime = reader.ReadDouble();
            double playtime = reader.ReadDouble();
            // This inning byte is stored as the match inning on the versus set info, separate from
            // the current inning read earlier.
            byte btInning = reader.ReadByte();
            byte btRewardItemCnt = reader.ReadByte();
            reward.NewDecoItems(btRewardItemCnt);
            for (int i = 0; i < btRewardItemCnt; i++)
			{
				// 아이템 정보
				int nItemClsID = reader.ReadInt32();		// 아이템 ID
				int nRewardValue = reader.ReadInt32();			// 아이템 수량
				reward.AddDecoItem(nItemClsID, nRewardValue);
			}

            // 2017/02/14 스페셜 스카우트 관련
            byte type = reader.ReadByte(); // 타입
            // The remaining token count goes to the draft manager at once. The remaining time
            // drives both the notice flag and the push below.
            int rt_time = reader.ReadInt32(); // 남은시간
            int rt_token = reader.ReadInt32(); // 남은토큰
            draftMgr.SetRemainToken(rt_token);

            // Each flag is true only when its value is positive, so a time of 0 turns off the time
            // notice and schedules no push.
            reward.SetDraftNoti(type > 0, rt_time > 0);

            if (rt_time > 0)
            {
                Singleton<Garlania.Wrapper.LocalPush>.Inst.SendDraftPush(rt_time, Garlania.Wrapper.LocalPush.LocalPushID.Draft_ObtainMax);
            }

            // 2017/09/01 연승깨기 보상
            int winStreakEventItemID = reader.ReadInt32();
            int winStreakEventItemCount = reader.ReadInt32();
            int stopWinStreakEventItemID = reader.ReadInt32();
            int stopWinStreakEventItemCount = reader.ReadInt32();
            // Win, lose and draw counts are always read, but only the Survival mode branch below
            // stores them.
            int nWinCount = reader.ReadInt32();
            int nLoseCount = reader.ReadInt32();
            int nDrawCount = reader.ReadInt32();

            reward.winStreakItemID = winStreakEventItemID;
            reward.winStreakItemCount = winStreakEventItemCount;
            reward.stopWinStreakItemID = stopWinStreakEventItemID;
            reward.stopWinStreakCount = stopWinStreakEventItemCount;

			info.rewardInfo = reward;

			VersusInfo vsInfo = versusMgr.GetVersusInfo(modeType);
			if (vsInfo != null)
			{
				// When no versus info exists for the mode, the mode type, rank, points, streak and
				// counts are all left unchanged.
				versusMgr.SetModeType(modeType);					// matchType
				vsInfo.setInfo.btVersusType = btMatchType;
				vsInfo.setInfo.btMatchInning = btInning;
				// The current rank is copied to the previous record before being overwritten, so
				// both the old and new rank stay available.
				vsInfo.rateInfo.prevRankRecord.userRank = vsInfo.rateInfo.currRankRecord.userRank;
				vsInfo.rateInfo.currRankRecord.userRank = nCurrentRank;
				vsInfo.rateInfo.currSeasonCurrPoint = nSeasonPoint;
				vsInfo.rateInfo.nNowSuccessiveCount = nSuccessive;
                vsInfo.noneResult = btNoneResult;

                if (modeType == Versus.eModeType.Survival)
				{
					vsInfo.rateInfo.nWinCount = nWinCount;
					vsInfo.rateInfo.nDrawCount = nDrawCount;
					vsInfo.rateInfo.nLoseCount = nLoseCount;
				}
			}

            // Collection checking sees the finished reward before it is copied into the match
            // manager.
            Singleton<CollectionManager>.Inst.CheckingCard(reward);
            // ApplyMatchResult runs only after all records, scores and situations are filled in.
            gameReload.ApplyMatchResult(matchMgr);

            reward.CopyTo(matchMgr.gameReward);
			info.result = btResultCode;
			info.vsInfo = vsInfo;
			info.SetPlayTime(recordedTime, playtime);
			Debug.LogWarningFormat("Reguler Season : playTime minute {0}", info.playTime.TotalMinutes);
			// Enemy key and streak come from the match manager's enemy team info, not from this
			// packet.
			info.enemyUserKey = versusMgr.matchDataMgr.enemyTeamInfo.userCode;
			info.enemyWinSteak = versusMgr.matchDataMgr.enemyTeamInfo.userInfo.nowSuccessive;
			versusMgr.OnStatus(Versus.eStatus.MatchResult);

            // The ASERVER connection is closed only after info and versusMgr are updated.
            netMgr.Disconnect(SERVER_TYPE.ASERVER);

            return Result.OK;
        }

        /// <summary>
        /// A lighter player record than the join version: the one int read serves as both unique ID
        /// and player ID, and no stats or equipment follow.
        /// </summary>
        static void OnRead_E_MATCH_GAME_RESULT_P_LIST(PacketRead reader, out List<Match.xPlayerData> list)
        {
            int pCount = reader.ReadByte();
            list = new List<Match.xPlayerData>(pCount);
            for (int i = 0; i < pCount; i++)
            {
                Match.xPlayerData pData = new Match.xPlayerData();
                pData.uniqueID = pData.playerID = reader.ReadInt32();
                pData.enchant = reader.ReadByte();
                pData.breakValue = reader.ReadByte();
                pData.exp = reader.ReadInt32();
                pData.pitcher_pos = reader.ReadByte();
                pData.pitcher_idx = reader.ReadByte();
                pData.batter_pos = reader.ReadByte();
                pData.batter_idx = reader.ReadByte();
                list.Add(pData);
            }
        }

        /// <summary>
        /// Same substitution layout and sort rule as the join reader.
        /// </summary>
        static void OnRead_E_MATCH_GAME_RESULT_CHANGE_LIST(PacketRead reader, out List<Match.xChangeData> list)
        {
            int chCount = reader.ReadByte();
            list = new List<Match.xChangeData>(chCount);
            for (int i = 0; i < chCount; i++)
            {
                Match.xChangeData changeData = new Match.xChangeData();
                changeData.seqNO = reader.ReadInt32();
                changeData.outPlayerID = reader.ReadInt32();
                changeData.inPlayerID = reader.ReadInt32();
                list.Add(changeData);
            }

            if (1 < chCount)
            {
                list.Sort(Match.xChangeData.Compare);
            }
        }

        /// <summary>
        /// Each record is a player ID plus a one-byte type and a one-byte value, with a zeroed
        /// constructor overwritten field by field.
        /// </summary>
        static void OnRead_E_MATCH_GAME_RESULT_RECORD(PacketRead reader, out List<Match.xPlayerRecord> list)
        {
            int RecordCount = reader.ReadByte();
            list = new List<Match.xPlayerRecord>(RecordCount);
            for (int i = 0; i < RecordCount; i++)
            {
                Match.xPlayerRecord playerRecord = new Match.xPlayerRecord(0, 0, 0);
                playerRecord.playerID = reader.ReadInt32();
                playerRecord.recordType = reader.ReadByte();
                playerRecord.recordValue = reader.ReadByte();
                list.Add(playerRecord);
            }
        }

        /// <summary>
        /// Uses the same entry layout as OnRead_A_USER_JOIN_SITUATION, with entries added one by
        /// one and sorted at the end.
        /// </summary>
        static void OnRead_E_MATCH_GAME_RESULT_SITUATION(PacketRead reader, out Match.GameSituation data)
        {
            int infoCount = reader.ReadByte();
            data = new Match.GameSituation(infoCount);
            for (int i = 0; i < infoCount; i++)
            {
                Match.GameSituationInfo s = new Match.GameSituationInfo();
                s.sequence = reader.ReadInt32();
                s.playerID = reader.ReadInt32();
                s.inning = reader.ReadByte();
                s.inningType = (Match.InningType)reader.ReadByte();
                s.situation = (Match.GameSituationType)reader.ReadByte();
                s.enchant = reader.ReadByte();
                s.limitBreak = reader.ReadByte();
                s.position = (PlayerPosition)reader.ReadByte();
                s.index = reader.ReadByte();
                s.overall = reader.ReadByte();
                s.extraValue = reader.ReadByte();

                data.Happend(s);
            }

            data.Sort();
        }
        #endregion

        #region Club
        /// <summary>
        /// Holds a club search result list together with two counts.
        /// </summary>
        public class SearchResultInfo
        {
            public List<Club.ClubSearch> lstSearch = null;
            public int joinSendCount = 0;
            public int inviteColunt = 0;
        }

        /// <summary>
        /// Club money and experience totals along with accumulated and daily donation amounts.
        /// </summary>
        public class ClubDonateInfo
        {
            public long clubMoney = 0;
            public long clubExp = 0;
            public long donateAccPoint = 0;
            public long donateAccCash = 0;
            public int donateDailyPoint = 0;
            public int donateDailyCash = 0;
        }

        /// <summary>
        /// What one donation spent and what it gave back to the club.
        /// </summary>
        public class ClubDonateRewardInfo
        {
            public int usePoint = 0;
            public int useCash = 0;
            public int rewardClubPoint = 0;
            public int rewardClubExp = 0;
        }

        /// <summary>
        /// The top ranking list plus this club's own ranking.
        /// </summary>
        public class Top100Info
        {
            public List<Club.ClubRank> lstRank;
            public int myClubRanking = 0;
        }

        /// <summary>
        /// One member's weekly record, with its date held in a nested DayInfo.
        /// </summary>
        public class MemberWeeklyInfo
        {
            /// <summary>
            /// Packs a calendar date into one int of the form YYYYMMDD, and the year, month and day
            /// are split out by integer division and remainder.
            /// </summary>
            public class DayInfo
            {
                public int date { get; set; }
                public int year { get { return date / 10000; } }
                public int month { get { return (date % 10000) / 100; } }
                /// <summary>
                /// Since 10000 is a multiple of 100, taking the remainder by 10000 first still
                /// leaves the last two digits as the day.
                /// </summary>
                public int day { get { return (date % 10000) % 100; } }
                /// <summary>
                /// DateTime throws ArgumentOutOfRangeException when the split fields do not form a
                /// valid date, such as a month of 0 or 13.
                /// </summary>
                public DateTime dateTime { get { return new DateTime(year, month, day); } }

                public void SetDate(int _date) { date = _date; }
            }

            /// <summary>
            /// Setting dateIndex stores the packed value and builds a DateTime from it, so an
            /// invalid packed date throws as soon as it is set.
            /// </summary>
            public int dateIndex { set { dayInfo.SetDate(value); DateTime dateTime = new DateTime(dayInfo.year, dayInfo.month, dayInfo.day); } }
            public DateTime dateTime { get { return dayInfo.dateTime; } }
            /// <summary>
            /// The weekday is derived from dayInfo each time it is read, so it tracks later date
            /// changes.
            /// </summary>
            public DayOfWeek dayOfWeek { get { return dateTime.DayOfWeek; } }

            public DayInfo dayInfo = new DayInfo();
            public int weekNo;      // 주차
            public long accExp;     // 주간누적 경험치
            public long donate;     // 기부하기
        }
        /// <summary>
        /// Groups one member's weekly records into the current week and everything else, using the
        /// week number given at construction.
        /// </summary>
        public class MemberWeeklyInfos
        {
            public int weekNo;      // 주차

            public Club.User user;
            public List<MemberWeeklyInfo> currWeeklyInfo;
            public List<MemberWeeklyInfo> prevWeeklyInfo;

            /// <summary>
            /// Both lists and the user object are created here, so AddData can add without null
            /// checks.
            /// </summary>
            public MemberWeeklyInfos(int _weekNo)
            {
                weekNo = _weekNo;
                user = new Club.User();
                currWeeklyInfo = new List<MemberWeeklyInfo>();
                prevWeeklyInfo = new List<MemberWeeklyInfo>();
            }

            /// <summary>
            /// A null info is ignored. A matching week number goes to currWeeklyInfo, and any other
            /// week, earlier or later, goes to prevWeeklyInfo.
            /// </summary>
            public void AddData(MemberWeeklyInfo info)
            {
                if (info == null)
                    return;

                if (weekNo == info.weekNo)
                {
                    currWeeklyInfo.Add(info);
                }
                else
                {
                    prevWeeklyInfo.Add(info);
                }
            }
        }

        /// <summary>
        /// A club key paired with its member list.
        /// </summary>
        public class MemberListInfo
        {
            public int clubKey = 0;
            public List<Club.User> users = null;
        }

        /// <summary>
        /// A stadium occupation bid: the club, week, stadium and club money spent and left over.
        /// </summary>
        public class OccupyRegistInfo
        {
            public int clubKey = 0;
            public int weeklyNo = 0;
            public int submitStadiumID = 0;
            public int useClubMoney = 0;
            public long remainClubMoney = 0;
        }

        /// <summary>
        /// Amounts spent in gold, cash and club money, with the balance left in each.
        /// </summary>
        public class UseMoneyInfo
        {
            public int useGold = 0;
            public int useCash = 0;
            public int useClubMoney = 0;
            public long remainGold = 0;
            public long remainCash = 0;
            public long remainClubMoney = 0;
        }


        /// <summary>
        /// Occupation result data in three parts: the occupation outcome, the club ranking reward
        /// and the user ranking reward.
        /// </summary>
        public class OccupyReward
        {
            public bool isRecv = false;

            public int clubKey = 0;
            public int turningCount = 0;
            public int occupiedClubKey = 0;
            public bool isOccupy = false;
            public int staidumID = 0;
            public int successive = 0;
            public List<ItemUnit> occupyReward = null;

            public int clubRank = 0;
            public long clubPoint = 0;
            public List<ItemUnit> clubRankReward = null;

            public long userPoint = 0;
            public int userRank = 0;
            public List<ItemUnit> userReward = null;

            /// <summary>
            /// The constructor creates all three reward lists, so callers can add items without
            /// null checks.
            /// </summary>
            public OccupyReward()
            {
                isRecv = false;

                occupiedClubKey = 0;
                clubRank = 0;
                staidumID = 0;
                userRank = 0;
                userPoint = 0;
                successive = 0;

                occupyReward = new List<ItemUnit>();
                userReward = new List<ItemUnit>();
                clubRankReward = new List<ItemUnit>();
            }

            /// <summary>
            /// Compares the current club's key with the occupying club's key, and returns false
            /// when there is no current club.
            /// </summary>
            public bool IsMyClubOccupied()
            {
                if (clubMgr.clubBase == null)
                    return false;

                return (clubMgr.clubBase.clubKey == occupiedClubKey);
            }
        }
        #endregion
    }
}
