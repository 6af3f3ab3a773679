// Stand-in for the game server: the season's post-season after the pennant race. The teams are
// seeded by the final standings; the bracket is SeasonPostSeasonTBL (case 1: each series' seeds,
// the wins it takes, the series its winner goes on to) with the rounds of SeasonPostSeasonScheduleTBL.
// The user's series are played by the client (match start, match end), the others simulated by the
// client and reported; once the user's team is out or the final is played, the post-season reward
// (SeasonPostSeasonRewardTBL) ends it. The all-star game of the pennant race's break is played
// between the two all-star teams the client lines up. Replies follow the client's readers field by field.
using System;
using System.Collections.Generic;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    public static class SeasonPostHandlers
    {
        const int CASE = 1, SEASON_RESULT = 7, PS_C = 2;

        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_SEASON_POSTSEASON_INFO, OnInfo);
            server.On(PROTOCOL_TYPE.R_SEASON_POSTSEASON_SIMULATION, OnSimulation);
            server.On(PROTOCOL_TYPE.R_SEASON_POSTSEASON_MATCHSTART, OnMatchStart);
            server.On(PROTOCOL_TYPE.R_SEASON_POSTSEASON_MATCHEND, OnMatchEnd);
            server.On(PROTOCOL_TYPE.R_SEASON_POSTSEASON_REWARD, OnReward);
            server.On(PROTOCOL_TYPE.R_SEASON_ALLSTAR_START, OnAllStarStart);
            server.On(PROTOCOL_TYPE.R_SEASON_ALLSTAR_END, OnAllStarEnd);
        }

        /// <summary>The teams by the final standings as the client ranks them (win rate without draws,
        /// then wins, then fewer losses), even records by team id: seed = index + 1.</summary>
        static List<int> Seeds(Account a)
        {
            List<int> teams = SeasonHandlers.Teams();
            teams.Sort((x, y) => { int c = Record(a, x, y); return c != 0 ? c : x.CompareTo(y); });
            return teams;
        }

        /// <summary>Below 0 when team x has the better record.</summary>
        static int Record(Account a, int x, int y)
        {
            int[] sx = SeasonHandlers.Standing(a, x), sy = SeasonHandlers.Standing(a, y);
            double rx = sx[0] + sx[1] > 0 ? (double)sx[0] / (sx[0] + sx[1]) : 0, ry = sy[0] + sy[1] > 0 ? (double)sy[0] / (sy[0] + sy[1]) : 0;
            return rx != ry ? ry.CompareTo(rx) : sx[0] != sy[0] ? sy[0].CompareTo(sx[0]) : sx[1].CompareTo(sy[1]);
        }

        /// <summary>The series of the bracket: seriesType (2), matchNo (4), first and second seed (5, 6),
        /// wins needed (7), next matchNo (9) and the seed its winner takes there (10).</summary>
        static List<string[]> Bracket()
        {
            List<string[]> rows = Tables.Rows("SeasonPostSeasonTBL").FindAll(x => Tables.Int(x, 1) == CASE);
            rows.Sort((x, y) => Tables.Int(x, 2).CompareTo(Tables.Int(y, 2)));
            return rows;
        }

        static string[] Series(int type) { return Bracket().Find(x => Tables.Int(x, 2) == type); }

        static int Rounds(int type) { return Tables.Rows("SeasonPostSeasonScheduleTBL").FindAll(x => Tables.Int(x, 0) == type).Count; }

        static int MaxSeed()
        {
            int max = 0;
            foreach (string[] row in Bracket()) max = Math.Max(max, Math.Max(Tables.Int(row, 5), Tables.Int(row, 6)));
            return max;
        }

        /// <summary>The series' two teams and their seeds in it: the seeds it names, the winner of the
        /// series feeding it in the open place; 0 while that winner is not known.</summary>
        static int[] SeriesTeams(Account a, string[] row)
        {
            List<int> seeds = Seeds(a);
            int[] t = new int[2];
            for (int i = 0; i < 2; ++i)
            {
                int seed = Tables.Int(row, 5 + i);
                if (seed > 0) t[i] = seeds[seed - 1];
            }
            string[] feeder = Bracket().Find(x => Tables.Int(x, 9) == Tables.Int(row, 4) && Tables.Int(x, 9) > 0);
            if (feeder != null) t[t[0] == 0 ? 0 : 1] = Winner(a, feeder);
            return t;
        }

        /// <summary>The series' winner once one side has the wins it needs or every round is played
        /// (even wins: the better seed); 0 while it goes on.</summary>
        static int Winner(Account a, string[] row)
        {
            int type = Tables.Int(row, 2);
            int[] t = SeriesTeams(a, row), wins = new int[2];
            List<int[]> games = a.postSeasonGames.FindAll(g => g[0] == type);
            foreach (int[] g in games)
            {
                if (g[4] == g[5]) continue;
                int w = g[4] > g[5] ? g[2] : g[3];
                if (w == t[0]) wins[0]++;
                else if (w == t[1]) wins[1]++;
            }
            int need = Tables.Int(row, 7);
            if (wins[0] < need && wins[1] < need && games.Count < Rounds(type)) return 0;
            if (wins[0] != wins[1]) return wins[0] > wins[1] ? t[0] : t[1];
            List<int> seeds = Seeds(a);
            return seeds.IndexOf(t[0]) < seeds.IndexOf(t[1]) ? t[0] : t[1];
        }

        /// <summary>After the pennant result: a team seeded for the post-season goes on to the first
        /// series of the bracket, another to the season's result.</summary>
        public static byte Begin(Account a)
        {
            a.postSeasonGames.Clear();
            a.progress.seasonRound = 0;
            List<string[]> bracket = Bracket();
            if (bracket.Count == 0 || Seeds(a).IndexOf(SeasonHandlers.MyTeamID(a)) >= MaxSeed()) return SEASON_RESULT;
            return (byte)Tables.Int(bracket[0], 2);
        }

        /// <summary>The series being played (the account's series type) while the season is in its post-season.</summary>
        static string[] Current(ClientSession s)
        {
            Account a = s.account;
            return LoggedIn(s) && a.seasonStarted ? Series(a.progress.seasonSeriesType) : null;
        }

        /// <summary>The standings' ranks and seeds, then every post-season game played.</summary>
        static void OnInfo(ClientSession s, PacketRead r)
        {
            Account a = s.account;
            if (Current(s) == null && (!LoggedIn(s) || !a.seasonStarted || a.progress.seasonSeriesType != 6))
            {
                Fail(s, PROTOCOL_TYPE.A_SEASON_POSTSEASON_INFO);
                return;
            }
            List<int> seeds = Seeds(a);
            int max = MaxSeed();
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SEASON_POSTSEASON_INFO);
            w.Serialize((byte)0);
            w.Serialize((byte)seeds.Count);
            for (int i = 0; i < seeds.Count; ++i)
            {
                w.Serialize(seeds[i]);
                w.Serialize((byte)(1 + seeds.FindAll(t => Record(a, t, seeds[i]) < 0).Count)); // even records share a rank
                w.Serialize((byte)(i < max ? i + 1 : 0));
            }
            w.Serialize((byte)a.postSeasonGames.Count);
            foreach (int[] g in a.postSeasonGames)
            {
                w.Serialize((byte)g[0]);
                w.Serialize((byte)g[1]);
                WriteGame(w, g);
            }
            s.Send(w);
        }

        /// <summary>A recorded game as the series readers take it: home and away teams, their runs, their pitchers.</summary>
        static void WriteGame(PacketWriter w, int[] g)
        {
            w.Serialize(g[3]);
            w.Serialize(g[2]);
            w.Serialize((short)g[5]);
            w.Serialize((short)g[4]);
            w.Serialize(g[7]);
            w.Serialize(g[6]);
        }

        /// <summary>A game of the series, unless its round is recorded or its teams are not the series'.</summary>
        static bool Record(Account a, string[] row, int round, int home, int away, int hs, int vs, int hp, int ap)
        {
            int type = Tables.Int(row, 2);
            int[] t = SeriesTeams(a, row);
            if (round < 1 || round > Rounds(type) || a.postSeasonGames.Exists(g => g[0] == type && g[1] == round)
                || !((home == t[0] && away == t[1]) || (home == t[1] && away == t[0]))) return false;
            a.postSeasonGames.Add(new[] { type, round, away, home, vs, hs, ap, hp });
            return true;
        }

        /// <summary>After a series is decided the next one of the bracket is up.</summary>
        static void Advance(Account a, string[] row)
        {
            string[] next = Bracket().Find(x => Tables.Int(x, 4) == Tables.Int(row, 9) && Tables.Int(row, 9) > 0);
            a.progress.seasonSeriesType = (byte)(next != null ? Tables.Int(next, 2) : 6); // SeasonSeries.SeriesResult after the final
            a.progress.seasonRound = 0;
        }

        /// <summary>The client simulated a whole series the user's team is not in: its games are recorded
        /// and the next series is up. The answer's index is one past the series simulated.</summary>
        static void OnSimulation(ClientSession s, PacketRead r)
        {
            int n = r.ReadByte();
            List<int[]> games = new List<int[]>();
            for (int i = 0; i < n; ++i) games.Add(new[] { r.ReadByte() + 1, r.ReadInt32(), r.ReadInt32(), r.ReadUInt16(), r.ReadUInt16(), r.ReadInt32(), r.ReadInt32() });
            Account a = s.account;
            string[] row = Current(s);
            int me = LoggedIn(s) ? SeasonHandlers.MyTeamID(a) : 0;
            if (row == null || Array.IndexOf(SeriesTeams(a, row), me) >= 0 || Winner(a, row) != 0) { Fail(s, PROTOCOL_TYPE.A_SEASON_POSTSEASON_SIMULATION); return; }
            List<int[]> saved = new List<int[]>(a.postSeasonGames);
            foreach (int[] g in games) Record(a, row, g[0], SeasonHandlers.FullID(g[1]), SeasonHandlers.FullID(g[2]), g[3], g[4], g[5], g[6]);
            if (Winner(a, row) == 0)
            {
                a.postSeasonGames = saved; // a series not played to its end is not taken
                Fail(s, PROTOCOL_TYPE.A_SEASON_POSTSEASON_SIMULATION);
                return;
            }
            int type = Tables.Int(row, 2);
            Advance(a, row);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SEASON_POSTSEASON_SIMULATION);
            w.Serialize((byte)0);
            w.Serialize((byte)(type + 1));
            List<int[]> played = a.postSeasonGames.FindAll(g => g[0] == type);
            w.Serialize((byte)played.Count);
            foreach (int[] g in played)
            {
                w.Serialize((byte)(g[1] - 1));
                WriteGame(w, g);
            }
            s.Answer(w);
        }

        /// <summary>The user's series is being played: its match starts as a pennant match does.</summary>
        static void OnMatchStart(ClientSession s, PacketRead r)
        {
            string[] row = Current(s);
            if (row == null || Array.IndexOf(SeriesTeams(s.account, row), SeasonHandlers.MyTeamID(s.account)) < 0 || Winner(s.account, row) != 0)
            {
                Fail(s, PROTOCOL_TYPE.A_SEASON_POSTSEASON_MATCHSTART);
                return;
            }
            SeasonHandlers.OnMatchStart(s, r, PROTOCOL_TYPE.A_SEASON_POSTSEASON_MATCHSTART);
        }

        /// <summary>The user's game of the series is recorded as its next round and paid like a pennant
        /// game; a won series goes on to the next one. The series rank comes with the final: 5
        /// (PostSeason_S) for the champion, 6 (SeriesResult) for the runner-up.</summary>
        static void OnMatchEnd(ClientSession s, PacketRead r)
        {
            int n = r.ReadByte();
            List<int[]> games = new List<int[]>();
            for (int i = 0; i < n; ++i) games.Add(new[] { r.ReadInt32(), r.ReadInt32(), r.ReadUInt16(), r.ReadUInt16(), r.ReadInt32(), r.ReadInt32() });
            Account a = s.account;
            string[] row = Current(s);
            int me = LoggedIn(s) ? SeasonHandlers.MyTeamID(a) : 0;
            int type = row != null ? Tables.Int(row, 2) : 0, round = a != null ? a.postSeasonGames.FindAll(g => g[0] == type).Count + 1 : 0;
            int[] game = games.Count == 1 ? games[0] : null;
            if (row == null || game == null || Winner(a, row) != 0) { Fail(s, PROTOCOL_TYPE.A_SEASON_POSTSEASON_MATCHEND); return; }
            int home = SeasonHandlers.FullID(game[0]), away = SeasonHandlers.FullID(game[1]);
            if ((home != me && away != me) || !Record(a, row, round, home, away, game[2], game[3], game[4], game[5]))
            {
                Fail(s, PROTOCOL_TYPE.A_SEASON_POSTSEASON_MATCHEND);
                return;
            }
            a.seasonMatch = null;
            int mine = home == me ? game[2] : game[3], other = home == me ? game[3] : game[2];
            MatchHandlers.RecordResult(a, "season", mine, other);
            byte userResult = (byte)(mine > other ? 1 : mine < other ? 2 : 3);
            int level = a.progress.seasonLevel, reward = (mine > other ? 300 : mine < other ? 100 : 150) * level;
            int pick = (mine > other ? 100 : 50) * level; // the match's picked reward: gold, as in the pennant race
            a.point += reward + pick;
            a.progress.seasonRound = (byte)round;
            int winner = Winner(a, row);
            byte rank = 0;
            if (winner != 0 && Tables.Int(row, 9) == 0) rank = (byte)(winner == me ? 5 : 6);
            else if (winner == me) Advance(a, row);

            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SEASON_POSTSEASON_MATCHEND);
            w.Serialize((byte)0);
            w.Serialize(userResult);
            w.Serialize(a.progress.seasonSeriesType);
            w.Serialize(rank);
            w.Serialize(a.progress.seasonRound);
            w.Serialize(0); // event rates
            w.Serialize(0);
            w.Serialize(reward);
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize(0); // action point
            w.Serialize(0);
            w.Serialize((byte)round);
            w.Serialize(a.point);
            w.Serialize((byte)0); // players
            w.Serialize(SeasonHandlers.MatchMission(a)); // the next game's match mission: id, level, goals
            w.Serialize(a.progress.seasonLevel);
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize(0.0);
            w.Serialize(0.0);
            w.Serialize((byte)2); // items: the picked reward and the combo reward (none)
            w.Serialize((byte)1); // PICKITEM_TYPE.pIT_TRAINING
            w.Serialize(ShopHandlers.ITEM_GOLD);
            w.Serialize(pick);
            w.Serialize((byte)2); // PICKITEM_TYPE.pIT_CHAIN
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize((byte)3); // the cards not picked, shown beside the pick: other gold amounts
            for (int i = 1; i <= 3; ++i)
            {
                w.Serialize(ShopHandlers.ITEM_GOLD);
                w.Serialize(pick * (i + 1) / 2);
            }
            w.Serialize((byte)0); // draft
            w.Serialize(0);
            w.Serialize(0);
            s.Answer(w);
        }

        /// <summary>The user's post-season is over (out of a series, or the final played): the last
        /// series it played and whether it won it give the reward row of the season level; its money
        /// and items are paid and the season goes to its result. Rank: 1 the champion, 2 the
        /// runner-up, one more for each series before.</summary>
        static void OnReward(ClientSession s, PacketRead r)
        {
            Account a = s.account;
            int me = LoggedIn(s) ? SeasonHandlers.MyTeamID(a) : 0;
            string[] last = null;
            bool won = false;
            if (LoggedIn(s) && a.seasonStarted)
            {
                foreach (string[] row in Bracket())
                {
                    if (Array.IndexOf(SeriesTeams(a, row), me) < 0 || Winner(a, row) == 0) continue;
                    last = row;
                    won = Winner(a, row) == me;
                }
            }
            if (last == null || (won && Tables.Int(last, 9) != 0))
            {
                Fail(s, PROTOCOL_TYPE.A_SEASON_POSTSEASON_REWARD);
                return;
            }
            int type = Tables.Int(last, 2), result = (type - PS_C) * 2 + (won ? 1 : 0);
            string[] reward = Tables.Rows("SeasonPostSeasonRewardTBL").Find(x => Tables.Int(x, 0) == result && Tables.Int(x, 1) == a.progress.seasonLevel);
            List<int[]> items = new List<int[]>();
            if (reward != null)
            {
                items.Add(new[] { ShopHandlers.ITEM_GOLD, Tables.Int(reward, 2) });
                for (int i = 3; i + 1 < reward.Length; i += 2)
                    if (Tables.Int(reward, i + 1) > 0) items.Add(new[] { Tables.Int(reward, i), Tables.Int(reward, i + 1) });
            }
            foreach (int[] item in items)
            {
                if (item[0] == ShopHandlers.ITEM_GOLD) a.point += item[1];
                else if (item[0] == ShopHandlers.ITEM_CASH) a.cash += item[1];
            }
            a.progress.seasonSeriesType = SEASON_RESULT;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SEASON_POSTSEASON_REWARD);
            w.Serialize((byte)0);
            w.Serialize((byte)SEASON_RESULT);
            w.Serialize(won ? 1 : 2 + 5 - type); // series rank
            w.Serialize(0);                       // series MVP
            w.Serialize((byte)items.Count);
            foreach (int[] item in items)
            {
                w.Serialize(item[0]);
                w.Serialize(item[1]);
            }
            s.Answer(w);
        }

        const byte NONE = 255;

        /// <summary>The all-star game that is due starts with the two all-star teams the client lines up
        /// (player card or table player, position, slot): the user's team away; a quick ticket is used.</summary>
        static void OnAllStarStart(ClientSession s, PacketRead r)
        {
            SeasonHandlers.SeasonMatch m = new SeasonHandlers.SeasonMatch();
            m.playType = r.ReadByte();
            m.playStyle = r.ReadByte();
            m.passInning = r.ReadByte();
            int itemUID = r.ReadInt32(), userTeam = r.ReadInt32(), n = r.ReadByte();
            Dictionary<int, List<int[]>> teams = new Dictionary<int, List<int[]>>();
            for (int i = 0; i < n; ++i)
            {
                int[] p = { r.ReadInt32(), r.ReadInt32(), r.ReadByte(), r.ReadByte() };
                int team = r.ReadInt32();
                r.ReadInt32(); // the player's season team
                if (!teams.ContainsKey(team)) teams[team] = new List<int[]>();
                teams[team].Add(p);
            }
            Account a = s.account;
            if (!LoggedIn(s) || !a.seasonStarted || a.progress.seasonAllStar == 0 || teams.Count != 2 || !teams.ContainsKey(userTeam)
                || teams[userTeam].Exists(p => p[0] > 0 && a.FindCard(p[0]) == null) || (itemUID > 0 && !a.UseItem(itemUID, 1)))
            {
                Fail(s, PROTOCOL_TYPE.A_SEASON_ALLSTAR_START);
                return;
            }
            m.away = userTeam;
            foreach (int t in teams.Keys) if (t != userTeam) m.home = t;
            m.quick = itemUID > 0;
            m.allStars = new[] { teams[m.away], teams[m.home] };
            a.seasonMatch = m;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SEASON_ALLSTAR_START);
            w.Serialize((byte)0);
            w.Serialize(itemUID > 0 ? itemUID : 0);
            w.Serialize(m.home);
            w.Serialize(m.away);
            w.Serialize(userTeam);
            WriteAllStars(w, a, teams[m.away], SeasonHandlers.AIEnchant(a));
            WriteAllStars(w, a, teams[m.home], SeasonHandlers.AIEnchant(a));
            TurnVersusHandlers.WriteStats(w, a); // the user's cards' training stats
            w.Serialize((byte)0);
            s.Answer(w);
        }

        /// <summary>An all-star lineup as the match readers take it (P_LIST): the user's cards, table players by id.</summary>
        internal static void WriteAllStars(PacketWriter w, Account a, List<int[]> players, byte enchant)
        {
            w.Serialize((byte)players.Count);
            foreach (int[] p in players)
            {
                Card c = p[0] > 0 ? a.FindCard(p[0]) : null;
                bool pitcher = IsPitcherPosition(p[2]);
                w.Serialize(c != null ? c.uniqueID : 0);
                w.Serialize(p[1]);
                w.Serialize(c != null ? c.enchant : enchant);
                w.Serialize(c != null ? c.skillUID : 0);
                w.Serialize(c != null ? c.trainingExp : 0);
                w.Serialize((byte)0);
                w.Serialize(c != null ? c.breakValue : (byte)0);
                w.Serialize(string.Empty);
                w.Serialize(SeasonHandlers.FULL_STAMINA);
                w.Serialize((byte)2);
                for (int e = 0; e < 6; ++e) { w.Serialize(0); w.Serialize((byte)0); w.Serialize((byte)0); }
                w.Serialize(pitcher ? (byte)p[2] : NONE);
                w.Serialize(pitcher ? (byte)p[3] : NONE);
                w.Serialize(pitcher ? NONE : (byte)p[2]);
                w.Serialize(pitcher ? NONE : (byte)p[3]);
            }
        }

        /// <summary>The all-star game's result: the game is done (the season goes on with its round) and
        /// the level's all-star bonus (SeasonAllStarBonusRewardTBL) is paid.</summary>
        static void OnAllStarEnd(ClientSession s, PacketRead r)
        {
            int home = r.ReadInt32(), away = r.ReadInt32(), hs = r.ReadUInt16(), vs = r.ReadUInt16();
            r.ReadInt32(); // MVP
            Account a = s.account;
            SeasonHandlers.SeasonMatch m = LoggedIn(s) ? a.seasonMatch : null;
            if (m == null || a.progress.seasonAllStar == 0 || m.home != home || m.away != away)
            {
                Fail(s, PROTOCOL_TYPE.A_SEASON_ALLSTAR_END);
                return;
            }
            a.seasonMatch = null;
            a.progress.seasonAllStar = 0;
            string[] bonus = Tables.Row("SeasonAllStarBonusRewardTBL", a.progress.seasonLevel);
            int gold = bonus != null && Tables.Int(bonus, 1) == ShopHandlers.ITEM_GOLD ? Tables.Int(bonus, 2) : 0;
            a.point += gold;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SEASON_ALLSTAR_END);
            w.Serialize((byte)0);
            w.Serialize((byte)0); // the all-star game done
            w.Serialize((byte)(vs > hs ? 1 : vs < hs ? 2 : 3)); // the user's team (away): win, loss, draw
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize(gold);    // mission point: the bonus, as the reward page shows it for an all-star game
            w.Serialize(0);
            w.Serialize(a.point);
            w.Serialize(0);       // action point
            w.Serialize((byte)0); // players
            w.Serialize((byte)1); // items: the pick, none
            w.Serialize((byte)0);
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize(0.0);
            w.Serialize(0.0);
            w.Serialize((byte)0); // deco items
            w.Serialize((byte)0); // draft
            w.Serialize(0);
            w.Serialize(0);
            s.Answer(w);
        }
    }
}
