// Stand-in for the game server: turn versus. A match pairs the team (away, batting first) with
// another account's team (or, alone on the server, the default lineup of another table team); a
// turn is an inning played on the client against the rival's AI: each play reports the runs of the
// half inning so far (N_TURNVERSUS_MATCH_TURN_END), each half's end moves the match on
// (R_TURNVERSUS_MATCH_INNING_END), and the end of the game records the result.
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

        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAY, OnPlay);
            server.On(PROTOCOL_TYPE.N_TURNVERSUS_MATCH_TURN_END, OnTurnEnd);
            server.On(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_INNING_END, OnInningEnd);
            server.On(PROTOCOL_TYPE.N_TURNVERSUS_MATCH_HOLD_CONDITION, (s, r) => { });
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
                w.Serialize((ushort)1000); // full stamina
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
                // a bench batter (no field position) bats as a designated hitter, as TeamFactory lines up the bench
                w.Serialize(pitcher ? NONE : (byte)(c.position <= (int)PlayerPosition.RF ? c.position : POS_DH));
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
        /// (TeamCreatePlayerDefaultTBL) of the next team after the user's own.</summary>
        public static Account Opponent(ClientSession s, int key)
        {
            Account o = key != 0 ? s.server.store.FindByUserKey(key) : null;
            if (o != null) return o;
            List<string[]> rows = Tables.Rows("TeamCreatePlayerDefaultTBL");
            List<int> teams = new List<int>();
            foreach (string[] row in rows) if (!teams.Contains(int.Parse(row[0]))) teams.Add(int.Parse(row[0]));
            int teamNo = teams[(Math.Max(0, teams.IndexOf(s.account.teamNo)) + 1) % teams.Count];
            o = new Account { teamNo = (byte)teamNo, teamName = string.Empty, nation = s.account.nation, nextUniqueID = AI_UNIQUE_BASE, teamCreated = true };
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
            r.ReadByte(); // roster
            uint matchID = r.ReadUInt32();
            Account a = s.account;
            if (!LoggedIn(s) || !a.cards.Exists(c => c.position >= 0) || (a.turnMatch == null && matching == 0) || (a.turnMatch != null && matchID != 0 && matchID != a.turnMatch.matchID))
            {
                Fail(s, PROTOCOL_TYPE.A_TURNVERSUS_MATCH_PLAY);
                return;
            }
            bool resume = a.turnMatch != null;
            if (!resume)
            {
                a.turnMatch = new TurnMatch { matchID = a.nextMatchID++, opponentKey = OpponentKey(s) };
                s.Save();
            }
            TurnMatch m = a.turnMatch;
            if (m.halfScores.Count > Half(m)) m.halfScores.RemoveRange(Half(m), m.halfScores.Count - Half(m)); // a half left unfinished is played again
            Account o = Opponent(s, m.opponentKey);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_TURNVERSUS_MATCH_PLAY);
            w.Serialize((byte)0);
            w.Serialize((byte)(resume ? 0 : 1)); // 0: the match goes on
            w.Serialize(m.matchID);
            w.Serialize(m.inning);
            w.Serialize(m.inningType);
            w.Serialize(a.teamName);
            w.Serialize(o.teamName);
            w.Serialize(a.userKey);
            w.Serialize(o.userKey);
            w.Serialize(a.teamNo);
            w.Serialize(o.teamNo);
            w.Serialize(a.nation);
            w.Serialize(o.nation);
            w.Serialize(a.uniforms[1]);
            w.Serialize(o.uniforms[1]);
            w.Serialize((byte)0); // batter index
            w.Serialize((byte)0);
            w.Serialize(Starter(a));
            w.Serialize(Starter(o));
            w.Serialize((byte)0); // hold condition
            w.Serialize((byte)0);
            w.Serialize(0);       // pitch counts
            w.Serialize(0);
            w.Serialize((short)m.halfScores.Count);
            for (int i = 0; i < m.halfScores.Count; ++i)
            {
                w.Serialize((byte)(i / 2 + 1));
                w.Serialize((byte)(i % 2));
                w.Serialize((short)m.halfScores[i]);
            }
            WritePlayers(w, a);
            WritePlayers(w, o);
            w.Serialize((byte)0); // synergies
            w.Serialize((byte)0);
            WriteStats(w, a);
            WriteStats(w, o);
            w.Serialize((byte)0); // player changes
            w.Serialize((byte)0);
            for (int i = 0; i < 4; ++i) w.Serialize((byte)0); // records
            w.Serialize((byte)0); // situations
            w.Serialize(0);       // occupied stadiums
            w.Serialize(0);
            w.Serialize((byte)0); // staff
            w.Serialize((byte)0);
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

        /// <summary>The matches in play for the lobby (A_TURNVERSUS_USER_INFO): the team's running match.</summary>
        public static void WriteMatches(PacketWriter w, ClientSession s)
        {
            TurnMatch m = s.account.turnMatch;
            w.Serialize((byte)(m != null ? 1 : 0));
            if (m == null) return;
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

        static int[] Runs(TurnMatch m)
        {
            int[] runs = new int[2];
            for (int i = 0; i < m.halfScores.Count; ++i) runs[i % 2] += m.halfScores[i];
            return runs;
        }

        /// <summary>The half inning in play: its index in halfScores (top of the first is 0).</summary>
        static int Half(TurnMatch m) { return (m.inning - 1) * 2 + m.inningType; }

        /// <summary>A play of the half inning in play ended: its runs so far are kept.</summary>
        static void OnTurnEnd(ClientSession s, PacketRead r)
        {
            int score = r.ReadUInt16();
            TurnMatch m = LoggedIn(s) ? s.account.turnMatch : null;
            if (m == null) return;
            while (m.halfScores.Count <= Half(m)) m.halfScores.Add(0);
            m.halfScores[Half(m)] = score;
            s.Save();
        }

        /// <summary>A half inning is over: the match moves to the next one; at the game's end
        /// (the client's flag, or the last inning played) the result is recorded and active points paid.</summary>
        static void OnInningEnd(ClientSession s, PacketRead r)
        {
            r.ReadUInt32(); // game no
            bool end = r.ReadByte() != 0;
            r.ReadInt32();
            r.ReadInt32();
            r.ReadInt32();
            Account a = s.account;
            TurnMatch m = LoggedIn(s) ? a.turnMatch : null;
            if (m == null)
            {
                Fail(s, PROTOCOL_TYPE.A_TURNVERSUS_MATCH_INNING_END);
                return;
            }
            while (m.halfScores.Count <= Half(m)) m.halfScores.Add(0);
            if (m.inningType == 0) m.inningType = 1;
            else { m.inningType = 0; m.inning++; }
            int[] runs = Runs(m);
            end = end || m.inning > INNINGS;
            int active = 0;
            if (end)
            {
                MatchHandlers.RecordResult(a, "turnversus", runs[0], runs[1]);
                active = runs[0] > runs[1] ? WIN_ACTIVE_POINT : LOSE_ACTIVE_POINT;
                a.progress.turnVersusActivePoint += active;
                a.point += 10L * active;
                a.turnMatch = null;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_TURNVERSUS_MATCH_INNING_END);
            w.Serialize((byte)0);
            w.Serialize((byte)(end ? 1 : 0));
            long pointReward = end ? 10L * active : 0L;
            w.Serialize(active);
            for (int i = 0; i < 10; ++i) w.Serialize(0); // the inning's hits, homeruns, steals, ... all hits, pitching
            w.Serialize((int)pointReward);                // the point reward shown
            w.Serialize(a.point);                         // the team's points now (the client sets them)
            w.Serialize(0);                               // event ratio: no event
            s.Send(w);
            s.Save();
        }
    }
}
