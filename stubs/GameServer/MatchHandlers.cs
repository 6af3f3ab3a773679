// Stand-in for the game server: starting and ending the matches of the homerun mode, and recording
// match results for the modes (records, rank points, daily mission counts).
using System;
using System.Collections.Generic;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    public static class MatchHandlers
    {
        const int HOMERUN_TICKETS_A_DAY = 5;
        const int VERSUS_TICKETS_MAX = 5;

        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_HOMERUNMODE_TICKET, OnHomerunTicket);
            server.On(PROTOCOL_TYPE.R_VERSUS_JOIN, OnVersusJoin);
            server.On(PROTOCOL_TYPE.R_VERSUS_CANCEL, OnVersusCancel);
            server.On(PROTOCOL_TYPE.R_VERSUS_TICKET, OnVersusTicket);
        }

        /// <summary>Records a finished match of a mode: win/loss/draw, streaks and the daily missions.</summary>
        public static void RecordResult(Account a, string mode, int myScore, int otherScore)
        {
            int[] rec = a.Record(mode);
            if (myScore > otherScore)
            {
                rec[0]++;
                rec[3] = Math.Max(0, rec[3]) + 1;
                rec[4] = Math.Max(rec[4], rec[3]);
                MissionHandlers.Count(a, MissionHandlers.WIN, 1);
            }
            else if (myScore < otherScore)
            {
                rec[1]++;
                rec[3] = 0;
            }
            else
            {
                rec[2]++;
            }
            MissionHandlers.Count(a, MissionHandlers.PLAY, 1);
        }

        /// <summary>Joins the versus matching queue with a lineup; the team is matched (ModeHandlers).</summary>
        static void OnVersusJoin(ClientSession s, PacketRead r)
        {
            r.ReadByte(); // roster
            byte versusType = r.ReadByte(), rule = r.ReadByte(), innings = r.ReadByte();
            r.ReadByte(); // overall
            Account a = s.account;
            bool ok = LoggedIn(s) && !a.versusWaiting && a.cards.Exists(c => c.position >= 0);
            if (ok)
            {
                a.versusWaiting = true;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_VERSUS_JOIN);
            w.Serialize((byte)(ok ? 0 : 1));
            s.Send(w);
            if (ok) ModeHandlers.MatchVersus(s, versusType, rule, innings);
        }

        static void OnVersusCancel(ClientSession s, PacketRead r)
        {
            Account a = s.account;
            bool ok = LoggedIn(s) && a.versusWaiting;
            if (ok)
            {
                a.versusWaiting = false;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_VERSUS_CANCEL);
            w.Serialize((byte)(ok ? 0 : 1));
            s.Send(w);
        }

        static void RefillTickets(Account a)
        {
            if (a.homerunDay.Date != DateTime.Now.Date)
            {
                a.homerunDay = DateTime.Now;
                a.homerunTicket = Math.Max(a.homerunTicket, HOMERUN_TICKETS_A_DAY);
            }
        }

        static void OnHomerunTicket(ClientSession s, PacketRead r)
        {
            if (!LoggedIn(s)) return;
            RefillTickets(s.account);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_HOMERUNMODE_TICKET);
            w.Serialize(s.account.homerunTicket);
            s.Send(w);
        }

        /// <summary>The versus ticket limit and the count the client holds, capped at the limit.</summary>
        static void OnVersusTicket(ClientSession s, PacketRead r)
        {
            int current = r.ReadInt32();
            if (!LoggedIn(s)) return;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_VERSUS_TICKET);
            w.Serialize((byte)0);
            w.Serialize(VERSUS_TICKETS_MAX);
            w.Serialize(Math.Min(Math.Max(current, 0), VERSUS_TICKETS_MAX));
            s.Send(w);
        }

        /// <summary>Uses a ticket and pays the buffs chosen.</summary>
        public static void OnHomerunStart(ClientSession s, PacketRead r)
        {
            byte[] buffs = new byte[HOMERUN_BUFFS];
            for (int i = 0; i < buffs.Length; ++i)
            {
                buffs[i] = r.ReadByte();
            }
            r.ReadInt32(); // special ball group
            int pointCost = r.ReadInt32();
            int cashCost = r.ReadInt32();
            Account a = s.account;
            if (!LoggedIn(s))
            {
                Fail(s, PROTOCOL_TYPE.A_HOMERUNMODE_START);
                return;
            }
            RefillTickets(a);
            if (a.homerunTicket <= 0 || pointCost < 0 || cashCost < 0 || a.point < pointCost || a.cash < cashCost)
            {
                Fail(s, PROTOCOL_TYPE.A_HOMERUNMODE_START, 2);
                return;
            }
            a.homerunTicket--;
            a.point -= pointCost;
            a.cash -= cashCost;
            a.inMatch = true;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_HOMERUNMODE_START);
            w.Serialize((byte)0);
            foreach (byte b in buffs)
            {
                w.Serialize(b);
            }
            w.Serialize(a.point);
            w.Serialize(a.cash);
            s.Send(w);
            s.Save();
        }
    }
}
