/*
 * Client-side request and response pairs for a season mode's post-season stage, plus season end,
 * season exit, mission list and all-star match start. Each OnSend_R_* takes a per-protocol packet
 * lock, shows the waiting overlay, serializes its arguments and sends. The matching OnRecv_A_*
 * releases that lock, hides the overlay and reads an error byte first; only when that byte is zero
 * does it parse the rest of the body into the shared static managers (seasonMgr, itemMgr,
 * userBase, draftMgr and others). Team IDs go out through ConvertToSeasonTeamID and come back
 * through ConvertToUserTeamID, so seasonMgr works with user-side IDs while the wire carries
 * season-side ones. Each reader is consumed in sequence, so every read order must match the
 * server's field order exactly.
 */
using UnityEngine;
using System;
using System.Net.Sockets;
using System.Collections.Generic;

using Garlania.Wrapper;

namespace Net
{
    using Debug = UnityEngine.Debug;

    public static partial class GProtocol
    {
        //========================================================
        // PostSeason 정보 요청 R
        //========================================================
        // Response A
        public static Result OnSend_R_SEASON_POSTSEASON_INFO()
        {
            // If this protocol's lock can't be taken, nothing is sent and Result.Locked is
            // returned. The lock is released in the matching OnRecv handler, so a second request
            // of the same type is refused until the answer has been handled.
            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_INFO))
            {
                return Result.Locked;
            }

            // The overlay stays up until OnRecv_A_SEASON_POSTSEASON_INFO turns it off.
            WaitingUI.Active(true, true);

