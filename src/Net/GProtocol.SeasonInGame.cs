/*
 * Builds and parses the client-server packets for season play: reporting the all-star game result,
 * in-game turn, inning, substitution and staff skill updates, and the home run derby flow. Request
 * senders for R_ protocols take a per-protocol lock with Packet.Lock and return Result.Locked if
 * it is already held; the matching OnRecv_A_ handler releases that lock as its first statement, so
 * any reply, successful or not, frees the next request. N_ senders skip the lock. Several senders
 * show WaitingUI, and their reply handlers hide it right after unlocking. Each handler reads a
 * leading result byte and applies its body to shared managers such as seasonMgr, sHRDerbyMgr and
 * userBase, so every field must be read in the same order and width the peer writes it.
 */
using Garlania.Wrapper;
using Match;
using Season;
using System.Collections.Generic;
using UnityEngine;

namespace Net
{
    public static partial class GProtocol
    {
        #region Allstar
        /// <summary>
        /// Reports the finished all-star game. If the pennant-race match is missing or has not
        /// reached round end, it returns Result(0, 1001) before taking the lock, so that path
        /// leaves no lock or wait screen behind. The body is home team, away team (both passed
        /// through ConvertToSeasonTeamID), home score, away score and the MVP subID.
        /// </summary>
        public static Result OnSend_R_SEASON_ALLSTAR_END()
        {
            if (seasonMgr.pennantRace == null || seasonMgr.pennantRace.matchPlaying == null ||
                !seasonMgr.pennantRace.matchPlaying.IsRoundEnd())
            {
                Debug.LogError("!!!--ERROR--!!!");
                return new Result(0, 1001);// info invalid
            }
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_ALLSTAR_END) == false)
                return Result.Locked;

            WaitingUI.Active(true, true, null);

