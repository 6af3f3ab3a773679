// Stand-in for the game server: small info pages. The equipment event list is empty (the events
// the server runs, Resources/server_events.txt, hold no equipment event); the versus history is
// the games the match room kept on the account.
using System;
using System.Collections.Generic;
using System.Linq;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    public static class InfoHandlers
    {
        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_EQUIPEVENT_INFO, (s, r) => Empty(s, PROTOCOL_TYPE.A_EQUIPEVENT_INFO, 0));
            server.On(PROTOCOL_TYPE.R_VERSUS_HISTORY, OnVersusHistory);
        }

        /// <summary>Sends count zero bytes (an empty list, or a result and empty lists).</summary>
        static void Empty(ClientSession s, PROTOCOL_TYPE answer, int zeros)
        {
            PacketWriter w = s.Packet(answer);
            for (int i = 0; i < Math.Max(1, zeros); ++i) w.Serialize((byte)0);
            s.Send(w);
        }

        /// <summary>The versus games of a mode (the last 20) and the rank point at the end of each day played.</summary>
        static void OnVersusHistory(ClientSession s, PacketRead r)
        {
            byte mode = r.ReadByte();
            Account a = s.account;
            List<VersusGame> games = a == null ? new List<VersusGame>() : a.versusGames.FindAll(g => g.mode == mode);
            SortedDictionary<int, int> days = new SortedDictionary<int, int>();
            foreach (VersusGame g in games) days[g.day] = g.rankPoint;
            while (days.Count > 255) days.Remove(days.Keys.First());
            if (games.Count > 20) games = games.GetRange(games.Count - 20, 20);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_VERSUS_HISTORY);
            w.Serialize((byte)(mode + 1)); // the versus type the client reads (Versus.Utility.GetModeType)
            w.Serialize(a == null ? 0 : mode == 0 ? a.progress.actionRankPoint : a.progress.simulRankPoint);
            w.Serialize(0); // the opponents are AI teams: no rank point
            w.Serialize((byte)games.Count);
            foreach (VersusGame g in games)
            {
                w.Serialize(g.teamID);
                w.Serialize(g.teamName);
                w.Serialize(g.nation);
                w.Serialize((short)g.homeScore);
                w.Serialize((short)g.awayScore);
                w.Serialize(g.result);
                w.Serialize(g.rankPoint);
                w.Serialize(g.matchType);
            }
            w.Serialize((byte)days.Count);
            foreach (KeyValuePair<int, int> d in days)
            {
                w.Serialize(d.Key);
                w.Serialize(d.Value);
            }
            s.Send(w);
        }
    }
}
