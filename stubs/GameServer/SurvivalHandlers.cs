// Stand-in for the game server: the survival mode's steps before a match (team select, a player
// pick a step from SurvivalRosterTBL, batting order, lineup, join, restart). The states are the
// client's Survival.eStatus values. Replies follow the client's readers.
using System;
using System.Collections.Generic;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    public static class SurvivalHandlers
    {
        /// <summary>Survival states (Survival.eStatus): none, team, player, order, lineup, ready, playing, end.</summary>
        const byte NONE = 0, TEAM = 11, PLAYER = 12, ORDER = 13, LINEUP = 14, ENABLE_PLAY = 21, PLAYING = 22, END = 31;
        const int CANDIDATES = 3;
        public const int MAX_PLAYS = 3;
        public const int RESTART_POINT = 1000;
        const int LINEUP_SIZE = 25;

        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_SURVIVAL_JOIN, OnJoin);
            server.On(PROTOCOL_TYPE.R_SURVIVAL_TEAMSELECT_START, OnTeamSelectStart);
            server.On(PROTOCOL_TYPE.R_SURVIVAL_TEAMSELECT_CHOICE, OnTeamSelectChoice);
            server.On(PROTOCOL_TYPE.R_SURVIVAL_PLAYERSELECT_START, (s, r) => OnPlayerSelect(s, -1));
            server.On(PROTOCOL_TYPE.R_SURVIVAL_PLAYERSELECT_CHOICE, (s, r) => OnPlayerSelect(s, r.ReadByte()));
            server.On(PROTOCOL_TYPE.R_SURVIVAL_BATTER_SWAP_START, OnSwapStart);
            server.On(PROTOCOL_TYPE.R_SURVIVAL_BATTER_SWAP, OnSwap);
            server.On(PROTOCOL_TYPE.R_SURVIVAL_BATTER_SWAP_FINISH, OnSwapFinish);
            server.On(PROTOCOL_TYPE.R_SURVIVAL_LINEUP_INFO, OnLineupInfo);
            server.On(PROTOCOL_TYPE.R_SURVIVAL_RESTART, OnRestart);
            server.On(PROTOCOL_TYPE.R_SURVIVAL_PREMIUM_GOODS, OnPremiumGoods);
        }

        /// <summary>The premium reward track's goods: bought in the store (an in-app purchase, which
        /// the billing stand-in leaves unpaid); one slot of one pass.</summary>
        const int PREMIUM_GOODS_ID = 10010, PREMIUM_CHARGE_ID = 2;

        static void OnPremiumGoods(ClientSession s, PacketRead r)
        {
            if (!LoggedIn(s)) return;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SURVIVAL_PREMIUM_GOODS);
            // the premium track is offered while the team has a run of this season (state 1: the survival is over)
            w.Serialize((byte)(s.account.progress.survivalState == NONE ? 1 : 0));
            w.Serialize(PREMIUM_GOODS_ID);
            w.Serialize((byte)GoodsCategory.SurvivalItem);
            w.Serialize((byte)GoodsBuyMethod.Directly);
            w.Serialize(0); // no item: the purchase opens the premium track
            w.Serialize(PREMIUM_CHARGE_ID);
            for (int i = 0; i < 3; ++i)
            {
                w.Serialize(i == 0 ? 1 : 0); // sale count
                for (int k = 0; k < 5; ++k) w.Serialize(0); // store price, real price, bonus item, count, mileage
            }
            s.Send(w);
        }

        /// <summary>The run's state: a team that has not started this season's run begins with the team choice.</summary>
        public static byte Status(ModeProgress p)
        {
            return p.survivalState == NONE ? TEAM : p.survivalState;
        }

        /// <summary>The mode select card's survival state: 0 not started, 1 a run goes on, 2 the run ended.</summary>
        public static byte CardState(ModeProgress p)
        {
            return (byte)(p.survivalState == NONE ? 0 : p.survivalState == END ? 2 : 1);
        }

        static ModeProgress Progress(ClientSession s) { return LoggedIn(s) ? s.account.progress : null; }

        static void Reset(ModeProgress p)
        {
            p.survivalState = TEAM;
            p.survivalPicks.Clear();
            p.survivalOrder.Clear();
            p.survivalStep = 0;
        }

        static void WriteState(PacketWriter w, bool ok, ModeProgress p, int fail = 1)
        {
            w.Serialize(ok ? 0 : fail);
            w.Serialize(p != null ? Status(p) : NONE);
        }

        /// <summary>A ready lineup goes into the match queue (a match left unfinished is played again).</summary>
        static void OnJoin(ClientSession s, PacketRead r)
        {
            ModeProgress p = Progress(s);
            bool ok = p != null && (Status(p) == ENABLE_PLAY || Status(p) == PLAYING);
            if (ok)
            {
                p.survivalState = PLAYING;
                s.Save();
            }
            s.Send(PROTOCOL_TYPE.A_SURVIVAL_JOIN, (byte)(ok ? 0 : 1));
            // no other lineup waits on this server: matched at once against an AI team
            if (ok) ModeHandlers.MatchVersus(s, ModeHandlers.SURVIVAL, 0, 0);
        }

        /// <summary>A survival match ended (a draw counts neither way): the run goes on until its
        /// losses reach the limit (SurvivalDefineTBL Play_End, the client's PlayInfo.maxLoseCount).</summary>
        public static void Finish(ModeProgress p, int mine, int other)
        {
            if (mine > other) p.survivalWin++;
            else if (mine < other) p.survivalLose++;
            p.survivalState = p.survivalLose < Tables.Int(Tables.Rows("SurvivalDefineTBL")[0], 6) ? ENABLE_PLAY : END;
        }

        static void OnTeamSelectStart(ClientSession s, PacketRead r)
        {
            ModeProgress p = Progress(s);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SURVIVAL_TEAMSELECT_START);
            WriteState(w, p != null && Status(p) == TEAM, p);
            s.Send(w);
        }

        static void OnTeamSelectChoice(ClientSession s, PacketRead r)
        {
            byte team = r.ReadByte();
            ModeProgress p = Progress(s);
            bool ok = p != null && Status(p) == TEAM && Tables.Rows("SurvivalTeamSelectTBL").Exists(row => Tables.Int(row, 0) == team);
            if (ok)
            {
                Reset(p);
                p.survivalTeam = team;
                p.survivalState = PLAYER;
                s.Save();
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SURVIVAL_TEAMSELECT_CHOICE);
            WriteState(w, ok, p);
            w.Serialize(p != null ? p.survivalTeam : (byte)0);
            s.Send(w);
        }

        /// <summary>The candidates of a step: CANDIDATES rows of SurvivalRosterTBL of the step's
        /// position (SurvivalStepTBL), drawn by the team and the step.</summary>
        static List<int> Candidates(ModeProgress p)
        {
            List<string[]> steps = Tables.Rows("SurvivalStepTBL");
            List<string[]> roster = Tables.Rows("SurvivalRosterTBL");
            List<int> pool = new List<int>();
            if (p.survivalStep < steps.Count)
            {
                int position = Tables.Int(steps[p.survivalStep], 1);
                for (int i = 0; i < roster.Count; ++i) if (Tables.Int(roster[i], 1) == position) pool.Add(i);
            }
            Random pick = new Random(p.survivalTeam * 1000 + p.survivalStep);
            List<int> list = new List<int>();
            while (list.Count < CANDIDATES && pool.Count > 0)
            {
                int i = pick.Next(pool.Count);
                list.Add(pool[i]);
                pool.RemoveAt(i);
            }
            return list;
        }

        /// <summary>Start (slot -1) lists a step's candidates; a choice keeps one and moves to the
        /// next step, after the last to the batting order. A choice of no candidate (OK with none
        /// picked) is refused as a bad pick (2): the step's candidates stay.</summary>
        static void OnPlayerSelect(ClientSession s, int slot)
        {
            PROTOCOL_TYPE answer = slot < 0 ? PROTOCOL_TYPE.A_SURVIVAL_PLAYERSELECT_START : PROTOCOL_TYPE.A_SURVIVAL_PLAYERSELECT_CHOICE;
            ModeProgress p = Progress(s);
            bool ok = p != null && Status(p) == PLAYER, badPick = false;
            if (ok && slot >= 0)
            {
                List<int> now = Candidates(p);
                ok = slot < now.Count;
                badPick = !ok;
                if (ok)
                {
                    p.survivalPicks.Add(now[slot]);
                    p.survivalStep++;
                    if (p.survivalStep >= Tables.Rows("SurvivalStepTBL").Count)
                    {
                        p.survivalState = ORDER;
                        p.survivalOrder = Lineup(p).FindAll(e => e[0] != POS_P && e[1] >= 0).ConvertAll(e => e[2]);
                    }
                    s.Save();
                }
            }
            List<int> candidates = p != null && Status(p) == PLAYER ? Candidates(p) : new List<int>();
            List<string[]> roster = Tables.Rows("SurvivalRosterTBL");
            PacketWriter w = s.Packet(answer);
            WriteState(w, ok, p, badPick ? 2 : 1);
            w.Serialize((byte)(p != null ? p.survivalStep + 1 : 0)); // steps of SurvivalStepTBL count from 1
            w.Serialize((byte)candidates.Count);
            for (int i = 0; i < candidates.Count; ++i)
            {
                w.Serialize((byte)i);
                w.Serialize(Tables.Int(roster[candidates[i]], 2));
                w.Serialize((byte)0);
                w.Serialize(Tables.Int(roster[candidates[i]], 3));
            }
            s.Send(w);
        }

        /// <summary>The team's lineup (SurvivalTeamLineupTBL) with the picked players in the places
        /// of their position (a picked pitcher starts): entries of position group (1 for pitchers),
        /// batting index (-1 for the bench; a pitcher's place by his position, as a team's own lineup has
        /// it: starters from 0, relievers from 5, the closer 10), player id, skill, position; batters in
        /// the stored batting order once it is set. The survival match plays with it.</summary>
        public static List<int[]> Lineup(ModeProgress p)
        {
            List<int[]> list = new List<int[]>();
            string[] team = Tables.Rows("SurvivalTeamLineupTBL").Find(row => Tables.Int(row, 1) == p.survivalTeam);
            if (team == null) return list;
            for (int i = 0; i < LINEUP_SIZE && 2 + 4 * i + 3 < team.Length; ++i)
            {
                int id = Tables.Int(team, 2 + 4 * i);
                if (id == 0) continue;
                int position = Tables.Int(team, 2 + 4 * i + 2);
                list.Add(new[] { IsPitcherPosition(position) ? POS_P : position, Tables.Int(team, 2 + 4 * i + 1) - 1, id, Tables.Int(team, 2 + 4 * i + 3), position });
            }
            List<string[]> roster = Tables.Rows("SurvivalRosterTBL");
            foreach (int pick in p.survivalPicks)
            {
                int position = Tables.Int(roster[pick], 1);
                int[] place = list.Find(e => e[0] == position);
                if (place == null) continue;
                place[2] = Tables.Int(roster[pick], 2);
                place[3] = Tables.Int(roster[pick], 3);
            }
            int[] places = { 0, 5, 10 };
            foreach (int[] e in list)
            {
                int order = e[0] == POS_P ? places[e[4] == POS_RP ? 1 : e[4] == POS_CP ? 2 : 0]++ : p.survivalOrder.IndexOf(e[2]);
                if (order >= 0) e[1] = order;
            }
            return list;
        }

        /// <summary>Writes lineup entries: position, index, player id, enchant, skill.</summary>
        static void WriteLineup(PacketWriter w, List<int[]> entries)
        {
            w.Serialize((byte)entries.Count);
            foreach (int[] e in entries)
            {
                w.Serialize((byte)e[4]);
                w.Serialize((byte)e[1]);
                w.Serialize(e[2]);
                w.Serialize((byte)0);
                w.Serialize(e[3]);
            }
        }

        static void OnSwapStart(ClientSession s, PacketRead r)
        {
            ModeProgress p = Progress(s);
            bool ok = p != null && Status(p) == ORDER;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SURVIVAL_BATTER_SWAP_START);
            WriteState(w, ok, p);
            WriteLineup(w, ok ? Lineup(p).FindAll(e => e[0] != POS_P && e[1] >= 0) : new List<int[]>());
            s.Send(w);
        }

        /// <summary>Two batters trade places in the batting order.</summary>
        static void OnSwap(ClientSession s, PacketRead r)
        {
            int destID = r.ReadInt32();
            byte destIdx = r.ReadByte();
            int srcID = r.ReadInt32();
            byte srcIdx = r.ReadByte();
            ModeProgress p = Progress(s);
            bool ok = p != null && Status(p) == ORDER && destIdx < p.survivalOrder.Count && srcIdx < p.survivalOrder.Count
                && p.survivalOrder[destIdx] == destID && p.survivalOrder[srcIdx] == srcID;
            if (ok)
            {
                p.survivalOrder[destIdx] = srcID;
                p.survivalOrder[srcIdx] = destID;
                s.Save();
            }
            s.Send(PROTOCOL_TYPE.A_SURVIVAL_BATTER_SWAP, ok ? 0 : 1, destID, ok ? destIdx : srcIdx, srcID, ok ? srcIdx : destIdx);
        }

        static void OnSwapFinish(ClientSession s, PacketRead r)
        {
            ModeProgress p = Progress(s);
            bool ok = p != null && Status(p) == ORDER;
            if (ok)
            {
                p.survivalState = LINEUP;
                s.Save();
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SURVIVAL_BATTER_SWAP_FINISH);
            WriteState(w, ok, p);
            s.Send(w);
        }

        /// <summary>The finished lineup; once it has been shown the team is ready to play.</summary>
        static void OnLineupInfo(ClientSession s, PacketRead r)
        {
            ModeProgress p = Progress(s);
            byte st = p != null ? Status(p) : NONE;
            bool ok = st == LINEUP || st == ENABLE_PLAY || st == PLAYING || st == END;
            if (st == LINEUP)
            {
                p.survivalState = ENABLE_PLAY;
                s.Save();
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SURVIVAL_LINEUP_INFO);
            WriteState(w, ok, p);
            WriteLineup(w, ok ? Lineup(p) : new List<int[]>());
            s.Send(w);
        }

        /// <summary>Gives up the run for game money: back to team select.</summary>
        static void OnRestart(ClientSession s, PacketRead r)
        {
            Account a = s.account;
            ModeProgress p = Progress(s);
            bool ok = p != null && Status(p) != TEAM && p.survivalPlayCount < MAX_PLAYS && a.Pay(RESTART_POINT);
            if (ok)
            {
                Reset(p);
                p.survivalPlayCount++;
                s.Save();
            }
            s.Send(PROTOCOL_TYPE.A_SURVIVAL_RESTART, (byte)(ok ? 0 : 1), p != null ? Status(p) : NONE, p != null ? p.survivalPlayCount : (byte)0, 1, RESTART_POINT, a != null ? a.point : 0L, a != null ? a.cash : 0L);
        }
    }
}
