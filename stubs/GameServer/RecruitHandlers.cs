// Stand-in for the game server: recruit. The auction is one market shared by the accounts the
// server keeps: a buyer pays a listing's price and gets the card by mail, the seller is paid by mail
// less the fee. (Listing a card and piece exchange have no answer id the client dispatches.)
using System;
using System.Collections.Generic;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    public static class RecruitHandlers
    {
        public const int MAX_LISTED = 10;
        public const int PIECE_SLOTS = 3;
        const int FEE_PERCENT = 10;
        const int PIECE_COST = 10;
        const int PIECE_GOLD = 3000;
        public const int MAIL_AUCTION = 2;

        /// <summary>A card on the market.</summary>
        public class Listing
        {
            public long tradeNo;
            public int sellerKey;
            public int uniqueID;
            public int playerID;
            public byte enchant;
            public byte breakValue;
            public long price;
        }

        /// <summary>The market, kept for the server's run; cards listed when it stops go back by mail.</summary>
        public static readonly List<Listing> auction = new List<Listing>();
        static long nextTradeNo = 1;

        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_AUCTION_INITIAL_LIST, OnInitialList);
            server.On(PROTOCOL_TYPE.R_AUCTION_BUY, OnBuy);
            server.On(PROTOCOL_TYPE.R_PIECE_INFO, OnPieceInfo);
        }

        public static int ListedBy(ClientSession s, Account a)
        {
            return auction.FindAll(l => l.sellerKey == a.userKey).Count;
        }

        static void OnInitialList(ClientSession s, PacketRead r)
        {
            Account a = s.account;
            List<Listing> cheapest = new List<Listing>(auction);
            cheapest.Sort((x, y) => x.price.CompareTo(y.price));
            int n = Math.Min(20, cheapest.Count);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_AUCTION_INITIAL_LIST);
            w.Serialize((byte)0); // rising prices
            w.Serialize((byte)n);
            for (int i = 0; i < n; ++i)
            {
                w.Serialize(cheapest[i].playerID);
                w.Serialize(cheapest[i].enchant);
                w.Serialize(cheapest[i].breakValue);
                w.Serialize(cheapest[i].price);
            }
            w.Serialize((byte)0); // most sold
            w.Serialize(DateTime.Now.ToOADate());
            w.Serialize((byte)MAX_LISTED);
            w.Serialize((byte)(a == null ? 0 : ListedBy(s, a)));
            s.Send(w);
        }

        /// <summary>Buys the cheapest listing of that card at or under the price offered.</summary>
        static void OnBuy(ClientSession s, PacketRead r)
        {
            int playerID = r.ReadInt32();
            byte enchant = r.ReadByte();
            byte breakValue = r.ReadByte();
            long price = r.ReadInt64();
            Account a = s.account;
            Listing best = null;
            foreach (Listing l in auction)
            {
                if (l.playerID == playerID && l.enchant == enchant && l.breakValue == breakValue && l.price <= price
                    && (a == null || l.sellerKey != a.userKey) && (best == null || l.price < best.price))
                {
                    best = l;
                }
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_AUCTION_BUY);
            if (!LoggedIn(s) || best == null || !a.Pay(best.price))
            {
                w.Serialize(best == null ? 1 : 2);
                s.Send(w);
                return;
            }
            auction.Remove(best);
            Mail m = MailHandlers.Send(a, MAIL_AUCTION, best.playerID, 1, a.teamName);
            Account seller = s.server.store.FindByUserKey(best.sellerKey);
            if (seller != null)
            {
                MailHandlers.Send(seller, MAIL_AUCTION, ShopHandlers.ITEM_GOLD, (int)Math.Min(int.MaxValue, best.price * (100 - FEE_PERCENT) / 100), a.teamName);
            }
            w.Serialize(0);
            w.Serialize(best.tradeNo);
            w.Serialize(best.playerID);
            w.Serialize(best.enchant);
            w.Serialize(best.breakValue);
            w.Serialize(string.Empty);
            w.Serialize(best.price);
            w.Serialize(a.point);
            s.Send(w);
            s.Save();
        }

        /// <summary>The day's exchangeable players: PIECE_SLOTS players of PlayerTBL picked by the date.</summary>
        static List<int> PiecePlayers()
        {
            List<int> ids = Tables.PlayerIDs();
            List<int> pick = new List<int>();
            Random day = new Random(DateTime.Today.DayOfYear + DateTime.Today.Year * 400);
            for (int i = 0; i < PIECE_SLOTS && ids.Count > 0; ++i)
            {
                pick.Add(ids[day.Next(ids.Count)]);
            }
            return pick;
        }

        static void OnPieceInfo(ClientSession s, PacketRead r)
        {
            if (!LoggedIn(s))
            {
                Fail(s, PROTOCOL_TYPE.A_PIECE_INFO);
                return;
            }
            Account a = s.account;
            List<int> players = PiecePlayers();
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_PIECE_INFO);
            w.Serialize((byte)0);
            w.Serialize((int)Math.Min(int.MaxValue, a.point));
            w.Serialize(DateTime.Today.AddDays(1).ToString("yyyy-MM-dd HH:mm"));
            w.Serialize((ushort)9999);
            w.Serialize((ushort)0);
            w.Serialize((ushort)Math.Min(ushort.MaxValue, a.pieceCount));
            w.Serialize((byte)players.Count);
            for (int i = 0; i < players.Count; ++i)
            {
                w.Serialize((byte)i);
                w.Serialize(players[i]);
                w.Serialize((byte)0);
                w.Serialize(CardPrice(0, 0));
                w.Serialize((ushort)(a.pieceCount / PIECE_COST));
                w.Serialize(PIECE_GOLD);
                w.Serialize((ushort)PIECE_COST);
                w.Serialize((byte)0);
            }
            s.Send(w);
        }
    }
}