            var pw = Singleton<Net.NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_SEASON_ALLSTAR_END, PACKET_ENCRYPT_TYPE.pET_NONE);
            // mvpID stays 0 unless the match MVP belongs to the user's all-star team, so an MVP
            // from the other side is sent as 0.
            int mvpID = 0;
            var pennant = seasonMgr.pennantRace.matchPlaying;
            if (pennant.mvpRecord != null &&
                pennant.mvpRecord.teamID == seasonMgr.userAllStarTeamID)
            {
                mvpID = pennant.mvpRecord.subID;
            }
            var matchPlay = seasonMgr.GetUserMatchPlay();
            // The five fields are written only when the user's match result is valid.
            if (matchPlay.matchResult.isValid)
            {
                pw.Serialize(seasonMgr.ConvertToSeasonTeamID(matchPlay.matchInfo.homeTeamID));
                pw.Serialize(seasonMgr.ConvertToSeasonTeamID(matchPlay.matchInfo.awayTeamID));
                // Scores travel as 16-bit unsigned values, for example a home score of 7 is
                // written as ushort 7.
                pw.Serialize((ushort)matchPlay.matchResult.homeScore);
                pw.Serialize((ushort)matchPlay.matchResult.awayScore);
                pw.Serialize(mvpID);
            }
            else
            {
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
            }
            // Only the outcome of SendPacketEx decides OK or Failed here; the lock and WaitingUI
            // stay active until the reply handler runs.
            return pw.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Parses the all-star result reply into info and a new GameReward, then updates user
        /// points, the card collection, the season all-star index, action point and status. The
        /// wire order is result byte, all-star index, match result, seven 32-bit tick and point
        /// values, a 64-bit total point, action point, player rows, item rows, play and load
        /// seconds as doubles, deco rows, and finally the draft token block. A nonzero result reads
        /// nothing more.
        /// </summary>
        public static Result OnRecv_A_SEASON_ALLSTAR_END(Net.PacketRead reader, ref SeasonMatchResult info)
        {
            // Unlocking and hiding the wait screen happen before the result byte is checked, so an
            // error reply also releases the request.
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_ALLSTAR_END);
            WaitingUI.Active(false, true, null);

            byte result = reader.ReadByte();
            if (result == 0)
            {
                byte allstarIndex = reader.ReadByte();
                byte matchResult = reader.ReadByte();
                ConditionState condition;
                ushort scaling;
                int seasonTick;
                int eventTick;
                int pointTick;
                int rewardPoint;
                int rewardPointEx;
                int pointExTick;
                int actionTick;

                // reward collects everything parsed below and is attached to info only after the
                // deco rows are read.
                var reward = new GameReward();

                {
                    // These seven values are read together but only handed to reward after
                    // playerCount is known, because NewPlayerExp must run first.
                    seasonTick = reader.ReadInt32();
                    eventTick = reader.ReadInt32();
                    pointTick = reader.ReadInt32();
                    rewardPoint = reader.ReadInt32();
                    rewardPointEx = reader.ReadInt32();
                    pointExTick = reader.ReadInt32();
                    actionTick = reader.ReadInt32();
                }
                long totalPoint = reader.ReadInt64();
                {
                    int actionPoint = reader.ReadInt32();
                    byte playerCount = reader.ReadByte();
                    // The player exp list is prepared for playerCount entries before any
                    // AddPlayerExp call in the loop.
                    reward.NewPlayerExp(playerCount);
                    reward.SetEventRate(seasonTick, eventTick);
                    reward.AddRewardPoint(pointTick, rewardPoint, 0);
                    reward.AddRewardPointEx(pointExTick, rewardPointEx);
                    reward.AddActionPoint(actionTick);
                    for (int i = 0; i < playerCount; ++i)
                    {
                        int playerID = reader.ReadInt32();
                        int expGrade = reader.ReadByte();
                        condition = (ConditionState)reader.ReadByte();
                        scaling = reader.ReadUInt16();
                        int trainingPoint = reader.ReadInt32();
                        int trainingEXP = reader.ReadInt32();
                        // A row whose card is not found locally is still read in full, which keeps
                        // the stream aligned for the next row, but nothing from it is applied.
                        var player = Manage.Utility.FindPlayerCard(playerID);
                        if (player != null)
                        {
                            // The gain is taken before trainingEXP is overwritten: a local 1200
                            // and a server 1450 give 250 exp in the reward. When the server value
                            // is equal or lower, no exp entry is added, but condition, stamina
                            // scaling and training values are still replaced.
                            int addExp = (trainingEXP - player.trainingEXP);
                            player.condition = condition;
                            player.staminaScaling = scaling;
                            player.trainingEXP = trainingEXP;
                            player.trainingPoint = trainingPoint;
                            if (addExp > 0)
                                reward.AddPlayerExp(player, addExp, player.trainingEXP, expGrade);
                        }
                    }
                    byte itemCount = reader.ReadByte();
                    for (int i = 0; i < itemCount; ++i)
                    {
                        int itemType = reader.ReadByte();
                        int itemNo = reader.ReadInt32();
                        int itemCnt = reader.ReadInt32();

                        // Item types other than 0 and 1 are read and dropped, so unknown types do
                        // not break parsing.
                        switch (itemType)
                        {
                            case 0: reward.SetPickItem(itemNo, itemCnt); break;
                            case 1: reward.SetComboItem(itemNo, itemCnt); break;
                        }
                    }
                    double playSeconds = reader.ReadDouble();
                    double loadSeconds = reader.ReadDouble();
                    info.result = matchResult;
                    info.SetPlayTime(playSeconds, loadSeconds);
                    Debug.LogWarningFormat("Reguler Season : playTime minute {0}", info.playTime.TotalMinutes);

                    byte decoCount = reader.ReadByte();
                    // Deco items follow the same pattern as player exp: size the list first, then
                    // add each row.
                    reward.NewDecoItems(decoCount);
                    for (int i = 0; i < decoCount; ++i)
                    {
                        int decoID = reader.ReadInt32();
                        int decoCnt = reader.ReadInt32();
                        reward.AddDecoItem(decoID, decoCnt);
                    }
                    info.rewardInfo = reward;

                    // The user's match play is told about the reward only when it exists; the rest
                    // of the update runs either way.
                    MatchPlay match = seasonMgr.GetUserMatchPlay();
                    if (match != null)
                    {
                        match.OnMatchReward(reward);
                    }

                    // These calls update user and season state from the parsed values, ending with
                    // the MatchResult status.
                    userBase.InitPrevExchange();
                    userBase.Point_Change(totalPoint);
                    collectionMgr.CheckingCard(reward);
                    seasonMgr.SetAllStar(allstarIndex);
                    seasonMgr.SetActionPoint(actionPoint);
                    seasonMgr.OnStatus(SeasonStatus.MatchResult);
                    // resumeInfo is emptied here; the turn-end and inning-change paths fill it
                    // while a game is running.
                    seasonMgr.resumeInfo.Clear();

                    //  [EYE_REQ_DRAFT_EVENT]
                    {
                        // The draft token block is the last part of this reply and must stay after
                        // the deco rows.
                        byte remain_draft_token = reader.ReadByte();
                        int obtain_draft_token = reader.ReadInt32();
                        int draft_token_max = reader.ReadInt32();

                        // 남은 스카우트 토큰 정보 설정.
                        draftMgr.SetRemainToken(draft_token_max);

                        // Both flags come from counts, for example remain 2 and obtain 0 give
                        // (true, false).
                        reward.SetDraftNoti(remain_draft_token > 0, obtain_draft_token > 0);

                        // 스카우트 토큰 최대치를 초과했으면 스카우트 토큰 최대치 보유 Push 등록.
                        if (obtain_draft_token > 0)
                        {
                            Singleton<LocalPush>.Inst.SendDraftPush(obtain_draft_token, LocalPush.LocalPushID.Draft_ObtainMax);
                        }
                    }
                }
            }

            // The result byte is returned as is, whether the body was parsed or skipped.
            return new Result(result);
        }
        #endregion

        #region Ingame
        /// <summary>
        /// Tells the server the all-star game is skipped, with an empty body and no lock. The local
        /// all-star index moves up by one before the send result is known, so it advances even if
        /// SendPacketEx fails.
        /// </summary>
        public static Result OnSend_N_SEASON_ALLSTAR_SKIP()
        {
            var pw = netMgr.PacketEx(PROTOCOL_TYPE.N_SEASON_ALLSTAR_SKIP, PACKET_ENCRYPT_TYPE.pET_NONE);
            seasonMgr.SetAllStar(seasonMgr.seasonInfo.allStarIndex + 1);
            return pw.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Sends an AES-encrypted snapshot of the current turn. A null gKeeper returns Result(0,
        /// 1001) before any packet is built. Only after a successful send does it store inning and
        /// score in resumeInfo, write the logs and reset gKeeper; on failure gKeeper keeps its
        /// collected records.
        /// </summary>
        public static Result OnSend_N_SEASON_INGAME_TURNEND(GameKeeper gKeeper)
        {
            if (gKeeper == null)
            {
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
                return new Result(0, 1001);
            }
            var pw = Singleton<Net.NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.N_SEASON_INGAME_TURNEND, PACKET_ENCRYPT_TYPE.pET_AES);
            // The header fields are play type as a byte followed by inning score, pitcher stamina,
            // pitch count, batter index and the out, strike and ball counts, each in its own type.
            pw.Serialize((byte)gKeeper.gameMgr.playType);
            pw.Serialize(gKeeper.playInningScore);
            pw.Serialize(gKeeper.pitcherStamina);
            pw.Serialize(gKeeper.pitchCount);
            pw.Serialize(gKeeper.batterIndex);
            pw.Serialize(gKeeper.outCount);
            pw.Serialize(gKeeper.strikeCount);
            pw.Serialize(gKeeper.ballCount);

            // Four record blocks in fixed order: home pitchers, home batters, away pitchers, away
            // batters.
            OnPack_N_SEASON_INGAME_RECORD(pw, gKeeper.homeTeamData.pitcherRecords);
            OnPack_N_SEASON_INGAME_RECORD(pw, gKeeper.homeTeamData.batterRecords);
            OnPack_N_SEASON_INGAME_RECORD(pw, gKeeper.awayTeamData.pitcherRecords);
            OnPack_N_SEASON_INGAME_RECORD(pw, gKeeper.awayTeamData.batterRecords);
            // A streak block is written for each side whose team is marked isMyTeam, so there are
            // zero, one or two blocks depending on those flags.
            if (gKeeper.gameMgr.homeTeam.isMyTeam)
            {
                OnPack_N_SEASON_INGAME_STREAK(pw, gKeeper.homeTeamData.streakRecords);
            }
            if (gKeeper.gameMgr.awayTeam.isMyTeam)
            {
                OnPack_N_SEASON_INGAME_STREAK(pw, gKeeper.awayTeamData.streakRecords);
            }
            // Situation entries come next, then the runner pairs for first, second and third base
            // in that order.
            OnPack_N_SEASON_INGAME_SITUATION(pw, gKeeper);
            OnPack_N_SEASON_INGAME_RUNNER(pw, gKeeper.runner_01Base);
            OnPack_N_SEASON_INGAME_RUNNER(pw, gKeeper.runner_02Base);
            OnPack_N_SEASON_INGAME_RUNNER(pw, gKeeper.runner_03Base);
            pw.Serialize(gKeeper.winPitcherID);
            pw.Serialize(gKeeper.losePitcherID);
            pw.Serialize(gKeeper.savePitcherID);
            // Staff skill blocks are written away team first, then home team.
            OnPack_N_SEASON_INGAME_STAMINA(pw, gKeeper.userTeamData.pitcherStamina);
            OnPack_N_SEASON_INGAME_OPREFRESH(pw, gKeeper.gameMgr.awayTeam);
            OnPack_N_SEASON_INGAME_OPREFRESH(pw, gKeeper.gameMgr.homeTeam);

            if (pw.SendPacketEx(false))
            {
                seasonMgr.resumeInfo.SetInning(gKeeper.playInning, gKeeper.playInningType);
                // SetScore receives away score before home score.
                seasonMgr.resumeInfo.SetScore(gKeeper.awayTeamScore, gKeeper.homeTeamScore);
                gKeeper.LOG_GameTurnEnd();
                gKeeper.LOG_GameRecords();
                gKeeper.LOG_GameSituations();
                // Reset runs after the three log calls and only on the success path.
                gKeeper.Reset();
                return Result.OK;
            }
            else
            {
                Debug.LogError("[INGAME] OnSend_N_SEASON_INGAME_TURNEND error!");
                return Result.Failed;
            }
        }

        /// <summary>
        /// Writes a count byte followed by playerID, type byte and value byte per record. The count
        /// and value are cast to byte, so only the low 8 bits go out, for example a value of 300 is
        /// sent as 44.
        /// </summary>
        private static void OnPack_N_SEASON_INGAME_RECORD(PacketWriter pw, List<xPlayerRecord> records)
        {
            pw.Serialize((byte)records.Count);
            foreach (var rec in records)
            {
                pw.Serialize(rec.playerID);
                pw.Serialize((byte)rec.recordType);
                pw.Serialize((byte)rec.recordValue);
            }
        }
        /// <summary>
        /// Same layout as the record block, but the value is the pair of ongoing and maximum
        /// streak, each written in its own type.
        /// </summary>
        private static void OnPack_N_SEASON_INGAME_STREAK(PacketWriter pw, List<xStreakRecord> records)
        {
            pw.Serialize((byte)records.Count);
            foreach (var rec in records)
            {
                pw.Serialize(rec.playerID);
                pw.Serialize((byte)rec.recordType);
                pw.Serialize(rec.recordValue.ongoing);
                pw.Serialize(rec.recordValue.maximum);
            }
        }

        /// <summary>
        /// Writes situationCount and then, per entry, the playerID followed by nine byte fields,
        /// from inning to extraValue.
        /// </summary>
        private static void OnPack_N_SEASON_INGAME_SITUATION(PacketWriter pw, GameKeeper gKeeper)
        {
            byte count = gKeeper.situationCount;
            pw.Serialize(count);
            for (int i = 0; i < count; ++i)
            {
                GameSituationInfo info = gKeeper.GetSituation(i);
                if (info == null)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                }
                pw.Serialize(info.playerID);
                pw.Serialize((byte)info.inning);
                pw.Serialize((byte)info.inningType);
                pw.Serialize((byte)info.situation);
                pw.Serialize((byte)info.enchant); // 인챈트.
                pw.Serialize((byte)info.limitBreak); // 리미트 브레이크 형태.
                pw.Serialize((byte)info.position);
                pw.Serialize((byte)info.index);
                pw.Serialize((byte)info.overall);
                pw.Serialize((byte)info.extraValue);
            }
        }
        /// <summary>
        /// Each base is written as a runner playerID and pitcherID pair.
        /// </summary>
        private static void OnPack_N_SEASON_INGAME_RUNNER(PacketWriter pw, xRunnerData runner)
        {
            pw.Serialize(runner.playerID);
            pw.Serialize(runner.pitcherID);
        }
        /// <summary>
        /// Writes a count byte, then playerID and statValue as a byte for each pitcher stamina
        /// entry.
        /// </summary>
        private static void OnPack_N_SEASON_INGAME_STAMINA(PacketWriter pw, List<xPlayerValue> values)
        {
            pw.Serialize((byte)values.Count);
            foreach (xPlayerValue val in values)
            {
                pw.Serialize(val.playerID);
                pw.Serialize((byte)val.statValue);
            }
        }

        /// <summary>
        /// Writes actionCount as the leading byte, then a ticketID and duration pair for each skill
        /// whose state is Active or Action. For example three skills, one Active, one Action and
        /// one in another state, produce two pairs.
        /// </summary>
        private static void OnPack_N_SEASON_INGAME_OPREFRESH(PacketWriter pw, Match.Team team)
        {
            pw.Serialize((byte)team.sSkillMgr.actionCount);
            for (int i = 0; i < team.sSkillMgr.lstSkills.Count; ++i)
            {
                if (team.sSkillMgr.lstSkills[i].state == StaffSkillState.Active
                    || team.sSkillMgr.lstSkills[i].state == StaffSkillState.Action)
                {
                    pw.Serialize(team.sSkillMgr.lstSkills[i].ticketID);
                    pw.Serialize(team.sSkillMgr.lstSkills[i].duration);
                }
            }
        }

        /// <summary>
        /// Asks the server to confirm the inning change, sending inning type as a byte then the
        /// inning. If the send fails the lock is released and Failed returned; on success the lock
        /// stays held until OnRecv_A_SEASON_INGAME_INNING_CHANGE runs, and the change is logged.
        /// </summary>
        public static Result OnSend_R_SEASON_INGAME_INNING_CHANGE(GameKeeper gKeeper)
        {
            if (gKeeper == null)
            {
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
                return new Result(0, 1001);
            }
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_INGAME_INNING_CHANGE) == false)
                return Result.Locked;

            var pw = Singleton<Net.NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_SEASON_INGAME_INNING_CHANGE, PACKET_ENCRYPT_TYPE.pET_NONE);
            pw.Serialize((byte)gKeeper.playInningType);
            pw.Serialize(gKeeper.playInning);
            if (pw.SendPacketEx(false) == false)
            {
                Debug.LogError("[INGAME] OnSend_R_SEASON_INGAME_INNING_CHANGE error!");
                Packet.Unlock(PROTOCOL_TYPE.R_SEASON_INGAME_INNING_CHANGE);
                return Result.Failed;
            }
            gKeeper.LOG_GameInningChange();
            return Result.OK;
        }

        /// <summary>
        /// Unlocks and lifts the inning-change pause before the result is checked, so the game
        /// continues even on an error reply. On success with a non-null gKeeper it reads back the
        /// inning type and inning; a mismatch with the local values is only logged, and resumeInfo
        /// takes the local gKeeper values.
        /// </summary>
        public static Result OnRecv_A_SEASON_INGAME_INNING_CHANGE(PacketRead reader, GameKeeper gKeeper)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_INGAME_INNING_CHANGE);
            GameKeeper.UnPauseInningChange();
            byte result = reader.ReadByte();
            if (result == 0)
            {
                if (gKeeper != null)
                {
                    byte inningType = reader.ReadByte();
                    byte inning = reader.ReadByte();
                    if (gKeeper.playInning != inning || (int)gKeeper.playInningType != inningType)
                    {
                        Debug.LogError("[INGAME] OnRecv_A_SEASON_INGAME_INNING_CHANGE error!");
                    }
                    seasonMgr.resumeInfo.SetInning(gKeeper.playInning, gKeeper.playInningType);
                }
            }
            return new Result(result);
        }

        /// <summary>
        /// Requests substitutions for one side: a side byte (0 for away, 1 for home), a count byte,
        /// then out and in player IDs per change. A failed send releases the lock; otherwise the
        /// reply handler does.
        /// </summary>
        public static Result OnSend_R_SEASON_INGAME_PLAYER_CHANGE(bool isAway, List<ChangeData> changeList)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_INGAME_PLAYER_CHANGE) == false)
                return Result.Locked;

            var pw = Singleton<Net.NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_SEASON_INGAME_PLAYER_CHANGE, PACKET_ENCRYPT_TYPE.pET_NONE);
            pw.Serialize((byte)(isAway == true ? 0 : 1));
            pw.Serialize((byte)changeList.Count);
            for (int i = 0; i < changeList.Count; ++i)
            {
                pw.Serialize(changeList[i].outPlayerID);
                pw.Serialize(changeList[i].inPlayerID);
            }
            if (pw.SendPacketEx(false) == false)
            {
                Debug.LogError("[INGAME] OnSend_R_SEASON_INGAME_PLAYER_CHANGE error!");
                Packet.Unlock(PROTOCOL_TYPE.R_SEASON_INGAME_PLAYER_CHANGE);
                return Result.Failed;
            }
            return Result.OK;
        }

        /// <summary>
        /// teamType starts as FieldType.Max, which is what the caller sees for any nonzero result.
        /// On success it records the current base runners, reads the side and the out and in pairs,
        /// applies the change through gameMgr and moves the game to the ChangePlayer state.
        /// </summary>
        public static Result OnRecv_A_SEASON_INGAME_PLAYER_CHANGE(Net.PacketRead reader, Match.GameManager gameMgr, out FieldType teamType)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_INGAME_PLAYER_CHANGE);
            teamType = FieldType.Max;
            byte result = reader.ReadByte();
            if (result == 0)
            {
                // Slot 0 holds the runner on first base, slot 1 second and slot 2 third; empty
                // bases leave 0. The runners are captured before ChangePlayer so they reflect the
                // state before the substitution.
                int[] lastPitcher = new int[3];
                if (gameMgr.playerMgr.IsEmptyRunner() == false)
                {
                    Player runner = null;
                    for (int i = 0; i < 3; ++i)
                    {
                        runner = gameMgr.playerMgr.GetPlayer((E_PLAYER_POSITION)((int)E_PLAYER_POSITION.ePP_RUNNER_1B + i));
                        if (runner != null)
                        {
                            lastPitcher[i] = runner.playerID;
                        }
                    }
                }
                teamType = (FieldType)reader.ReadByte();
                byte playerCount = reader.ReadByte();
                var changeList = new List<ChangeData>(playerCount);
                for (int i = 0; i < playerCount; ++i)
                {
                    int outID = reader.ReadInt32();
                    int inID = reader.ReadInt32();
                    // The ChangeData constructor receives the incoming ID first and the outgoing
                    // ID second, the reverse of the read order.
                    changeList.Add(new ChangeData(inID, outID));
                }
                gameMgr.ChangePlayer(teamType, changeList, lastPitcher);
                gameMgr.SetGameState(Match.StateType.ChangePlayer, true);
            }
            return new Result(result);
        }

        /// <summary>
        /// Sends the side and the hold condition, each as a byte, without a lock or reply.
        /// </summary>
        public static Result OnSend_N_SEASON_UPDATE_HOLD_CONDITION(FieldType field, int holdCondition)
        {
            var pw = Singleton<Net.NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.N_SEASON_UPDATE_HOLD_CONDITION, PACKET_ENCRYPT_TYPE.pET_NONE);
            pw.Serialize((byte)field);
            pw.Serialize((byte)holdCondition);
            if (pw.SendPacketEx(false) == false)
            {
                Debug.LogError("[INGAME] OnSend_N_SEASON_UPDATE_HOLD_CONDITION error!");
                return Result.Failed;
            }
            return Result.OK;
        }
        /// <summary>
        /// Sends the play type as one byte, without a lock or reply.
        /// </summary>
        public static Result OnSend_N_SEASON_PLAYTYPE(PlayType type)
        {
            var pw = Singleton<Net.NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.N_SEASON_PLAYTYPE, PACKET_ENCRYPT_TYPE.pET_NONE);
            pw.Serialize((byte)type);
            if (pw.SendPacketEx(false) == false)
            {
                Debug.LogError("[INGAME] OnSend_N_SEASON_PLAYTYPE error!");
                return Result.Failed;
            }
            return Result.OK;
        }

        /// <summary>
        /// Requests one staff skill. The leading count byte is fixed at 1 so the row layout matches
        /// the list overload and one reply handler serves both.
        /// </summary>
        public static Result OnSend_R_SEASON_INGAME_STAFF_OPERATION(FieldType fieldType, int staffID, int skillID)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_INGAME_STAFF_OPERATION) == false)
                return Result.Locked;

            var pw = Singleton<Net.NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_SEASON_INGAME_STAFF_OPERATION, PACKET_ENCRYPT_TYPE.pET_AES);
            pw.Serialize((byte)1); // 1개.
            pw.Serialize((byte)fieldType);
            pw.Serialize(staffID);
            pw.Serialize(skillID);
            // If sending fails the lock is released and Failed is returned. Otherwise the lock
            // stays held until the reply arrives.
            if (pw.SendPacketEx(false) == false)
            {
                Packet.Unlock(PROTOCOL_TYPE.R_SEASON_INGAME_STAFF_OPERATION);
                return Result.Failed;
            }
            return Result.OK;
        }

        /// <summary>
        /// Requests several staff skills at once with the same AES packet as the single-skill
        /// overload: a count byte, then field type, staff ID and skill ID per skill. The count is
        /// cast to byte, so the list must stay within 255 entries to be counted correctly.
        /// </summary>
        public static Result OnSend_R_SEASON_INGAME_STAFF_OPERATION(List<StaffSkillSendData> lstSkills)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_INGAME_STAFF_OPERATION) == false)
                return Result.Locked;

            var pw = Singleton<Net.NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_SEASON_INGAME_STAFF_OPERATION, PACKET_ENCRYPT_TYPE.pET_AES);
            pw.Serialize((byte)lstSkills.Count); // 스킬 개수.
            for (int i = 0; i < lstSkills.Count; ++i)
            {
                pw.Serialize((byte)lstSkills[i].fieldType);
                pw.Serialize(lstSkills[i].staffID);
                pw.Serialize(lstSkills[i].skillID);
            }
            if (pw.SendPacketEx(false) == false)
            {
                Packet.Unlock(PROTOCOL_TYPE.R_SEASON_INGAME_STAFF_OPERATION);
                return Result.Failed;
            }
            return Result.OK;
        }

        /// <summary>
        /// On success reads a count and, per row, skill ID, field type, staff ID and duration. Each
        /// row is read in full to keep the stream aligned, and OnActionStaffSkill receives the
        /// field type, duration and skill ID.
        /// </summary>
        public static Result OnRecv_A_SEASON_INGAME_STAFF_OPERATION(Net.PacketRead reader, Match.GameManager gameMgr)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_INGAME_STAFF_OPERATION);
            byte result = reader.ReadByte();
            if (result == 0)
            {
                byte count = reader.ReadByte();
                for (int i = 0; i < count; ++i)
                {
                    int skillID = reader.ReadInt32();
                    FieldType type = (FieldType)reader.ReadByte();
                    int staffID = reader.ReadInt32();
                    int duration = reader.ReadInt32();
                    gameMgr.gameInterface.OnActionStaffSkill(type, duration, skillID);
                }
            }
            return new Result(result);
        }
        #endregion

        #region HRDerby
        /// <summary>
        /// Requests the home run derby state with an empty body, holding the lock and showing
        /// WaitingUI until the reply.
        /// </summary>
        public static Result OnSend_R_SEASON_HRDERBY_INFO()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_HRDERBY_INFO) == false)
                return Result.Locked;

            WaitingUI.Active(true, true, null);
            var pw = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_HRDERBY_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);

            return pw.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Rebuilds the derby from the reply. With result 0 it prepares the derby, reads the round
        /// info and ranker cards, their training stats and finished round results, then returns
        /// Result(0, 1002) with HRDerbyFinish if the derby is ending, otherwise Result(0, 1001)
        /// with HRDerbyStart. With result 1 it returns (1, 1003) when a derby is in play and the
        /// rankers can be applied, otherwise it advances hrDerbyIndex, clears the derby and returns
        /// (1, 1004).
        /// </summary>
        public static Result OnRecv_A_SEASON_HRDERBY_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_HRDERBY_INFO);
            WaitingUI.Active(false, true, null);
            byte result = reader.ReadByte();
            if (result == 0)
            {
                // If the derby cannot be prepared, parsing stops here with Result(0, 2001) and the
                // rest of the body is left unread.
                if (seasonMgr.ApplyHomerunDerby() == false)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                    return new Result(0, 2001);
                }
                byte allStarRound = reader.ReadByte();
                byte derbyRound = reader.ReadByte();
                int derbyTeamID = reader.ReadInt32(); // 실제 userTeamID로 변환.
                int rankerCount = reader.ReadByte();
                sHRDerbyMgr.ApplyInfo(allStarRound, derbyRound, rankerCount, derbyTeamID);
                PlayerBase player = null;
                // The ranker count is read once, in the loop initializer, before the first row.
                for (int i = reader.ReadByte(), j = 0; j < i; ++j)
                {
                    int round = reader.ReadByte();
                    int realTeamID = reader.ReadInt32(); // 실제 userTeamID로 변환.
                    int playerUID = reader.ReadInt32();
                    int actualID = reader.ReadInt32(); // 개조된 선수 actualID
                    int enchant = reader.ReadByte(); // 괴물 등급.
                    int skillID = reader.ReadInt32();
                    // Each ranker has six equipment slots, each sent as an equipment ID followed
                    // by a tuning type byte and a tuning value byte.
                    int[] eqipIDs = new int[6];
                    byte[] tuningType = new byte[6];
                    byte[] tuningValue = new byte[6];
                    for (int k = 0; k < 6; ++k)
                    {
                        eqipIDs[k] = reader.ReadInt32();
                        tuningType[k] = reader.ReadByte();
                        tuningValue[k] = reader.ReadByte();
                    }
                    int limitBreak = reader.ReadInt32(); // LimitBreak.
                    byte breakValue = reader.ReadByte();
                    string breakTeamName = reader.ReadString();
                    // The team ID is converted only after the whole row is read, and the converted
                    // value is what decides the user flag below.
                    realTeamID = seasonMgr.ConvertToUserTeamID(realTeamID);
                    // The card is built from actualID, enchant, break value and limit break;
                    // uniqueID, skill UID and break details are set on it afterwards.
                    player = PlayerFactory.BuildNewCard(actualID, enchant, breakValue, limitBreak);
                    player.uniqueID = playerUID;
                    player.skillUID = skillID;
                    player.breakValue = breakValue;
                    player.breakTeamName = breakTeamName;
                    for (int k = 0; k < eqipIDs.Length; ++k)
                    {
                        // Slots with an ID of 0 or less are skipped, and tuning is applied only
                        // when its value is nonzero.
                        if (0 < eqipIDs[k])
                        {
                            EquipBase equip = new EquipBase(0, eqipIDs[k], 0, 0);
                            if (tuningValue[k] != 0)
                            {
                                equip.tuningAddStat.SetStat((PlayerAddStat)tuningType[k], tuningValue[k]);
                            }
                            player.OnEquip(equip);
                        }
                    }
                    sHRDerbyMgr.ApplyRanker(player, round, realTeamID, (seasonMgr.userTeamID == realTeamID) ? true : false);
                }
                // player still holds the last ranker card, but cachedPlayerUID starts at -1, so
                // the first stat row triggers a lookup. Consecutive rows for the same player reuse
                // the cached card, for example rows for 11, 11, 12 cause two lookups; rows for
                // players not in the derby are skipped.
                int cachedPlayerUID = -1;
                for (int i = reader.ReadByte(), j = 0; j < i; ++j)
                {
                    int playerID = reader.ReadInt32();
                    int statIndex = reader.ReadByte();
                    int statLevel = reader.ReadByte();
                    if (player == null || cachedPlayerUID != playerID)
                    {
                        var derbyPlayer = sHRDerbyMgr.players.GetPlayer(playerID);
                        cachedPlayerUID = playerID;
                        player = (derbyPlayer != null) ? derbyPlayer.player : null;
                    }
                    if (player != null)
                    {
                        player.trainingStatus.Set((PlayerAddStat)statIndex, statLevel);
                    }
                }
                // Round results are collected first, then sorted with HRDerbyRoundResult.Compare,
                // so OnResult and SetPlayer run in that sorted order rather than wire order.
                int roundCount = reader.ReadByte();
                var roundResultList = new List<HRDerbyRoundResult>();
                for (int i = 0; i < roundCount; ++i)
                {
                    HRDerbyRoundResult roundResult = new HRDerbyRoundResult();
                    roundResult.roundNumber = reader.ReadByte();
                    roundResult.homeNoPlayer = reader.ReadByte();
                    roundResult.awayNoPlayer = reader.ReadByte();
                    roundResult.homeHRCount = reader.ReadInt32();
                    roundResult.awayHRCount = reader.ReadInt32();
                    roundResultList.Add(roundResult);
                }
                roundResultList.Sort(HRDerbyRoundResult.Compare);
                foreach (var round in roundResultList)
                {
                    // FindRound takes the away player number before the home player number.
                    var foundRound = sHRDerbyMgr.rounds.FindRound(round.roundNumber, round.awayNoPlayer, round.homeNoPlayer);
                    if (foundRound == null)
                    {
                        Debug.LogError("!!!--ERROR--!!!");
                        Debug.Break();
                    }
                    else
                    {
                        foundRound.awayPlayer.SetHomerun(round.awayHRCount, 100f, 0, 0);
                        foundRound.homePlayer.SetHomerun(round.homeHRCount, 100f, 0, 0);
                        foundRound.OnResult();
                        sHRDerbyMgr.rounds.SetPlayer(foundRound);
                    }
                }
                // The same success path ends with one of two codes depending on isEnding, so
                // callers can tell a finished derby from one still in progress.
                if (sHRDerbyMgr.info.isEnding)
                {
                    seasonMgr.OnStatus(SeasonStatus.HRDerbyFinish);
                    return new Result(0, 1002);
                }
                else
                {
                    seasonMgr.OnStatus(SeasonStatus.HRDerbyStart);
                    return new Result(0, 1001);// 진행 중.
                }
            }
            else if (result == 1)
            {
                if (seasonMgr.isPlayHRDerby && seasonMgr.ApplyHomerunRankers() == true)
                    return new Result(1, 1003); // 시작 조건 미충족, 올스타전 진행해. 대회는 진행 중.
                else
                {
                    // Skipping moves hrDerbyIndex forward by one and drops the local derby data.
                    seasonMgr.SetHRDerby(seasonMgr.seasonInfo.hrDerbyIndex + 1);
                    seasonMgr.ClearHomerunDerby();
                    return new Result(1, 1004); // 건너뜀. 대회는 진행 중.
                }
            }

            return new Result(result);
        }

        /// <summary>
        /// Starts the derby with the collected rankers. Missing or invalid rankers return before
        /// the lock is taken; failures after locking release the lock and hide WaitingUI before
        /// returning. The body is the user's record uniqueID, the user's 1-based slot, the count of
        /// other slots, then slot number, team ID, player UID and enchant for each other slot.
        /// </summary>
        public static Result OnSend_R_SEASON_HRDERBY_START()
        {
            HomerunRankers rankers = seasonMgr.homerunRankers;
            if (rankers == null || rankers.isValid == false)
            {
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
                return new Result(0, 1001);
            }
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_HRDERBY_START) == false)
                return Result.Locked;

            WaitingUI.Active(true, true, null);
            var pw = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_HRDERBY_START, PACKET_ENCRYPT_TYPE.pET_NONE);
            // index stays -1 unless GetMyRanker finds the user's ranker among the rankers.
            int index = -1;
            BatterRecord record = null;
            if (rankers.GetMyRanker(seasonMgr.userTeamID, ref index, ref record) == false)
            {
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
                Packet.Unlock(PROTOCOL_TYPE.R_SEASON_HRDERBY_START);
                WaitingUI.Active(false, true, null);
                return new Result(0, 1002);
            }
            pw.Serialize(record.uniqueID);
            // Slots go out 1-based, for example maxCount 4 with the user at index 2 writes slot 3,
            // a count of 3, then slots 1, 2 and 4.
            pw.Serialize((byte)(index + 1));
            pw.Serialize((byte)(rankers.maxCount - 1));
            for (int i = 0; i < rankers.maxCount; ++i)
            {
                if (index == i)
                    continue;
                if (rankers.GetAIRanker(i, ref record) == false)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                    Packet.Unlock(PROTOCOL_TYPE.R_SEASON_HRDERBY_START);
                    WaitingUI.Active(false, true, null);
                    return new Result(0, 1003);
                }
                pw.Serialize((byte)(i + 1));
                pw.Serialize(record.teamID);
                pw.Serialize(record.playerUID);
                pw.Serialize(record.enchant);
            }
            // As with the other derby requests, only the send outcome is reported; the lock and
            // WaitingUI are released by OnRecv_A_SEASON_HRDERBY_START.
            return pw.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Applies the server's view of each derby player after the start request. Each row updates
        /// enchant, training exp, skill UID and equipment on the matching derby player, and
        /// training stats follow. A row that matches no player returns Result(0, 1002) and leaves
        /// the remaining data unread; full success sets HRDerbyStart.
        /// </summary>
        public static Result OnRecv_A_SEASON_HRDERBY_START(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_HRDERBY_START);
            WaitingUI.Active(false, true, null);
            byte result = reader.ReadByte();
            if (result == 0)
            {
                if (seasonMgr.ApplyHomerunDerby() == false)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                    return new Result(0, 1001);
                }
                var hrDerbyPlayers = seasonMgr.hrDerbyMgr.players;
                for (int i = reader.ReadByte(), j = 0; j < i; ++j)
                {
                    int round = reader.ReadByte();
                    int teamID = reader.ReadInt32(); // 실제 userTeamID로 변환.
                    int playerUID = reader.ReadInt32();
                    int playerID = reader.ReadInt32(); // 개조된 선수 실제 ID
                    int enchant = reader.ReadByte(); // 괴물 등급.
                    int skillID = reader.ReadInt32();
                    int trainingEXP = reader.ReadInt32();
                    byte breakValue = reader.ReadByte();
                    string breakTeamName = reader.ReadString();
                    PlayerBase player = null;
                    // GetPlayer is called with the round number here and with the player ID in the
                    // stat loop below; the card is used only when its playerID also matches the
                    // sent ID.
                    var derbyPlayer = hrDerbyPlayers.GetPlayer(round);
                    if (derbyPlayer != null && derbyPlayer.playerID == playerID)
                    {
                        player = derbyPlayer.player;
                    }
                    if (player == null)
                        return new Result(0, 1002);
                    player.playerEnchant = enchant;
                    player.trainingEXP = trainingEXP;
                    player.skillUID = skillID;
                    for (int k = 0; k < 6; ++k)
                    {
                        int equipBaseID = reader.ReadInt32();
                        byte tuningType = reader.ReadByte();
                        byte tuningValue = reader.ReadByte();
                        // Slots with an ID of 0 or less are skipped; here the equipment is created
                        // without tuning even though the tuning bytes are read.
                        if (0 < equipBaseID)
                        {
                            EquipBase equip = new EquipBase(0, equipBaseID, 0, 0);
                            player.OnEquip(equip);
                        }
                    }
                }
                int cachedPlayerUID = -1;
                PlayerBase cachedPlayer = null;
                for (int i = reader.ReadByte(), j = 0; j < i; ++j)
                {
                    int playerID = reader.ReadInt32();
                    int statIndex = reader.ReadByte();
                    int statLevel = reader.ReadByte();
                    // The cache is updated on every lookup. A missing player ends
                    // parsing with 1002 and leaves the remaining rows unread.
                    if (cachedPlayerUID != playerID || cachedPlayer == null)
                    {
                        var derbyPlayer = hrDerbyPlayers.GetPlayer(playerID);
                        cachedPlayerUID = playerID;
                        cachedPlayer = (derbyPlayer != null) ? derbyPlayer.player : null;
                    }
                    if (cachedPlayer == null)
                    {
                        return new Result(0, 1002);
                    }
                    cachedPlayer.trainingStatus.Set((PlayerAddStat)statIndex, statLevel);
                }
                seasonMgr.OnStatus(SeasonStatus.HRDerbyStart);
            }
            return new Result(result);
        }

        /// <summary>
        /// Starts the user's derby match. It needs a valid user play round before locking, then
        /// sends home and away player numbers as bytes and their simulation counts.
        /// </summary>
        public static Result OnSend_R_SEASON_HRDERBY_MATCHSTART()
        {
            var round = sHRDerbyMgr.GetUserPlayRound();
            if (round == null || round.isValid == false)
            {
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
                return new Result(0, 1001);
            }
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_HRDERBY_MATCHSTART) == false)
                return Result.Locked;

            WaitingUI.Active(true, true, null);

            var pw = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_HRDERBY_MATCHSTART, PACKET_ENCRYPT_TYPE.pET_NONE);
            pw.Serialize((byte)round.homePlayer.number);
            pw.Serialize((byte)round.awayPlayer.number);
            pw.Serialize(round.homePlayer.simulCount);
            pw.Serialize(round.awayPlayer.simulCount);

            return pw.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// On success reads the round, both player numbers, both simulation counts and shared home
        /// run and walk counts. The reply is accepted only when both player numbers match the
        /// user's current round, and the round byte takes no part in that check. Both sides are
        /// reset, given their own simulation count and the same playing counts, and the derby moves
        /// to Playing; a mismatch returns Result(0, 1001).
        /// </summary>
        public static Result OnRecv_A_SEASON_HRDERBY_MATCHSTART(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_HRDERBY_MATCHSTART);
            WaitingUI.Active(false, true, null);
            byte result = reader.ReadByte();
            if (result == 0)
            {
                int round = reader.ReadByte();
                int homePlayerNO = reader.ReadByte();
                int awayPlayerNO = reader.ReadByte();
                int homeCount = reader.ReadInt32();
                int awayCount = reader.ReadInt32();
                int hrCount = reader.ReadInt32();
                int walkCount = reader.ReadInt32();
                var derbyRound = sHRDerbyMgr.GetUserPlayRound();
                if (derbyRound != null && derbyRound.isValid &&
                    derbyRound.awayPlayer.number == awayPlayerNO && derbyRound.homePlayer.number == homePlayerNO)
                {
                    derbyRound.awayPlayer.Reset();
                    derbyRound.awayPlayer.SetSimul(awayCount, 0f);
                    derbyRound.awayPlayer.SetPlaying(hrCount, walkCount);
                    derbyRound.homePlayer.Reset();
                    derbyRound.homePlayer.SetSimul(homeCount, 0f);
                    derbyRound.homePlayer.SetPlaying(hrCount, walkCount);
                    derbyRound.OnPlaying();
                    sHRDerbyMgr.ApplyStatus(HRDerbyStatus.Playing);
                }
                else
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                    return new Result(0, 1001);
                }
            }
            return new Result(result);
        }
        #endregion
    }
}
