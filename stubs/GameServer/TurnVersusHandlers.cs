// Stand-in for the game server: turn versus. A match pairs the team (away, batting first) with
// another team the server keeps (or its own lineup when it is alone); the client plays each half
// inning and reports its runs (N_TURNVERSUS_MATCH_TURN_END); the end of the game records the result.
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

        static Account Opponent(ClientSession s)
        {
            Account best = null;
            foreach (Account o in s.server.store.all)
            {
                if (o != s.account && o.teamCreated && o.cards.Exists(c => c.position >= 0) && (best == null || o.lastLogin > best.lastLogin))
                {
                    best = o;
                }
            }
            return best ?? s.account;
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
                a.turnMatch = new TurnMatch { matchID = a.nextMatchID++, opponentKey = Opponent(s).userKey };
                s.Save();
            }
            TurnMatch m = a.turnMatch;
            Account o = s.server.store.FindByUserKey(m.opponentKey) ?? a;
            int[] runs = Runs(m);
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
            w.Serialize((byte)0); // starters
            w.Serialize((byte)0);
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

        static int[] Runs(TurnMatch m)
        {
            int[] runs = new int[2];
            for (int i = 0; i < m.halfScores.Count; ++i) runs[i % 2] += m.halfScores[i];
            return runs;
        }

        /// <summary>A half inning played: its runs go to the side batting, the match moves on.</summary>
        static void OnTurnEnd(ClientSession s, PacketRead r)
        {
            int score = r.ReadUInt16();
            TurnMatch m = LoggedIn(s) ? s.account.turnMatch : null;
            if (m == null) return;
            m.halfScores.Add(score);
            if (m.inningType == 0) m.inningType = 1;
            else { m.inningType = 0; m.inning++; }
            s.Save();
        }

        /// <summary>At the game's end the result is recorded and active points paid.</summary>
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
            w.Serialize(active);
            for (int i = 0; i < 10; ++i) w.Serialize(0); // play points by kind (hits, homeruns, ...)
            w.Serialize(a.progress.turnVersusActivePoint);
            w.Serialize(end ? 10L * active : 0L);
            w.Serialize(0);
            s.Send(w);
            s.Save();
        }
    }
}
