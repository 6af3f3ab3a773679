// Stand-in for the game server: trading cards away for offers (a player of PlayerTBL or game money:
// the two kinds the client shows), choosing one, asking for new offers. Replies follow the client's readers.
using System;
using System.Collections.Generic;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    /// <summary>
    /// Handles the card-trade requests, keeping the pending offers in the account's tradeOffers
    /// list between calls: a trade is refused while offers are still pending, and otherwise removes
    /// the named cards, which must all be found, unlocked and out of the lineup. Their summed
    /// value, raised 10% per "up" step, sets three offers: two random players and game money of at
    /// least 100. Choosing an offer applies it and clears the list. A re-offer costs points or cash
    /// and rebuilds the offers from the largest money offer.
    /// </summary>
    public static class TradeHandlers
    {
        const long REOFFER_POINT = 1000;
        const long REOFFER_CASH = 5;

        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_TEAMCARD_TRADE, OnTrade);
            server.On(PROTOCOL_TYPE.R_TEAMCARD_TRADE_SELECT, OnSelect);
            server.On(PROTOCOL_TYPE.R_TEAMCARD_TRADE_REOFFER, OnReoffer);
            server.On(PROTOCOL_TYPE.R_TEAMCARD_OFFER_CHECK, OnOfferCheck);
        }

        /// <summary>Three offers worth about what was traded away.</summary>
        static void MakeOffers(Account a, long value)
        {
            a.tradeOffers.Clear();
            int money = (int)Math.Min(int.MaxValue, Math.Max(100, value));
            a.tradeOffers.Add(new[] { 0, 0, Tables.RandomPlayer(random) });
            a.tradeOffers.Add(new[] { 1, money, 0 });
            a.tradeOffers.Add(new[] { 0, 0, Tables.RandomPlayer(random) });
        }

        static void WriteOffers(PacketWriter w, Account a)
        {
            for (int i = 0; i < a.tradeOffers.Count; ++i)
            {
                int[] o = a.tradeOffers[i];
                w.Serialize((byte)(i + 1)); // the offer's row from 1 (the client's 0 is no choice)
                w.Serialize((byte)o[0]);
                w.Serialize(o[1]);
                w.Serialize(o[2]);
                w.Serialize(o[2] != 0 ? RecruitHandlers.MarketPrice(o[2], 1, 0) : 0L);   // the offered card comes as a new card, +1
            }
        }

        static void WriteHead(PacketWriter w, byte result, byte up, byte overall, byte league, byte region, Account a)
        {
            w.Serialize(result);
            w.Serialize(up);
            w.Serialize(overall);
            w.Serialize(league);
            w.Serialize(region);
            w.Serialize(a != null ? a.point : 0L);
            w.Serialize(a != null ? a.cash : 0L);
        }

        /// <summary>The cards given (unlocked, out of the lineup) leave the team; offers are made for them.</summary>
        static void OnTrade(ClientSession s, PacketRead r)
        {
            byte up = r.ReadByte(), overall = r.ReadByte(), league = r.ReadByte(), region = r.ReadByte();
            int count = r.ReadByte();
            List<int> ids = new List<int>();
            for (int i = 0; i < count; ++i) ids.Add(r.ReadInt32());
            Account a = s.account;
            List<Card> given = new List<Card>();
            if (LoggedIn(s))
            {
                foreach (int id in ids)
                {
                    Card c = a.FindCard(id);
                    if (c != null && !c.locked && c.position < 0 && !given.Contains(c)) given.Add(c);
                }
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_TEAMCARD_TRADE);
            if (given.Count == 0 || given.Count != ids.Count || a.tradeOffers.Count > 0)
            {
                WriteHead(w, 1, up, overall, league, region, a);
                w.Serialize((byte)0);
                s.Send(w);
                return;
            }
            long value = 0;
            foreach (Card c in given)
            {
                value += Math.Max(c.price, RecruitHandlers.MarketPrice(c.playerID, c.enchant, c.breakValue));
                a.cards.Remove(c);
            }
            MakeOffers(a, value * (100 + 10 * up) / 100);
            WriteHead(w, 0, up, overall, league, region, a);
            w.Serialize((byte)a.tradeOffers.Count);
            WriteOffers(w, a);
            w.Serialize((byte)given.Count);
            foreach (Card c in given) w.Serialize(c.uniqueID);
            s.Answer(w);
        }

        static void OnSelect(ClientSession s, PacketRead r)
        {
            byte index = r.ReadByte();
            Account a = s.account;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_TEAMCARD_TRADE_SELECT);
            if (!LoggedIn(s) || index < 1 || index > a.tradeOffers.Count)
            {
                w.Serialize((byte)1);
                w.Serialize((byte)0);
                w.Serialize(0);
                w.Serialize(a != null ? a.point : 0L);
                s.Send(w);
                return;
            }
            int[] o = a.tradeOffers[index - 1];
            a.tradeOffers.Clear();
            a.point += o[1];
            Card c = o[2] != 0 ? a.AddCard(o[2]) : null;
            if (c != null) c.price = RecruitHandlers.MarketPrice(c.playerID, c.enchant, c.breakValue);
            w.Serialize((byte)0);
            w.Serialize((byte)o[0]);
            w.Serialize(o[1]);
            w.Serialize(a.point);
            w.Serialize(c != null ? c.uniqueID : 0);
            w.Serialize(o[2]);
            w.Serialize(c != null ? c.enchant : (byte)0);
            w.Serialize(c != null ? c.recharter : (byte)0);
            w.Serialize(c != null ? c.skillUID : 0);
            w.Serialize(c != null ? c.price : 0L);
            w.Serialize((byte)0);
            s.Answer(w);
        }

        static void OnReoffer(ClientSession s, PacketRead r)
        {
            bool cash = r.ReadByte() != 0;
            Account a = s.account;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_TEAMCARD_TRADE_REOFFER);
            bool ok = LoggedIn(s) && a.tradeOffers.Count > 0 && (cash ? a.cash >= REOFFER_CASH : a.point >= REOFFER_POINT);
            if (!ok)
            {
                WriteHead(w, 1, 0, 0, 0, 0, a);
                w.Serialize((byte)0);
                s.Send(w);
                return;
            }
            if (cash) a.cash -= REOFFER_CASH; else a.point -= REOFFER_POINT;
            int value = 0;
            foreach (int[] o in a.tradeOffers) value = Math.Max(value, o[1]);
            MakeOffers(a, value);
            WriteHead(w, 0, 0, 0, 0, 0, a);
            w.Serialize((byte)a.tradeOffers.Count);
            WriteOffers(w, a);
            s.Answer(w);
        }

        /// <summary>1 with the offers when a trade waits for a choice, else 0.</summary>
        static void OnOfferCheck(ClientSession s, PacketRead r)
        {
            Account a = s.account;
            bool waiting = LoggedIn(s) && a.tradeOffers.Count > 0;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_TEAMCARD_OFFER_CHECK);
            w.Serialize((byte)(waiting ? 1 : 0));
            w.Serialize((byte)(waiting ? a.tradeOffers.Count : 0));
            if (waiting) WriteOffers(w, a);
            s.Send(w);
        }
    }
}
