// Stand-in for the game server: another team's lineup as friends and rankings show it (R_USER_LINEUP),
// written from that account's cards, staff, versus records and club. Follows the client's reader.
using System;
using System.Collections.Generic;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    public static class LineupViewHandlers
    {
        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_USER_LINEUP, OnUserLineup);
        }

        static void OnUserLineup(ClientSession s, PacketRead r)
        {
            byte division = r.ReadByte();
            int userKey = r.ReadInt32();
            Account a = LoggedIn(s) ? s.server.store.FindByUserKey(userKey) : null;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_USER_LINEUP);
            if (a == null || !a.teamCreated)
            {
                w.Serialize(0); // no such team: index 0 and no name
                w.Serialize(division);
                w.Serialize(string.Empty);
                w.Serialize((byte)0);
                w.Serialize((byte)0);
                s.Send(w);
                return;
            }
            List<Card> lineup = new List<Card>();  // the cards of each roster's lineup, once
            List<int[]> places = new List<int[]>(); // each roster's own: roster, position, slot, card
            List<int[]> staffPlaces = new List<int[]>(); // each roster's own: roster, position, staff
            w.Serialize(a.userKey);
            w.Serialize(division);
            w.Serialize(a.teamName);
            w.Serialize(a.nation);
            w.Serialize((byte)0);
            w.Serialize(a.rosterCount); // rosters
            for (byte roster = 1; roster <= a.rosterCount; ++roster)
            {
                using IDisposable view = a.View(roster);
                w.Serialize(roster);
                w.Serialize(0);
                long price = 0;
                int batting = 0, pitching = 0;
                foreach (Card c in a.cards.FindAll(x => x.position >= 0))
                {
                    price += c.price;
                    if (!lineup.Contains(c)) lineup.Add(c);
                    places.Add(new[] { roster, c.position, c.slot >= 0 ? c.slot : IsPitcherPosition(c.position) ? pitching++ : batting++, c.uniqueID });
                }
                w.Serialize(price);
                foreach (Staff st in a.staffs) if (st.position >= 0) staffPlaces.Add(new[] { roster, st.position, st.uniqueID });
            }
            w.Serialize((byte)lineup.Count);
            foreach (Card c in lineup)
            {
                w.Serialize(c.uniqueID);
                w.Serialize(c.playerID);
                w.Serialize(c.enchant);
                w.Serialize(c.trainingExp);
                w.Serialize((byte)0);
                for (int e = 0; e < 6; ++e)
                {
                    Equip eq = c.equips[e] == 0 ? null : a.equipment.Find(x => x.uniqueID == c.equips[e]);
                    w.Serialize(eq != null ? eq.itemID : 0);
                    w.Serialize((byte)(eq != null ? eq.enchant : 0));
                    w.Serialize(eq != null ? eq.transcend : (byte)0);
                }
                for (int st = 0; st < 14; ++st)
                {
                    byte v;
                    c.stats.TryGetValue((byte)st, out v);
                    w.Serialize(v);
                }
                w.Serialize(c.breakValue);
            }
            w.Serialize((byte)places.Count);
            foreach (int[] p in places)
            {
                w.Serialize((byte)p[0]);
                w.Serialize((byte)p[1]);
                w.Serialize((byte)p[2]);
                w.Serialize(p[3]);
                w.Serialize((byte)0);
            }
            List<Staff> staffs = a.staffs.FindAll(x => staffPlaces.Exists(p => p[2] == x.uniqueID)); // the staff of each roster's lineup, once
            w.Serialize((byte)staffs.Count);
            foreach (Staff st in staffs)
            {
                w.Serialize(st.uniqueID);
                w.Serialize(st.staffID);
                w.Serialize(st.grade);
                w.Serialize(0);
                w.Serialize(0);
                w.Serialize(0);
                for (int i = 1; i < 14; ++i) w.Serialize((byte)0);
            }
            w.Serialize((byte)staffPlaces.Count);
            foreach (int[] p in staffPlaces)
            {
                w.Serialize((byte)p[0]);
                w.Serialize((byte)p[1]);
                w.Serialize(p[2]);
            }
            for (int mode = 0; mode < 2; ++mode)
            {
                int[] rec = a.Record("versus" + mode);
                w.Serialize(mode == 0 ? a.progress.actionRankPoint : a.progress.simulRankPoint);
                w.Serialize(0);
                w.Serialize(rec[0]);
                w.Serialize(rec[2]);
                w.Serialize(rec[1]);
                w.Serialize(rec[4]);
            }
            ClubData club = s.server.store.FindClub(a.clubKey);
            w.Serialize(club != null ? club.clubKey : 0);
            w.Serialize(club != null ? club.name : string.Empty);
            w.Serialize(0);
            w.Serialize(club != null ? club.emblemKey : 0);
            w.Serialize((byte)0);
            s.Send(w);
        }
    }
}
