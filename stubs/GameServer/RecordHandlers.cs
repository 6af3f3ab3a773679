// Stand-in for the game server: integrated records and the hall of fame, computed from the results
// the match handlers recorded on each account. Replies follow the client's readers.
using System;
using System.Collections.Generic;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    public static class RecordHandlers
    {
        static readonly string[] loadModes = { "versus0", "versus1", "season" };
        static readonly string[] allModes = { "versus0", "versus1", "season", "turnversus", "survival", "friendly" };

        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_RECORD_LOAD, OnRecordLoad);
            server.On(PROTOCOL_TYPE.R_RECORD_HOMERUN, OnRecordHomerun);
            server.On(PROTOCOL_TYPE.R_HOF_LIST, OnHofList);
            server.On(PROTOCOL_TYPE.R_HOF_RANK, OnHofRank);
            server.On(PROTOCOL_TYPE.R_TEAMCARD_RECORD, OnCardRecord);
        }

        /// <summary>All wins of a team over the modes.</summary>
        static long TotalWins(Account a)
        {
            long n = 0;
            foreach (string m in allModes)
            {
                n += a.Record(m)[0];
            }
            return n;
        }

        /// <summary>A team's record in a hall of fame kind (HOFTypeDefineTBL): 1 wins, 2 homeruns,
        /// 3 strikeouts of its pitchers, 4 hits, over every mode; weekly: since the week began.</summary>
        static long Figure(Account a, int kind, bool weekly)
        {
            long n = 0;
            if (kind == 1) n = TotalWins(a);
            else
            {
                foreach (Card c in a.cards)
                {
                    int[] bat = a.LineOf(false, c.uniqueID), pit = a.LineOf(true, c.uniqueID);
                    n += kind == 2 ? bat[(int)BatterRecord.Type.Homerun] : kind == 3 ? pit[(int)PitcherRecord.Type.PStrikeOut]
                        : bat[(int)BatterRecord.Type.Hit1] + bat[(int)BatterRecord.Type.Hit2] + bat[(int)BatterRecord.Type.Hit3] + bat[(int)BatterRecord.Type.Homerun];
                }
            }
            long start;
            return weekly ? n - (a.hofWeek == LobbyInfoHandlers.WeekNo() && a.hofWeekBase.TryGetValue(kind, out start) ? start : n) : n;
        }

        /// <summary>Before a game is recorded and at a hall of fame visit: in a new week, the ended week's records
        /// kept and the records the new week starts from.</summary>
        public static void NewWeek(Account a)
        {
            if (a.hofWeek == LobbyInfoHandlers.WeekNo()) return;
            foreach (int kind in HofKinds()) a.hofEnded[kind] = EndedFigure(a, kind, a.hofWeek);
            a.hofEndedWeek = a.hofWeek;
            a.hofWeek = LobbyInfoHandlers.WeekNo();
            foreach (int kind in HofKinds()) a.hofWeekBase[kind] = Figure(a, kind, false);
        }

        /// <summary>A team's record in a kind in a week that ended: since that week began, till it ended or now.</summary>
        static long EndedFigure(Account a, int kind, int week)
        {
            long n;
            return a.hofWeek == week ? Figure(a, kind, false) - (a.hofWeekBase.TryGetValue(kind, out n) ? n : 0) : a.hofEndedWeek == week && a.hofEnded.TryGetValue(kind, out n) ? n : 0;
        }

        static void OnRecordLoad(ClientSession s, PacketRead r)
        {
            byte type = r.ReadByte();
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_RECORD_LOAD);
            if (!LoggedIn(s) || type >= loadModes.Length)
            {
                w.Serialize((byte)1);
                s.Send(w);
                return;
            }
            Account a = s.account;
            string mode = loadModes[type];
            int[] rec = a.Record(mode);
            w.Serialize((byte)0);
            w.Serialize(type);
            int[][] totals = { new int[Account.RECORD_SIZE], new int[Account.RECORD_SIZE] };
            foreach (bool pitcher in new[] { false, true })
            {
                List<KeyValuePair<int, int[]>> lines = new List<KeyValuePair<int, int[]>>();
                foreach (int uid in a.Lines(pitcher, mode).Keys)
                {
                    if (a.FindCard(uid) != null) lines.Add(new KeyValuePair<int, int[]>(uid, mode == "season" ? a.LineOf(pitcher, uid, "season", "seasonGame") : a.Lines(pitcher, mode)[uid]));
                }
                if (mode == "season")
                {
                    foreach (int uid in a.Lines(pitcher, "seasonGame").Keys)
                    {
                        if (a.FindCard(uid) != null && !a.Lines(pitcher, mode).ContainsKey(uid)) lines.Add(new KeyValuePair<int, int[]>(uid, a.LineOf(pitcher, uid, "seasonGame")));
                    }
                }
                if (lines.Count > 255) lines.RemoveRange(255, lines.Count - 255);
                w.Serialize((byte)lines.Count);
                foreach (KeyValuePair<int, int[]> e in lines)
                {
                    w.Serialize(e.Key);
                    for (int i = 0; i < Account.RECORD_SIZE; ++i)
                    {
                        w.Serialize(e.Value[i]);
                        totals[pitcher ? 1 : 0][i] += e.Value[i];
                    }
                }
            }
            // team totals: games are the team's games, not the sum of its players'
            totals[0][0] = totals[1][0] = rec[0] + rec[1] + rec[2];
            foreach (int[] t in totals)
            {
                foreach (int v in t) w.Serialize(v);
            }
            w.Serialize(rec[0]);
            w.Serialize(rec[1]);
            w.Serialize(rec[2]);
            s.Send(w);
        }

        /// <summary>The team's derby player with its best point, distance, homeruns and combo.</summary>
        static void OnRecordHomerun(ClientSession s, PacketRead r)
        {
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_RECORD_HOMERUN);
            if (!LoggedIn(s))
            {
                w.Serialize((byte)1);
                s.Send(w);
                return;
            }
            Account a = s.account;
            int[] rec = a.Record("homerun");
            Card batter = a.homerunPlayer != 0 ? a.FindCard(a.homerunPlayer) : null;
            int[] scores = { a.progress.homerunPoint, rec[2], rec[0], rec[1] };
            w.Serialize((byte)0);
            foreach (int score in scores)
            {
                // each kind's best: the batter's player id, its rank and the record (the day it was
                // made is not kept)
                w.Serialize((byte)(batter != null ? 1 : 0));
                if (batter != null)
                {
                    w.Serialize(batter.playerID);
                    w.Serialize((byte)1);
                    w.Serialize(score);
                    w.Serialize(0.0);
                }
            }
            s.Send(w);
        }

        static List<Account> HofRanking(ClientSession s, int kind, bool weekly)
        {
            return LobbyInfoHandlers.Ranking(s, a => (int)Math.Min(int.MaxValue, Figure(a, kind, weekly)));
        }

        /// <summary>The record kinds of the hall of fame (HOFTypeDefineTBL).</summary>
        static List<int> HofKinds()
        {
            return Tables.Rows("HOFTypeDefineTBL").ConvertAll(row => Tables.Int(row, 0));
        }

        /// <summary>Each record kind's leader, total and weekly, then the team's own record and rank in each. At the
        /// first visit after the team's week ended, its rank in each kind of that week is paid its
        /// HOFWeeklyResultRewardTBL row (item, count) and the ranks and counts paid are sent after the list.</summary>
        static void OnHofList(ClientSession s, PacketRead r)
        {
            List<int> kinds = HofKinds();
            List<long[]> paid = new List<long[]>(); // kind, record, rank, count
            if (s.account != null)
            {
                Account me = s.account;
                NewWeek(me);
                int ended = me.hofEndedWeek;
                if (ended != 0 && ended != me.hofPaidWeek)
                {
                    me.hofPaidWeek = ended;
                    foreach (int kind in kinds)
                    {
                        int rank = LobbyInfoHandlers.RankOf(s, x => (int)Math.Min(int.MaxValue, EndedFigure(x, kind, ended)));
                        string[] row = Tables.Rows("HOFWeeklyResultRewardTBL").Find(x => Tables.Int(x, 0) == kind && Tables.Int(x, 1) <= rank && rank <= Tables.Int(x, 2));
                        if (row == null) continue;
                        MissionHandlers.Pay(me, Tables.Int(row, 3), Tables.Int(row, 4));
                        paid.Add(new long[] { kind, EndedFigure(me, kind, ended), rank, Tables.Int(row, 4) });
                    }
                }
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_HOF_LIST);
            w.Serialize(LobbyInfoHandlers.WeekNo());
            w.Serialize(LobbyInfoHandlers.SecondsToNextMonday());
            foreach (bool weekly in new[] { false, true })
            {
                List<int> led = kinds.FindAll(k => HofRanking(s, k, weekly).Count > 0);
                w.Serialize((byte)led.Count);
                foreach (int kind in led)
                {
                    Account a = HofRanking(s, kind, weekly)[0];
                    w.Serialize(kind);
                    w.Serialize(Figure(a, kind, weekly));
                    w.Serialize(1);
                    w.Serialize(0);
                    w.Serialize(a.teamNo);
                    w.Serialize(a.teamName);
                    w.Serialize(a.nation);
                    w.Serialize((byte)0);
                }
            }
            foreach (bool weekly in new[] { false, true }) // the team's own entries
            {
                List<int> mine = s.account == null ? new List<int>() : kinds.FindAll(k => HofRanking(s, k, weekly).Contains(s.account));
                w.Serialize((byte)mine.Count);
                foreach (int kind in mine)
                {
                    w.Serialize(kind);
                    w.Serialize(Figure(s.account, kind, weekly));
                    w.Serialize(HofRanking(s, kind, weekly).IndexOf(s.account) + 1);
                }
            }
            s.Send(w);
            if (paid.Count == 0) return;
            w = s.Packet(PROTOCOL_TYPE.E_HOF_REWARD);
            w.Serialize((byte)paid.Count);
            foreach (long[] p in paid)
            {
                w.Serialize((int)p[0]);
                w.Serialize(p[1]);
                w.Serialize((int)p[2]);
                w.Serialize((int)p[3]);
            }
            s.Answer(w);
        }

        static void OnHofRank(ClientSession s, PacketRead r)
        {
            byte type = r.ReadByte();
            int subType = r.ReadInt32();
            int weekly = r.ReadInt32();
            bool week = type == 1;
            List<Account> rank = HofRanking(s, subType, week);
            int mine = s.account == null ? -1 : rank.IndexOf(s.account);
            int n = Math.Min(50, rank.Count);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_HOF_RANK);
            w.Serialize(type);
            w.Serialize(subType);
            w.Serialize(weekly);
            w.Serialize(mine + 1);
            w.Serialize(s.account == null ? 0L : Figure(s.account, subType, week));
            w.Serialize(0);
            w.Serialize((byte)n);
            for (int i = 0; i < n; ++i)
            {
                w.Serialize(rank[i].userKey);
                w.Serialize(Figure(rank[i], subType, week));
                w.Serialize(0);
                w.Serialize(i + 1);
                w.Serialize((byte)0);
                w.Serialize(rank[i].teamName);
                w.Serialize(rank[i].teamNo);
                w.Serialize(rank[i].nation);
            }
            s.Send(w);
        }

        /// <summary>The lines a season game played on the client reports at each turn's end
        /// (N_SEASON_INGAME_TURNEND after the turn's count: the game's lines so far, by the match's player id: the card's unique id): the team's side replaces
        /// the game's lines ("seasonGame"); a new game first adds the last one's to the season's.</summary>
        public static void KeepSeasonTurn(Account a, bool home, PacketRead r)
        {
            int game = a.seasonNo * 1000 + a.progress.seasonRound;
            NewWeek(a);
            if (a.seasonLineGame != game)
            {
                foreach (bool pitcher in new[] { false, true })
                {
                    foreach (KeyValuePair<int, int[]> e in a.Lines(pitcher, "seasonGame")) a.AddLine(pitcher, "season", e.Key, e.Value);
                }
                a.seasonLineGame = game;
            }
            for (int side = 0; side < 2; ++side) // home, then away
            {
                foreach (bool pitcher in new[] { true, false })
                {
                    Dictionary<int, int[]> lines = new Dictionary<int, int[]>();
                    TurnVersusHandlers.ReadLines(r, a, lines);
                    if ((side == 0) == home) (pitcher ? a.pitching : a.batting)["seasonGame"] = lines;
                }
            }
        }

        /// <summary>A card's lines: this season's season games and those of every mode, then the
        /// versus lines by game type (0 action, 1 simulation: "versus0", "versus1"), 16-bit, then 32-bit.</summary>
        static void OnCardRecord(ClientSession s, PacketRead r)
        {
            int uid = r.ReadInt32();
            bool pitcher = r.ReadByte() != 0;
            Account a = s.account;
            if (!LoggedIn(s)) return;
            int[] season = a.LineOf(pitcher, uid, "season", "seasonGame"), total = a.LineOf(pitcher, uid);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_TEAMCARD_RECORD);
            w.Serialize(uid);
            foreach (int v in season) w.Serialize((short)Math.Min(short.MaxValue, v));
            foreach (int v in total) w.Serialize(v);
            foreach (bool wide in new[] { false, true })
            {
                w.Serialize((byte)2);
                for (byte type = 0; type < 2; ++type)
                {
                    w.Serialize(type);
                    foreach (int v in a.LineOf(pitcher, uid, "versus" + type))
                        if (wide) w.Serialize(v); else w.Serialize((short)Math.Min(short.MaxValue, v));
                }
            }
            s.Send(w);
        }
    }
}
