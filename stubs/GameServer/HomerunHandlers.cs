// Stand-in for the game server: the homerun mode run. Each ball put in play is told
// (N_HOMERUNMODE_DATA) and tallied; the end of the run (R_HOMERUNMODE_END) records the tally as the
// run: best point (with its batter), homeruns and longest ball, its medal and the gold of HomerunGameResultRewardTBL.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    public static class HomerunHandlers
    {
        /// <summary>The balls told during the running run of a session.</summary>
        class Run
        {
            public int point, homeruns, combo, distance, balls;
        }

        static readonly ConditionalWeakTable<ClientSession, Run> runs = new ConditionalWeakTable<ClientSession, Run>();

        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_HOMERUNMODE_START, OnHomerunStart);
            server.On(PROTOCOL_TYPE.N_HOMERUNMODE_DATA, OnHomerunData);
            server.On(PROTOCOL_TYPE.R_HOMERUNMODE_END, OnHomerunEnd);
        }

        /// <summary>A started run (MatchHandlers' start) begins a new tally.</summary>
        static void OnHomerunStart(ClientSession s, PacketRead r)
        {
            runs.AddOrUpdate(s, new Run());
            MatchHandlers.OnHomerunStart(s, r);
        }

        /// <summary>One ball of the run: its point, homerun or not, combo and distance.</summary>
        static void OnHomerunData(ClientSession s, PacketRead r)
        {
            int point = r.ReadInt32();
            bool homerun = r.ReadInt32() != 0;
            int combo = r.ReadInt32();
            int distance = r.ReadInt32();
            Run run;
            if (!LoggedIn(s) || !s.account.inMatch || !runs.TryGetValue(s, out run) || point < 0 || distance < 0)
            {
                return;
            }
            run.balls++;
            run.point += point;
            run.combo = Math.Max(run.combo, combo);
            run.distance = Math.Max(run.distance, distance);
            if (homerun)
            {
                run.homeruns++;
            }
        }

        /// <summary>Records the run from the balls told; the client's homeruns must not exceed them.</summary>
        static void OnHomerunEnd(ClientSession s, PacketRead r)
        {
            int point = r.ReadInt32();
            int homeruns = r.ReadInt32();
            r.ReadInt32(); // combo
            int distance = r.ReadInt32();
            int playerUID = r.ReadInt32();
            int specialBalls = r.ReadByte();
            for (int i = 0; i < specialBalls; ++i)
            {
                r.ReadInt32();
            }
            Account a = s.account;
            Run run;
            if (!LoggedIn(s) || !a.inMatch || !runs.TryGetValue(s, out run) || a.FindCard(playerUID) == null
                || point < 0 || distance < 0 || homeruns > run.homeruns)
            {
                Fail(s, PROTOCOL_TYPE.A_HOMERUNMODE_END);
                return;
            }
            runs.Remove(s);
            a.inMatch = false;
            if (a.homerunPlayer == 0 || run.point > a.progress.homerunPoint) a.homerunPlayer = playerUID; // the batter of the best run
            int[] rec = a.Record("homerun"); // wins = homeruns, losses = best combo, draws = best distance
            rec[0] = Math.Max(rec[0], run.homeruns);
            rec[1] = Math.Max(rec[1], run.combo);
            rec[2] = Math.Max(rec[2], run.distance);
            a.progress.homerunPoint = Math.Max(a.progress.homerunPoint, run.point);
            int[] line = new int[Account.RECORD_SIZE]; // the batter's line: a game, his balls in play, his homeruns
            line[(int)BatterRecord.Type.Game] = 1;
            line[(int)BatterRecord.Type.Bat] = run.balls;
            line[(int)BatterRecord.Type.Homerun] = run.homeruns;
            RecordHandlers.NewWeek(a);
            a.AddLine(false, "homerun", playerUID, line);
            MissionHandlers.Count(a, MissionHandlers.PLAY, 1);

            int medal = 0, gold = 0;
            foreach (string[] row in Tables.Rows("HomerunGoalPointTBL"))
            {
                if (run.point >= int.Parse(row[2])) medal++;
            }
            foreach (string[] row in Tables.Rows("HomerunGameResultRewardTBL"))
            {
                if (int.Parse(row[0]) <= run.point && run.point <= int.Parse(row[1]))
                {
                    gold = int.Parse(row[3]);
                    break;
                }
            }
            a.point += gold;

            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_HOMERUNMODE_END);
            w.Serialize((byte)0);
            w.Serialize(medal);
            w.Serialize(run.point);
            w.Serialize(run.homeruns);
            w.Serialize(run.distance);
            w.Serialize(gold);
            w.Serialize(0); // cash
            w.Serialize(a.point);
            w.Serialize(a.cash);
            w.Serialize((byte)0); // no random items
            s.Answer(w);
        }
    }
}
