// Stand-in for the game server: the season's homerun derby on the day the schedule flags. The client
// names its entrants (the season's homerun leaders, the user's batter among them) and plays the
// user's matches; the server keeps on the account the entrants, each match's homeruns as the client
// reports them, the round the derby is at and where the user's derby ended, and pays the derby's rewards.
using System;
using System.Collections.Generic;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    public static class HRDerbyHandlers
    {
        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_SEASON_HRDERBY_INFO, OnInfo);
            server.On(PROTOCOL_TYPE.R_SEASON_HRDERBY_START, OnStart);
            server.On(PROTOCOL_TYPE.R_SEASON_HRDERBY_MATCHSTART, OnMatchStart);
            server.On(PROTOCOL_TYPE.R_SEASON_HRDERBY_LOAD, OnLoad);
            server.On(PROTOCOL_TYPE.N_SEASON_HRDERBY_THROW, OnThrow);
            server.On(PROTOCOL_TYPE.N_SEASON_HRDERBY_HITRESULT, OnHitResult);
            server.On(PROTOCOL_TYPE.R_SEASON_HRDERBY_MATCHEND, OnMatchEnd);
            server.On(PROTOCOL_TYPE.R_SEASON_HRDERBY_END, OnEnd);
        }

        /// <summary>An entrant: seed, team, the id the client keys him by (the user's card, else the
        /// player id), player id, enchant; the user's card when he is the user's.</summary>
        public class Entrant
        {
            public int no, teamID, uniqueID, playerID;
            public byte enchant;
            public Card card;
        }

        /// <summary>The user's match in play: entrants, the AI's homeruns to come, homeruns hit, the
        /// longest ball (thousandths), seconds left and concentration.</summary>
        public class Play
        {
            public int homeNo, awayNo, homeSimul, awaySimul, homeHR, awayHR, distance, remain, concentrate;
        }

        public class Derby
        {
            public List<Entrant> entrants = new List<Entrant>();
            /// <summary>Matches decided: round, home seed, away seed, home homeruns, away homeruns.</summary>
            public List<int[]> results = new List<int[]>();
            public int round = 1, resultRound, userNo, homeruns;
            public bool rematch;
            public Play play;
            public int maxRound { get { int n = 0; while ((1 << n) < entrants.Count) ++n; return n; } }
            public bool IsOut(int no) { return results.Exists(r => r[1] == no && r[3] < r[4] || r[2] == no && r[4] < r[3]); }
        }

        /// <summary>The season's batting lines the client reports (N_SEASON_MATCHEND; the user's cards' with his
        /// games' turns), kept on the account: player id, the 18 values of its record; summed over the season's
        /// matches. The derby's leaders come from them.</summary>
        internal static Dictionary<int, int[]> Lines(Account a)
        {
            if (a.seasonLinesNo != a.seasonNo) { a.seasonLines = new Dictionary<int, int[]>(); a.seasonPitchLines = new Dictionary<int, int[]>(); a.seasonLinesNo = a.seasonNo; }
            return a.seasonLines;
        }

        /// <summary>The season's pitching lines the client reports with the batting lines.</summary>
        internal static Dictionary<int, int[]> PitchLines(Account a) { Lines(a); return a.seasonPitchLines; }

        /// <summary>The user's game of the round ends: the lines of his cards its turns told ("seasonGame")
        /// go to the season's lines.</summary>
        internal static void KeepGameLines(Account a)
        {
            if (a.seasonLineGame != a.seasonNo * 1000 + a.progress.seasonRound) return; // no turn of this game told
            foreach (bool pitcher in new[] { false, true })
                foreach (KeyValuePair<int, int[]> e in a.Lines(pitcher, "seasonGame"))
                    AddUp(pitcher ? PitchLines(a) : Lines(a), e.Key, k => e.Value[k]);
        }

        /// <summary>A player's 18 values (value of each) added to his line in the lines given.</summary>
        static void AddUp(Dictionary<int, int[]> d, int id, Func<int, int> value)
        {
            int[] v;
            if (!d.TryGetValue(id, out v)) d[id] = v = new int[Account.RECORD_SIZE];
            for (int k = 0; k < Account.RECORD_SIZE; ++k) v[k] += value(k);
        }

        /// <summary>The lines of the other teams' players in the round's matches: batters, then pitchers.</summary>
        public static void OnSeasonLines(ClientSession s, PacketRead r)
        {
            if (!LoggedIn(s) || !s.account.seasonStarted) return;
            foreach (Dictionary<int, int[]> d in new[] { Lines(s.account), PitchLines(s.account) })
                for (int i = 0, n = r.ReadByte(); i < n; ++i)
                    AddUp(d, r.ReadInt32(), k => r.ReadUInt16());
            s.Save();
        }

        /// <summary>The user's batters in the lineup with their season lines (R_SEASON_RECORD_I).</summary>
        public static void WriteUserBatters(PacketWriter w, Account a)
        {
            List<Card> batters = a.cards.FindAll(c => c.slot >= 0 && c.position >= 0 && !IsPitcherPosition(c.position));
            Dictionary<int, int[]> d = Lines(a);
            w.Serialize((byte)batters.Count);
            foreach (Card c in batters)
            {
                int[] v;
                d.TryGetValue(c.uniqueID, out v);
                w.Serialize(c.uniqueID);
                for (int k = 0; k < Account.RECORD_SIZE; ++k) w.Serialize((short)(v != null ? v[k] : 0));
            }
        }

        /// <summary>The other teams' batters with their season lines (R_SEASON_RECORD_AI).</summary>
        public static void WriteAIBatters(PacketWriter w, Account a)
        {
            List<int> ids = new List<int>(Lines(a).Keys).FindAll(id => !a.cards.Exists(c => c.uniqueID == id));
            w.Serialize((ushort)ids.Count);
            foreach (int id in ids)
            {
                w.Serialize(id);
                for (int k = 0; k < Account.RECORD_SIZE; ++k) w.Serialize((short)Lines(a)[id][k]);
            }
        }

        public static Derby Get(Account a)
        {
            return a != null && a.seasonStarted && a.progress.seasonHRDerby != 0 ? a.hrDerby : null;
        }

        static int Define(SeasonHomerunDefine key)
        {
            string[] row = Tables.Row("SeasonHomerunDefineTBL", (int)key);
            return row != null ? Tables.Int(row, 1) : 0;
        }

        static int MyTeamID(Account a) { return SeasonHandlers.TeamID(a.teamNo); }

        /// <summary>The derby that is due: not started (1), or its entrants and decided matches.</summary>
        static void OnInfo(ClientSession s, PacketRead r)
        {
            Account a = s.account;
            if (!LoggedIn(s) || !a.seasonStarted || a.progress.seasonHRDerby == 0)
            {
                Fail(s, PROTOCOL_TYPE.A_SEASON_HRDERBY_INFO, 2);
                return;
            }
            Derby d = Get(a);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SEASON_HRDERBY_INFO);
            w.Serialize((byte)(d == null ? 1 : 0));
            if (d != null)
            {
                w.Serialize((byte)d.resultRound);
                w.Serialize((byte)d.round);
                w.Serialize(MyTeamID(a));
                w.Serialize((byte)d.entrants.Count);
                w.Serialize((byte)d.entrants.Count);
                foreach (Entrant e in d.entrants)
                {
                    w.Serialize((byte)e.no);
                    w.Serialize(e.teamID);
                    w.Serialize(e.uniqueID);
                    w.Serialize(e.playerID);
                    w.Serialize(e.enchant);
                    w.Serialize(e.card != null ? e.card.skillUID : 0);
                    WriteEquips(w, a, e);
                    w.Serialize(0); // limit break
                    w.Serialize(e.card != null ? e.card.breakValue : (byte)0);
                    w.Serialize(string.Empty);
                }
                w.Serialize((byte)0); // training stats
                w.Serialize((byte)d.results.Count);
                foreach (int[] m in d.results)
                {
                    w.Serialize((byte)m[0]);
                    w.Serialize((byte)m[1]);
                    w.Serialize((byte)m[2]);
                    w.Serialize(m[3]);
                    w.Serialize(m[4]);
                }
            }
            s.Send(w);
        }

        /// <summary>The six equipment slots of an entrant (the item of the user's card's equipment).</summary>
        static void WriteEquips(PacketWriter w, Account a, Entrant e)
        {
            for (int k = 0; k < 6; ++k)
            {
                Equip eq = e.card != null ? a.equipment.Find(x => x.uniqueID == e.card.equips[k]) : null;
                w.Serialize(eq != null ? eq.itemID : 0);
                w.Serialize((byte)0);
                w.Serialize((byte)0);
            }
        }

        /// <summary>The derby starts with the entrants the client names: the user's card at his seed
        /// and the other leaders (seed, team, player id, enchant).</summary>
        static void OnStart(ClientSession s, PacketRead r)
        {
            int userUID = r.ReadInt32();
            int userNo = r.ReadByte();
            int count = r.ReadByte();
            Account a = s.account;
            Derby d = new Derby { userNo = userNo };
            for (int i = 0; i < count; ++i)
            {
                Entrant e = new Entrant { no = r.ReadByte(), teamID = r.ReadInt32(), playerID = r.ReadInt32(), enchant = r.ReadByte() };
                e.uniqueID = e.playerID;
                d.entrants.Add(e);
            }
            Card card = a != null ? a.cards.Find(c => c.uniqueID == userUID) : null;
            if (!LoggedIn(s) || !a.seasonStarted || a.progress.seasonHRDerby == 0 || card == null || count == 0
                || d.entrants.Exists(e => e.no == userNo || e.no < 1 || e.no > count + 1))
            {
                Fail(s, PROTOCOL_TYPE.A_SEASON_HRDERBY_START);
                return;
            }
            d.entrants.Add(new Entrant { no = userNo, teamID = MyTeamID(a), uniqueID = userUID, playerID = card.playerID, enchant = card.enchant, card = card });
            d.entrants.Sort((x, y) => x.no.CompareTo(y.no));
            a.hrDerby = d;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SEASON_HRDERBY_START);
            w.Serialize((byte)0);
            w.Serialize((byte)d.entrants.Count);
            foreach (Entrant e in d.entrants)
            {
                w.Serialize((byte)e.no);
                w.Serialize(e.teamID);
                w.Serialize(e.playerID);
                w.Serialize(e.uniqueID);
                w.Serialize(e.enchant);
                w.Serialize(e.card != null ? e.card.skillUID : 0);
                w.Serialize(e.card != null ? e.card.trainingExp : 0);
                w.Serialize(e.card != null ? e.card.breakValue : (byte)0);
                w.Serialize(string.Empty);
                WriteEquips(w, a, e);
            }
            w.Serialize((byte)0); // training stats
            s.Answer(w);
        }

        /// <summary>The user's match of the round starts: both entrants still in the derby, the user one
        /// of them; the reply gives the AI's homerun count back, the play time and full concentration.</summary>
        static void OnMatchStart(ClientSession s, PacketRead r)
        {
            Play p = new Play { homeNo = r.ReadByte(), awayNo = r.ReadByte(), homeSimul = r.ReadInt32(), awaySimul = r.ReadInt32() };
            Derby d = Get(s.account);
            if (!LoggedIn(s) || d == null || d.resultRound != 0 || p.homeNo == p.awayNo || (p.homeNo != d.userNo && p.awayNo != d.userNo)
                || !d.entrants.Exists(e => e.no == p.homeNo) || !d.entrants.Exists(e => e.no == p.awayNo) || d.IsOut(p.homeNo) || d.IsOut(p.awayNo))
            {
                Fail(s, PROTOCOL_TYPE.A_SEASON_HRDERBY_MATCHSTART);
                return;
            }
            p.remain = Define(d.rematch ? SeasonHomerunDefine.PlayTime_Rematch : SeasonHomerunDefine.PlayTime);
            p.concentrate = Define(SeasonHomerunDefine.Focus_Max);
            d.play = p;
            s.Answer(PROTOCOL_TYPE.A_SEASON_HRDERBY_MATCHSTART, (byte)0, (byte)d.round, (byte)p.homeNo, (byte)p.awayNo, p.homeSimul, p.awaySimul, p.remain, p.concentrate);
        }

        /// <summary>The user's match in play as the server kept it, to go on with it.</summary>
        static void OnLoad(ClientSession s, PacketRead r)
        {
            Derby d = Get(s.account);
            Play p = d != null ? d.play : null;
            if (!LoggedIn(s) || p == null)
            {
                Fail(s, PROTOCOL_TYPE.A_SEASON_HRDERBY_LOAD);
                return;
            }
            s.Send(PROTOCOL_TYPE.A_SEASON_HRDERBY_LOAD, (byte)0, (byte)d.round, (byte)p.homeNo, (byte)p.awayNo, p.homeHR, p.awayHR, p.homeSimul, p.awaySimul, p.distance, 0, p.remain, p.concentrate);
        }

        static void OnThrow(ClientSession s, PacketRead r)
        {
            int remain = r.ReadInt32(), concentrate = r.ReadInt32();
            Derby d = Get(s.account);
            if (d == null || d.play == null) return;
            d.play.remain = remain;
            d.play.concentrate = concentrate;
        }

        /// <summary>A ball of the match: the side's homerun, the longest ball, the clock.</summary>
        static void OnHitResult(ClientSession s, PacketRead r)
        {
            bool home = r.ReadByte() != 0;
            int remain = r.ReadInt32(), concentrate = r.ReadInt32(), distance = r.ReadInt32(), homerun = r.ReadByte();
            Derby d = Get(s.account);
            if (d == null || d.play == null) return;
            Play p = d.play;
            if (home) p.homeHR += homerun; else p.awayHR += homerun;
            p.distance = Math.Max(p.distance, distance);
            p.remain = remain;
            p.concentrate = concentrate;
        }

        /// <summary>The round's matches as the client played and simulated them (home and away seeds,
        /// homeruns); the user's match decides: more homeruns go on to the next round (the last one
        /// won is the derby won), fewer end his derby in this round, as many are played again. A
        /// count of 0 is the user's match drawn.</summary>
        static void OnMatchEnd(ClientSession s, PacketRead r)
        {
            int count = r.ReadByte();
            List<int[]> rows = new List<int[]>();
            for (int i = 0; i < count; ++i) rows.Add(new[] { r.ReadByte(), r.ReadByte(), r.ReadInt32(), r.ReadInt32() });
            Derby d = Get(s.account);
            int[] mine = rows.Find(m => m[0] == (d != null ? d.userNo : -1) || m[1] == (d != null ? d.userNo : -1));
            if (!LoggedIn(s) || d == null || d.play == null || (count > 0 && mine == null))
            {
                Fail(s, PROTOCOL_TYPE.A_SEASON_HRDERBY_MATCHEND);
                return;
            }
            d.play = null;
            d.rematch = mine == null || mine[2] == mine[3];
            if (!d.rematch)
            {
                foreach (int[] m in rows)
                {
                    if (!d.results.Exists(x => x[0] == d.round && x[1] == m[0] && x[2] == m[1])) d.results.Add(new[] { d.round, m[0], m[1], m[2], m[3] });
                }
                bool home = mine[0] == d.userNo;
                int my = home ? mine[2] : mine[3], other = home ? mine[3] : mine[2];
                d.homeruns += my;
                if (my < other) d.resultRound = d.round;
                else if (d.round >= d.maxRound) d.resultRound = d.round + 1;
                else d.round++;
            }
            s.Answer(PROTOCOL_TYPE.A_SEASON_HRDERBY_MATCHEND, (byte)0, (byte)d.round, (byte)d.resultRound, (byte)d.entrants.Count, MyTeamID(s.account));
        }

        /// <summary>The user's derby is over: the reward of the round it ended in (SeasonHomerunResultRewardTBL)
        /// and those of the homeruns hit (SeasonHomerunNumberRewardTBL) are paid; the season goes on.</summary>
        static void OnEnd(ClientSession s, PacketRead r)
        {
            Account a = s.account;
            Derby d = Get(a);
            if (!LoggedIn(s) || d == null || d.resultRound == 0)
            {
                Fail(s, PROTOCOL_TYPE.A_SEASON_HRDERBY_END);
                return;
            }
            int level = a.progress.seasonLevel;
            List<int[]> rewards = new List<int[]>();
            foreach (string[] row in Tables.Rows("SeasonHomerunResultRewardTBL"))
                if (Tables.Int(row, 0) == level && Tables.Int(row, 1) == d.resultRound) rewards.Add(new[] { Tables.Int(row, 2), Tables.Int(row, 3) });
            foreach (string[] row in Tables.Rows("SeasonHomerunNumberRewardTBL"))
                if (Tables.Int(row, 0) == level && Tables.Int(row, 1) <= d.homeruns) rewards.Add(new[] { Tables.Int(row, 2), Tables.Int(row, 3) });
            foreach (int[] item in rewards)
                if (item[0] == ShopHandlers.ITEM_GOLD) a.point += item[1];
            a.hrDerby = null;
            a.progress.seasonHRDerby = 0;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SEASON_HRDERBY_END);
            w.Serialize((byte)0);
            w.Serialize(0); // team power
            w.Serialize(a.point);
            w.Serialize((byte)d.resultRound);
            w.Serialize((byte)rewards.Count);
            foreach (int[] item in rewards)
            {
                w.Serialize(item[0]);
                w.Serialize(item[1]);
            }
            s.Answer(w);
        }
    }
}
