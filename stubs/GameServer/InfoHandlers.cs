// Stand-in for the game server: small info pages (equipment events,
// item exchange events, versus history). No event runs in the stand-in.
using System;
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

        static void OnVersusHistory(ClientSession s, PacketRead r)
        {
            byte mode = r.ReadByte();
            Account a = s.account;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_VERSUS_HISTORY);
            w.Serialize(mode);
            w.Serialize(a == null ? 0 : mode == 0 ? a.progress.actionRankPoint : a.progress.simulRankPoint);
            w.Serialize(0);
            w.Serialize((byte)0); // no match kept
            w.Serialize((byte)0);
            s.Send(w);
        }
    }
}