            // This request has no payload; the writer is sent exactly as created.
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_POSTSEASON_INFO);

            // The bool from SendPacketEx is mapped to OK or Failed.
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        public static Result OnRecv_A_SEASON_POSTSEASON_INFO(PacketRead reader)
        {
            // The unlock and overlay shutdown come before any parsing, so they also happen when
            // the server reports an error.
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_INFO);
            WaitingUI.Active(false, true);

            // Cached here because the match loop below looks up schedules on it many times.
            Season.PostSeason postSeason = seasonMgr.postSeason;
            // This validity check only logs and pauses the editor with Debug.Break; parsing goes
            // on regardless.
            if (!seasonMgr.isValid || !seasonMgr.postSeason.isValid)
            {
                Debug.LogErrorFormat("[SEASON] Post-Season object isn't valid!");
                Debug.Break();
            }

            // 에러 체크
            byte errorCode = reader.ReadByte();
            // A non-zero code skips the whole body and is passed back through the returned Result.
            if (errorCode == 0)
            {
                // 1.팀랭킹
                int teamCount = reader.ReadByte();
                // The team count is one byte, so there are at most 255 entries. Each entry is an
                // int32 team ID, a ranking byte and a seed byte.
                for (int i = 0; i < teamCount; ++i)
                {
                    // This ID is season-side and is converted to the user-side ID before the
                    // lookup.
                    int teamUserID = reader.ReadInt32();
                    int teamRanking = reader.ReadByte();
                    int teamPostSeed = reader.ReadByte();

                    // Post-Season !! TeamID가 동일 할 수 있기 때문에 TeamID가 Regular-Season 일 경우 사용자 팀을 가리킴
                    teamUserID = seasonMgr.ConvertToUserTeamID(teamUserID);

                    // Lookup uses the converted ID. A team found without rankInfo is treated the
                    // same as a missing team.
                    Season.Team team = seasonMgr.teamMgr.FindTeam(teamUserID);
                    if (team != null && team.rankInfo != null)
                    {
                        // A ranking that differs from the local one is only logged; the server's
                        // value is still applied below.
                        if (team.rankInfo.ranking != teamRanking)
                        {
                            Debug.LogErrorFormat("[SEASON] team({0}) ranking({1} != {2}) error!", teamUserID, teamRanking, team.rankInfo.ranking);
                        }

                        // The seed number comes only from this response.
                        team.SetSeedNo(teamPostSeed);
                        // The server ranking overwrites whatever ranking the team held locally.
                        team.rankInfo.ApplyTeamRanking(teamRanking, 0f);
                    }
                    else
                    {
                        // All three fields of this entry were already read, so skipping it keeps
                        // the reader aligned with the next entry.
                        Debug.LogError("!!!--ERROR--!!!");
                        Debug.Break();
                    }
                }

                // 2-1.매치
                List<Season.MatchInfoEx> matches = new List<Season.MatchInfoEx>();
                // Match section: one count byte, then fixed-size records that are collected first
                // and applied only after the whole list has been read.
                int matchCount = reader.ReadByte();
                for (int i = 0; i < matchCount; ++i)
                {
                    // Record layout: series byte, round byte, home int32, away int32, home score
                    // int16, away score int16, home pitcher int32, away pitcher int32.
                    Season.MatchInfoEx m = new Season.MatchInfoEx();

                    // The series byte is cast straight to SeasonSeries without a range check.
                    m.seriesType = (SeasonSeries)reader.ReadByte();
                    m.roundNumber = reader.ReadByte();
                    // Home comes before away on the wire, the reverse of the away-first order used
                    // by the lookups below.
                    m.homeTeamID = reader.ReadInt32();
                    // Post-Season !! TeamID가 동일 할 수 있기 때문에 TeamID가 Regular-Season 일 경우 사용자 팀을 가리킴
                    m.homeTeamID = seasonMgr.ConvertToUserTeamID(m.homeTeamID);
                    // Converted the same way as the home ID, because team IDs can repeat in the
                    // post-season.
                    m.awayTeamID = reader.ReadInt32();
                    m.awayTeamID = seasonMgr.ConvertToUserTeamID(m.awayTeamID);
                    // Scores are read as signed 16-bit values, while the send methods in this file
                    // write scores as ushort.
                    m.homeTeamScore = reader.ReadInt16();
                    m.awayTeamScore = reader.ReadInt16();
                    // Pitcher IDs are kept as raw int32 and are not converted.
                    m.homePitcherID = reader.ReadInt32();
                    m.awayPitcherID = reader.ReadInt32();

                    // Records are only stored here; nothing is applied until sorting and
                    // ApplyPostSeason are done.
                    matches.Add(m);
                }
                // Results are applied in the order set by MatchInfoEx.Compare, not in arrival
                // order. Because the loop below can open the next series partway through, this
                // order decides when that happens.
                matches.Sort(Season.MatchInfoEx.Compare);

                // 2-2.포스트시즌 매치성적 정보 갱신 및 매치 진행 정보 갱신
                if (!seasonMgr.ApplyPostSeason())
                {
                    // A failed ApplyPostSeason is logged and pauses the editor, but the match
                    // results are still applied afterwards.
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                }
                // ApplyPostSeason has already run when this loop starts, so the schedules it
                // prepares are in place before any result is written.
                foreach(Season.MatchInfoEx mrx in matches)
                {
                    // The schedule is matched by series and by the away/home pair. Records with no
                    // matching schedule are skipped without a log.
                    Season.PostSeasonSchedule schedule = postSeason.FindScheduleByMatchTeam(mrx.seriesType, mrx.awayTeamID, mrx.homeTeamID);
                    if (schedule != null)
                    {
                        // Placeholders {3} and {4} are the scores formatted as "00", so a score of
                        // 7 prints as 07.
                        Debug.LogFormat("[SEASON] ROUND({0}) [[AWAY.{1}] ({3}) vs ({4}) [{2}.HOME]] - {5}",
                                    mrx.roundNumber, mrx.awayTeamID, mrx.homeTeamID, mrx.awayTeamScore.ToString("00"), mrx.homeTeamScore.ToString("00"), mrx.seriesType.ToString());
                        
                        // Inside the schedule, the single match is found by round number together
                        // with the same away/home pair.
                        Season.MatchInfo matchInfo = schedule.FindRoundMatch(mrx.roundNumber, mrx.awayTeamID, mrx.homeTeamID);
                        if (matchInfo != null)
                        {
                            // Result takes the away score first and the home score second,
                            // matching the away-first lookups.
                            matchInfo.Result(mrx.awayTeamScore, mrx.homeTeamScore);
                            // The starting pitchers are stored through a separate call after the
                            // score.
                            matchInfo.ResultEx(mrx.awayPitcherID, mrx.homePitcherID);
                        }
                        else
                        {
                            Debug.LogErrorFormat("[SEASON] {3} round({0}) match({1} vs {2}) find is faild!", mrx.roundNumber, mrx.awayTeamID, mrx.homeTeamID, mrx.seriesType.ToString());
                        }

                        // The series is refreshed after every record with a schedule, even when
                        // the round match itself wasn't found.
                        schedule.RefreshSeries(seasonMgr);
                        // Both the schedule's own flag and the post-season level check must report
                        // the series as ended before it moves on.
                        if (schedule.isSeriesEnding && postSeason.IsSeriesEnding(mrx.seriesType))
                        {
                            // The next series is taken as the next numeric SeasonSeries value
                            // after the one that ended.
                            if (!postSeason.ApplyNextSeries(seasonMgr, mrx.seriesType + 1))
                            {
                                Debug.LogError("!!!--ERROR--!!!");
                                Debug.Break();
                            }
                        }
                    }
                }
            }

            // The error byte read at the start decides the Result, even though the body has been
            // applied.
            return new Result(errorCode);
        }

        //========================================================
        // Post-Season 시즌 진행 시뮬레이션 R
        //========================================================
        // Response A
        public static Result OnSend_R_SEASON_POSTSEASON_SIMULATION(SeasonSeries seriesType, int sendStartRoundIndex)
        {
            // As in the info handler, an invalid post-season state is logged and the editor
            // paused, but the request still goes ahead.
            if (!seasonMgr.isValid || !seasonMgr.postSeason.isValid)
            {
                Debug.LogErrorFormat("[SEASON] Post-Season object isn't valid!");
                Debug.Break();
            }
            // The series must already be ending. If it isn't, 1001 is returned before the lock or
            // overlay is touched, so there is nothing to undo.
            if (!seasonMgr.postSeason.IsSeriesEnding(seriesType))
            {
                Debug.LogErrorFormat("[SEASON] {0} isn't ending!", seasonMgr.seriesType);
                Debug.Break();

                return new Result(0, 1001);
            }

            List<Season.MatchInfo> matchInfos = new List<Season.MatchInfo>();
            // GatherResultMatches fills the list with finished results starting at
            // sendStartRoundIndex. When it fails, 1002 is returned, again before locking.
            if (!seasonMgr.postSeason.GatherResultMatches(seriesType, sendStartRoundIndex, ref matchInfos))
            {
                Debug.LogErrorFormat("[SEASON] {0} match.result isn't exists!", seasonMgr.seriesType);
                Debug.Break();

                return new Result(0, 1002);
            }

            // Locking comes only after both local checks pass, so a rejected request never holds
            // the lock.
            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_SIMULATION))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true, true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_POSTSEASON_SIMULATION);

            // The count is written as one byte, so only the low 8 bits of the list size go out; a
            // list of 256 would be sent as 0.
            writer.Serialize((byte)matchInfos.Count);
            foreach (Season.MatchInfo mi in matchInfos)
            {
                // Every gathered match is expected to be finished. At the first one that isn't, an
                // error is logged and writing stops.
                if (!mi.isMatchEnd)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    break;
                }

                // Per-match layout: round byte, home team, away team, home score, away score, home
                // pitcher, away pitcher. Home comes before away, as in the info response.
                writer.Serialize((byte)mi.roundIndex);                                      //라운드
                // IDs are converted back to season-side before sending, the reverse of the
                // conversion done on receive.
                writer.Serialize(seasonMgr.ConvertToSeasonTeamID(mi.homeTeamID));      //홈팀
                writer.Serialize(seasonMgr.ConvertToSeasonTeamID(mi.awayTeamID));      //원정팀
                // Scores are cast to ushort for the wire.
                writer.Serialize((ushort)mi.homeTeamScore);                                 //홈팀 점수
                writer.Serialize((ushort)mi.awayTeamScore);                                 //원정팀 점수
                writer.Serialize(mi.homePitcherUID);                                        //홈팀 선발투수
                writer.Serialize(mi.awayPitcherUID);                                        //원정팀 선발투수
            }

            // Sending happens only after every match has been serialized into the same writer.
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        public static Result OnRecv_A_SEASON_POSTSEASON_SIMULATION(PacketRead reader)
        {
            // Unlocked before the error check, so a failed simulation still frees the protocol.
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_SIMULATION);
            WaitingUI.Active(false, true);

            // 에러 체크
            byte errorCode = reader.ReadByte();
            if (errorCode == 0)
            {
                // Placeholder only; it is replaced once playResultIdx has been read.
                SeasonSeries seasonSeries = SeasonSeries.None;
                // Body: a play-result index byte, then a byte count of match records.
                int playResultIdx = reader.ReadByte();
                int matchCount = reader.ReadByte();
                // Each record is read field by field so the reader moves past it: round byte, home
                // and away team IDs, two 16-bit scores and two pitcher IDs.
                for (int m = 0; m < matchCount; ++m)
                {
                    int roundIndex = reader.ReadByte();
                    int homeTeamUserID = reader.ReadInt32();
                    homeTeamUserID = seasonMgr.ConvertToUserTeamID(homeTeamUserID);

                    int awayTeamUserID = reader.ReadInt32();
                    awayTeamUserID = seasonMgr.ConvertToUserTeamID(awayTeamUserID);

                    int homeTeamScore = reader.ReadInt16();
                    int awayTeamScore = reader.ReadInt16();
                    int homeTeamPitcher = reader.ReadInt32();
                    int awayTeamPitcher = reader.ReadInt32();
                }

                // The series is recovered as one less than the reported index. For example, an
                // index of 3 gives value 2, which is checked as enabled and ending; the step below
                // raises it back to 3 unless 2 is already PostSeason_S or later.
                seasonSeries = (SeasonSeries)playResultIdx - 1;
                // All three conditions are checked on the finished series. A failure only logs and
                // pauses; the manager still advances below.
                if (!seasonMgr.postSeason.isValid || !seasonMgr.postSeason.IsSeriesEnable(seasonSeries) || !seasonMgr.postSeason.IsSeriesEnding(seasonSeries))
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                }

                // PostSeason_S is the ceiling: after any earlier series the manager moves to the
                // next one, but after the final it stays on PostSeason_S.
                if (seasonSeries < SeasonSeries.PostSeason_S)
                {
                    seasonSeries = seasonSeries + 1;
                }
                // The manager moves to the chosen series at round 0, with false as the third
                // argument, unlike the match-end handler, which passes true.
                seasonMgr.Next(seasonSeries, 0, false);
            }

            return new Result(errorCode);
        }

        //========================================================
        // Post-Season 한 게임 시작 R
        //========================================================
        // Response A
        public static Result OnSend_R_SEASON_POSTSEASON_MATCHSTART(int homeTeam, int awayTeam,
                                                                    int playRoster, Match.PlayType playType, Match.PlayStyle playStyle, int passInning, int uItemID)
        {
            // Same lock and overlay pattern as the other requests in this file; no local state is
            // checked first.
            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_MATCHSTART))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true, true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_POSTSEASON_MATCHSTART);

            // Roster, play type, style and pass inning each go out as one byte, so values above
            // 255 are truncated. The item ID goes out as a full int.
            writer.Serialize((byte)playRoster);
            writer.Serialize((byte)playType);
            writer.Serialize((byte)playStyle);
            writer.Serialize((byte)passInning);
            writer.Serialize(uItemID);

            // The team IDs are written last, home before away, after conversion to season-side
            // IDs.
            writer.Serialize(seasonMgr.ConvertToSeasonTeamID(homeTeam));
            writer.Serialize(seasonMgr.ConvertToSeasonTeamID(awayTeam));

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        public static Result OnRecv_A_SEASON_POSTSEASON_MATCHSTART(PacketRead reader, ref int usedItemID)
        {
            // The lock is released and the overlay closed before any field is read.
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_MATCHSTART);
            WaitingUI.Active(false, true);

            // 에러 체크
            byte errorCode = reader.ReadByte();
            if (errorCode == 0)
            {
                // Match settings are copied from seasonMgr's current values, not from the
                // arguments of the request.
                Match.DataManager dataMgr = seasonMgr.matchDataMgr;
                dataMgr.SetPlayType(seasonMgr.playType);
                dataMgr.SetPlayQuick(seasonMgr.playQuick);
                dataMgr.SetPlayStyle(seasonMgr.playStyle);
                dataMgr.SetPassInning(seasonMgr.passInning);
                // AdjustPlayType runs after the four setters, and the module type is derived from
                // the adjusted playType, so this order has to stay.
                dataMgr.AdjustPlayType();
                dataMgr.SetModuleType(Season.Utility.GetModuleType(dataMgr.playType));

                // A positive ID means the server consumed an item. usedItemID gets the item's
                // nItemID and one unit is removed locally; if the unique ID isn't in the
                // inventory, usedItemID is left unchanged.
                int itemID = reader.ReadInt32();
                if (itemID > 0)
                {
                    ItemData itemData = null;
                    if (itemMgr.GetItemByUniqueID(itemID, out itemData))
                    {
                        usedItemID = itemData.nItemID;
                        itemMgr.UseItem(itemID, 1);
                    }
                }

                // 체인지업 재사용 대기시간 받기
                byte cnt = reader.ReadByte();
                // Recharge entries are an int32 player ID and a byte of remaining wait. Entries
                // for players not found locally are still read, which keeps the stream aligned.
                for (int i = 0; i < cnt; i++)
                {
                    int pid = reader.ReadInt32();
                    int remainR = reader.ReadByte();

                    PlayerBase playerInfo = Manage.Utility.FindPlayerCard(pid);
                    if (playerInfo != null) playerInfo.remainRecharter = remainR;
                }

                // The loader is filled from the local team info plus the rest of this body, then
                // handed to ApplyMatchData.
                Match.DataLoader dataLoader = new Match.DataLoader();
                Match.TeamInfo tiAway = dataMgr.teamMgr.awayTeam;
                Match.TeamInfo tiHome = dataMgr.teamMgr.homeTeam;
                // Both teams must already be set up in dataMgr. If either is missing, 1001 is
                // returned and the rest of the body is left unread.
                if (tiAway == null || tiHome == null)
                {
                    return new Result(0, 1001);
                }

                // The game number comes from dataMgr here, while the all-star handler takes it
                // from seasonMgr.GetMatchPlayNo.
                dataLoader.gameNo = dataMgr.gameNo;
                dataLoader.gameRule = Match.GameRule.Normal;
                dataLoader.gameLevel = Season.Utility.GetSeasonDifficultAISensitive(seasonMgr.seasonLevel);
                dataLoader.gameInning = Season.Utility.gamePlayInning;
                dataLoader.playStyle = dataMgr.playStyle;
                dataLoader.passInning = seasonMgr.passInning;
                // Stadium and DH rule are both derived from the home team's ID.
                dataLoader.stadiumID = Season.Utility.GetSeasonMatchStadiumID(tiHome.teamID, null);
                dataLoader.isWithDH = Manage.Utility.IsWithDHFromTeamID(tiHome.teamID);
                dataLoader.isAllStar = false;

                // 원정 팀
                dataLoader.awayTeamData.userID = tiAway.teamID;
                // userID and teamID are both set to the team's ID.
                dataLoader.awayTeamData.teamID = tiAway.teamID;
                dataLoader.awayTeamData.teamName = tiAway.teamName;
                dataLoader.awayTeamData.isUserTeam = tiAway.isUserTeam;
                dataLoader.awayTeamData.countryCode = tiAway.countryCode;
                dataLoader.awayTeamData.teamDeckIDs = tiAway.teamDeckIDs;
                // The away starter byte comes before the home starter byte on the wire, so the
                // away block must be filled first.
                dataLoader.awayTeamData.starter = reader.ReadByte();

                // 홈팀
                dataLoader.homeTeamData.userID = tiHome.teamID;
                dataLoader.homeTeamData.teamID = tiHome.teamID;
                dataLoader.homeTeamData.teamName = tiHome.teamName;
                dataLoader.homeTeamData.isUserTeam = tiHome.isUserTeam;
                dataLoader.homeTeamData.countryCode = tiHome.countryCode;
                dataLoader.homeTeamData.teamDeckIDs = tiHome.teamDeckIDs;
                dataLoader.homeTeamData.starter = reader.ReadByte();

                // The remaining sections are read in strict wire order: staffs, player lists,
                // player stats, synergies, uniforms and then occupy data, each away before home.
                OnRead_A_SEASON_ONGAME_STAFF(reader, out dataLoader.awayTeamData.staffs, ref dataLoader);
                OnRead_A_SEASON_ONGAME_STAFF(reader, out dataLoader.homeTeamData.staffs, ref dataLoader);
                OnRead_A_SEASON_ONGAME_P_LIST(reader, out dataLoader.awayTeamData.players);
                OnRead_A_SEASON_ONGAME_P_LIST(reader, out dataLoader.homeTeamData.players);
                // Stats are read into the same lists the previous two calls created, so they must
                // follow the list reads.
                OnRead_A_SEASON_ONGAME_P_STAT(reader, ref dataLoader.awayTeamData.players);
                OnRead_A_SEASON_ONGAME_P_STAT(reader, ref dataLoader.homeTeamData.players);
                OnRead_A_SEASON_ONGAME_SYNERGY(reader, ref dataLoader.awayTeamData.synergyIDs);
                OnRead_A_SEASON_ONGAME_SYNERGY(reader, ref dataLoader.homeTeamData.synergyIDs);
                OnRead_A_SEASON_ONGAME_UNIFORM(reader, ref dataLoader.awayTeamData);
                OnRead_A_SEASON_ONGAME_UNIFORM(reader, ref dataLoader.homeTeamData);
                OnRead_A_SEASON_ONGAME_OCCUPY(reader, ref dataLoader);

                // ApplyMatchData receives the season level; if it fails, 1002 is returned after
                // the whole body has already been read.
                if (!dataLoader.ApplyMatchData(dataMgr, seasonMgr.seasonLevel))
                {
                    return new Result(0, 1002);
                }

                // Rank info and season player records are built only for games that aren't quick
                // play. The rank info is built with 5 for each side.
                if (!dataMgr.isQuickPlay)
                {
                    // A failure on the away side stops evaluation, so the home side is not built
                    // in that case.
                    if (!Season.Utility.BuildPlayerRecRankInfo(dataMgr, FieldType.Away, 5)
                        || !Season.Utility.BuildPlayerRecRankInfo(dataMgr, FieldType.Home, 5))
                    {
                        Debug.LogError("!!!--ERROR--!!!");
                        Debug.Break();
                    }

                    if (!Season.Utility.BuildSeasonPlayerRecords(dataMgr, FieldType.Away)
                        || !Season.Utility.BuildSeasonPlayerRecords(dataMgr, FieldType.Home))
                    {
                        Debug.LogError("!!!--ERROR--!!!");
                        Debug.Break();
                    }
                }

                // Logs the round and series taken from seasonMgr.
                Debug.LogFormat("#Network : Season PS MatchStart {0} {1}", seasonMgr.roundNumber, seasonMgr.seriesType);
            }

            return new Result(errorCode);
        }

        //========================================================
        // Post-Season 한 게임 종료 R
        //========================================================
        // Response A
        public static Result OnSend_R_SEASON_POSTSEASON_MATCHEND()
        {
            // This request needs an existing post-season with a round-ended matchPlaying.
            // Otherwise 1001 is returned before any lock is taken.
            if (seasonMgr.postSeason == null
                || seasonMgr.postSeason.matchPlaying == null || !seasonMgr.postSeason.matchPlaying.IsRoundEnd())
            {
                Debug.LogError("!!!--ERROR--!!!");

                return new Result(0, 1001);
            }

            // The lock is taken only after the round-end check has passed.
            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_MATCHEND))
            {
                return Result.Locked;
            }

            //-----------------------------------------------------
            // 한 라운드(시리즈) 플레이 정보
            //-----------------------------------------------------
            Season.MatchPlaying matchPlaying = seasonMgr.postSeason.matchPlaying;

            //-----------------------------------------------------
            // R.시즌 라운드 종료
            //-----------------------------------------------------
            WaitingUI.Active(true, true);

            // This is the only request in this file created with the AES encryption type; the
            // others use the default PacketEx overload.
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_POSTSEASON_MATCHEND, PACKET_ENCRYPT_TYPE.pET_AES);

            // The count is one byte and comes from roundMatches, before any result is validated.
            writer.Serialize((byte)matchPlaying.roundMatches.Count);
            foreach (Season.MatchPlay m in matchPlaying.roundMatches)
            {
                // Each result must be valid. At the first invalid one, an error is logged and
                // writing stops.
                if (!m.matchResult.isValid)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    break;
                }

                // Unlike the simulation request, no round index is sent: just teams, scores and
                // pitchers, home before away.
                writer.Serialize(seasonMgr.ConvertToSeasonTeamID(m.matchInfo.homeTeamID));      //홈팀
                writer.Serialize(seasonMgr.ConvertToSeasonTeamID(m.matchInfo.awayTeamID));      //원정팀
                writer.Serialize((ushort)m.matchResult.homeScore);                                 //홈팀 점수
                writer.Serialize((ushort)m.matchResult.awayScore);                                 //원정팀 점수
                writer.Serialize(m.matchResult.homePitcherUID);                                    //홈팀 선발투수
                writer.Serialize(m.matchResult.awayPitcherUID);                                    //원정팀 선발투수
            }

            // Sent as one packet once every round match has been written.
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        public static Result OnRecv_A_SEASON_POSTSEASON_MATCHEND(PacketRead reader, ref SeasonMatchResult info)
        {
            // Released before the error check, as in the other handlers.
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_MATCHEND);
            WaitingUI.Active(false, true);

            // 에러 체크
            byte errorCode = reader.ReadByte();
            if (errorCode == 0)
            {
                // Four header bytes: match result, play-result index, play result and round.
                byte matchResult = reader.ReadByte();
                byte playResultIdx = reader.ReadByte();
                byte playResult = reader.ReadByte();
                byte playRound = reader.ReadByte();

                // Seven int32 counters follow: event and normal play counts, reward point totals
                // and remainders, gained action points and the new action point total.
                int playNormalGamePlayCount = reader.ReadInt32();
                int playEventGamePlayCount = reader.ReadInt32();
                int playNormalGameTotalCount = reader.ReadInt32();
                int playNormalGameLeftCount = reader.ReadInt32();
                int playEventGameLeftCount = reader.ReadInt32();
                int gainActionPoint = reader.ReadInt32();
                int actionPoint = reader.ReadInt32();

                // Then a match-count byte, an int64 money total and the player-count byte that
                // sizes the experience loop.
                byte playMatchCount = reader.ReadByte();
                long endMatchMoney = reader.ReadInt64();
                byte playerCount = reader.ReadByte();

                // 보상정보
                Match.GameReward gameReward = new Match.GameReward();
                // The experience storage is sized from playerCount before any player is added.
                gameReward.NewPlayerExp(playerCount);
                gameReward.SetEventRate(playNormalGamePlayCount, playEventGamePlayCount);
                // The trailing 0 arguments are passed as given for both reward point calls.
                gameReward.AddRewardPoint(playNormalGameTotalCount, playNormalGameLeftCount, 0);
                gameReward.AddRewardPointEx(playEventGameLeftCount, 0);
                gameReward.AddActionPoint(gainActionPoint);

                // 경험치 적용
                for (int i = 0; i < playerCount; i++)
                {
                    // Per-player layout: int32 unique ID, aptitude byte, condition byte, uint16
                    // stamina scaling, int32 gained EXP and int32 training EXP.
                    int playerUid = reader.ReadInt32();
                    int fxAptitude = reader.ReadByte();
                    int condition = reader.ReadByte();                    
                    int fScaling = reader.ReadUInt16();
                    int gainEXP = reader.ReadInt32();
                    int trainingEXP = reader.ReadInt32();

                    // Unknown players are skipped after their fields have been read.
                    PlayerBase player = Manage.Utility.FindPlayerCard(playerUid);
                    if (player != null)
                    {
                        // The difference is taken before trainingEXP is overwritten, so it is this
                        // match's growth. For example, a local 1200 and a server 1500 give 300 for
                        // the reward.
                        int diff = trainingEXP - player.trainingEXP;

                        player.condition = (ConditionState)condition;
                        player.staminaScaling = fScaling;                        
                        player.trainingEXP = trainingEXP;
                        // trainingPoint receives the gainEXP field, while trainingEXP receives the
                        // server total.
                        player.trainingPoint = gainEXP;

                        // Only positive growth reaches the reward. A zero or negative difference
                        // adds nothing, but the player fields above are still updated.
                        if (0 < diff)
                        {
                            gameReward.AddPlayerExp(player, diff, player.trainingEXP, fxAptitude);
                        }
                    }
                }

                // 시즌 미션 처리
                int missionID = reader.ReadInt32();
                // Mission fields: int32 mission ID, state byte, then current and goal scores as
                // int32.
                int missionState = reader.ReadByte();
                int scoreCurrent = reader.ReadInt32();
                int scoreGoal = reader.ReadInt32();
                // The match count read earlier is passed last, with 0 before it.
                seasonMgr.matchMission.ApplyMission(missionID, missionState, scoreCurrent, scoreGoal, 0, playMatchCount);
                
                // Play and load times arrive as two doubles and are handed to SetPlayTime.
                double playTime = reader.ReadDouble();
                double loadTime = reader.ReadDouble();
                info.result = matchResult;
                info.SetPlayTime(playTime, loadTime);
                Debug.LogWarningFormat("Reguler Season : playTime minute {0}", info.playTime.TotalMinutes);

                // Power-Up 변환 아이템
                int nPowerupItemCount = reader.ReadByte();
                // Each power-up entry is a type byte, item ID and count. Only training and chain
                // types are applied; other types are read and ignored.
                for (int i = 0; i < nPowerupItemCount; ++i )
                {
                    int type = reader.ReadByte();
                    int itemId = reader.ReadInt32();
                    int itemCount = reader.ReadInt32();
                    switch(type)
                    {
                        case (int)PICKITEM_TYPE.pIT_TRAINING:
                            {
                                gameReward.SetPickItem(itemId, itemCount);
                                break;
                            }
                        case (int)PICKITEM_TYPE.pIT_CHAIN:
                            {
                                gameReward.SetComboItem(itemId, itemCount);
                                break;
                            }
                    }
                }

                // 데코-아이템
                int decoItemCount = reader.ReadByte();
                // Deco storage is sized from the count before the entries are read.
                gameReward.NewDecoItems(decoItemCount);
                for (int i = 0; i < decoItemCount; ++i)
                {
                    int itemID = reader.ReadInt32();
                    int itemCount = reader.ReadInt32();
                    gameReward.AddDecoItem(itemID, itemCount);
                }

                // The reward is attached to the caller's info before the match, collection and
                // draft steps below use it.
                info.rewardInfo = gameReward;

                // onMatchEnd 보상
                Season.MatchPlay matchPlay = seasonMgr.GetUserMatchPlay();
                // When there is no user match play, the reward hook is skipped.
                if (matchPlay != null)
                {
                    matchPlay.OnMatchReward(gameReward);
                }                

                // 보상처리
                userBase.InitPrevExchange();
                // The previous exchange state is reset, then the money total from the body is
                // applied.
                userBase.Point_Change(endMatchMoney);
                // Collection checks run on the finished reward.
                collectionMgr.CheckingCard(gameReward);
                
                // 시즌 결과 정보
                {
                    // The manager moves to the reported series and round with true, and the play
                    // result is recorded right after.
                    seasonMgr.Next((SeasonSeries)playResultIdx, playRound, true);
                    seasonMgr.Result(playResult);
                }

                // 행동력
                seasonMgr.SetActionPoint(actionPoint);

                // 시즌 리셋
                {
                    // 시즌 상태 변경
                    seasonMgr.OnStatus(SeasonStatus.MatchResult);
                    
                    // 재접속 정보 Clear
                    seasonMgr.resumeInfo.Clear();
                    
                    // 신규 선수 드래프트 
                    byte    ptOpened   = reader.ReadByte();
                    // Draft data: an opened byte, an int32 time left and an int32 token count.
                    int     ptLeftTime = reader.ReadInt32();
                    int     ptLeftize  = reader.ReadInt32();

                    // The token count updates the draft manager before the notice mark is
                    // rechecked.
                    draftMgr.SetRemainToken(ptLeftize);
                    Manage.Utility.CheckNoticeMark_PlayerDraft();

                    // Both flags are derived by comparing with zero.
                    gameReward.SetDraftNoti(ptOpened > 0, ptLeftTime > 0);

                    // The local draft push is scheduled only when time is left.
                    if (ptLeftTime > 0)
                        Singleton<LocalPush>.Inst.SendDraftPush(ptLeftTime, LocalPush.LocalPushID.Draft_ObtainMax);
                }

                // Logs round, result index and play result as read from the body.
                Debug.LogFormat("#Network : Season PS MatchEnd {0} {1} {2}", playRound, playResultIdx, playResult);
            }

            return new Result(errorCode);
        }

        //========================================================
        // Post-Season 포스트 시즌 시리즈 보상 R
        //========================================================
        // Response A
        public static Result OnSend_R_SEASON_POSTSEASON_REWARD()
        {
            // No local checks; just lock, overlay and an empty request.
            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_REWARD))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true, true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_POSTSEASON_REWARD);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        public static Result OnRecv_A_SEASON_POSTSEASON_REWARD(PacketRead reader)
        {
            // Unlocked before the error byte is read, like the other handlers.
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_REWARD);
            WaitingUI.Active(false, true);

            // 에러 체크
            byte errorCode = reader.ReadByte();
            if (errorCode == 0)
            {
                // 시즌 보상
                int playResultIdx = reader.ReadByte();
                {
                    // Fields of seasonMgr's provided reward info are set in place.
                    Season.ProvidedRewardInfo provided = seasonMgr.rewardInfo.providedRewardInfo;
                    // The series rank and MVP are int32 values, followed by a byte count of reward
                    // items.
                    provided.seriesRank = reader.ReadInt32();
                    provided.seriesMVP = reader.ReadInt32();
                    byte rewardItemCount = reader.ReadByte();
                    for (int i = 0; i < rewardItemCount; ++i )
                    {
                        int itemId = reader.ReadInt32();
                        int itemCount = reader.ReadInt32();
                        // Items are appended; this method does not clear the list first.
                        provided.rewardItems.Add(new ItemUnit(itemId, itemCount));
                    }

                    Debug.LogFormat("[SEASON] reward : {0}", provided.ToString());

                    // The status switches to Result before the manager advances to the reported
                    // series at round 0.
                    seasonMgr.OnStatus(SeasonStatus.Result);
                    seasonMgr.Next((SeasonSeries)playResultIdx, 0, false);
                }
            }

            return new Result(errorCode);
        }

        //========================================================
        // 시즌 종료 R
        //========================================================
        // Response A
        public static Result OnSend_R_SEASON_END()
        {
            // Same lock, overlay and empty-body pattern as the reward request.
            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_END))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true, true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_END);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        public static Result OnRecv_A_SEASON_END(PacketRead reader, out int seriesType, out int eventPlayCount, out int eventPlayMaxCount)
        {
            // Released first, so an error reply also frees the protocol.
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_END);
            WaitingUI.Active(false, true);

            // 에러 체크
            byte errorCode = reader.ReadByte();
            // The out values are zeroed before the error check, so on failure callers get 0 for
            // all three.
            seriesType = 0;
            eventPlayCount = 0;
            eventPlayMaxCount = 0;
            if (errorCode == 0)
            {
                // The maximum event count comes before the current count on the wire.
                seriesType = reader.ReadByte();
                eventPlayMaxCount = reader.ReadInt32();
                eventPlayCount = reader.ReadInt32();
            }

            return new Result(errorCode);
        }

        //========================================================
        // 시즌 프로세스 종료 R
        //========================================================
        // Response A
        public static Result OnSend_R_SEASON_EXIT(byte exitType)
        {
            // Lock and overlay first; the single exit-type byte is the whole payload.
            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_EXIT))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true, true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_EXIT);

            // Written as a single byte.
            writer.Serialize(exitType);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        public static Result OnRecv_A_SEASON_EXIT(PacketRead reader, out byte exitType)
        {
            // Released before reading, as elsewhere.
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_EXIT);
            WaitingUI.Active(false, true);

            // 에러 체크
            byte errorCode = reader.ReadByte();
            // The exit type is read right after the error byte, so it is returned even when the
            // error code is non-zero.
            exitType = reader.ReadByte();
            if (errorCode == 0)
            {
                // Cleanup runs before the status is reset to None.
                seasonMgr.Cleanup();
                seasonMgr.OnStatus(SeasonStatus.None);
            }

            return new Result(errorCode);
        }

        //========================================================
        // 임무 리스트 R
        //========================================================
        // Response A
        public static Result OnSend_R_SEASON_MISSION_LIST()
        {
            // Empty request, same lock and overlay pattern.
            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_MISSION_LIST))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true, true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_MISSION_LIST);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        public static Result OnRecv_A_SEASON_MISSION_LIST(PacketRead reader)
        {
            // This handler reads no error byte; the body starts directly with the clear count.
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_MISSION_LIST);
            WaitingUI.Active(false, true);

            //-----------------------------------------------------
            // 클리어 한 임무 내용 받기
            //-----------------------------------------------------
            if (!seasonMgr.missionMgr.BuildMissionInfo())
            {
                // Mission info is built before anything is read. On failure, 2001 is returned and
                // the body is left unread.
                Debug.LogError("[SEASON] season mission build failed!");
                Debug.Break();

                return new Result(0, 2001);
            }

            // The count is a uint16, so up to 65535 cleared entries, and NewMissionClear is sized
            // from it first.
            int missionClearCount = reader.ReadUInt16();
            seasonMgr.missionMgr.NewMissionClear(missionClearCount);
            for (int i = 0; i < missionClearCount; i++)
            {
                // Entry layout: int32 mission ID, int32 player unique ID, int32 card ID, level
                // byte and one more byte.
                int missionID = reader.ReadInt32();

                int playerUniqueID = reader.ReadInt32();
                int playerCardID = reader.ReadInt32();
                int playerLevel = reader.ReadByte();
                // Cards built here get an inherit level of 0.
                byte inheritLevel = 0;
                int cntInheritLevel = reader.ReadByte();

                // The owned card is used when the unique ID is found; otherwise a new card is
                // built from the card ID and level.
                PlayerBase player = Manage.Utility.FindPlayerCard(playerUniqueID);
                if (player == null)
                {
                    player = PlayerFactory.BuildNewCard(playerCardID, playerLevel, inheritLevel, 0);
                }
                // Entries whose card can't be found or built are skipped.
                if (player != null)
                {
                    seasonMgr.missionMgr.AddMissionClear(missionID, player);
                }
            }

            // Applied once, after every entry has been added.
            seasonMgr.missionMgr.ApplyMissionInfo();
            // Returns OK whenever it gets here, since no error code is read.
            return Result.OK;
        }

        //========================================================
        // All-Star 시뮬레이션 시작 R
        //========================================================
        // Response A
        public static Result OnSend_R_SEASON_ALLSTAR_START(Match.PlayType playType, Match.PlayStyle playStyle, int passInning, int uItemID)
        {
            // The all-star factory must exist and be valid. Otherwise 1001 is returned before
            // locking.
            Season.AllStarFactory asFactory = seasonMgr.asFactory;
            if (asFactory == null || !asFactory.isValid)
            {
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();

                return new Result(0, 1001);
            }

            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_ALLSTAR_START))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true, true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_ALLSTAR_START);

            //-------------------------------------------------
            // PlayInfo
            //-------------------------------------------------
            writer.Serialize((byte)playType);
            // Play type, style and pass inning are each one byte; the item ID is a full int.
            writer.Serialize((byte)playStyle);
            writer.Serialize((byte)passInning);
            writer.Serialize(uItemID);

            //-------------------------------------------------
            // Players
            //-------------------------------------------------
            writer.Serialize(asFactory.userTeamID);
            // The count byte comes from asFactory.playerCount, not from the loops below, so it
            // must equal the players written across all teams.
            writer.Serialize((byte)asFactory.playerCount);
            foreach (Season.AllStarTeam ast in asFactory.teams)
            {
                foreach (Season.AllStarPlayer asp in ast.players)
                {
                    // Per-player fields: unique ID, player ID, position byte, lineup byte, the
                    // all-star team's ID, then the player's own team ID.
                    writer.Serialize(asp.uniqueID);
                    writer.Serialize(asp.playerID);
                    writer.Serialize((byte)asp.position);
                    writer.Serialize((byte)asp.lineup);
                    writer.Serialize(ast.teamID);
                    writer.Serialize(asp.teamID);
                }
            }

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        public static Result OnRecv_A_SEASON_ALLSTAR_START(PacketRead reader, ref int usedItemID)
        {
            // Released before reading, as in the post-season start handler.
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_ALLSTAR_START);
            WaitingUI.Active(false, true);

            // 에러 체크
            byte errorCode = reader.ReadByte();
            if (errorCode == 0)
            {
                Match.DataManager dataMgr = seasonMgr.matchDataMgr;

                // Item handling matches the post-season match start: usedItemID gets the catalog
                // ID, and one unit is used only if the item is found.
                int itemID = reader.ReadInt32();
                if (itemID > 0)
                {
                    ItemData itemData = null;
                    if (itemMgr.GetItemByUniqueID(itemID, out itemData))
                    {
                        usedItemID = itemData.nItemID;
                        itemMgr.UseItem(itemID, 1);
                    }
                }

                // IDs arrive in the order home, away, user.
                int homeTeamID = reader.ReadInt32();
                int awayTeamID = reader.ReadInt32();
                int userTeamID = reader.ReadInt32();
                Match.TeamInfo ti = dataMgr.teamMgr.GetUserTeam();
                // A mismatch with the local user team is only logged and pauses the editor.
                if (ti == null || ti.teamID != userTeamID)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                }

                // Team IDs are corrected on the user match play before the teams are looked up by
                // those IDs.
                OnCorrectAllStarTeamInfo(awayTeamID, homeTeamID);

                Match.DataLoader dataLoader = new Match.DataLoader();
                // Teams are looked up by the received IDs. If either is missing, 1001 is returned
                // with the player sections unread.
                Match.TeamInfo tiAway = dataMgr.teamMgr.GetTeam(awayTeamID);
                Match.TeamInfo tiHome = dataMgr.teamMgr.GetTeam(homeTeamID);
                if (tiAway == null || tiHome == null)
                {
                    return new Result(0, 1001);
                }

                dataLoader.gameNo = (int)seasonMgr.GetMatchPlayNo();
                dataLoader.gameRule = Match.GameRule.Normal;
                dataLoader.gameLevel = Season.Utility.GetSeasonDifficultAISensitive(seasonMgr.seasonLevel);
                dataLoader.gameInning = Season.Utility.gamePlayInning;
                dataLoader.playStyle = seasonMgr.playStyle;
                dataLoader.passInning = seasonMgr.passInning;
                // The stadium comes from the home team ID; the DH rule is fixed on for all-star
                // games.
                dataLoader.stadiumID = Manage.Utility.GetStadiumIDFromTeamID(homeTeamID);
                dataLoader.isWithDH = true;
                dataLoader.isAllStar = true;

                // 어웨이팀
                dataLoader.awayTeamData.userID = tiAway.teamID;
                dataLoader.awayTeamData.teamID = tiAway.teamID;
                dataLoader.awayTeamData.teamName = tiAway.teamName;
                dataLoader.awayTeamData.isUserTeam = tiAway.isUserTeam;
                dataLoader.awayTeamData.countryCode = tiAway.countryCode;
                dataLoader.awayTeamData.teamDeckIDs = tiAway.teamDeckIDs;
                // The away team gets its team and away uniform IDs, and the home team gets team
                // and home uniform IDs. Starters are set to 0, not read.
                dataLoader.awayTeamData.teamUniformID = tiAway.teamUniformID;
                dataLoader.awayTeamData.awayUniformID = tiAway.awayUniformID;
                dataLoader.awayTeamData.starter = 0;

                // 홈팀
                dataLoader.homeTeamData.userID = tiHome.teamID;
                dataLoader.homeTeamData.teamID = tiHome.teamID;
                dataLoader.homeTeamData.teamName = tiHome.teamName;
                dataLoader.homeTeamData.isUserTeam = tiHome.isUserTeam;
                dataLoader.homeTeamData.countryCode = tiHome.countryCode;
                dataLoader.homeTeamData.teamDeckIDs = tiHome.teamDeckIDs;
                dataLoader.homeTeamData.teamUniformID = tiHome.teamUniformID;
                dataLoader.homeTeamData.homeUniformID = tiHome.homeUniformID;
                dataLoader.homeTeamData.starter = 0;

                // Only player lists and stats follow for all-star games: no staff, synergy,
                // uniform or occupy sections.
                OnRead_A_SEASON_ONGAME_P_LIST(reader, out dataLoader.awayTeamData.players);
                OnRead_A_SEASON_ONGAME_P_LIST(reader, out dataLoader.homeTeamData.players);
                OnRead_A_SEASON_ONGAME_P_STAT(reader, ref dataLoader.awayTeamData.players);
                OnRead_A_SEASON_ONGAME_P_STAT(reader, ref dataLoader.homeTeamData.players);

                // Level 0 is passed instead of the season level.
                if (!dataLoader.ApplyMatchData(dataMgr, 0))
                {
                    return new Result(0, 1002);
                }

                // Here the play settings are applied after ApplyMatchData, while the post-season
                // handler applies them before loading.
                dataMgr.SetPlayType(seasonMgr.playType);
                dataMgr.SetPlayQuick(seasonMgr.playQuick);
                dataMgr.SetPlayStyle(seasonMgr.playStyle);
                dataMgr.SetPassInning(seasonMgr.passInning);
                dataMgr.AdjustPlayType();
                dataMgr.SetModuleType(Season.Utility.GetModuleType(dataMgr.playType));
                seasonMgr.RegLoad(); // the person's stored play options again for his next games

                // Same record building as the post-season match start, done only outside quick
                // play.
                if (!dataMgr.isQuickPlay)
                {
                    if (!Season.Utility.BuildPlayerRecRankInfo(dataMgr, FieldType.Away, 5)
                        || !Season.Utility.BuildPlayerRecRankInfo(dataMgr, FieldType.Home, 5))
                    {
                        Debug.LogError("!!!--ERROR--!!!");
                        Debug.Break();
                    }

                    if (!Season.Utility.BuildSeasonPlayerRecords(dataMgr, FieldType.Away)
                        || !Season.Utility.BuildSeasonPlayerRecords(dataMgr, FieldType.Home))
                    {
                        Debug.LogError("!!!--ERROR--!!!");
                        Debug.Break();
                    }
                }

                // Logs round and series from seasonMgr.
                Debug.LogFormat("#Network : Season All-Star MatchStart {0} {1}", seasonMgr.roundNumber, seasonMgr.seriesType);
            }

            return new Result(errorCode);
        }

		// 팀 정보를 보정하여 All-Star 팀임을 알 수 있도록 한다.
        static void OnCorrectAllStarTeamInfo(int awayTeamID, int homeTeamID)
        {
            // Applies only to an all-star user match play, resetting both IDs with true. Otherwise
            // it logs, pauses the editor and leaves the IDs unchanged.
            Season.MatchPlay matchPlay = seasonMgr.GetUserMatchPlay();
            if (matchPlay != null && matchPlay.isAllStar)
            {
                matchPlay.matchInfo.ResetAwayTeamID(awayTeamID, true);
                matchPlay.matchInfo.ResetHomeTeamID(homeTeamID, true);
            }
            else
            {
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
            }
        }
    }
}
