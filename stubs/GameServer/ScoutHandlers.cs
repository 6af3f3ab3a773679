// Stand-in for the game server: the scout. A scouter of a kind (ManageScoutSendTBL) is dispatched
// for its cost with the options chosen (ManageScoutOptionTBL: each adds its players for its cost);
// it finds players of PlayerTBL, one of whom the team recruits for the row's recruit cost, and the
// scouter comes home. Released, it comes home without one.
using System;
using System.Collections.Generic;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    public static class ScoutHandlers
    {
        /// <summary>ManageScoutSendTBL columns: kind, cost type (1 gold, 2 cash), cost, players
        /// found, hours away, recruit cost (gold), enchant of the players found.</summary>
        const int SEND_KIND = 0, SEND_COST_TYPE = 1, SEND_COST = 2, SEND_PLAYERS = 3, SEND_HOURS = 4, SEND_RECRUIT = 5, SEND_ENCHANT = 6;
        /// <summary>ManageScoutOptionTBL columns (ManageScoutOptionData's fields).</summary>
        const int OPT_ID = 0, OPT_TYPE = 1, OPT_VALUE = 3, OPT_GOLD = 5, OPT_CASH = 6;
        /// <summary>Options a dispatch names, one a SCOUTER_OPTION_TYPE.</summary>
        public const int OPTION_SLOTS = 3;

        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_SCOUT_INFO, OnInfo);
            server.On(PROTOCOL_TYPE.R_SCOUT_DETAIL_INFO, OnDetail);
            server.On(PROTOCOL_TYPE.R_SCOUT_DISPATCH, OnDispatch);
            server.On(PROTOCOL_TYPE.R_SCOUT_RECRUIT, OnRecruit);
            server.On(PROTOCOL_TYPE.R_SCOUT_RELEASE, OnRelease);
        }

        /// <summary>The scouters out (not yet home) of the team.</summary>
        public static List<ScoutTrip> Out(Account a)
        {
            if (a == null) return new List<ScoutTrip>();
            a.scouts.RemoveAll(t => t.expire < DateTime.Now);
            return a.scouts;
        }

        static string[] SendRow(int kind)
        {
            return Tables.Rows("ManageScoutSendTBL").Find(x => Tables.Int(x, SEND_KIND) == kind);
        }

        static int Seconds(ScoutTrip t)
        {
            return Clamp((t.expire - DateTime.Now).TotalSeconds);
        }

        /// <summary>The recruit lobby's scouter list: kind and seconds left of each.</summary>
        public static void WriteLobby(PacketWriter w, Account a)
        {
            List<ScoutTrip> trips = Out(a);
            w.Serialize((byte)trips.Count);
            foreach (ScoutTrip t in trips)
            {
                w.Serialize(t.kind);
                w.Serialize(Seconds(t));
            }
        }

        static void OnInfo(ClientSession s, PacketRead r)
        {
            if (!LoggedIn(s))
            {
                Fail(s, PROTOCOL_TYPE.A_SCOUT_INFO);
                return;
            }
            List<ScoutTrip> trips = Out(s.account);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SCOUT_INFO);
            w.Serialize((byte)0);
            w.Serialize((byte)trips.Count);
            foreach (ScoutTrip t in trips)
            {
                w.Serialize(t.kind);
                w.Serialize((int)t.kind);
                w.Serialize((byte)t.players.FindAll(p => p[3] != 0).Count);
                w.Serialize(Seconds(t));
            }
            w.Serialize((byte)0); // no free scout event
            s.Send(w);
        }

        static void OnDetail(ClientSession s, PacketRead r)
        {
            byte kind = r.ReadByte();
            ScoutTrip t = LoggedIn(s) ? Out(s.account).Find(x => x.kind == kind) : null;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SCOUT_DETAIL_INFO);
            w.Serialize((byte)(t == null ? 1 : 0));
            w.Serialize(kind);
            if (t != null)
            {
                w.Serialize((byte)t.players.Count);
                for (int i = 0; i < t.players.Count; ++i)
                {
                    w.Serialize((int)kind);
                    w.Serialize((byte)i);
                    w.Serialize(t.players[i][0]);
                    w.Serialize((byte)t.players[i][1]);
                    w.Serialize(t.players[i][2]);
                    w.Serialize((byte)t.players[i][3]);
                }
            }
            s.Send(w);
        }

        /// <summary>Sends a scouter of the kind with its options. 1 no such kind or one out
        /// already, 2 too little money, 3 an unknown option.</summary>
        static void OnDispatch(ClientSession s, PacketRead r)
        {
            byte kind = r.ReadByte();
            List<string[]> options = new List<string[]>();
            bool known = true;
            for (int i = 0; i < OPTION_SLOTS; ++i)
            {
                int id = r.ReadInt32();
                if (id == 0) continue;
                string[] opt = Tables.Rows("ManageScoutOptionTBL").Find(x => Tables.Int(x, OPT_ID) == id && Tables.Int(x, OPT_TYPE) == i);
                if (opt == null) known = false;
                else options.Add(opt);
            }
            Account a = s.account;
            string[] row = SendRow(kind);
            if (!LoggedIn(s) || row == null || Out(a).Exists(t => t.kind == kind))
            {
                Fail(s, PROTOCOL_TYPE.A_SCOUT_DISPATCH);
                return;
            }
            if (!known)
            {
                Fail(s, PROTOCOL_TYPE.A_SCOUT_DISPATCH, 3);
                return;
            }
            long gold = Tables.Int(row, SEND_COST_TYPE) == 1 ? Tables.Int(row, SEND_COST) : 0;
            long cash = Tables.Int(row, SEND_COST_TYPE) == 2 ? Tables.Int(row, SEND_COST) : 0;
            int found = Tables.Int(row, SEND_PLAYERS);
            foreach (string[] opt in options)
            {
                gold += Tables.Int(opt, OPT_GOLD);
                cash += Tables.Int(opt, OPT_CASH);
                found += Tables.Int(opt, OPT_VALUE);
            }
            if (a.point < gold || a.cash < cash)
            {
                Fail(s, PROTOCOL_TYPE.A_SCOUT_DISPATCH, 2);
                return;
            }
            a.point -= gold;
            a.cash -= cash;
            ScoutTrip trip = new ScoutTrip { kind = kind, expire = DateTime.Now.AddHours(Tables.Int(row, SEND_HOURS)) };
            List<int> ids = new List<int>(Tables.PlayerIDs());   // a copy: the players found are drawn out of it, not out of the table
            for (int i = 0; i < found && ids.Count > 0; ++i)
            {
                int player = ids[random.Next(ids.Count)];
                ids.Remove(player);
                trip.players.Add(new[] { player, Tables.Int(row, SEND_ENCHANT), Tables.Int(row, SEND_RECRUIT), 0 });
            }
            a.scouts.Add(trip);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SCOUT_DISPATCH);
            w.Serialize((byte)0);
            w.Serialize(kind);
            w.Serialize(a.point);
            w.Serialize(a.cash);
            w.Serialize((byte)0); // no free scout event
            w.Serialize(0);
            w.Serialize((byte)trip.players.Count);
            for (int i = 0; i < trip.players.Count; ++i)
            {
                w.Serialize((byte)i);
                w.Serialize(trip.players[i][0]);
                w.Serialize((byte)trip.players[i][1]);
                w.Serialize(trip.players[i][2]);
                w.Serialize((byte)0);
            }
            s.Answer(w);
        }

        /// <summary>Recruits a player the scouter found for his cost; the scouter comes home. 1 no
        /// such scouter or player, 2 the card bag is full, 3 too little gold.</summary>
        static void OnRecruit(ClientSession s, PacketRead r)
        {
            byte kind = r.ReadByte();
            byte index = r.ReadByte();
            Account a = s.account;
            ScoutTrip t = LoggedIn(s) ? Out(a).Find(x => x.kind == kind) : null;
            int[] found = t != null && index < t.players.Count ? t.players[index] : null;
            bool full = a != null && ShopHandlers.BagFull(a, 1);
            byte result = found == null ? (byte)1 : full ? (byte)2 : !a.Pay(found[2]) ? (byte)3 : (byte)0;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SCOUT_RECRUIT);
            w.Serialize(result);
            w.Serialize(kind);
            w.Serialize(index);
            w.Serialize(a == null ? 0L : a.point);
            w.Serialize((byte)(full ? 1 : 0));
            if (result != 0)
            {
                s.Send(w);
                return;
            }
            a.scouts.Remove(t);
            Card c = a.AddCard(found[0]);
            c.enchant = (byte)Math.Max(1, found[1]);
            c.price = RecruitHandlers.MarketPrice(c.playerID, c.enchant, c.breakValue);
            WriteCard(w, c);
            w.Serialize((byte)1); // may renew its contract
            s.Answer(w);
        }

        static void OnRelease(ClientSession s, PacketRead r)
        {
            byte kind = r.ReadByte();
            ScoutTrip t = LoggedIn(s) ? Out(s.account).Find(x => x.kind == kind) : null;
            if (t != null) s.account.scouts.Remove(t);
            s.Send(PROTOCOL_TYPE.A_SCOUT_RELEASE, (byte)(t == null ? 1 : 0), kind);
            if (t != null) s.Save();
        }
    }
}
