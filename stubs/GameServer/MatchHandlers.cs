// Stand-in for the game server: starting and ending the matches of the homerun mode, and recording
// match results for the modes (records, rank points, daily mission counts).
using System;
using System.Collections.Generic;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    public static class MatchHandlers
    {
        const int HOMERUN_TICKETS_A_DAY = 5;

        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_HOMERUNMODE_TICKET, OnHomerunTicket);
            server.On(PROTOCOL_TYPE.R_VERSUS_JOIN, OnVersusJoin);
            server.On(PROTOCOL_TYPE.R_VERSUS_CANCEL, OnVersusCancel);
            server.On(PROTOCOL_TYPE.R_VERSUS_TICKET, OnVersusTicket);
            server.On(PROTOCOL_TYPE.R_VERSUS_PLAYER_RECORD, OnVersusPlayerRecord);
            server.On(PROTOCOL_TYPE.R_VERSUS_RANKING_USER, OnVersusRanking);
            server.On(PROTOCOL_TYPE.R_VERSUS_TOP_RANKER_ROOM, OnTopRankerRoom);
            server.On(PROTOCOL_TYPE.R_VERSUS_DETAIL_VIEW, (s, r) => OnDetailView(s, MatchRoomHandlers.Playing(r.ReadInt32(), 0)));
            server.On(PROTOCOL_TYPE.R_VERSUS_DETAIL_VIEW_EX, (s, r) => OnDetailView(s, MatchRoomHandlers.Playing(0, r.ReadUInt32())));
        }

        /// <summary>The rank point of a team in a versus mode ("versus0" action, "versus1" simulation).</summary>
        public static int RankPoint(Account a, string mode)
        {
            return mode == "versus0" ? a.progress.actionRankPoint : mode == "versus1" ? a.progress.simulRankPoint : 0;
        }

        /// <summary>Whether a mode keeps rank points (the versus modes).</summary>
        public static bool Ranked(string mode)
        {
            return mode == "versus0" || mode == "versus1";
        }

        /// <summary>The team's (the session's, or a's) place in the mode's rank points (0 when unranked or not a ranked mode).</summary>
        public static int Rank(ClientSession s, string mode, Account a = null)
        {
            return Ranked(mode) ? LobbyInfoHandlers.RankOf(s, x => RankPoint(x, mode), mode, a) : 0;
        }

        /// <summary>Records a finished match of a mode: win/loss/draw, streaks and the daily missions.</summary>
        public static void RecordResult(Account a, string mode, int myScore, int otherScore)
        {
            RecordHandlers.NewWeek(a);
            int[] rec = a.Record(mode);
            if (myScore > otherScore)
            {
                rec[0]++;
                rec[3] = Math.Max(0, rec[3]) + 1;
                rec[4] = Math.Max(rec[4], rec[3]);
                MissionHandlers.Count(a, MissionHandlers.WIN, 1);
            }
            else if (myScore < otherScore)
            {
                rec[1]++;
                rec[3] = 0;
            }
            else
            {
                rec[2]++;
            }
            if (Ranked(mode))
            {
                // the rank point an AI team's match wins or loses (VersusDefineTBL), never below zero
                int step = Tables.Int(Tables.Rows("VersusDefineTBL")[0], 21);
                int point = Math.Max(0, RankPoint(a, mode) + (myScore > otherScore ? step : myScore < otherScore ? -step : 0));
                if (mode == "versus0") a.progress.actionRankPoint = point;
                else a.progress.simulRankPoint = point;
            }
            MissionHandlers.Count(a, MissionHandlers.PLAY, 1);
        }

        /// <summary>Joins the versus matching queue with a lineup; the team is matched (ModeHandlers).</summary>
        static void OnVersusJoin(ClientSession s, PacketRead r)
        {
            byte roster = r.ReadByte();
            byte versusType = r.ReadByte(), rule = r.ReadByte(), innings = r.ReadByte();
            r.ReadByte(); // overall
            Account a = s.account;
            bool ok = LoggedIn(s) && !a.versusWaiting && a.cards.Exists(c => c.position >= 0);
            if (ok) RefillVersusTickets(a);
            if (ok && a.versusTickets <= 0)
            {
                Fail(s, PROTOCOL_TYPE.A_VERSUS_JOIN, 2); // no ticket left
                return;
            }
            if (ok)
            {
                a.versusWaiting = true;
                a.versusTickets--; // a full count's refill time starts now (RefillVersusTickets)
            }
            s.Send(PROTOCOL_TYPE.A_VERSUS_JOIN, (byte)(ok ? 0 : 1));
            if (!ok) return;
            s.Answer(PROTOCOL_TYPE.E_VERSUS_MATCHSTART, a.versusTickets, VersusTicketRefill(a), (byte)0); // no contracts recharged
            ModeHandlers.MatchVersus(s, versusType, rule, innings, roster);
        }

        /// <summary>The most versus tickets held (VersusDefineTBL maxTicket).</summary>
        static int VersusTicketMax()
        {
            return Tables.Int(Tables.Rows("VersusDefineTBL")[0], 4);
        }

        /// <summary>The seconds a versus ticket takes to come back (VersusDefineTBL refillTime).</summary>
        static int VersusRefillSeconds()
        {
            return Math.Max(1, Tables.Int(Tables.Rows("VersusDefineTBL")[0], 6));
        }

        /// <summary>Gives back the versus tickets the time passed has refilled, one each refill time
        /// up to the most held; a new account starts full.</summary>
        public static void RefillVersusTickets(Account a)
        {
            DateTime now = DateTime.Now;
            if (a.versusTicketFrom == default(DateTime))
            {
                a.versusTickets = VersusTicketMax();
                a.versusTicketFrom = now;
            }
            if (a.versusTickets >= VersusTicketMax())
            {
                a.versusTicketFrom = now;
                return;
            }
            int n = (int)((now - a.versusTicketFrom).TotalSeconds / VersusRefillSeconds());
            a.versusTickets = Math.Min(VersusTicketMax(), a.versusTickets + n);
            a.versusTicketFrom = a.versusTickets >= VersusTicketMax() ? now : a.versusTicketFrom.AddSeconds(n * VersusRefillSeconds());
        }

        /// <summary>The seconds until the next versus ticket comes back (a full refill time when full).</summary>
        public static int VersusTicketRefill(Account a)
        {
            return Math.Max(0, VersusRefillSeconds() - Clamp((DateTime.Now - a.versusTicketFrom).TotalSeconds));
        }

        static void OnVersusCancel(ClientSession s, PacketRead r)
        {
            Account a = s.account;
            bool ok = LoggedIn(s) && a.versusWaiting;
            if (ok)
            {
                a.versusWaiting = false;
            }
            s.Send(PROTOCOL_TYPE.A_VERSUS_CANCEL, (byte)(ok ? 0 : 1));
        }

        static void RefillTickets(Account a)
        {
            if (a.homerunDay.Date != DateTime.Now.Date)
            {
                a.homerunDay = DateTime.Now;
                a.homerunTicket = Math.Max(a.homerunTicket, HOMERUN_TICKETS_A_DAY);
            }
        }

        static void OnHomerunTicket(ClientSession s, PacketRead r)
        {
            if (!LoggedIn(s)) return;
            RefillTickets(s.account);
            s.Send(PROTOCOL_TYPE.A_HOMERUNMODE_TICKET, s.account.homerunTicket);
        }

        /// <summary>The client counted a ticket refilled: the tickets the account holds now and the
        /// seconds to the next one.</summary>
        static void OnVersusTicket(ClientSession s, PacketRead r)
        {
            r.ReadInt32(); // the count the client holds: the account's own counts
            if (!LoggedIn(s)) return;
            RefillVersusTickets(s.account);
            s.Answer(PROTOCOL_TYPE.A_VERSUS_TICKET, (byte)0, s.account.versusTickets, VersusTicketRefill(s.account));
        }

        /// <summary>Uses a ticket and pays the buffs chosen.</summary>
        public static void OnHomerunStart(ClientSession s, PacketRead r)
        {
            byte[] buffs = new byte[HOMERUN_BUFFS];
            for (int i = 0; i < buffs.Length; ++i)
            {
                buffs[i] = r.ReadByte();
            }
            r.ReadInt32(); // special ball group
            int pointCost = r.ReadInt32();
            int cashCost = r.ReadInt32();
            Account a = s.account;
            if (!LoggedIn(s))
            {
                Fail(s, PROTOCOL_TYPE.A_HOMERUNMODE_START);
                return;
            }
            RefillTickets(a);
            if (a.homerunTicket <= 0 || pointCost < 0 || cashCost < 0 || a.point < pointCost || a.cash < cashCost)
            {
                Fail(s, PROTOCOL_TYPE.A_HOMERUNMODE_START, (byte)(a.point < pointCost ? 1 : 2));
                return;
            }
            a.homerunTicket--;
            a.point -= pointCost;
            a.cash -= cashCost;
            a.inMatch = true;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_HOMERUNMODE_START);
            w.Serialize((byte)0);
            foreach (byte b in buffs)
            {
                w.Serialize(b);
            }
            SendWithMoney(s, a, w);
        }
    
        /// <summary>The lines of the team's cards in each versus mode: batters, then pitchers.</summary>
        static void OnVersusPlayerRecord(ClientSession s, PacketRead r)
        {
            if (!LoggedIn(s)) return;
            Account a = s.account;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_VERSUS_PLAYER_RECORD);
            foreach (bool pitcher in new[] { false, true })
            {
                List<int[]> rows = new List<int[]>();
                for (int mode = 0; mode < 2; ++mode)
                {
                    foreach (KeyValuePair<int, int[]> e in a.Lines(pitcher, "versus" + mode))
                    {
                        if (a.FindCard(e.Key) != null && rows.Count < 255) rows.Add(new[] { e.Key, mode + 1 });
                    }
                }
                w.Serialize((byte)rows.Count);
                foreach (int[] row in rows)
                {
                    w.Serialize(row[0]);
                    w.Serialize((byte)row[1]);
                    foreach (int v in a.Lines(pitcher, "versus" + (row[1] - 1))[row[0]]) w.Serialize((short)Math.Min(short.MaxValue, v));
                }
            }
            s.Send(w);
        }

        /// <summary>The teams of a versus mode ranked by rank point, wins or best streak (top 50).</summary>
        static void OnVersusRanking(ClientSession s, PacketRead r)
        {
            byte versusType = r.ReadByte(), rankType = r.ReadByte();
            if (!LoggedIn(s)) return;
            string mode = "versus" + (versusType == 1 ? 0 : 1);
            Func<Account, int> value = rankType == 1 ? x => x.Record(mode)[0] : rankType == 2 ? x => x.Record(mode)[4] : x => RankPoint(x, mode);
            List<Account> rank = LobbyInfoHandlers.Ranking(s, value, mode);
            int n = Math.Min(50, rank.Count);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_VERSUS_RANKING_USER);
            w.Serialize(versusType);
            w.Serialize(rankType);
            w.Serialize((byte)n);
            for (int i = 0; i < n; ++i)
            {
                w.Serialize(i + 1);
                w.Serialize(value(rank[i]));
                w.Serialize(rankType == 0 ? rank[i].versusPrevRank[versusType == 1 ? 0 : 1] : 0); // the point rank the last ended week left (no other kind's is kept)
                w.Serialize(rank[i].userKey);
                w.Serialize((byte)0);
                w.Serialize(rank[i].teamNo);
                w.Serialize(rank[i].nation);
                w.Serialize(rank[i].teamName);
            }
            s.Send(w);
        }

        /// <summary>The versus matches in play of a mode (0 action, 1 simulation), with both teams' rank.</summary>
        static void OnTopRankerRoom(ClientSession s, PacketRead r)
        {
            byte mode = r.ReadByte();
            if (!LoggedIn(s)) return;
            List<MatchRoomHandlers.Room> rooms = MatchRoomHandlers.Rooms("versus" + mode);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_VERSUS_TOP_RANKER_ROOM);
            w.Serialize((byte)0);
            w.Serialize((byte)Math.Min(255, rooms.Count));
            foreach (MatchRoomHandlers.Room room in rooms.GetRange(0, Math.Min(255, rooms.Count)))
            {
                w.Serialize(room.matchID);
                w.Serialize(mode); // 0 action, 1 simulation, as the client names it
                WriteRanker(w, s, room, false);
                WriteRanker(w, s, room, true);
            }
            s.Send(w);
        }

        /// <summary>A side of a room: a team (its key, name, team id, rank and rank point) or the AI team.</summary>
        static void WriteRanker(PacketWriter w, ClientSession s, MatchRoomHandlers.Room room, bool home)
        {
            Account a = MatchRoomHandlers.SideAccount(room, home);
            if (a != null)
            {
                w.Serialize(a.userKey);
                w.Serialize(a.teamName);
                w.Serialize(SeasonHandlers.TeamID(a.teamNo));
                w.Serialize(Rank(s, room.mode, a));
                w.Serialize(RankPoint(a, room.mode));
                return;
            }
            int team = (home ? room.home : room.away).userID;
            string[] row = Tables.Row("SeasonTeamLineupTBL", team);
            w.Serialize(0);
            w.Serialize(row != null ? row[2] : "");
            w.Serialize(team);
            w.Serialize(0);
            w.Serialize(0);
        }

        /// <summary>A team's match in play (a friend's or a club member's, or one of the rank list):
        /// where it is played and both teams with their records; result 1 when none is in play.</summary>
        static void OnDetailView(ClientSession s, MatchRoomHandlers.Room room)
        {
            if (!LoggedIn(s) || room == null)
            {
                Fail(s, PROTOCOL_TYPE.A_VERSUS_DETAIL_VIEW);
                return;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_VERSUS_DETAIL_VIEW);
            w.Serialize((byte)0);
            w.Serialize((byte)0); // a match, not a team
            w.Serialize(room.matchID);
            w.SerializeA("127.0.0.1");
            w.Serialize((ushort)s.server.port);
            w.Serialize(LobbyInfoHandlers.WeekNo());
            w.Serialize((byte)(room.matchType - 1)); // the kind counted from 0 (the room's from 1)
            w.Serialize((byte)(room.mode == MatchRoomHandlers.FRIENDLY ? 1 : 0));
            w.Serialize((byte)(room.matchType == ModeHandlers.SURVIVAL ? 1 : 0));
            w.Serialize((byte)room.score.inning);
            foreach (bool home in new[] { false, true })
            {
                Account a = MatchRoomHandlers.SideAccount(room, home);
                int team = (home ? room.home : room.away).userID;
                string[] row = a == null ? Tables.Row("SeasonTeamLineupTBL", team) : null;
                int[] rec = a != null ? a.Record(room.mode) : new int[5];
                w.Serialize(a != null ? a.userKey : 0);
                w.Serialize((byte)0);
                w.Serialize(a != null ? a.teamName : row != null ? row[2] : "");
                w.Serialize(a != null ? s.server.store.FindClub(a.clubKey)?.name ?? "" : "");
                w.Serialize(a != null ? SeasonHandlers.TeamID(a.teamNo) : team);
                w.Serialize((byte)MatchRoomHandlers.Overall(home ? room.home : room.away));
                w.Serialize(a != null ? Rank(s, room.mode, a) : 0);
                w.Serialize(a != null ? RankPoint(a, room.mode) : 0);
                w.Serialize(ModeHandlers.Price(a, (home ? room.home : room.away).members));
                w.Serialize(rec[0]);
                w.Serialize(rec[1]);
                w.Serialize(rec[2]);
            }
            s.Send(w);
        }
    }
}
