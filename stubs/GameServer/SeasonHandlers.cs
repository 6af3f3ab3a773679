// Stand-in for the game server: the season (pennant race) between the team and the other teams of
// TeamListTBL: the seasons open to start, starting one, its standings, each round's results as the
// client reports them, the homerun derby and all-star game its schedule flags, the pennant result, exit and
// end. Replies follow the client's readers field by field.
using System;
using System.Collections.Generic;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    public static class SeasonHandlers
    {
        const int LEVELS = 3;
        const long START_COST = 0;

        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_SEASON_LIST, OnList);
            server.On(PROTOCOL_TYPE.R_SEASON_INFO, OnInfo);
            server.On(PROTOCOL_TYPE.R_SEASON_START, OnStart);
            server.On(PROTOCOL_TYPE.R_SEASON_ROUND, OnRound);
            server.On(PROTOCOL_TYPE.R_SEASON_MATCHSTART, (s, r) => OnMatchStart(s, r, PROTOCOL_TYPE.A_SEASON_MATCHSTART));
            server.On(PROTOCOL_TYPE.R_SEASON_ONGAME_LOAD, OnOngameLoad);
            server.On(PROTOCOL_TYPE.R_SEASON_INGAME_INNING_CHANGE, OnInningChange);
            server.On(PROTOCOL_TYPE.N_SEASON_INGAME_TURNEND, OnTurnEnd);
            server.On(PROTOCOL_TYPE.R_SEASON_INGAME_PLAYER_CHANGE, OnPlayerChange);
            server.On(PROTOCOL_TYPE.N_SEASON_UPDATE_HOLD_CONDITION, OnHoldCondition);
            server.On(PROTOCOL_TYPE.R_SEASON_MATCHEND, OnMatchEnd);
            server.On(PROTOCOL_TYPE.R_SEASON_EXIT, OnExit);
            server.On(PROTOCOL_TYPE.R_SEASON_END, OnEnd);
            server.On(PROTOCOL_TYPE.R_SEASON_STAMINA, (s, r) => OnRecover(s, r, PROTOCOL_TYPE.A_SEASON_STAMINA));
            server.On(PROTOCOL_TYPE.R_SEASON_CONDITION, (s, r) => OnRecover(s, r, PROTOCOL_TYPE.A_SEASON_CONDITION));
            server.On(PROTOCOL_TYPE.R_SEASON_MISSION_LIST, OnMissionList);
            server.On(PROTOCOL_TYPE.R_SEASON_BREAKTIME, OnBreakTime);
            server.On(PROTOCOL_TYPE.R_SEASON_INGAME_STAFF_OPERATION, OnStaffOperation);
            server.On(PROTOCOL_TYPE.R_TEAMCARD_RECHARTER, OnRecharter);
            server.On(PROTOCOL_TYPE.R_SEASON_RECORD_I, OnRecordMine);
            server.On(PROTOCOL_TYPE.R_SEASON_RECORD_AI, OnRecordAI);
            server.On(PROTOCOL_TYPE.N_SEASON_PLAYTYPE, (s, r) => { });
            server.On(PROTOCOL_TYPE.N_SEASON_MATCHEND, HRDerbyHandlers.OnSeasonLines);
            HRDerbyHandlers.Register(server);
            server.On(PROTOCOL_TYPE.R_SEASON_REWARD, OnReward);
            server.On(PROTOCOL_TYPE.N_SEASON_ALLSTAR_SKIP, OnAllStarSkip);
            SeasonPostHandlers.Register(server);
        }

        /// <summary>The team ids of TeamListTBL that the season spec lists (not the all-star teams).</summary>
        internal static List<int> Teams()
        {
            List<int> ids = new List<int>();
            foreach (string[] row in Tables.Rows("TeamListTBL"))
            {
                if (Tables.Rows("SeasonSpecTBL").Exists(x => Array.IndexOf(x, row[0], 4) >= 0)) ids.Add(Tables.Int(row, 0));
            }
            return ids;
        }

        /// <summary>The account's own team id: the TeamListTBL row of its team number.</summary>
        internal static int MyTeamID(Account a) { return TeamID(a.teamNo); }

        public static int TeamID(int teamNo)
        {
            foreach (string[] row in Tables.Rows("TeamListTBL"))
            {
                if (Tables.Int(row, 1) == teamNo) return Tables.Int(row, 0);
            }
            return 100 + teamNo;
        }

        internal static int[] Standing(Account a, int teamID)
        {
            int[] st;
            if (!a.seasonStandings.TryGetValue(teamID, out st))
            {
                a.seasonStandings[teamID] = st = new int[4];
            }
            return st;
        }

        static void OnList(ClientSession s, PacketRead r)
        {
            Account a = s.account;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SEASON_LIST);
            w.Serialize((byte)LEVELS);
            for (int level = 1; level <= LEVELS; ++level)
            {
                // CreateBaseInfo(difficult, isOpenSeason, openCondition, victoryCount), then the flag
                // of the level the last season's end opened (the create screen announces it).
                w.Serialize((byte)level);
                w.Serialize((byte)(a != null && a.progress.seasonLevel >= level ? 1 : 0));
                w.Serialize(0);
                w.Serialize(a != null ? a.progress.seasonWin : 0);
                w.Serialize((byte)(a != null && a.seasonOpened == level && !a.seasonStarted ? 1 : 0));
            }
            w.Serialize((byte)0); // no event season
            s.Send(w);
        }

        static void WriteHead(PacketWriter w, Account a)
        {
            ModeProgress p = a.progress;
            int[] mine = Standing(a, MyTeamID(a));
            w.Serialize(MyTeamID(a));
            w.Serialize(a.seasonYear);
            w.Serialize(p.seasonSeriesType);
            w.Serialize(p.seasonLevel);
            w.Serialize(p.seasonRound);
            w.Serialize((byte)(Playing(a) != null ? 1 : 0)); // SeasonMatchStatus: waiting or playing
            w.Serialize(p.seasonHRDerby);
            w.Serialize(p.seasonAllStar);
            w.Serialize((byte)Math.Max(0, -mine[3]));
            w.Serialize((byte)Math.Max(0, mine[3]));
            w.Serialize((byte)0);
            w.Serialize(MatchMission(a)); // the next game's match mission: id, level, player (0 the team), goals, result
            w.Serialize(p.seasonLevel);
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize((byte)0);
            w.Serialize(0);
            w.Serialize(0);
        }

        /// <summary>The match mission of the user's next game: the missions of SeasonGameMissionTBL at the
        /// season level take turns game by game (the pennant race's and the post-season's).</summary>
        public static int MatchMission(Account a)
        {
            List<int> ids = new List<int>();
            foreach (string[] row in Tables.Rows("SeasonGameMissionTBL"))
                if (Tables.Int(row, 2) == a.progress.seasonLevel && !ids.Contains(Tables.Int(row, 0))) ids.Add(Tables.Int(row, 0));
            int me = MyTeamID(a), games = a.progress.seasonWin + a.progress.seasonLose + a.progress.seasonDraw + a.postSeasonGames.FindAll(g => g[2] == me || g[3] == me).Count;
            return ids.Count == 0 ? 0 : ids[games % ids.Count];
        }

        static void OnInfo(ClientSession s, PacketRead r)
        {
            Account a = s.account;
            if (!LoggedIn(s) || !a.seasonStarted)
            {
                Fail(s, PROTOCOL_TYPE.A_SEASON_INFO);
                return;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SEASON_INFO);
            w.Serialize((byte)0);
            WriteHead(w, a);
            List<int> teams = Teams();
            teams.Sort((x, y) => Standing(a, y)[0].CompareTo(Standing(a, x)[0]));
            int topWins = teams.Count > 0 ? Standing(a, teams[0])[0] : 0;
            int topLosses = teams.Count > 0 ? Standing(a, teams[0])[1] : 0;
            w.Serialize((byte)teams.Count);
            for (int i = 0; i < teams.Count; ++i)
            {
                int[] st = Standing(a, teams[i]);
                int games = st[0] + st[1] + st[2];
                w.Serialize(teams[i]);
                w.Serialize((byte)st[0]); // wins, losses, draws (TeamRankInfo.ApplyTeamRecord)
                w.Serialize((byte)st[1]);
                w.Serialize((byte)st[2]);
                w.Serialize((short)(games == 0 ? 0 : 1000 * st[0] / games));
                w.Serialize((byte)Math.Max(0, ((topWins - st[0]) + (st[1] - topLosses)) / 2));
                w.Serialize((byte)Math.Max(0, st[3]));
                w.Serialize((byte)(i + 1));
            }
            w.Serialize((byte)0); // player conditions
            SeasonMatch m = Playing(a); // the match in play: its half and runs
            w.Serialize(m != null ? m.inning : (byte)0);
            w.Serialize(m != null ? m.inningType : (byte)0);
            w.Serialize(m != null ? m.awayScore : 0);
            w.Serialize(m != null ? m.homeScore : 0);
            w.Serialize(0); // event time
            s.Send(w);
        }

        // The stand-in keeps the standings and scores the client reports (R_SEASON_MATCHEND) and the
        // batting and pitching lines of N_SEASON_MATCHEND and of the user's games (HRDerbyHandlers): the
        // record replies carry the rows of the user's batters and pitchers and the team totals, the
        // games, runs and decisions from the team's games played, the rest from its players' lines.
        static void OnRecordMine(ClientSession s, PacketRead r)
        {
            if (!LoggedIn(s) || !s.account.seasonStarted) { Fail(s, PROTOCOL_TYPE.A_SEASON_RECORD_I); return; }
            Account a = s.account;
            int me = MyTeamID(a);
            List<int[]> games = a.seasonGames.FindAll(g => g[1] == me || g[2] == me);
            int[] batting = new int[Account.RECORD_SIZE], pitching = new int[Account.RECORD_SIZE];
            foreach (int[] g in games)
            {
                int mine = g[1] == me ? g[3] : g[4], other = g[1] == me ? g[4] : g[3];
                batting[(int)BatterRecord.Type.Game]++;
                batting[(int)BatterRecord.Type.Runs] += mine;
                pitching[(int)PitcherRecord.Type.Game]++;
                pitching[(int)PitcherRecord.Type.PRuns] += other;
                if (mine > other) pitching[(int)PitcherRecord.Type.Win]++;
                if (mine < other) pitching[(int)PitcherRecord.Type.Lose]++;
            }
            // the user's pitchers: their lines as the client reported them
            Dictionary<int, int[]> pitchers = new Dictionary<int, int[]>();
            foreach (KeyValuePair<int, int[]> kept in HRDerbyHandlers.PitchLines(a))
            {
                if (a.FindCard(kept.Key) == null) continue;
                pitchers[kept.Key] = kept.Value;
                for (int k = 0; k < Account.RECORD_SIZE; ++k)
                    if (k != (int)PitcherRecord.Type.Game && k != (int)PitcherRecord.Type.Win && k != (int)PitcherRecord.Type.Lose && k != (int)PitcherRecord.Type.PRuns) pitching[k] += kept.Value[k];
            }
            Dictionary<int, int[]> batterLines = HRDerbyHandlers.Lines(a);
            foreach (Card c in a.cards)
            {
                int[] v;
                if (!batterLines.TryGetValue(c.uniqueID, out v)) continue;
                for (int k = 0; k < Account.RECORD_SIZE; ++k) if (k != (int)BatterRecord.Type.Game && k != (int)BatterRecord.Type.Runs) batting[k] += v[k];
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SEASON_RECORD_I);
            w.Serialize((byte)0); // streak rows
            HRDerbyHandlers.WriteUserBatters(w, a); // batter rows
            w.Serialize((byte)pitchers.Count);
            foreach (KeyValuePair<int, int[]> p in pitchers)
            {
                w.Serialize(p.Key);
                for (int k = 0; k < Account.RECORD_SIZE; ++k) w.Serialize((short)p.Value[k]);
            }
            foreach (int v in batting) w.Serialize(v);  // team batting totals
            foreach (int v in pitching) w.Serialize(v); // team pitching totals
            w.Serialize((byte)0); // best records
            s.Send(w);
        }

        static void OnRecordAI(ClientSession s, PacketRead r)
        {
            if (!LoggedIn(s) || !s.account.seasonStarted) { Fail(s, PROTOCOL_TYPE.A_SEASON_RECORD_AI); return; }
            Account a = s.account;
            int me = MyTeamID(a);
            // the other teams' starters of the games played (the starters the match end reports):
            // their games, wins, losses and runs allowed
            Dictionary<int, int[]> pitchers = new Dictionary<int, int[]>();
            foreach (int[] g in a.seasonGames)
                for (int side = 0; side < 2; ++side)
                {
                    int uid = g.Length > 6 ? g[5 + side] : 0, mine = g[3 + side], other = g[4 - side];
                    if (g[1 + side] == me || uid <= 0) continue;
                    int[] v;
                    if (!pitchers.TryGetValue(uid, out v)) pitchers[uid] = v = new int[Account.RECORD_SIZE];
                    v[(int)PitcherRecord.Type.Game]++;
                    v[(int)PitcherRecord.Type.PRuns] += other;
                    if (mine > other) v[(int)PitcherRecord.Type.Win]++;
                    if (mine < other) v[(int)PitcherRecord.Type.Lose]++;
                }
            // and the pitching lines the client reported (a starter's games, decisions and runs come from the games above)
            foreach (KeyValuePair<int, int[]> kept in HRDerbyHandlers.PitchLines(a))
            {
                if (a.FindCard(kept.Key) != null) continue; // the user's pitchers
                bool starter = pitchers.ContainsKey(kept.Key);
                int[] v;
                if (!pitchers.TryGetValue(kept.Key, out v)) pitchers[kept.Key] = v = new int[Account.RECORD_SIZE];
                for (int k = 0; k < Account.RECORD_SIZE; ++k)
                    if (!starter || (k != (int)PitcherRecord.Type.Game && k != (int)PitcherRecord.Type.Win && k != (int)PitcherRecord.Type.Lose && k != (int)PitcherRecord.Type.PRuns)) v[k] += kept.Value[k];
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SEASON_RECORD_AI);
            w.Serialize((byte)1); // last part
            HRDerbyHandlers.WriteAIBatters(w, a);
            w.Serialize((ushort)pitchers.Count);
            foreach (KeyValuePair<int, int[]> p in pitchers)
            {
                w.Serialize(p.Key);
                for (int k = 0; k < Account.RECORD_SIZE; ++k) w.Serialize((short)p.Value[k]);
            }
            s.Send(w);
        }

        /// <summary>Starts a season of the level chosen; the standings start from zero.</summary>
        static void OnStart(ClientSession s, PacketRead r)
        {
            ushort year = r.ReadUInt16();
            byte level = r.ReadByte();
            int eventIndex = r.ReadInt32();
            Account a = s.account;
            if (!LoggedIn(s) || a.seasonStarted || level == 0 || level > LEVELS || !a.Pay(START_COST))
            {
                Fail(s, PROTOCOL_TYPE.A_SEASON_START);
                return;
            }
            a.seasonStarted = true;
            a.seasonNo++;
            a.seasonYear = year;
            a.seasonStandings.Clear();
            a.seasonGames.Clear();
            a.seasonMissions.Clear();
            a.seasonMatch = null;
            ModeProgress p = a.progress;
            p.seasonLevel = level;
            p.seasonRound = 0;
            p.seasonWin = p.seasonLose = p.seasonDraw = 0;
            p.seasonHRDerby = p.seasonAllStar = 0;
            Schedule(a);
            p.seasonSeriesType = 0; // SeasonSeries.PennantRace
            int[] best = a.Record("season");
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SEASON_START);
            w.Serialize((byte)0);
            w.Serialize(MyTeamID(a));
            w.Serialize(year);
            w.Serialize(level);
            w.Serialize(eventIndex);
            w.Serialize(MatchMission(a)); // the first game's match mission: id, level, goals
            w.Serialize(level);
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize((byte)1); // best records
            w.Serialize((byte)0);
            w.Serialize(best[4]);
            w.Serialize(DateTime.Now.ToOADate());
            w.Serialize(a.point);
            w.Serialize(a.cash);
            w.Serialize(a.mileage);
            w.Serialize(0);
            s.Answer(w);
        }

        /// <summary>The client builds the schedule; the reply gives the results of the rounds played
        /// (round, away, home, each team's wins, scores), in one last part.</summary>
        static void OnRound(ClientSession s, PacketRead r)
        {
            Account a = s.account;
            if (!LoggedIn(s) || !a.seasonStarted)
            {
                PacketWriter f = s.Packet(PROTOCOL_TYPE.A_SEASON_ROUND);
                f.Serialize((byte)1);
                f.Serialize((ushort)0);
                s.Send(f);
                return;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SEASON_ROUND);
            w.Serialize((byte)1);
            w.Serialize((ushort)a.seasonGames.Count);
            foreach (int[] g in a.seasonGames)
            {
                w.Serialize((byte)g[0]);
                w.Serialize(g[1]);
                w.Serialize(g[2]);
                w.Serialize((short)g[3]); // the runs (MatchInfo.Result)
                w.Serialize((short)g[4]);
                w.Serialize(g.Length > 5 ? g[5] : 0); // the starters (MatchInfo.ResultEx)
                w.Serialize(g.Length > 6 ? g[6] : 0);
            }
            s.Send(w);
        }

        static void Apply(Account a, int home, int away, int homeScore, int awayScore)
        {
            int[] h = Standing(a, home), v = Standing(a, away);
            if (homeScore == awayScore)
            {
                h[2]++; v[2]++;
                return;
            }
            int[] win = homeScore > awayScore ? h : v, lose = homeScore > awayScore ? v : h;
            win[0]++; lose[1]++;
            win[3] = Math.Max(0, win[3]) + 1;
            lose[3] = Math.Min(0, lose[3]) - 1;
        }

        /// <summary>Records the round's results the client played or simulated; pays the team's reward, the
        /// match mission of a won game and the season missions the game cleared.</summary>
        static void OnMatchEnd(ClientSession s, PacketRead r)
        {
            int count = r.ReadByte();
            List<int[]> games = new List<int[]>();
            for (int i = 0; i < count; ++i)
            {
                int home = r.ReadByte(), away = r.ReadByte();
                int hs = r.ReadUInt16(), vs = r.ReadUInt16();
                int hp = r.ReadInt32(), vp = r.ReadInt32(); // the starters
                games.Add(new[] { home, away, hs, vs, hp, vp });
            }
            if (r.remain >= 4) r.ReadInt32(); // mvp
            Account a = s.account;
            if (!LoggedIn(s) || !a.seasonStarted || games.Count == 0)
            {
                Fail(s, PROTOCOL_TYPE.A_SEASON_MATCHEND);
                return;
            }
            int me = MyTeamID(a), mission = MatchMission(a); // the match mission of the game played
            a.seasonMatch = null;
            HRDerbyHandlers.KeepGameLines(a);
            byte userResult = 0; // 0 none, 1 win, 2 loss, 3 draw
            int reward = 0;
            foreach (int[] g in games)
            {
                int home = FullID(g[0]), away = FullID(g[1]);
                Apply(a, home, away, g[2], g[3]);
                a.seasonGames.Add(new[] { a.progress.seasonRound + 1, away, home, g[3], g[2], g[5], g[4] });
                if (home == me || away == me)
                {
                    int mine = home == me ? g[2] : g[3], other = home == me ? g[3] : g[2];
                    MatchHandlers.RecordResult(a, "season", mine, other);
                    ModeProgress p = a.progress;
                    if (mine > other) { p.seasonWin++; userResult = 1; reward = 300 * p.seasonLevel; }
                    else if (mine < other) { p.seasonLose++; userResult = 2; reward = 100 * p.seasonLevel; }
                    else { p.seasonDraw++; userResult = 3; reward = 150 * p.seasonLevel; }
                }
            }
            a.progress.seasonRound++;
            a.progress.seasonHRDerby = 0; // a derby not held is past with its day
            Schedule(a);
            int pick = userResult == 0 ? 0 : (userResult == 1 ? 100 : 50) * a.progress.seasonLevel; // the match's picked reward: gold
            // the match mission is done with a win (MatchMission.ApplyMission): its gold of SeasonGameMissionTBL at the level
            string[] done = userResult == 1 ? Tables.Rows("SeasonGameMissionTBL").Find(x => Tables.Int(x, 0) == mission && Tables.Int(x, 2) == a.progress.seasonLevel) : null;
            int missionPoint = done != null ? Tables.Int(done, 4) : 0;
            a.point += reward + pick + missionPoint;
            List<int[]> cleared = Reached(a);
            foreach (int[] m in cleared)
            {
                string[] row = Tables.Row("SeasonMissionTBL", m[0]);
                MissionHandlers.Pay(a, Tables.Int(row, 3), Tables.Int(row, 4));
                a.seasonMissions.Add(m);
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SEASON_MATCHEND);
            w.Serialize((byte)0);
            w.Serialize((byte)0); // played
            w.Serialize(a.progress.seasonRound);
            w.Serialize(a.progress.seasonSeriesType);
            w.Serialize((byte)Math.Max(0, -Standing(a, me)[3])); // games without a win
            w.Serialize((byte)Math.Max(0, Standing(a, me)[3]));  // wins in a row
            w.Serialize((byte)0);
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize(reward);
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize(missionPoint); // the client's match mission reward
            w.Serialize(0); // action point
            w.Serialize(a.point);
            w.Serialize(0);
            w.Serialize(userResult);
            w.Serialize((byte)0); // conditions
            w.Serialize((byte)cleared.Count);
            foreach (int[] m in cleared) WriteMission(w, a, m);
            w.Serialize((byte)(pick > 0 ? 2 : 0)); // items: the picked reward and the combo reward (none)
            if (pick > 0)
            {
                w.Serialize((byte)1); // ItemType.Pick
                w.Serialize(1);       // gold
                w.Serialize(pick);
                w.Serialize((byte)2); // ItemType.Combo
                w.Serialize(0);
                w.Serialize(0);
            }
            w.Serialize(MatchMission(a)); // the next game's match mission: id, level, player (0 the team), goals
            w.Serialize(a.progress.seasonLevel);
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize(0.0);
            w.Serialize(0.0);
            // the cards not picked, shown beside the pick: other gold amounts
            w.Serialize((byte)(pick > 0 ? 3 : 0));
            for (int i = 1; pick > 0 && i <= 3; ++i)
            {
                w.Serialize(1);
                w.Serialize(pick * (i + 1) / 2);
            }
            w.Serialize((byte)0); // draft
            w.Serialize(0);
            w.Serialize(0);
            s.Answer(w);
        }

        /// <summary>The rows of the season level's schedule (SeasonSpecTBL names its file): round, match,
        /// home, away, homerun derby and all-star flags, stadium.</summary>
        static List<string[]> ScheduleRows(int level)
        {
            string[] spec = Tables.Rows("SeasonSpecTBL").Find(x => Tables.Int(x, 1) == level);
            return spec != null ? Tables.Rows(spec[3]) : new List<string[]>();
        }

        /// <summary>After a round of the pennant race: the homerun derby and the all-star game come before
        /// the round the schedule flags for them (the client's round number counts the rounds played,
        /// so schedule round seasonRound + 1 is next); after its last round the race is over and its
        /// result comes (SeasonSeries.PennantResult).</summary>
        static void Schedule(Account a)
        {
            ModeProgress p = a.progress;
            List<string[]> rows = ScheduleRows(p.seasonLevel);
            int last = 0;
            foreach (string[] row in rows)
            {
                int round = Tables.Int(row, 1);
                last = Math.Max(last, round);
                if (round != p.seasonRound + 1) continue;
                if (Tables.Int(row, 5) > 0) p.seasonHRDerby = 1;
                if (Tables.Int(row, 6) > 0) p.seasonAllStar = 1;
            }
            if (p.seasonSeriesType == 0 && last > 0 && p.seasonRound >= last) p.seasonSeriesType = 1; // SeasonSeries.PennantResult
        }

        /// <summary>The pennant race's result: the team's rank in the standings pays gold (more the
        /// higher), the award players the client names are taken as they are; a team seeded for the
        /// post-season goes on to its first series, another to the season's result (SeasonSeries.SeasonResult).</summary>
        static void OnReward(ClientSession s, PacketRead r)
        {
            int n = r.ReadByte();
            for (int i = 0; i < n; ++i) { r.ReadByte(); r.ReadByte(); r.ReadInt32(); r.ReadByte(); }
            Account a = s.account;
            if (!LoggedIn(s) || !a.seasonStarted || a.progress.seasonSeriesType != 1)
            {
                Fail(s, PROTOCOL_TYPE.A_SEASON_REWARD);
                return;
            }
            List<int> teams = Teams();
            int me = MyTeamID(a), rank = 1;
            foreach (int t in teams) if (t != me && Standing(a, t)[0] > Standing(a, me)[0]) rank++;
            int gold = (teams.Count - rank + 1) * 500 * a.progress.seasonLevel;
            a.point += gold;
            a.progress.seasonSeriesType = SeasonPostHandlers.Begin(a);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SEASON_REWARD);
            w.Serialize((byte)0);
            w.Serialize(a.progress.seasonSeriesType);
            w.Serialize(0);    // season MVP
            w.Serialize(rank); // season rank
            w.Serialize(0);    // golden glove
            w.Serialize(0);    // player record
            w.Serialize((byte)1);
            w.Serialize(ShopHandlers.ITEM_GOLD);
            w.Serialize(gold);
            s.Answer(w);
        }

        /// <summary>The all-star game is passed over (no all-star teams to play it with).</summary>
        static void OnAllStarSkip(ClientSession s, PacketRead r)
        {
            if (!LoggedIn(s) || !s.account.seasonStarted) return;
            s.account.progress.seasonAllStar = 0;
            s.Save();
        }

        /// <summary>The user's match in play, kept on the account (Account.seasonMatch): its teams, roster, options,
        /// the half being played and the runs.</summary>
        public class SeasonMatch
        {
            public int home, away;
            public byte roster, playType, playStyle, passInning, inning = 1, inningType;
            public byte awayStarter, homeStarter;
            /// <summary>Each side's hold condition as the client last told it (N_SEASON_UPDATE_HOLD_CONDITION).</summary>
            public byte awayHold, homeHold;
            public bool quick;
            public int homeScore, awayScore;
            /// <summary>Runs of each half played: inning, type (0 top, 1 bottom), runs.</summary>
            public List<int[]> halves = new List<int[]>();
            /// <summary>As the last turn told them: the pitch count of the away and the home side's pitcher,
            /// the batter up next (batting order) of each, and the count (out, strike, ball).</summary>
            public int[] pitches = new int[2];
            public byte[] batters = new byte[2], count = new byte[3];
            /// <summary>The all-star game's lineups (away, home) as it started; null for a season game.</summary>
            public List<int[]>[] allStars;
        }

        static SeasonMatch Playing(Account a)
        {
            return a != null ? a.seasonMatch : null;
        }

        /// <summary>The starting pitcher's slot: the rotation of starters goes round by the games played.</summary>
        static byte Starter(List<int> starters, int gamesPlayed)
        {
            return (byte)(starters.Count == 0 ? 0 : starters[gamesPlayed % starters.Count]);
        }

        /// <summary>An AI team's lineup from SeasonTeamLineupTBL (9 batter/position pairs, 6 bench batters,
        /// 5 starting and 6 relief pitchers): player id, pitcher position and slot, batter position and slot.</summary>
        public static List<int[]> AIPlayers(int teamID)
        {
            string[] row = Tables.Row("SeasonTeamLineupTBL", teamID);
            List<int[]> players = new List<int[]>();
            if (row == null) return players;
            for (int i = 0; i < 9; ++i) players.Add(new[] { Tables.Int(row, 3 + 2 * i), NONE, NONE, Tables.Int(row, 4 + 2 * i), i });
            for (int i = 0; i < 6; ++i) players.Add(new[] { Tables.Int(row, 21 + i), NONE, NONE, (int)PlayerPosition.Reserve, 9 + i });
            for (int i = 0; i < 11; ++i) players.Add(new[] { Tables.Int(row, 27 + i), i < 5 ? POS_SP : i < 10 ? POS_RP : POS_CP, i, NONE, NONE });
            players.RemoveAll(p => p[0] <= 0);
            return players;
        }

        /// <summary>An AI lineup as the match readers take it (P_LIST); no cards, so the client takes the player ids.</summary>
        static void WriteAIPlayers(PacketWriter w, List<int[]> players, byte enchant)
        {
            w.Serialize((byte)players.Count);
            foreach (int[] p in players)
            {
                w.Serialize(0);
                w.Serialize(p[0]);
                w.Serialize(enchant);
                w.Serialize(0);
                w.Serialize(0);
                w.Serialize((byte)0);
                w.Serialize((byte)0);
                w.Serialize(string.Empty);
                w.Serialize(FULL_STAMINA);
                w.Serialize((byte)2);
                for (int e = 0; e < 6; ++e) { w.Serialize(0); w.Serialize((byte)0); w.Serialize((byte)0); }
                for (int k = 1; k < 5; ++k) w.Serialize((byte)p[k]);
            }
        }

        const int NONE = 255;

        /// <summary>Starts the round's user match: both lineups, the user's from the team's cards and
        /// the AI's from its table lineup, the starters by rotation; a quick ticket is used.</summary>
        /// <remarks>A post-season match starts the same way (its own answer).</remarks>
        internal static void OnMatchStart(ClientSession s, PacketRead r, PROTOCOL_TYPE answer)
        {
            SeasonMatch m = new SeasonMatch();
            m.roster = r.ReadByte();
            m.playType = r.ReadByte();
            m.playStyle = r.ReadByte();
            m.passInning = r.ReadByte();
            int itemUID = r.ReadInt32();
            m.home = FullID(r.ReadInt32());
            m.away = FullID(r.ReadInt32());
            Account a = s.account;
            int me = LoggedIn(s) ? MyTeamID(a) : 0;
            using IDisposable view = LoggedIn(s) ? a.View(m.roster) : null;
            if (!LoggedIn(s) || !a.seasonStarted || (m.home != me && m.away != me) || m.home == m.away
                || (itemUID > 0 && !a.UseItem(itemUID, 1)))
            {
                Fail(s, answer);
                return;
            }
            m.quick = itemUID > 0;
            int[] mine = Standing(a, me), theirs = Standing(a, Other(a, m));
            List<int> myStarters = new List<int>(), aiStarters = new List<int>();
            foreach (Card c in a.cards) if (c.position == POS_SP && c.slot >= 0 && c.slot < 5) myStarters.Add(c.slot);
            foreach (int[] p in AIPlayers(Other(a, m))) if (p[1] == POS_SP) aiStarters.Add(p[2]);
            myStarters.Sort();
            byte myStarter = Starter(myStarters, mine[0] + mine[1] + mine[2]), aiStarter = Starter(aiStarters, theirs[0] + theirs[1] + theirs[2]);
            m.awayStarter = m.away == me ? myStarter : aiStarter;
            m.homeStarter = m.away == me ? aiStarter : myStarter;
            a.seasonMatch = m;

            PacketWriter w = s.Packet(answer);
            w.Serialize((byte)0);
            w.Serialize(itemUID > 0 ? itemUID : 0);
            w.Serialize((byte)0); // no player kept out
            w.Serialize(m.awayStarter);
            w.Serialize(m.homeStarter);
            WriteStaffs(w, a, m);
            WriteLineups(w, a, m);
            w.Serialize((byte)0); // synergies
            w.Serialize((byte)0);
            w.Serialize(0); // uniforms: the team's own
            w.Serialize(0);
            w.Serialize(0); // no occupied stadium
            s.Answer(w);
        }

        static int Other(Account a, SeasonMatch m) { return m.home == MyTeamID(a) ? m.away : m.home; }

        /// <summary>The staffs of both sides (away, home): the user's lineup staff with their grade,
        /// skills (two slots) and stats (less the unsent first); the AI side's none.</summary>
        static void WriteStaffs(PacketWriter w, Account a, SeasonMatch m)
        {
            for (int side = 0; side < 2; ++side) WriteStaffs(w, (side == 0) == (m.away == MyTeamID(a)) ? a : null);
        }

        /// <summary>A team's lineup staff as the match starts read them, each with its skills and added
        /// stats from the first one read (A_USER_JOIN reads them all, the other starts from 1); none for
        /// an AI team (null).</summary>
        internal static void WriteStaffs(PacketWriter w, Account a, byte first = 1)
        {
            List<Staff> lineup = a == null ? new List<Staff>() : a.staffs.FindAll(st => st.position >= 0);
            w.Serialize((byte)lineup.Count);
            foreach (Staff st in lineup)
            {
                w.Serialize(st.uniqueID);
                w.Serialize(st.staffID);
                w.Serialize(st.grade);
                w.Serialize(0); // enchant deck
                for (int i = 0; i < 2; ++i) w.Serialize(i < st.skills.Count ? st.skills[i] : 0);
                for (byte k = first; k < (byte)PlayerAddStat.Max; ++k)
                {
                    st.stats.TryGetValue(k, out byte v);
                    w.Serialize(v);
                }
            }
        }

        internal static byte AIEnchant(Account a)
        {
            foreach (string[] row in Tables.Rows("SeasonSettingDifficultTBL")) if (Tables.Int(row, 0) == a.progress.seasonLevel) return (byte)Tables.Int(row, 4);
            return 0;
        }

        /// <summary>Both lineups (P_LIST away, home) then their added stats (P_STAT away, home).</summary>
        static void WriteLineups(PacketWriter w, Account a, SeasonMatch m, bool withStats = true, bool withChanges = false)
        {
            bool meAway = m.away == MyTeamID(a) || m.allStars != null;
            List<int[]> ai = AIPlayers(Other(a, m));
            for (int side = 0; side < 2; ++side)
            {
                if (m.allStars != null) SeasonPostHandlers.WriteAllStars(w, a, m.allStars[side], AIEnchant(a));
                else if ((side == 0) == meAway) TurnVersusHandlers.WritePlayers(w, a);
                else WriteAIPlayers(w, ai, AIEnchant(a));
            }
            if (withChanges)
            {
                w.Serialize((byte)0); // synergies
                w.Serialize((byte)0);
                w.Serialize((byte)0); // substitutions
                w.Serialize((byte)0);
            }
            for (int side = 0; side < 2; ++side)
            {
                if ((side == 0) == meAway) TurnVersusHandlers.WriteStats(w, a);
                else w.Serialize((byte)0);
            }
        }

        /// <summary>The match in play, to be continued: its options, the half and the runs of each half
        /// so far, and as its last turn told them the pitch counts, the batters up next, the count and the
        /// user's players' lines. The client finishes a match whose runs already decide it.</summary>
        static void OnOngameLoad(ClientSession s, PacketRead r)
        {
            Account a = s.account;
            SeasonMatch m = Playing(a);
            if (!LoggedIn(s) || m == null) { Fail(s, PROTOCOL_TYPE.A_SEASON_ONGAME_LOAD); return; }
            using IDisposable view = a.View(m.roster);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SEASON_ONGAME_LOAD);
            w.Serialize((byte)0);
            w.Serialize(m.playType);
            w.Serialize(m.playStyle);
            w.Serialize(m.passInning);
            w.Serialize((byte)(m.quick ? 1 : 0));
            w.Serialize((byte)(m.allStars != null ? 1 : 0)); // the all-star game, the user's all-star team (away)
            w.Serialize(m.allStars != null ? m.away : 0);
            w.Serialize(m.awayStarter);
            w.Serialize(m.homeStarter);
            w.Serialize(m.awayHold);
            w.Serialize(m.homeHold);
            w.Serialize(m.pitches[0]); // pitch counts
            w.Serialize(m.pitches[1]);
            w.Serialize(m.batters[0]); // batter order
            w.Serialize(m.batters[1]);
            w.Serialize(m.away);
            w.Serialize(m.home);
            w.Serialize(m.inningType);
            w.Serialize(m.inning);
            foreach (byte c in m.count) w.Serialize(c); // out, strike, ball
            w.Serialize((short)m.halves.Count);
            foreach (int[] h in m.halves)
            {
                w.Serialize((byte)h[0]);
                w.Serialize((byte)h[1]);
                w.Serialize((short)h[2]);
            }
            WriteStaffs(w, a, m);
            for (int i = 0; i < 2; ++i) w.Serialize((byte)0); // staff operations
            WriteLineups(w, a, m, true, true);
            bool told = a.seasonLineGame == a.seasonNo * 1000 + a.progress.seasonRound; // a turn of this game told its lines
            for (int side = 0; side < 2; ++side) // player records (away, home: pitchers, batters): the user's side's lines in the game
                foreach (bool pitcher in new[] { true, false })
                    TurnVersusHandlers.WriteLines(w, told && (side == 0) == (m.home != MyTeamID(a)) ? a.Lines(pitcher, "seasonGame") : new Dictionary<int, int[]>());
            w.Serialize((byte)0); // streaks of the user's team
            w.Serialize((byte)0); // situations
            for (int i = 0; i < 6; ++i) w.Serialize(0); // no runners
            w.Serialize(0); // win, lose, save pitchers
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize(0); // uniforms, occupied stadium
            w.Serialize(0);
            w.Serialize(0);
            s.Send(w);
        }

        /// <summary>The match moves to the next half inning.</summary>
        static void OnInningChange(ClientSession s, PacketRead r)
        {
            byte inningType = r.ReadByte(), inning = r.ReadByte();
            SeasonMatch m = Playing(s.account);
            if (m == null) { Fail(s, PROTOCOL_TYPE.A_SEASON_INGAME_INNING_CHANGE); return; }
            m.inningType = inningType;
            m.inning = inning;
            m.count = new byte[3]; // the new half starts with no outs
            s.Answer(PROTOCOL_TYPE.A_SEASON_INGAME_INNING_CHANGE, (byte)0, inningType, inning);
        }

        /// <summary>A side changes players (out, in) during the match: the change is taken as asked.</summary>
        static void OnPlayerChange(ClientSession s, PacketRead r)
        {
            PlayerChange(s, r, Playing(s.account) != null, PROTOCOL_TYPE.A_SEASON_INGAME_PLAYER_CHANGE);
        }

        /// <summary>A side changes players (out, in) during a match the team plays: the change is taken as asked.</summary>
        internal static void PlayerChange(ClientSession s, PacketRead r, bool inMatch, PROTOCOL_TYPE answer)
        {
            byte side = r.ReadByte(), count = r.ReadByte();
            var pairs = new int[count * 2];
            for (int i = 0; i < pairs.Length; ++i) pairs[i] = r.ReadInt32();
            if (!inMatch || side > 1) { Fail(s, answer); return; }
            PacketWriter w = s.Packet(answer);
            w.Serialize((byte)0);
            w.Serialize(side);
            w.Serialize(count);
            foreach (int id in pairs) w.Serialize(id);
            s.Send(w);
        }

        /// <summary>A side's hold condition after a player change: kept with the match for its load.</summary>
        static void OnHoldCondition(ClientSession s, PacketRead r)
        {
            byte field = r.ReadByte(), hold = r.ReadByte();
            SeasonMatch m = Playing(s.account);
            if (m == null) return;
            if (field == 0) m.awayHold = hold;
            else m.homeHold = hold;
        }

        /// <summary>A turn of the match: the runs of the half so far go to the batting team (top: away).</summary>
        static void OnTurnEnd(ClientSession s, PacketRead r)
        {
            r.ReadByte(); // play type
            int runs = r.ReadByte(); // the half's runs so far
            SeasonMatch m = Playing(s.account);
            if (m == null) return;
            r.ReadByte(); // stamina
            m.pitches[1 - m.inningType] = r.ReadByte(); // the pitch count of the side in the field
            m.batters[m.inningType] = r.ReadByte();     // the batter up next of the side at bat
            m.count = r.ReadBytes(3);                    // outs, strikes, balls
            RecordHandlers.KeepSeasonTurn(s.account, m.home == MyTeamID(s.account), r);
            int[] half = m.halves.Find(h => h[0] == m.inning && h[1] == m.inningType);
            if (half == null) m.halves.Add(half = new[] { m.inning, m.inningType, 0 });
            if (m.inningType == 0) m.awayScore += runs - half[2];
            else m.homeScore += runs - half[2];
            half[2] = runs;
            s.Save();
        }

        /// <summary>The request carries a team as one byte (its team number, or its id's low byte): back to the TeamListTBL id.</summary>
        internal static int FullID(int id)
        {
            foreach (string[] row in Tables.Rows("TeamListTBL"))
            {
                if (Tables.Int(row, 1) == id || Tables.Int(row, 0) % 256 == id) return Tables.Int(row, 0);
            }
            return id;
        }

        static void OnExit(ClientSession s, PacketRead r)
        {
            byte exitType = r.ReadByte();
            Account a = s.account;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SEASON_EXIT);
            bool ok = LoggedIn(s) && a.seasonStarted;
            w.Serialize((byte)(ok ? 0 : 1));
            w.Serialize(exitType);
            s.Send(w);
            if (ok)
            {
                a.seasonStarted = false;
                a.seasonMatch = null;
                s.Save();
            }
        }

        /// <summary>Ends a season: a level is opened when the team won more than it lost.</summary>
        static void OnEnd(ClientSession s, PacketRead r)
        {
            Account a = s.account;
            if (!LoggedIn(s) || !a.seasonStarted)
            {
                Fail(s, PROTOCOL_TYPE.A_SEASON_END);
                return;
            }
            ModeProgress p = a.progress;
            a.seasonStarted = false;
            a.seasonOpened = 0;
            if (p.seasonWin > p.seasonLose && p.seasonLevel < LEVELS)
            {
                p.seasonLevel++;
                a.seasonOpened = p.seasonLevel;
            }
            s.Answer(PROTOCOL_TYPE.A_SEASON_END, (byte)0, (byte)SeasonStatus.Ending, 0, 0); // the season is closed
        }

        public const ushort FULL_STAMINA = 1000;
        const byte BEST_CONDITION = 4;

        /// <summary>An item (one a player) brings players back to full stamina or best condition.</summary>
        static void OnRecover(ClientSession s, PacketRead r, PROTOCOL_TYPE answer)
        {
            int itemUID = r.ReadInt32();
            int n = r.ReadByte();
            List<int> ids = new List<int>();
            for (int i = 0; i < n; ++i) ids.Add(r.ReadInt32());
            Account a = s.account;
            List<Card> cards = LoggedIn(s) ? a.cards.FindAll(c => ids.Contains(c.uniqueID)) : new List<Card>();
            if (cards.Count == 0 || cards.Count != ids.Count || !a.UseItem(itemUID, cards.Count))
            {
                Fail(s, answer);
                return;
            }
            PacketWriter w = s.Packet(answer);
            w.Serialize((byte)0);
            w.Serialize(itemUID);
            w.Serialize(a.ItemCount(itemUID));
            w.Serialize((byte)cards.Count);
            foreach (Card c in cards)
            {
                w.Serialize(c.uniqueID);
                if (answer == PROTOCOL_TYPE.A_SEASON_STAMINA) w.Serialize(FULL_STAMINA);
                else w.Serialize(BEST_CONDITION);
            }
            s.Answer(w);
        }

        /// <summary>The season missions of SeasonMissionTBL (group 1 pitcher, 2 batter, 3 team; the goal in
        /// column 5) the season has reached and not cleared yet, each with the card that reached it: a
        /// team mission by the season's wins (its goal 1 mission: first in the pennant race's standings
        /// once it is over) and the team's first batter, a batter mission by a card's homeruns and a
        /// pitcher mission by a card's strikeouts in the season's lines.</summary>
        static List<int[]> Reached(Account a)
        {
            List<int[]> reached = new List<int[]>(); // mission, card unique id
            Card first = a.cards.Find(c => c.slot == 0 && c.position >= 0);
            foreach (string[] row in Tables.Rows("SeasonMissionTBL"))
            {
                int id = Tables.Int(row, 0), group = Tables.Int(row, 1), goal = Tables.Int(row, 5);
                if (a.seasonMissions.Exists(m => m[0] == id)) continue;
                Card c = null;
                if (group == 3)
                {
                    int me = MyTeamID(a), rank = 1;
                    foreach (int t in Teams()) if (t != me && Standing(a, t)[0] > Standing(a, me)[0]) rank++;
                    if (goal == 1 ? a.progress.seasonSeriesType >= 1 && rank == 1 : a.progress.seasonWin >= goal) c = first;
                }
                else
                {
                    Dictionary<int, int[]> lines = group == 1 ? HRDerbyHandlers.PitchLines(a) : HRDerbyHandlers.Lines(a);
                    int k = group == 1 ? (int)PitcherRecord.Type.PStrikeOut : (int)BatterRecord.Type.Homerun;
                    c = a.cards.Find(x => lines.ContainsKey(x.uniqueID) && lines[x.uniqueID][k] >= goal);
                }
                if (c != null) reached.Add(new[] { id, c.uniqueID });
            }
            return reached;
        }

        /// <summary>A mission cleared as the mission readers take it: mission, the card (unique id, player id, level, inherit level).</summary>
        static void WriteMission(PacketWriter w, Account a, int[] m)
        {
            Card c = a.FindCard(m[1]);
            w.Serialize(m[0]);
            w.Serialize(m[1]);
            w.Serialize(c != null ? c.playerID : 0);
            w.Serialize((byte)Math.Max(1, c != null ? c.enchant : 0));
            w.Serialize((byte)0);
        }

        /// <summary>The season missions cleared this season, each with the card that cleared it.</summary>
        static void OnMissionList(ClientSession s, PacketRead r)
        {
            Account a = s.account;
            List<int[]> clears = LoggedIn(s) && a.seasonStarted ? a.seasonMissions : new List<int[]>();
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SEASON_MISSION_LIST);
            w.Serialize((ushort)clears.Count);
            foreach (int[] m in clears) WriteMission(w, a, m);
            s.Send(w);
        }

        /// <summary>A round the user's team sits out: the other matches' results are recorded as at a
        /// match end, the season goes to its next round, and the team's streaks (wins, games without
        /// a win) come back.</summary>
        static void OnBreakTime(ClientSession s, PacketRead r)
        {
            r.ReadByte(); // roster
            int count = r.ReadByte();
            List<int[]> games = new List<int[]>();
            for (int i = 0; i < count && r.remain >= 12; ++i)
            {
                int home = r.ReadByte(), away = r.ReadByte();
                int hs = r.ReadUInt16(), vs = r.ReadUInt16();
                int hp = r.ReadInt32(), vp = r.ReadInt32();
                games.Add(new[] { home, away, hs, vs, hp, vp });
            }
            Account a = s.account;
            int me = LoggedIn(s) ? MyTeamID(a) : 0;
            if (!LoggedIn(s) || !a.seasonStarted || a.progress.seasonSeriesType != 0 || games.Exists(g => FullID(g[0]) == me || FullID(g[1]) == me))
            {
                Fail(s, PROTOCOL_TYPE.A_SEASON_BREAKTIME);
                return;
            }
            foreach (int[] g in games)
            {
                Apply(a, FullID(g[0]), FullID(g[1]), g[2], g[3]);
                a.seasonGames.Add(new[] { a.progress.seasonRound + 1, FullID(g[1]), FullID(g[0]), g[3], g[2], g[5], g[4] });
            }
            a.progress.seasonRound++;
            a.progress.seasonHRDerby = 0;
            Schedule(a);
            int streak = Standing(a, me)[3];
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SEASON_BREAKTIME);
            w.Serialize((byte)0);
            w.Serialize(a.progress.seasonRound);
            w.Serialize(a.progress.seasonSeriesType);
            w.Serialize((byte)Math.Max(0, -streak)); // games without a win
            w.Serialize((byte)Math.Max(0, streak));  // wins in a row
            w.Serialize((byte)0);                    // draws are not kept in the streak
            w.Serialize((byte)0);                    // stamina is not kept
            s.Answer(w);
        }

        /// <summary>A staff skill used in a season match: each one asked for (side, staff card, skill)
        /// is granted when the staff card is the team's (the AI side's staff is the server's).</summary>
        static void OnStaffOperation(ClientSession s, PacketRead r)
        {
            Account a = s.account;
            List<int[]> ops = new List<int[]>();
            for (int i = 0, n = r.ReadByte(); i < n; ++i)
            {
                int side = r.ReadByte(), staff = r.ReadInt32(), skill = r.ReadInt32();
                ops.Add(new[] { skill, side, staff });
            }
            if (!LoggedIn(s) || !a.seasonStarted || Playing(a) == null)
            {
                Fail(s, PROTOCOL_TYPE.A_SEASON_INGAME_STAFF_OPERATION);
                return;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SEASON_INGAME_STAFF_OPERATION);
            w.Serialize((byte)0);
            w.Serialize((byte)ops.Count);
            foreach (int[] op in ops)
            {
                // the client reserves OnActionStaffSkill(side, fourth int, first int): the skill
                // goes fourth and its ticket (the staff, as the match's own answers give it) first
                w.Serialize(op[2]);
                w.Serialize((byte)op[1]);
                w.Serialize(op[2]);
                w.Serialize(op[0]);
            }
            s.Send(w);
        }

        /// <summary>Player cards re-signed: each costs ManageContractTBL's row for its kind (PlayerTBL) and
        /// enchant times the matches used (full contract less what is left), paid in
        /// point; the contract is full again.</summary>
        static void OnRecharter(ClientSession s, PacketRead r)
        {
            List<int> ids = new List<int>();
            for (int i = 0, n = r.ReadByte(); i < n; ++i) ids.Add(r.ReadInt32());
            Account a = s.account;
            List<Card> cards = LoggedIn(s) ? a.cards.FindAll(c => ids.Contains(c.uniqueID)) : new List<Card>();
            long cost = 0;
            foreach (Card c in cards)
            {
                string[] player = Tables.Row("PlayerTBL", c.playerID);
                string[] row = player == null ? null : Tables.Rows("ManageContractTBL").Find(x => Tables.Int(x, 0) == Tables.Int(player, 5) && Tables.Int(x, 1) == c.enchant);
                if (row == null) { cost = -1; break; }
                cost += (long)Tables.Int(row, 4) * ((int)PlayerConst.RecharterMax - c.recharter);
            }
            if (cards.Count == 0 || cards.Count != ids.Count || cost <= 0 || a.point < cost)
            {
                Fail(s, PROTOCOL_TYPE.A_TEAMCARD_RECHARTER);
                return;
            }
            a.point -= cost;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_TEAMCARD_RECHARTER);
            w.Serialize((byte)0);
            w.Serialize((byte)cards.Count);
            foreach (Card c in cards)
            {
                c.recharter = (byte)PlayerConst.RecharterMax;
                w.Serialize(c.uniqueID);
                w.Serialize(c.recharter);
            }
            w.Serialize(a.point);
            s.Answer(w);
        }
    }
}
