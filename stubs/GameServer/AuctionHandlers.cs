// Stand-in for the game server: listing a card on the auction and the records of the market.
// A card listed leaves the seller's team and is on sale for a day at a price between half and
// twice its market price; once bought, the seller collects the price less the fee (SOLD_RECV), an
// unsold card is listed again or comes back by mail. The event sale sells a listed card to the
// market at once, at its card price less the fee.
using System;
using System.Collections.Generic;
using Net;
using static GameServer.Reply;
using Listing = GameServer.RecruitHandlers.Listing;

namespace GameServer
{
    public static class AuctionHandlers
    {
        const int SALE_HOURS = 24;
        const byte ON_SALE = 0, UNSOLD = 1, SOLD = 2;

        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_AUCTION_REGIST_INFO, OnRegistInfo);
            server.On(PROTOCOL_TYPE.R_AUCTION_REGIST, OnRegist);
            server.On(PROTOCOL_TYPE.R_AUCTION_REREGIST_INFO, OnReregistInfo);
            server.On(PROTOCOL_TYPE.R_AUCTION_REREGIST, OnReregist);
            server.On(PROTOCOL_TYPE.R_AUCTION_REGIST_COUNT, OnRegistCount);
            server.On(PROTOCOL_TYPE.R_AUCTION_HISTORY, OnHistory);
            server.On(PROTOCOL_TYPE.R_AUCTION_BUY_HISTORY, OnBuyHistory);
            server.On(PROTOCOL_TYPE.R_AUCTION_REGIST_HISTORY, OnRegistHistory);
            server.On(PROTOCOL_TYPE.R_AUCTION_SOLD_RECV, OnSoldRecv);
            server.On(PROTOCOL_TYPE.R_AUCTION_FAILED_RECV, OnFailedRecv);
            server.On(PROTOCOL_TYPE.R_AUCTION_EVENT_SELL_INFO, OnEventSellInfo);
            server.On(PROTOCOL_TYPE.R_AUCTION_EVENT_SELL, OnEventSell);
            server.On(PROTOCOL_TYPE.N_FAVARITE_ADD, (s, r) => OnFavorite(s, r, true));
            server.On(PROTOCOL_TYPE.N_FAVARITE_REMOVE, (s, r) => OnFavorite(s, r, false));
        }

        /// <summary>A player marked or unmarked as a favorite (no answer): the account keeps its
        /// favorites, sent back in the watch list of the next login.</summary>
        static void OnFavorite(ClientSession s, PacketRead r, bool add)
        {
            int playerID = r.ReadInt32();
            if (!LoggedIn(s)) return;
            s.account.favorites.Remove(playerID);
            if (add) s.account.favorites.Add(playerID);
            s.Save();
        }

        /// <summary>The seller's own listing of that trade number, not yet collected.</summary>
        static Listing Own(Account a, long tradeNo)
        {
            return RecruitHandlers.auction.Find(l => l.tradeNo == tradeNo && l.sellerKey == a.userKey && !l.collected);
        }

        static long Fee(long price)
        {
            return price * RecruitHandlers.FeePercent() / 100;
        }

        static int Seconds(Listing l)
        {
            return RecruitHandlers.State(l) == ON_SALE && l.expire != DateTime.MaxValue ? Clamp((l.expire - DateTime.Now).TotalSeconds) : 0;
        }

        /// <summary>The price range of a card (half to twice its market price, its average) and the
        /// listings of that player, each enchant and break with its cheapest price and number.</summary>
        static void WritePrices(PacketWriter w, int playerID, byte enchant, byte breakValue, bool withLast)
        {
            long market = RecruitHandlers.MarketPrice(playerID, enchant, breakValue);
            w.Serialize(Math.Max(1, market / 2));
            w.Serialize(market * 2);
            w.Serialize(market);
            if (withLast) return;
            WriteGoods(w, playerID);
        }

        static void WriteGoods(PacketWriter w, int playerID)
        {
            List<Listing> goods = new List<Listing>();
            foreach (Listing l in RecruitHandlers.OnSale().FindAll(x => x.playerID == playerID))
            {
                if (!goods.Exists(g => g.enchant == l.enchant && g.breakValue == l.breakValue)) goods.Add(l);
            }
            w.Serialize((byte)goods.Count);
            foreach (Listing g in goods)
            {
                List<Listing> same = RecruitHandlers.OnSale().FindAll(x => x.playerID == playerID && x.enchant == g.enchant && x.breakValue == g.breakValue);
                w.Serialize(g.enchant);
                w.Serialize(g.breakValue);
                w.Serialize(RecruitHandlers.MarketPrice(playerID, g.enchant, g.breakValue));
                w.Serialize(same.Count);
            }
        }

        /// <summary>A card of the team that may be listed: 1 no such card, 2 in the lineup, 3 the
        /// team's listings are full.</summary>
        static int CheckCard(ClientSession s, Card c)
        {
            if (c == null) return 1;
            if (c.position >= 0) return 2;
            if (RecruitHandlers.ListedBy(s, s.account) >= RecruitHandlers.MAX_LISTED) return 3;
            return 0;
        }

        static void OnRegistInfo(ClientSession s, PacketRead r)
        {
            int uniqueID = r.ReadInt32();
            r.ReadInt32();
            r.ReadByte();
            r.ReadByte();
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_AUCTION_REGIST_INFO);
            Card c = LoggedIn(s) ? s.account.FindCard(uniqueID) : null;
            int result = LoggedIn(s) ? CheckCard(s, c) : 1;
            w.Serialize(result);
            if (result == 0)
            {
                w.Serialize(c.uniqueID); // the sale asked for is the card's
                w.Serialize(c.playerID);
                w.Serialize(c.enchant);
                w.Serialize(c.breakValue);
                w.Serialize(string.Empty);
                WritePrices(w, c.playerID, c.enchant, c.breakValue, false);
            }
            s.Send(w);
        }

        /// <summary>Lists the card at a price within its range; 4 a price out of it.</summary>
        static void OnRegist(ClientSession s, PacketRead r)
        {
            int uniqueID = r.ReadInt32();
            long price = r.ReadInt64();
            r.ReadByte(); // a locked card is unlocked by listing it
            Account a = s.account;
            Card c = LoggedIn(s) ? a.FindCard(uniqueID) : null;
            int result = LoggedIn(s) ? CheckCard(s, c) : 1;
            long market = c == null ? 0 : RecruitHandlers.MarketPrice(c.playerID, c.enchant, c.breakValue);
            if (result == 0 && (price < Math.Max(1, market / 2) || price > market * 2)) result = 4;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_AUCTION_REGIST);
            w.Serialize(result);
            if (result != 0)
            {
                s.Send(w);
                return;
            }
            a.cards.Remove(c);
            Listing l = new Listing { tradeNo = RecruitHandlers.nextTradeNo++, sellerKey = a.userKey, uniqueID = c.uniqueID, playerID = c.playerID, enchant = c.enchant, breakValue = c.breakValue, price = price, expire = DateTime.Now.AddHours(SALE_HOURS) };
            RecruitHandlers.auction.Add(l);
            w.Serialize(l.playerID);
            w.Serialize(l.enchant);
            w.Serialize(l.uniqueID);
            w.Serialize(l.tradeNo);
            w.Serialize((byte)RecruitHandlers.ListedBy(s, a));
            w.Serialize(a.point);
            s.Answer(w);
        }

        /// <summary>An unsold (or on sale) listing of the team, to list again at a new price.</summary>
        static void OnReregistInfo(ClientSession s, PacketRead r)
        {
            long tradeNo = r.ReadInt64();
            Listing l = LoggedIn(s) ? Own(s.account, tradeNo) : null;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_AUCTION_REREGIST_INFO);
            int result = l == null ? 1 : RecruitHandlers.State(l) == SOLD ? 2 : 0;
            w.Serialize(result);
            if (result == 0)
            {
                w.Serialize(l.playerID);
                w.Serialize(l.enchant);
                w.Serialize(l.breakValue);
                w.Serialize(string.Empty);
                w.Serialize(l.tradeNo);
                w.Serialize(l.price);
                WritePrices(w, l.playerID, l.enchant, l.breakValue, true);
                w.Serialize(RecruitHandlers.State(l));
                WriteGoods(w, l.playerID);
            }
            s.Send(w);
        }

        /// <summary>Lists an unsold card again under a new trade number at the new price.</summary>
        static void OnReregist(ClientSession s, PacketRead r)
        {
            long tradeNo = r.ReadInt64();
            r.ReadByte();
            r.ReadInt32();
            r.ReadByte();
            r.ReadByte();
            long price = r.ReadInt64();
            Account a = s.account;
            Listing l = LoggedIn(s) ? Own(a, tradeNo) : null;
            int result = l == null ? 1 : RecruitHandlers.State(l) == SOLD ? 2 : 0;
            long market = l == null ? 0 : RecruitHandlers.MarketPrice(l.playerID, l.enchant, l.breakValue);
            if (result == 0 && (price < Math.Max(1, market / 2) || price > market * 2)) result = 4;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_AUCTION_REREGIST);
            w.Serialize(result);
            if (result != 0)
            {
                s.Send(w);
                return;
            }
            l.tradeNo = RecruitHandlers.nextTradeNo++;
            l.price = price;
            l.state = ON_SALE;
            l.expire = DateTime.Now.AddHours(SALE_HOURS);
            w.Serialize(tradeNo);
            w.Serialize(l.tradeNo);
            w.Serialize(Seconds(l));
            w.Serialize(l.playerID);
            w.Serialize(l.enchant);
            w.Serialize(l.breakValue);
            w.Serialize(l.price);
            w.Serialize((byte)0); // no fee event
            w.Serialize((byte)RecruitHandlers.ListedBy(s, a));
            w.Serialize(a.point);
            s.Answer(w);
        }

        static void OnRegistCount(ClientSession s, PacketRead r)
        {
            s.Send(PROTOCOL_TYPE.A_AUCTION_REGIST_COUNT, (byte)RecruitHandlers.MAX_LISTED, (byte)(LoggedIn(s) ? RecruitHandlers.ListedBy(s, s.account) : 0));
        }

        static List<Listing> Bought(Account a)
        {
            return RecruitHandlers.auction.FindAll(l => l.buyerKey == a.userKey && l.state == SOLD);
        }

        static List<Listing> Registered(Account a)
        {
            return RecruitHandlers.auction.FindAll(l => l.sellerKey == a.userKey && !l.collected);
        }

        /// <summary>The team's buys, then its listings with their state.</summary>
        static void OnHistory(ClientSession s, PacketRead r)
        {
            if (!LoggedIn(s))
            {
                FailInt(s, PROTOCOL_TYPE.A_AUCTION_HISTORY);
                return;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_AUCTION_HISTORY);
            Account a = s.account;
            List<Listing> bought = Bought(a), listed = Registered(a);
            w.Serialize(0);
            w.Serialize((byte)bought.Count);
            foreach (Listing l in bought)
            {
                w.Serialize(l.tradeNo);
                w.Serialize(l.playerID);
                w.Serialize(l.enchant);
                w.Serialize(l.breakValue);
                w.Serialize(l.sold.ToOADate());
                w.Serialize(l.price);
            }
            w.Serialize((byte)RecruitHandlers.ListedBy(s, a));
            w.Serialize((byte)listed.Count);
            foreach (Listing l in listed)
            {
                w.Serialize(l.tradeNo);
                w.Serialize(l.playerID);
                w.Serialize(l.enchant);
                w.Serialize(l.breakValue);
                w.Serialize((l.state == SOLD ? l.sold : DateTime.Now).ToOADate());
                w.Serialize(l.price);
                w.Serialize(Seconds(l));
                w.Serialize(RecruitHandlers.State(l));
                w.Serialize((byte)0); // no event sale
                w.Serialize((byte)0);
            }
            w.Serialize((byte)0);
            w.Serialize((byte)0); // the buys are all in the first list
            s.Send(w);
        }

        static void OnBuyHistory(ClientSession s, PacketRead r)
        {
            if (!LoggedIn(s))
            {
                FailInt(s, PROTOCOL_TYPE.A_AUCTION_BUY_HISTORY);
                return;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_AUCTION_BUY_HISTORY);
            List<Listing> bought = Bought(s.account);
            w.Serialize(0);
            w.Serialize((byte)bought.Count);
            foreach (Listing l in bought)
            {
                w.Serialize(l.tradeNo);
                w.Serialize(l.playerID);
                w.Serialize(l.enchant);
                w.Serialize(l.price);
            }
            s.Send(w);
        }

        static void OnRegistHistory(ClientSession s, PacketRead r)
        {
            if (!LoggedIn(s))
            {
                FailInt(s, PROTOCOL_TYPE.A_AUCTION_REGIST_HISTORY);
                return;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_AUCTION_REGIST_HISTORY);
            List<Listing> listed = Registered(s.account);
            w.Serialize(0);
            w.Serialize((byte)RecruitHandlers.ListedBy(s, s.account));
            w.Serialize((byte)listed.Count);
            foreach (Listing l in listed)
            {
                w.Serialize(l.tradeNo);
                w.Serialize(l.playerID);
                w.Serialize(l.enchant);
                w.Serialize(l.price);
                w.Serialize(Seconds(l));
                w.Serialize(RecruitHandlers.State(l));
                w.Serialize((byte)0);
                w.Serialize((byte)0);
            }
            w.Serialize((byte)0);
            s.Send(w);
        }

        /// <summary>The seller collects the sold cards' prices, less the fee.</summary>
        static void OnSoldRecv(ClientSession s, PacketRead r)
        {
            int n = r.ReadByte();
            List<Listing> sold = new List<Listing>();
            for (int i = 0; i < n; ++i)
            {
                Listing l = LoggedIn(s) ? Own(s.account, r.ReadInt64()) : null;
                if (l != null && l.state == SOLD && !sold.Contains(l)) sold.Add(l);
            }
            if (sold.Count == 0)
            {
                FailInt(s, PROTOCOL_TYPE.A_AUCTION_SOLD_RECV);
                return;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_AUCTION_SOLD_RECV);
            long total = 0, fee = 0;
            foreach (Listing l in sold)
            {
                total += l.price;
                fee += Fee(l.price); // each sale's fee, as the seller's box sums them
                l.collected = true;
            }
            s.account.point += total - fee;
            w.Serialize(0);
            w.Serialize(total);
            w.Serialize((byte)RecruitHandlers.FeePercent());
            w.Serialize(fee);
            w.Serialize((byte)0); // no discount
            w.Serialize(0L);
            w.Serialize(total - fee);
            w.Serialize(s.account.point);
            w.Serialize((byte)sold.Count);
            foreach (Listing l in sold) w.Serialize(l.tradeNo);
            s.Answer(w);
        }

        /// <summary>An unsold card goes back to its seller by mail.</summary>
        static void OnFailedRecv(ClientSession s, PacketRead r)
        {
            long tradeNo = r.ReadInt64();
            Listing l = LoggedIn(s) ? Own(s.account, tradeNo) : null;
            if (l == null || RecruitHandlers.State(l) != UNSOLD)
            {
                FailInt(s, PROTOCOL_TYPE.A_AUCTION_FAILED_RECV);
                return;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_AUCTION_FAILED_RECV);
            l.collected = true;
            MailHandlers.SendCard(s.account, RecruitHandlers.MAIL_AUCTION, l.playerID, s.account.teamName, l.enchant, l.breakValue);
            w.Serialize(0);
            w.Serialize(l.tradeNo);
            w.Serialize(l.playerID);
            w.Serialize(l.enchant);
            w.Serialize(l.breakValue);
            s.Answer(w);
        }

        /// <summary>What the market pays at once for a listed card: its card price less the fee.</summary>
        static void OnEventSellInfo(ClientSession s, PacketRead r)
        {
            long tradeNo = r.ReadInt64();
            Listing l = LoggedIn(s) ? Own(s.account, tradeNo) : null;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_AUCTION_EVENT_SELL_INFO);
            if (l == null || RecruitHandlers.State(l) == SOLD)
            {
                w.Serialize((byte)1);
                s.Send(w);
                return;
            }
            long market = RecruitHandlers.MarketPrice(l.playerID, l.enchant, l.breakValue);
            long sell = RecruitHandlers.BasePrice(l.playerID, l.enchant, l.breakValue);
            w.Serialize((byte)0);
            w.Serialize(l.tradeNo);
            w.Serialize(l.playerID);
            w.Serialize(l.enchant);
            w.Serialize(l.breakValue);
            w.Serialize(string.Empty);
            w.Serialize(l.price);
            w.Serialize(sell);
            w.Serialize((byte)RecruitHandlers.FeePercent());
            w.Serialize((byte)RecruitHandlers.FeePercent());
            w.Serialize(market * 2);
            w.Serialize(Math.Max(1, market / 2));
            s.Send(w);
        }

        static void OnEventSell(ClientSession s, PacketRead r)
        {
            long tradeNo = r.ReadInt64();
            Listing l = LoggedIn(s) ? Own(s.account, tradeNo) : null;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_AUCTION_EVENT_SELL);
            if (l == null || RecruitHandlers.State(l) == SOLD)
            {
                w.Serialize((byte)1);
                s.Send(w);
                return;
            }
            long sell = RecruitHandlers.BasePrice(l.playerID, l.enchant, l.breakValue);
            long reward = sell - Fee(sell);
            l.state = SOLD;
            l.sold = DateTime.Now;
            l.collected = true;
            s.account.point += reward;
            w.Serialize((byte)0);
            w.Serialize(l.tradeNo);
            w.Serialize(l.playerID);
            w.Serialize(l.enchant);
            w.Serialize(l.breakValue);
            w.Serialize(reward);
            w.Serialize(s.account.point);
            s.Answer(w);
        }

        /// <summary>A listing was bought: its seller, when on line, hears of it (E_AUCTION_ITEM_SOLD).</summary>
        public static void TellSeller(ClientSession buyer, Listing l)
        {
            ClientSession seller = buyer.server.GameSession(l.sellerKey);
            if (seller == null) return;
            PacketWriter w = seller.Packet(PROTOCOL_TYPE.E_AUCTION_ITEM_SOLD);
            w.Serialize((byte)RecruitHandlers.ListedBy(seller, seller.account));
            w.Serialize(l.tradeNo);
            w.Serialize((byte)Math.Min(255, RecruitHandlers.auction.FindAll(x => x.sellerKey == l.sellerKey && x.state == SOLD && x.sold.Date == DateTime.Today).Count));
            seller.Send(w);
        }
    }
}
