// Stand-in for the game server: turn versus. A match pairs the team (away, batting first) with
// another account's team (or, alone on the server, the default lineup of another table team); a
// turn is an inning played on the client against the rival's AI: each play reports the runs of the
// half inning so far (N_TURNVERSUS_MATCH_TURN_END), each half's end moves the match on
// (R_TURNVERSUS_MATCH_INNING_END), and the end of the game records the result. The team runs a
// match for each start, each played from its own row; the requests that name no match go to the
// match whose turn is in play.
using System;
using System.Collections.Generic;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    public static class TurnVersusHandlers
    {
        const int INNINGS = 9;
        const byte NONE = 255;
        const int WIN_ACTIVE_POINT = 30, LOSE_ACTIVE_POINT = 10;
        /// <summary>Where an account saved with one match kept that match's lines and its rival's.</summary>
        const string MATCH_LINES = "turnversusMatch", RIVAL_LINES = "turnversusRival";

        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAY, OnPlay);
            server.On(PROTOCOL_TYPE.N_TURNVERSUS_MATCH_TURN_END, OnTurnEnd);
            server.On(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_INNING_END, OnInningEnd);
            server.On(PROTOCOL_TYPE.N_TURNVERSUS_MATCH_HOLD_CONDITION, OnHoldCondition);
            server.On(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_INFO, OnMatchInfo);
            server.On(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAYER_CHANGE, OnPlayerChange);
            server.On(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PUSH, OnPush);
            server.On(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_STAFF_OPERATION, OnStaffOperation);
        }

        /// <summary>The two teams of a match as the match readers take them: names, user keys, team
        /// numbers and nations, the away (the user's) first.</summary>
        public static void WriteTeams(PacketWriter w, Account a, Account o)
        {
            w.Serialize(a.teamName);
            w.Serialize(o.teamName);
            w.Serialize(a.userKey);
            w.Serialize(o.userKey);
            w.Serialize(a.teamNo);
            w.Serialize(o.teamNo);
            w.Serialize(a.nation);
            w.Serialize(o.nation);
        }

        /// <summary>The runs of each half inning played: inning, top or bottom, runs.</summary>
        static void WriteHalfScores(PacketWriter w, TurnMatch m)
        {
            w.Serialize((short)m.halfScores.Count);
            for (int i = 0; i < m.halfScores.Count; ++i)
            {
                w.Serialize((byte)(i / 2 + 1));
                w.Serialize((byte)(i % 2));
                w.Serialize((short)m.halfScores[i]);
            }
        }

        /// <summary>A team's lineup as the match readers take it (P_LIST).</summary>
        public static void WritePlayers(PacketWriter w, Account a)
        {
            List<Card> lineup = a.cards.FindAll(c => c.position >= 0);
            w.Serialize((byte)lineup.Count);
            int batting = 0, pitching = 0;
            foreach (Card c in lineup)
            {
                bool pitcher = IsPitcherPosition(c.position);
                int slot = c.slot >= 0 ? c.slot : pitcher ? pitching++ : batting++;
                w.Serialize(c.uniqueID);
                w.Serialize(c.playerID);
                w.Serialize(c.enchant);
                w.Serialize(c.skillUID);
                w.Serialize(c.trainingExp);
                w.Serialize((byte)0);
                w.Serialize(c.breakValue);
                w.Serialize(c.breakPoint > 0 ? a.teamName : string.Empty);
                w.Serialize(SeasonHandlers.FULL_STAMINA);
                w.Serialize((byte)2);      // normal condition
                for (int e = 0; e < 6; ++e)
                {
                    Equip eq = c.equips[e] == 0 ? null : a.equipment.Find(x => x.uniqueID == c.equips[e]);
                    w.Serialize(eq != null ? eq.itemID : 0);
                    w.Serialize((byte)(eq != null ? eq.enchant : 0));
                    w.Serialize(eq != null ? eq.transcend : (byte)0);
                }
                w.Serialize(pitcher ? (byte)c.position : NONE);
                w.Serialize(pitcher ? (byte)slot : NONE);
                // a bench batter keeps his no-field position (Max), the lineup's DH stays the DH
                w.Serialize(pitcher ? NONE : (byte)c.position);
                w.Serialize(pitcher ? NONE : (byte)slot);
            }
        }

        /// <summary>The training stats added to a team's lineup cards (P_STAT).</summary>
        public static void WriteStats(PacketWriter w, Account a)
        {
            List<byte[]> rows = new List<byte[]>();
            List<int> uids = new List<int>();
            foreach (Card c in a.cards.FindAll(x => x.position >= 0))
            {
                foreach (KeyValuePair<byte, byte> st in c.stats)
                {
                    uids.Add(c.uniqueID);
                    rows.Add(new[] { st.Key, st.Value });
                }
            }
            w.Serialize((byte)Math.Min(255, rows.Count));
            for (int i = 0; i < rows.Count && i < 255; ++i)
            {
                w.Serialize(uids[i]);
                w.Serialize(rows[i][0]);
                w.Serialize(rows[i][1]);
            }
        }

        const int AI_UNIQUE_BASE = 1000000;

        /// <summary>The rival: the team of another account that played last, else 0 (a table team).</summary>
        static int OpponentKey(ClientSession s)
        {
            Account best = null;
            foreach (Account o in s.server.store.all)
            {
                if (o != s.account && o.teamCreated && o.cards.Exists(c => c.position >= 0) && (best == null || o.lastLogin > best.lastLogin))
                {
                    best = o;
                }
            }
            return best != null ? best.userKey : 0;
        }

        /// <summary>The rival's team: its account, or for key 0 the default lineup
        /// (TeamCreatePlayerDefaultTBL) of the next team after the user's own, named as that team (TeamListTBL).</summary>
        public static Account Opponent(ClientSession s, int key)
        {
            Account o = key != 0 ? s.server.store.FindByUserKey(key) : null;
            if (o != null) return o;
            List<string[]> rows = Tables.Rows("TeamCreatePlayerDefaultTBL");
            List<int> teams = new List<int>();
            foreach (string[] row in rows) if (!teams.Contains(int.Parse(row[0]))) teams.Add(int.Parse(row[0]));
            int teamNo = teams[(Math.Max(0, teams.IndexOf(s.account.teamNo)) + 1) % teams.Count];
            string[] team = Tables.Rows("TeamListTBL").Find(x => Tables.Int(x, 1) == teamNo); // the AI team bears its team's name
            o = new Account { teamNo = (byte)teamNo, teamName = team != null ? team[2] : string.Empty, nation = s.account.nation, nextUniqueID = AI_UNIQUE_BASE, teamCreated = true };
            foreach (string[] row in rows)
            {
                if (int.Parse(row[0]) != teamNo) continue;
                Card card = o.AddCard(int.Parse(row[1]));
                card.position = int.Parse(row[2]);
                card.slot = int.Parse(row[3]) - 1;
            }
            return o;
        }

        static void OnPlay(ClientSession s, PacketRead r)
        {
            byte matching = r.ReadByte();
            byte roster = r.ReadByte();
            uint matchID = r.ReadUInt32();
            Account a = s.account;
            TurnMatch m = matching == 0 ? Find(s, matchID) : null;
            using IDisposable view = LoggedIn(s) ? a.View(roster) : null;
            if (!LoggedIn(s) || !a.cards.Exists(c => c.position >= 0) || (m == null && matching == 0))
            {
                Fail(s, PROTOCOL_TYPE.A_TURNVERSUS_MATCH_PLAY);
                return;
            }
            bool resume = m != null;
            if (!resume)
            {
                a.turnMatches.Add(m = new TurnMatch { matchID = a.nextMatchID++, opponentKey = OpponentKey(s) });
                s.Save();
            }
            a.turnPlaying = m.matchID;
            // a turn goes on from the match's lines (the players' records): what the team's plays
            // report is counted from them
            Copy(m.bat, a.turnBat, a.turnBatBase);
            Copy(m.pit, a.turnPit, a.turnPitBase);
            Copy(m.rivalBat, a.turnRivalBat);
            Copy(m.rivalPit, a.turnRivalPit);
            if (m.halfScores.Count > Half(m)) m.halfScores.RemoveRange(Half(m), m.halfScores.Count - Half(m)); // a half left unfinished is played again
            m.situations.RemoveAll(e => (e[2] - 1) * 2 + e[3] >= Half(m));                                     // and its plays
            Account o = Opponent(s, m.opponentKey);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_TURNVERSUS_MATCH_PLAY);
            w.Serialize((byte)0);
            w.Serialize((byte)(resume ? 0 : 1)); // 0: the match goes on
            w.Serialize(m.matchID);
            w.Serialize(m.inning);
            w.Serialize(m.inningType);
            WriteTeams(w, a, o);
            w.Serialize(a.uniforms[1]);
            w.Serialize(o.uniforms[1]);
            w.Serialize(m.batters[0]); // batter index
            w.Serialize(m.batters[1]);
            w.Serialize(Starter(a));
            w.Serialize(Starter(o));
            w.Serialize(m.holds[0]); // hold condition
            w.Serialize(m.holds[1]);
            w.Serialize(m.pitches[0]); // pitch counts
            w.Serialize(m.pitches[1]);
            WriteHalfScores(w, m);
            WritePlayers(w, a);
            WritePlayers(w, o);
            w.Serialize((byte)0); // synergies
            w.Serialize((byte)0);
            WriteStats(w, a);
            WriteStats(w, o);
            w.Serialize((byte)0); // player changes
            w.Serialize((byte)0);
            WriteLines(w, a.turnPit);
            WriteLines(w, a.turnBat);
            WriteLines(w, a.turnRivalPit);
            WriteLines(w, a.turnRivalBat);
            MatchRoomHandlers.WriteSituationList(w, m.situations);
            w.Serialize(0);       // occupied stadiums
            w.Serialize(0);
            SeasonHandlers.WriteStaffs(w, a);
            SeasonHandlers.WriteStaffs(w, o);
            w.Serialize((byte)0); // staff skills used
            w.Serialize((byte)0);
            s.Send(w);
        }

        /// <summary>The starting pitcher: the lineup slot of the team's first starter.</summary>
        public static byte Starter(Account a)
        {
            Card sp = null;
            foreach (Card c in a.cards)
            {
                if (c.position == POS_SP && c.slot >= 0 && (sp == null || c.slot < sp.slot)) sp = c;
            }
            return (byte)(sp != null ? sp.slot : 0);
        }

        /// <summary>The matches in play for the lobby (A_TURNVERSUS_USER_INFO): the team's running matches.</summary>
        public static void WriteMatches(PacketWriter w, ClientSession s)
        {
            List<TurnMatch> matches = Matches(s.account);
            w.Serialize((byte)matches.Count);
            foreach (TurnMatch m in matches)
            {
                Account o = Opponent(s, m.opponentKey);
                int[] runs = Runs(m);
                w.Serialize(m.matchID);
                w.Serialize(o.teamName);
                w.Serialize(o.teamNo);
                w.Serialize(o.nation);
                w.Serialize(m.inning);
                w.Serialize(m.inningType);
                w.Serialize(s.account.userKey);
                w.Serialize(o.userKey);
                w.Serialize((short)runs[0]);
                w.Serialize((short)runs[1]);
                w.Serialize((short)(m.halfScores.Count > 0 ? m.halfScores[m.halfScores.Count - 1] : 0));
                w.Serialize((double)LobbyInfoHandlers.SecondsToNextMonday()); // the turn waits until the week ends
                w.Serialize(m.inningType);
            }
        }

        /// <summary>The team's running matches; an account saved with its one match has it moved in, with its lines.</summary>
        static List<TurnMatch> Matches(Account a)
        {
            TurnMatch m = a.turnMatch;
            if (m != null)
            {
                m.bat = a.Lines(false, MATCH_LINES);
                m.pit = a.Lines(true, MATCH_LINES);
                m.rivalBat = a.Lines(false, RIVAL_LINES);
                m.rivalPit = a.Lines(true, RIVAL_LINES);
                foreach (string lines in new[] { MATCH_LINES, RIVAL_LINES })
                {
                    a.batting.Remove(lines);
                    a.pitching.Remove(lines);
                }
                a.turnMatches.Add(m);
                a.turnMatch = null;
            }
            return a.turnMatches;
        }

        /// <summary>A running match by its id; 0: the match whose turn is in play (the last played).</summary>
        static TurnMatch Find(ClientSession s, uint matchID)
        {
            return LoggedIn(s) ? Matches(s.account).Find(m => m.matchID == (matchID != 0 ? matchID : s.account.turnPlaying)) : null;
        }

        static int[] Runs(TurnMatch m)
        {
            int[] runs = new int[2];
            for (int i = 0; i < m.halfScores.Count; ++i) runs[i % 2] += m.halfScores[i];
            return runs;
        }

        /// <summary>The half inning in play: its index in halfScores (top of the first is 0).</summary>
        static int Half(TurnMatch m) { return (m.inning - 1) * 2 + m.inningType; }

        /// <summary>A play of the half inning in play ended: its runs so far are kept, and the
        /// team's lines in the turn so far (the away side: the team bats first).</summary>
        static void OnTurnEnd(ClientSession s, PacketRead r)
        {
            int score = r.ReadUInt16();
            TurnMatch m = Find(s, 0);
            if (m == null) return;
            while (m.halfScores.Count <= Half(m)) m.halfScores.Add(0);
            m.halfScores[Half(m)] = score;
            Account a = s.account;
            r.ReadByte(); // stamina
            m.pitches[1 - m.inningType] = r.ReadByte(); // the pitch count of the side in the field
            m.batters[m.inningType] = r.ReadByte(); // the batter up next of the side at bat
            ReadLines(r, a, a.turnPit);
            ReadLines(r, a, a.turnBat);
            Account o = Opponent(s, m.opponentKey);
            ReadLines(r, o, a.turnRivalPit);
            ReadLines(r, o, a.turnRivalBat);
            MatchRoomHandlers.ReadSituations(r, m.situations);
            s.Save();
        }

        /// <summary>A side's hold condition after its player change (0 away, 1 home).</summary>
        static void OnHoldCondition(ClientSession s, PacketRead r)
        {
            byte field = r.ReadByte(), hold = r.ReadByte();
            TurnMatch m = Find(s, 0);
            if (m == null) return;
            m.holds[field] = hold;
            s.Save();
        }

        /// <summary>Lines copied (each card's values) into the dictionaries given.</summary>
        static void Copy(Dictionary<int, int[]> from, params Dictionary<int, int[]>[] to)
        {
            foreach (Dictionary<int, int[]> d in to)
            {
                d.Clear();
                foreach (KeyValuePair<int, int[]> e in from) d[e.Key] = (int[])e.Value.Clone();
            }
        }

        /// <summary>Lines as the match readers take them (P_RECORD): card unique id (the record view's
        /// reader, given the cards' owner: the player's table id), record type, value.</summary>
        internal static void WriteLines(PacketWriter w, Dictionary<int, int[]> lines, Account owner = null)
        {
            List<int[]> rows = new List<int[]>();
            foreach (KeyValuePair<int, int[]> e in lines)
            {
                Card card = owner != null ? owner.FindCard(e.Key) : null;
                for (int t = 0; t < e.Value.Length; ++t) if (e.Value[t] > 0 && rows.Count < 255) rows.Add(new[] { card != null ? card.playerID : e.Key, t, e.Value[t] });
            }
            w.Serialize((byte)rows.Count);
            foreach (int[] row in rows)
            {
                w.Serialize(row[0]);
                w.Serialize((byte)row[1]);
                w.Serialize((byte)Math.Min(255, row[2]));
            }
        }

        /// <summary>A side's lines (the match's player id: the card's unique id, record type, value
        /// so far), kept for the team's cards.</summary>
        internal static void ReadLines(PacketRead r, Account a, Dictionary<int, int[]> lines)
        {
            lines.Clear();
            for (int i = 0, n = r.ReadByte(); i < n; ++i)
            {
                int id = r.ReadInt32();
                int type = r.ReadByte(), value = r.ReadByte();
                Card card = a.FindCard(id);
                if (card == null || type >= Account.RECORD_SIZE) continue;
                if (!lines.ContainsKey(card.uniqueID)) lines[card.uniqueID] = new int[Account.RECORD_SIZE];
                lines[card.uniqueID][type] = value;
            }
        }

        /// <summary>The lines made since the last half inning's end (kept for the records), summed.</summary>
        static int[] Made(Account a, TurnMatch m, bool pitcher)
        {
            Dictionary<int, int[]> now = pitcher ? a.turnPit : a.turnBat, before = pitcher ? a.turnPitBase : a.turnBatBase;
            int[] sum = new int[Account.RECORD_SIZE];
            foreach (KeyValuePair<int, int[]> e in now)
            {
                int[] made = new int[Account.RECORD_SIZE], b;
                before.TryGetValue(e.Key, out b);
                for (int i = 0; i < Account.RECORD_SIZE; ++i) sum[i] += made[i] = e.Value[i] - (b != null ? b[i] : 0);
                a.AddLine(pitcher, "turnversus", e.Key, made);
                Account.AddLine(pitcher ? m.pit : m.bat, e.Key, made);
            }
            before.Clear();
            foreach (KeyValuePair<int, int[]> e in now) before[e.Key] = (int[])e.Value.Clone();
            return sum;
        }

        /// <summary>What a half inning earns, from the team's lines in it: the hits, homeruns, steals,
        /// sacrifices, runs batted in, outs its pitchers got, strikeouts and scoreless halves pitched
        /// (the weekly records), the gold of its hitting and of its pitching, and its active points.</summary>
        public static int[] InningFigures(int[] bat, int[] pit)
        {
            int hits = bat[(int)BatterRecord.Type.Hit1] + bat[(int)BatterRecord.Type.Hit2] + bat[(int)BatterRecord.Type.Hit3] + bat[(int)BatterRecord.Type.Homerun];
            int outs = pit[(int)PitcherRecord.Type.Outs], strikeOuts = pit[(int)PitcherRecord.Type.PStrikeOut];
            int[] f = { hits, bat[(int)BatterRecord.Type.Homerun], bat[(int)BatterRecord.Type.StealSuccess], bat[(int)BatterRecord.Type.SacrificeHit],
                bat[(int)BatterRecord.Type.RBI], outs, strikeOuts, outs > 0 && pit[(int)PitcherRecord.Type.PRuns] == 0 ? 1 : 0, 0, 0, 0 };
            f[8] = 10 * (f[0] + f[1] + f[2] + f[4]);   // hitting gold
            f[9] = 10 * (f[5] + f[6]);                 // pitching gold
            f[10] = f[0] + f[1] + f[2] + f[6];         // active points
            return f;
        }

        /// <summary>A half inning is over: the match moves to the next one; at the game's end
        /// (the client's flag, or the last inning played) the result is recorded with the pitchers
        /// of the decision and the result's gold (TurnVersusInningResultItemTBL), and active points
        /// paid. The half's figures and gold come from the team's lines in it.</summary>
        static void OnInningEnd(ClientSession s, PacketRead r)
        {
            r.ReadUInt32(); // game no
            bool end = r.ReadByte() != 0;
            Account a = s.account;
            TurnMatch m = Find(s, 0);
            if (m == null)
            {
                Fail(s, PROTOCOL_TYPE.A_TURNVERSUS_MATCH_INNING_END);
                return;
            }
            for (int i = 0; i < 3; ++i) m.pitchers[i] = r.ReadInt32(); // win, lose, save (the match's player ids: unique ids)
            while (m.halfScores.Count <= Half(m)) m.halfScores.Add(0);
            if (m.inningType == 0) m.inningType = 1;
            else { m.inningType = 0; m.inning++; }
            int[] runs = Runs(m);
            end = end || m.inning > INNINGS;
            int[] f = InningFigures(Made(a, m, false), Made(a, m, true));
            Copy(a.turnRivalBat, m.rivalBat);
            Copy(a.turnRivalPit, m.rivalPit);
            int active = f[10], gold = f[8] + f[9];
            if (end)
            {
                MatchHandlers.RecordResult(a, "turnversus", runs[0], runs[1]);
                active += runs[0] > runs[1] ? WIN_ACTIVE_POINT : LOSE_ACTIVE_POINT;
                int result = runs[0] > runs[1] ? 1 : runs[0] < runs[1] ? 0 : 2;
                string[] row = Tables.Rows("TurnVersusInningResultItemTBL").Find(x => Tables.Int(x, 1) == result && Tables.Int(x, 2) == 1);
                if (row != null) gold += Tables.Int(row, 3);
                for (int i = 0; i < 3; ++i)
                {
                    Card card = a.FindCard(m.pitchers[i]);
                    int[] line = new int[Account.RECORD_SIZE];
                    line[i == 0 ? (int)PitcherRecord.Type.Win : i == 1 ? (int)PitcherRecord.Type.Lose : (int)PitcherRecord.Type.Save] = 1;
                    if (card != null) a.AddLine(true, "turnversus", card.uniqueID, line);
                }
                a.turnMatches.Remove(m);
            }
            a.progress.turnVersusActivePoint += active;
            for (int i = 0; i < a.turnWeekRecord.Length; ++i) a.turnWeekRecord[i] += f[i];
            a.point += gold;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_TURNVERSUS_MATCH_INNING_END);
            w.Serialize((byte)0);
            w.Serialize((byte)(end ? 1 : 0));
            w.Serialize(active);
            for (int i = 0; i < 10; ++i) w.Serialize(f[i]); // the half's hits, homeruns, steals, sacrifices, RBI, outs, strikeouts, scoreless, hitting and pitching gold
            w.Serialize(gold);                               // the point reward shown
            w.Serialize(a.point);                            // the team's points now (the client sets them)
            w.Serialize(0);                                  // event ratio: no event
            s.Answer(w);
        }
    
        /// <summary>The record view of a running match: both teams, the runs of each half, the
        /// decision's pitchers, the team's player changes and its players' lines in the match.</summary>
        static void OnMatchInfo(ClientSession s, PacketRead r)
        {
            uint matchID = r.ReadUInt32();
            Account a = s.account;
            TurnMatch m = Find(s, matchID);
            if (m == null || m.matchID != matchID)
            {
                Fail(s, PROTOCOL_TYPE.A_TURNVERSUS_MATCH_INFO);
                return;
            }
            Account o = Opponent(s, m.opponentKey);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_TURNVERSUS_MATCH_INFO);
            w.Serialize((byte)0);
            w.Serialize(m.matchID);
            w.Serialize((byte)0); // in play
            w.Serialize(m.inning);
            w.Serialize(m.inningType);
            WriteTeams(w, a, o);
            w.Serialize(Starter(a));
            w.Serialize(Starter(o));
            foreach (int id in m.pitchers) w.Serialize(id);
            WriteHalfScores(w, m);
            WritePlayers(w, a);
            WritePlayers(w, o);
            WriteStats(w, a);
            WriteStats(w, o);
            w.Serialize((byte)m.changes.Count);
            for (int i = 0; i < m.changes.Count; ++i)
            {
                w.Serialize(i + 1);
                w.Serialize(m.changes[i][0]);
                w.Serialize(m.changes[i][1]);
            }
            w.Serialize((byte)0); // the rival's AI changes are not kept
            WriteLines(w, m.pit, a);
            WriteLines(w, m.bat, a);
            WriteLines(w, m.rivalPit, o);
            WriteLines(w, m.rivalBat, o);
            MatchRoomHandlers.WriteSituationList(w, m.situations);
            s.Send(w);
        }

        /// <summary>A side changes players (out, in: the cards' unique ids) in a turn: the team's own
        /// changes must bring in one of its cards; they are kept for the match's record view.</summary>
        static void OnPlayerChange(ClientSession s, PacketRead r)
        {
            byte side = r.ReadByte(), count = r.ReadByte();
            int[] pairs = new int[count * 2];
            for (int i = 0; i < pairs.Length; ++i) pairs[i] = r.ReadInt32();
            Account a = s.account;
            TurnMatch m = Find(s, 0);
            bool ok = m != null && side <= 1;
            for (int i = 0; ok && side == 0 && i < count; ++i) ok = a.FindCard(pairs[2 * i + 1]) != null;
            if (!ok)
            {
                Fail(s, PROTOCOL_TYPE.A_TURNVERSUS_MATCH_PLAYER_CHANGE);
                return;
            }
            if (side == 0) for (int i = 0; i < count; ++i) m.changes.Add(new[] { pairs[2 * i], pairs[2 * i + 1] });
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_TURNVERSUS_MATCH_PLAYER_CHANGE);
            w.Serialize((byte)0);
            w.Serialize(side);
            w.Serialize(count);
            for (int i = 0; i < count; ++i)
            {
                w.Serialize(pairs[2 * i + 1]); // in, then out
                w.Serialize(pairs[2 * i]);
            }
            s.Send(w);
        }

        /// <summary>The team asks its rival to play its turn: only for a running match.</summary>
        static void OnPush(ClientSession s, PacketRead r)
        {
            uint matchID = r.ReadUInt32();
            r.ReadByte(); // inning state
            TurnMatch m = Find(s, matchID);
            Fail(s, PROTOCOL_TYPE.A_TURNVERSUS_MATCH_PUSH, (byte)(m != null && m.matchID == matchID ? 0 : 1));
        }

        /// <summary>Staff skills used in a turn (side, staff, skill): each gets a ticket; the team's
        /// own must be of a staff in its lineup.</summary>
        static void OnStaffOperation(ClientSession s, PacketRead r)
        {
            int count = r.ReadByte();
            int[][] ops = new int[count][];
            for (int i = 0; i < count; ++i) ops[i] = new int[] { r.ReadByte(), r.ReadInt32(), r.ReadInt32() };
            Account a = s.account;
            bool ok = Find(s, 0) != null;
            foreach (int[] op in ops) ok = ok && (op[0] != 0 || a.staffs.Exists(st => (st.staffID == op[1] || st.uniqueID == op[1]) && st.position >= 0));
            if (!ok)
            {
                Fail(s, PROTOCOL_TYPE.A_TURNVERSUS_MATCH_STAFF_OPERATION);
                return;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_TURNVERSUS_MATCH_STAFF_OPERATION);
            w.Serialize((byte)0);
            w.Serialize((byte)count);
            foreach (int[] op in ops)
            {
                w.Serialize(++a.turnTickets);
                w.Serialize((byte)op[0]);
                w.Serialize(op[1]);
                w.Serialize(op[2]);
            }
            s.Send(w);
        }
    }
}
