// Stand-in for the game server: the survival mode's steps before a match (join, team select,
// player select from SurvivalRosterTBL, lineup, restart). Replies follow the client's readers.
using System;
using System.Collections.Generic;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    public static class SurvivalHandlers
    {
        /// <summary>Survival states: none, choosing a team, choosing players, lineup ready.</summary>
        const byte NONE = 0, TEAM_SELECT = 1, PLAYER_SELECT = 2, READY = 3;
        const int CANDIDATES = 3;
        const int MAX_PLAYS = 3;
        const int RESTART_POINT = 1000;

        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_SURVIVAL_JOIN, OnJoin);
            server.On(PROTOCOL_TYPE.R_SURVIVAL_TEAMSELECT_START, OnTeamSelectStart);
            server.On(PROTOCOL_TYPE.R_SURVIVAL_TEAMSELECT_CHOICE, OnTeamSelectChoice);
            server.On(PROTOCOL_TYPE.R_SURVIVAL_PLAYERSELECT_START, (s, r) => OnPlayerSelect(s, -1));
            server.On(PROTOCOL_TYPE.R_SURVIVAL_PLAYERSELECT_CHOICE, (s, r) => OnPlayerSelect(s, r.ReadByte()));
            server.On(PROTOCOL_TYPE.R_SURVIVAL_LINEUP_INFO, OnLineupInfo);
            server.On(PROTOCOL_TYPE.R_SURVIVAL_RESTART, OnRestart);
        }

        static void OnJoin(ClientSession s, PacketRead r)
        {
            ModeProgress p = LoggedIn(s) ? s.account.progress : null;
            bool ok = p != null && p.survivalState == NONE && p.survivalPlayCount < MAX_PLAYS;
            if (ok)
            {
                p.survivalState = TEAM_SELECT;
                p.survivalPlayCount++;
                p.survivalPicks.Clear();
                p.survivalStep = 0;
                s.Save();
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SURVIVAL_JOIN);
            w.Serialize((byte)(ok ? 0 : 1));
            s.Send(w);
        }

        static void OnTeamSelectStart(ClientSession s, PacketRead r)
        {
            ModeProgress p = LoggedIn(s) ? s.account.progress : null;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SURVIVAL_TEAMSELECT_START);
            w.Serialize(p != null && p.survivalState == TEAM_SELECT ? 0 : 1);
            w.Serialize(p != null ? p.survivalState : NONE);
            s.Send(w);
        }

        static void OnTeamSelectChoice(ClientSession s, PacketRead r)
        {
            byte team = r.ReadByte();
            ModeProgress p = LoggedIn(s) ? s.account.progress : null;
            bool ok = p != null && p.survivalState == TEAM_SELECT && team != 0;
            if (ok)
            {
                p.survivalTeam = team;
                p.survivalState = PLAYER_SELECT;
                s.Save();
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SURVIVAL_TEAMSELECT_CHOICE);
            w.Serialize(ok ? 0 : 1);
            w.Serialize(p != null ? p.survivalState : NONE);
            w.Serialize(p != null ? p.survivalTeam : (byte)0);
            s.Send(w);
        }

        /// <summary>The candidates of a step: CANDIDATES rows of SurvivalRosterTBL picked by the step.</summary>
        static List<int> Candidates(ModeProgress p)
        {
            int rows = Tables.Rows("SurvivalRosterTBL").Count;
            List<int> list = new List<int>();
            Random pick = new Random(p.survivalTeam * 1000 + p.survivalStep);
            for (int i = 0; i < CANDIDATES && rows > 0; ++i)
            {
                list.Add(pick.Next(rows));
            }
            return list;
        }

        /// <summary>Start (slot -1) lists a step's candidates; a choice keeps one and moves to the next step.</summary>
        static void OnPlayerSelect(ClientSession s, int slot)
        {
            PROTOCOL_TYPE answer = slot < 0 ? PROTOCOL_TYPE.A_SURVIVAL_PLAYERSELECT_START : PROTOCOL_TYPE.A_SURVIVAL_PLAYERSELECT_CHOICE;
            ModeProgress p = LoggedIn(s) ? s.account.progress : null;
            bool ok = p != null && p.survivalState == PLAYER_SELECT;
            if (ok && slot >= 0)
            {
                List<int> now = Candidates(p);
                ok = slot < now.Count;
                if (ok)
                {
                    p.survivalPicks.Add(now[slot]);
                    p.survivalStep++;
                    if (p.survivalPicks.Count >= Tables.Rows("SurvivalStepTBL").Count)
                    {
                        p.survivalState = READY;
                    }
                    s.Save();
                }
            }
            List<int> candidates = ok && p.survivalState == PLAYER_SELECT ? Candidates(p) : new List<int>();
            PacketWriter w = s.Packet(answer);
            w.Serialize(ok ? 0 : 1);
            w.Serialize(p != null ? p.survivalState : NONE);
            w.Serialize(p != null ? p.survivalStep : (byte)0);
            w.Serialize((byte)candidates.Count);
            for (int i = 0; i < candidates.Count; ++i)
            {
                w.Serialize((byte)candidates[i]);
                w.Serialize(0);
                w.Serialize((byte)0);
                w.Serialize(0);
            }
            s.Send(w);
        }

        static void OnLineupInfo(ClientSession s, PacketRead r)
        {
            ModeProgress p = LoggedIn(s) ? s.account.progress : null;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SURVIVAL_LINEUP_INFO);
            w.Serialize(p != null && p.survivalState != NONE ? 0 : 1);
            w.Serialize(p != null ? p.survivalState : NONE);
            int n = p != null ? p.survivalPicks.Count : 0;
            w.Serialize((byte)n);
            for (int i = 0; i < n; ++i)
            {
                w.Serialize((byte)0);
                w.Serialize((byte)p.survivalPicks[i]);
                w.Serialize(0);
                w.Serialize((byte)0);
                w.Serialize(0);
            }
            s.Send(w);
        }

        /// <summary>Gives up the run for game money: back to team select.</summary>
        static void OnRestart(ClientSession s, PacketRead r)
        {
            Account a = s.account;
            ModeProgress p = LoggedIn(s) ? a.progress : null;
            bool ok = p != null && p.survivalState != NONE && p.survivalPlayCount < MAX_PLAYS && a.Pay(RESTART_POINT);
            if (ok)
            {
                p.survivalState = TEAM_SELECT;
                p.survivalPlayCount++;
                p.survivalPicks.Clear();
                p.survivalStep = 0;
                s.Save();
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SURVIVAL_RESTART);
            w.Serialize((byte)(ok ? 0 : 1));
            w.Serialize(p != null ? p.survivalState : NONE);
            w.Serialize(p != null ? p.survivalPlayCount : (byte)0);
            w.Serialize(1);
            w.Serialize(RESTART_POINT);
            w.Serialize(a != null ? a.point : 0L);
            w.Serialize(a != null ? a.cash : 0L);
            s.Send(w);
        }
    }
}
