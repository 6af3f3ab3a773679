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
        const int VERSUS_TICKETS_MAX = 5;

        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_HOMERUNMODE_TICKET, OnHomerunTicket);
            server.On(PROTOCOL_TYPE.R_VERSUS_JOIN, OnVersusJoin);
            server.On(PROTOCOL_TYPE.R_VERSUS_CANCEL, OnVersusCancel);
            server.On(PROTOCOL_TYPE.R_VERSUS_TICKET, OnVersusTicket);
            server.On(PROTOCOL_TYPE.R_SEASON_MATCHSTART, OnSeasonMatchStart);
            server.On(PROTOCOL_TYPE.R_SEASON_INGAME_INNING_CHANGE, OnSeasonInningChange);
            // The turn's state (count, records, runners) the client reports; nothing is answered.
            server.On(PROTOCOL_TYPE.N_SEASON_INGAME_TURNEND, (s, r) => { });
        }

        /// <summary>The half inning the season match moves to: accepted when it follows the one
        /// the match was in (top to bottom of the same inning, bottom to the next top).</summary>
        static void OnSeasonInningChange(ClientSession s, PacketRead r)
        {
            byte inningType = r.ReadByte(), inning = r.ReadByte();
            Account a = s.account;
            int[] at = seasonInnings.GetValue(a, k => new[] { 1, 0 });
            bool next = inning == at[0] ? inningType == at[1] + 1 : inning == at[0] + 1 && inningType == 0;
            bool ok = LoggedIn(s) && a.seasonStarted && (next || (inning == at[0] && inningType == at[1]));
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SEASON_INGAME_INNING_CHANGE);
            w.Serialize((byte)(ok ? 0 : 1));
            if (ok)
            {
                at[0] = inning;
                at[1] = inningType;
                w.Serialize(inningType);
                w.Serialize(inning);
            }
            s.Send(w);
        }

        /// <summary>The half inning each account's season match is in (inning, 0 top / 1 bottom).</summary>
        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Account, int[]> seasonInnings = new System.Runtime.CompilerServices.ConditionalWeakTable<Account, int[]>();

        /// <summary>Starts the season match of the round between the two teams: the starters of the
        /// rotation, each team's staff and players (the account's lineup for its own team, the
        /// SeasonTeamLineupTBL lineup for the others), then synergies, uniforms and the occupied stadium.</summary>
        static void OnSeasonMatchStart(ClientSession s, PacketRead r)
        {
            r.ReadByte(); // roster
            r.ReadByte(); // play type
            r.ReadByte(); // play style
            r.ReadByte(); // pass inning
            int itemUID = r.ReadInt32();
            int home = r.ReadInt32(), away = r.ReadInt32();
            Account a = s.account;
            List<int[]> awayPlayers = SeasonLineup(a, away), homePlayers = SeasonLineup(a, home);
            if (!LoggedIn(s) || !a.seasonStarted || awayPlayers == null || homePlayers == null)
            {
                Fail(s, PROTOCOL_TYPE.A_SEASON_MATCHSTART, 2);
                return;
            }
            seasonInnings.AddOrUpdate(a, new[] { 1, 0 });
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SEASON_MATCHSTART);
            w.Serialize((byte)0);
            w.Serialize(0);          // no buff item used
            w.Serialize((byte)0);    // players who cannot play
            w.Serialize((byte)Starter(awayPlayers, a.progress.seasonRound));
            w.Serialize((byte)Starter(homePlayers, a.progress.seasonRound));
            foreach (int team in new[] { away, home })
            {
                List<Staff> staffs = team == SeasonTeamID(a) ? a.staffs.FindAll(st => st.position >= 0) : new List<Staff>();
                w.Serialize((byte)staffs.Count);
                foreach (Staff st in staffs)
                {
                    w.Serialize(st.uniqueID);
                    w.Serialize(st.staffID);
                    w.Serialize((byte)0);  // grade
                    w.Serialize(0);        // enchant deck
                    w.Serialize(0);
                    w.Serialize(0);        // skills
                    for (int i = 0; i < (int)StaffStat.Max - 1; ++i)
                    {
                        byte v;
                        w.Serialize(st.stats.TryGetValue((byte)i, out v) ? v : (byte)0);
                    }
                }
            }
            foreach (List<int[]> players in new[] { awayPlayers, homePlayers })
            {
                w.Serialize((byte)players.Count);
                foreach (int[] p in players)
                {
                    Card c = a.FindCard(p[0]);
                    w.Serialize(p[0]);
                    w.Serialize(p[1]);
                    w.Serialize(c != null ? c.enchant : (byte)0);
                    w.Serialize(c != null ? c.skillUID : 0);
                    w.Serialize(c != null ? c.exp : 0);
                    w.Serialize((byte)0);  // not rented
                    w.Serialize(c != null ? c.breakValue : (byte)0);
                    w.Serialize("");
                    w.Serialize((ushort)1000); // full stamina
                    w.Serialize((byte)ConditionState.Normal);
                    for (int k = 0; k < 6; ++k)
                    {
                        w.Serialize(c != null && c.equips != null && k < c.equips.Length ? c.equips[k] : 0);
                        w.Serialize((byte)0);
                        w.Serialize((byte)0);
                    }
                    w.Serialize((byte)p[2]);
                    w.Serialize((byte)p[3]);
                    w.Serialize((byte)p[4]);
                    w.Serialize((byte)p[5]);
                }
            }
            foreach (List<int[]> players in new[] { awayPlayers, homePlayers })
            {
                List<int[]> stats = new List<int[]>();
                foreach (int[] p in players)
                {
                    Card c = a.FindCard(p[0]);
                    if (c == null) continue;
                    foreach (KeyValuePair<byte, byte> st in c.stats) stats.Add(new[] { c.uniqueID, st.Key, st.Value });
                }
                w.Serialize((byte)stats.Count);
                foreach (int[] st in stats)
                {
                    w.Serialize(st[0]);
                    w.Serialize((byte)st[1]);
                    w.Serialize((byte)st[2]);
                }
            }
            w.Serialize((byte)0);    // synergies
            w.Serialize((byte)0);
            w.Serialize(0);          // uniforms: the team's own
            w.Serialize(0);
            w.Serialize(0);          // occupied stadium
            s.Send(w);
            s.Save();
        }

        /// <summary>The account's team id: the TeamListTBL row of its team number.</summary>
        static int SeasonTeamID(Account a)
        {
            foreach (string[] row in Tables.Rows("TeamListTBL"))
            {
                if (Tables.Int(row, 1) == a.teamNo) return Tables.Int(row, 0);
            }
            return 100 + a.teamNo;
        }

        /// <summary>A team's match players as (uniqueID, playerID, pitcher position, pitcher index,
        /// batter position, batter index), 255 for none: the account's lineup for its own team (bench
        /// batters as DH), else
        /// the SeasonTeamLineupTBL row read as TeamFactory reads it (9 starters, 5 bench batters as DH,
        /// 5 starting and 6 relief pitchers; the uniqueID of a table player is its playerID).</summary>
        static List<int[]> SeasonLineup(Account a, int teamID)
        {
            List<int[]> list = new List<int[]>();
            if (teamID == SeasonTeamID(a))
            {
                foreach (Card c in a.cards.FindAll(x => x.position >= 0 && x.slot >= 0))
                {
                    bool pitcher = IsPitcherPosition(c.position);
                    // A bench batter (no field position) bats as a designated hitter, as TeamFactory lines up the bench.
                    int batterPos = c.position <= (int)PlayerPosition.RF ? c.position : POS_DH;
                    list.Add(new[] { c.uniqueID, c.playerID, pitcher ? c.position : 255, pitcher ? c.slot : 255, pitcher ? 255 : batterPos, pitcher ? 255 : c.slot });
                }
                return list;
            }
            foreach (string[] row in Tables.Rows("SeasonTeamLineupTBL"))
            {
                if (Tables.Int(row, 0) != teamID) continue;
                for (int i = 0; i < 14; ++i)
                {
                    int id = i < 9 ? Tables.Int(row, 3 + 2 * i) : Tables.Int(row, 21 + i - 9);
                    if (id > 0) list.Add(new[] { id, id, 255, 255, i < 9 ? Tables.Int(row, 4 + 2 * i) : POS_DH, i });
                }
                for (int i = 0; i < 11; ++i)
                {
                    int id = Tables.Int(row, 27 + i);
                    if (id > 0) list.Add(new[] { id, id, i < 5 ? POS_SP : i < 10 ? POS_RP : POS_CP, i, 255, 255 });
                }
                return list;
            }
            return null;
        }

        /// <summary>The starting pitcher of the round: the rotation over the team's starting pitchers.</summary>
        static int Starter(List<int[]> players, int round)
        {
            List<int> starters = new List<int>();
            foreach (int[] p in players)
            {
                if (p[2] == POS_SP) starters.Add(p[3]);
            }
            starters.Sort();
            return starters.Count == 0 ? 0 : starters[round % starters.Count];
        }

        /// <summary>Records a finished match of a mode: win/loss/draw, streaks and the daily missions.</summary>
        public static void RecordResult(Account a, string mode, int myScore, int otherScore)
        {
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
            MissionHandlers.Count(a, MissionHandlers.PLAY, 1);
        }

        /// <summary>Joins the versus matching queue with a lineup; the team is matched (ModeHandlers).</summary>
        static void OnVersusJoin(ClientSession s, PacketRead r)
        {
            r.ReadByte(); // roster
            byte versusType = r.ReadByte(), rule = r.ReadByte(), innings = r.ReadByte();
            r.ReadByte(); // overall
            Account a = s.account;
            bool ok = LoggedIn(s) && !a.versusWaiting && a.cards.Exists(c => c.position >= 0);
            if (ok)
            {
                a.versusWaiting = true;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_VERSUS_JOIN);
            w.Serialize((byte)(ok ? 0 : 1));
            s.Send(w);
            if (ok) ModeHandlers.MatchVersus(s, versusType, rule, innings);
        }

        static void OnVersusCancel(ClientSession s, PacketRead r)
        {
            Account a = s.account;
            bool ok = LoggedIn(s) && a.versusWaiting;
            if (ok)
            {
                a.versusWaiting = false;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_VERSUS_CANCEL);
            w.Serialize((byte)(ok ? 0 : 1));
            s.Send(w);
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
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_HOMERUNMODE_TICKET);
            w.Serialize(s.account.homerunTicket);
            s.Send(w);
        }

        /// <summary>The versus ticket limit and the count the client holds, capped at the limit.</summary>
        static void OnVersusTicket(ClientSession s, PacketRead r)
        {
            int current = r.ReadInt32();
            if (!LoggedIn(s)) return;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_VERSUS_TICKET);
            w.Serialize((byte)0);
            w.Serialize(VERSUS_TICKETS_MAX);
            w.Serialize(Math.Min(Math.Max(current, 0), VERSUS_TICKETS_MAX));
            s.Send(w);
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
                Fail(s, PROTOCOL_TYPE.A_HOMERUNMODE_START, 2);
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
            w.Serialize(a.point);
            w.Serialize(a.cash);
            s.Send(w);
            s.Save();
        }
    }
}
