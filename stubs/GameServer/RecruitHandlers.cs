// Stand-in for the game server: recruit. The auction is one market shared by the accounts the
// server keeps (AccountStore.auction): a buyer pays a listing's price and gets the card by mail, the
// seller collects the price less the fee from the record tab (AuctionHandlers: listing, records).
// A draft of DraftListTBL runs for its pick days once started.
using System;
using System.Collections.Generic;
using System.Linq;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    public static class RecruitHandlers
    {
        public const int MAX_LISTED = 10;
        public const int PIECE_SLOTS = 3;
        /// <summary>GameCommonTBL's row of the market's fee in percent of a sale (MarketSellingConcession,
        /// which the seller's boxes show).</summary>
        const int COMMON_MARKET_FEE = 37;
        const int PIECE_COST = 10;
        const int PIECE_GOLD = 3000;
        public const int MAIL_AUCTION = 2, MAIL_DRAFT = 3;
        /// <summary>DraftDefineTBL columns: tokens a day and the time each takes, the tokens a nomination takes and
        /// what it gives, the basic and premium nomination items and their use counts.</summary>
        const int DEF_TOKENS = 0, DEF_TOKEN_TIME = 1, DEF_GAUGE_MAX = 2, DEF_GAUGE_ITEM = 3, DEF_GAUGE_COUNT = 4, DEF_BASIC_ITEM = 8, DEF_BASIC_USE = 9, DEF_PREMIUM_ITEM = 10, DEF_PREMIUM_USE = 11;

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
            /// <summary>Auction.AuctionRegistState: 0 on sale, 1 unsold (expired), 2 sold.</summary>
            public byte state;
            /// <summary>The end of the sale; an unsold card waits for its seller after it.</summary>
            public DateTime expire = DateTime.MaxValue;
            public int buyerKey;
            public DateTime sold;
            /// <summary>The seller took the price (or the unsold card) back.</summary>
            public bool collected;
        }

        /// <summary>The market and its records, kept with the accounts (AccountStore.auction).</summary>
        public static List<Listing> auction = new List<Listing>();
        public static long nextTradeNo = 1;

        static int Day(DateTime d)
        {
            return d.Year * 10000 + d.Month * 100 + d.Day;
        }

        /// <summary>A listing's state now: on sale until it expires, then unsold.</summary>
        public static byte State(Listing l)
        {
            return l.state == 0 && l.expire < DateTime.Now ? (byte)1 : l.state;
        }

        /// <summary>The listings on sale.</summary>
        public static List<Listing> OnSale()
        {
            return auction.FindAll(l => State(l) == 0);
        }

        static List<Listing> Listed(int playerID, int enchant, int breakValue)
        {
            return OnSale().FindAll(l => l.playerID == playerID && l.enchant == enchant && l.breakValue == breakValue);
        }

        /// <summary>The market's fee in percent of a sale (GameCommonTBL).</summary>
        public static int FeePercent()
        {
            string[] row = Tables.Row("GameCommonTBL", COMMON_MARKET_FEE);
            return row == null ? 0 : Tables.Int(row, 1);
        }

        /// <summary>A player's overall as the card shows it at +0 (PlayerTBL's stats): a batter's
        /// seven batting stats averaged, a pitcher's pitch ratings and body stats each averaged, then
        /// the two.</summary>
        public static int Overall(int playerID)
        {
            string[] row = Tables.Row("PlayerTBL", playerID);
            if (row == null || row.Length <= 26) return 0;
            int[] st = Array.ConvertAll(row[26].Split(','), x => int.TryParse(x, out int v) ? v : 0);
            int S(int i) => i < st.Length ? st[i] : 0;
            if (!IsPitcherPosition(Tables.Int(row, 8))) return (S(7) + S(8) + S(9) + S(10) + S(11) + S(12) + S(13)) / 7;
            return ((S(3) + S(4) + S(5) + S(6)) / 4 + (S(0) + S(1) + S(2)) / 3) / 2;
        }

        /// <summary>A card's own price: the card price of its enchant and break, by the player's
        /// overall (an overall of 50 at the card price), in whole units of the listing pad
        /// (MarketSalePriceRangeTBL's unit of its lowest price, half of it).</summary>
        public static long BasePrice(int playerID, int enchant, int breakValue)
        {
            long price = CardPrice(enchant, breakValue) * Math.Max(1, Overall(playerID)) / 50;
            long unit = 1;
            foreach (string[] step in Tables.Rows("MarketSalePriceRangeTBL"))
            {
                if (Tables.Int(step, 0) <= price / 2) unit = Math.Max(1, Tables.Int(step, 1));
            }
            return Math.Max(unit, price / unit * unit);
        }

        /// <summary>A card's market price: its cheapest listing, else the card's own price.</summary>
        public static long MarketPrice(int playerID, int enchant, int breakValue)
        {
            long price = BasePrice(playerID, enchant, breakValue);
            List<Listing> listed = Listed(playerID, enchant, breakValue);
            return listed.Count == 0 ? price : listed.ConvertAll(l => l.price).Min();
        }

        /// <summary>The average sale price of each of the last seven days a card sold on (the listings bought, as the market keeps them).</summary>
        static List<long[]> Weekly(int playerID, int enchant, int breakValue)
        {
            List<long[]> days = new List<long[]>();
            for (int i = 6; i >= 0; --i)
            {
                int day = Day(DateTime.Today.AddDays(-i));
                List<Listing> sold = auction.FindAll(l => l.state == 2 && l.buyerKey != 0 && Day(l.sold) == day && l.playerID == playerID && l.enchant == enchant && l.breakValue == breakValue);
                if (sold.Count > 0) days.Add(new long[] { day, (long)sold.Average(l => l.price) });
            }
            return days;
        }

        /// <summary>The market price of each player asked (as a one-star card).</summary>
        static void OnBasePrice(ClientSession s, PacketRead r)
        {
            int n = r.ReadInt16();
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_AUCTION_BASEPRICE);
            w.Serialize((short)Math.Max(0, n));
            for (int i = 0; i < n; ++i)
            {
                int playerID = r.ReadInt32();
                w.Serialize(playerID);
                w.Serialize(MarketPrice(playerID, 1, 0));
            }
            s.Send(w);
        }

        /// <summary>The market price and number listed of each card asked.</summary>
        static void OnBasePriceEx(ClientSession s, PacketRead r)
        {
            int n = r.ReadInt16();
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_AUCTION_BASEPRICE_EX);
            w.Serialize((short)Math.Max(0, n));
            for (int i = 0; i < n; ++i)
            {
                int playerID = r.ReadInt32();
                byte enchant = r.ReadByte();
                byte breakValue = r.ReadByte();
                w.Serialize(playerID);
                w.Serialize(enchant);
                w.Serialize(breakValue);
                w.Serialize(MarketPrice(playerID, enchant, breakValue));
                w.Serialize(Listed(playerID, enchant, breakValue).Count);
            }
            s.Send(w);
        }

        /// <summary>A card's price today, today's date (the client keeps it as the day of that price) and
        /// the week's daily averages.</summary>
        static void OnWeeklyPrice(ClientSession s, PacketRead r)
        {
            int playerID = r.ReadInt32();
            byte enchant = r.ReadByte();
            byte breakValue = r.ReadByte();
            if (!Tables.IsPlayer(playerID))
            {
                FailInt(s, PROTOCOL_TYPE.A_AUCTION_WEEKLY_PRICE);
                return;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_AUCTION_WEEKLY_PRICE);
            List<long[]> days = Weekly(playerID, enchant, breakValue);
            w.Serialize(0);
            w.Serialize(playerID);
            w.Serialize(enchant);
            w.Serialize(breakValue);
            w.Serialize(MarketPrice(playerID, enchant, breakValue));
            w.Serialize(Day(DateTime.Today));
            w.Serialize((byte)days.Count);
            foreach (long[] d in days)
            {
                w.Serialize((int)d[0]);
                w.Serialize(d[1]);
            }
            s.Send(w);
        }

        /// <summary>The listings of a player (cheapest of each enchant and break, with their number)
        /// and the week's daily averages of the card asked.</summary>
        static void OnGoodsGraph(ClientSession s, PacketRead r)
        {
            int playerID = r.ReadInt32();
            byte enchant = r.ReadByte();
            byte breakValue = r.ReadByte();
            if (!Tables.IsPlayer(playerID))
            {
                FailInt(s, PROTOCOL_TYPE.A_AUCTION_GOODS_GRAPH);
                return;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_AUCTION_GOODS_GRAPH);
            List<Listing> goods = new List<Listing>();
            foreach (Listing l in OnSale().FindAll(x => x.playerID == playerID))
            {
                if (!goods.Exists(g => g.enchant == l.enchant && g.breakValue == l.breakValue)) goods.Add(l);
            }
            goods.Sort((x, y) => x.enchant != y.enchant ? x.enchant.CompareTo(y.enchant) : x.breakValue.CompareTo(y.breakValue));
            List<long[]> days = Weekly(playerID, enchant, breakValue);
            w.Serialize(0);
            w.Serialize(playerID);
            w.Serialize(enchant);
            w.Serialize(breakValue);
            w.Serialize(Day(DateTime.Today));
            w.Serialize(MarketPrice(playerID, enchant, breakValue));
            w.Serialize((byte)goods.Count);
            foreach (Listing g in goods)
            {
                w.Serialize(g.enchant);
                w.Serialize(g.breakValue);
                w.Serialize(MarketPrice(playerID, g.enchant, g.breakValue));
                w.Serialize(Listed(playerID, g.enchant, g.breakValue).Count);
            }
            w.Serialize((byte)days.Count);
            foreach (long[] d in days)
            {
                w.Serialize((int)d[0]);
                w.Serialize(d[1]);
            }
            s.Send(w);
        }

        public static void Register(Server server)
        {
            auction = server.store.auction;
            nextTradeNo = auction.Count == 0 ? 1 : auction.Max(l => l.tradeNo) + 1;
            server.On(PROTOCOL_TYPE.R_AUCTION_INITIAL_LIST, OnInitialList);
            server.On(PROTOCOL_TYPE.R_AUCTION_BUY, OnBuy);
            server.On(PROTOCOL_TYPE.R_AUCTION_BASEPRICE, OnBasePrice);
            server.On(PROTOCOL_TYPE.R_AUCTION_BASEPRICE_EX, OnBasePriceEx);
            server.On(PROTOCOL_TYPE.R_AUCTION_WEEKLY_PRICE, OnWeeklyPrice);
            server.On(PROTOCOL_TYPE.R_AUCTION_GOODS_GRAPH, OnGoodsGraph);
            server.On(PROTOCOL_TYPE.R_PIECE_INFO, OnPieceInfo);
            server.On(PROTOCOL_TYPE.R_DRAFT_START, OnDraftStart);
            server.On(PROTOCOL_TYPE.R_DRAFT_INFO, OnDraftInfo);
            server.On(PROTOCOL_TYPE.R_DRAFT_EXCHANGE_TOKEN, OnDraftExchangeToken);
            server.On(PROTOCOL_TYPE.R_DRAFT_PLAYER_BASEPRICE, OnDraftBasePrice);
            server.On(PROTOCOL_TYPE.R_DRAFT_PICK, OnDraftPick);
            server.On(PROTOCOL_TYPE.R_DRAFT_PLAYER_DETAILPRICE, OnDraftDetailPrice);
            server.On(PROTOCOL_TYPE.R_DRAFT_RESULT, OnDraftResult);
            server.On(PROTOCOL_TYPE.R_DRAFT_SLOT_OPEN, OnDraftSlotOpen);
        }

        public static int ListedBy(ClientSession s, Account a)
        {
            return auction.FindAll(l => l.sellerKey == a.userKey && State(l) == 0).Count;
        }

        /// <summary>The hot page's lists: the cards on sale dearer than they last sold (by the rate of
        /// the rise), the dearest cards on sale, and the players sold most in the last week.</summary>
        static void OnInitialList(ClientSession s, PacketRead r)
        {
            Account a = s.account;
            List<Listing> sold = auction.FindAll(l => l.state == 2 && DateTime.Now.AddDays(-7) < l.sold);
            List<Listing> onSale = OnSale();
            var risers = onSale.GroupBy(l => (l.playerID, l.enchant, l.breakValue))
                .Select(g => (card: g.Key, now: g.Min(l => l.price), last: sold.Where(x => (x.playerID, x.enchant, x.breakValue) == g.Key).OrderBy(x => x.sold).LastOrDefault()))
                .Where(x => x.last != null && x.last.price < x.now).OrderByDescending(x => (double)x.now / x.last.price).Take(20).ToList();
            List<Listing> top = onSale.OrderByDescending(l => l.price).Take(20).ToList();
            var sellers = sold.GroupBy(l => l.playerID).OrderByDescending(g => g.Count()).Take(20).ToList();
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_AUCTION_INITIAL_LIST);
            w.Serialize((byte)risers.Count);
            foreach (var x in risers)
            {
                w.Serialize(x.card.playerID);
                w.Serialize(x.card.enchant);
                w.Serialize(x.card.breakValue);
                w.Serialize(x.last.price);
                w.Serialize(x.now - x.last.price);
                w.Serialize((float)((x.now - x.last.price) * 100.0 / x.last.price));
            }
            w.Serialize((byte)top.Count);
            foreach (Listing l in top)
            {
                w.Serialize(l.playerID);
                w.Serialize(l.enchant);
                w.Serialize(l.breakValue);
                w.Serialize(l.price);
            }
            w.Serialize((byte)sellers.Count);
            foreach (var g in sellers)
            {
                w.Serialize(g.Key);
                w.Serialize(g.Count());
            }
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
            foreach (Listing l in OnSale())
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
            best.state = 2;
            best.buyerKey = a.userKey;
            best.sold = DateTime.Now;
            MailHandlers.SendCard(a, MAIL_AUCTION, best.playerID, a.teamName, best.enchant, best.breakValue);
            AuctionHandlers.TellSeller(s, best);
            w.Serialize(0);
            w.Serialize(best.tradeNo);
            w.Serialize(best.playerID);
            w.Serialize(best.enchant);
            w.Serialize(best.breakValue);
            w.Serialize(string.Empty);
            w.Serialize(best.price);
            w.Serialize(a.point);
            s.Answer(w);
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
                w.Serialize(MarketPrice(players[i], 0, 0));
                w.Serialize((ushort)(a.pieceCount / PIECE_COST));
                w.Serialize(PIECE_GOLD);
                w.Serialize((ushort)PIECE_COST);
                w.Serialize((byte)0);
            }
            s.Send(w);
        }

        /// <summary>The round of the draft held (DraftListDetailTBL's draft number), 0 when none: a draft
        /// runs to its end, and after it while it has nominations not played yet.</summary>
        public static int DraftNo(Account a)
        {
            return a.draftType != 0 && (DateTime.Now < a.draftEnd || a.draftPicks.Count > 0) ? 1 : 0;
        }

        /// <summary>A draft held and within its days (nominations, tokens and slots are taken only then).</summary>
        static bool DraftRunning(Account a)
        {
            return DraftNo(a) != 0 && DateTime.Now < a.draftEnd;
        }

        /// <summary>Seconds to the draft's end, negative past it (the client plays it then); with none
        /// held, -1: it ended before nominations could begin, which the client shows as the draft to create.</summary>
        public static int DraftSeconds(Account a)
        {
            return DraftNo(a) == 0 ? -1 : (int)(a.draftEnd - DateTime.Now).TotalSeconds;
        }

        /// <summary>Seconds to the draft's nominations opening, at its start (DraftListTBL's days before
        /// its end): negative, since how long, for the draft held; 0 with none.</summary>
        public static int DraftBeginSeconds(Account a)
        {
            return DraftNo(a) == 0 ? 0 : (int)(a.draftEnd.AddDays(-Tables.Int(Tables.Row("DraftListTBL", a.draftType), 3)) - DateTime.Now).TotalSeconds;
        }

        /// <summary>Starts a draft of DraftListTBL: its cost is paid, nominations open at once for
        /// its pick days, its tokens come from now on. 1 a draft runs, 2 too little money.</summary>
        static void OnDraftStart(ClientSession s, PacketRead r)
        {
            byte type = r.ReadByte();
            r.ReadInt32();
            r.ReadInt32();
            Account a = s.account;
            string[] row = Tables.Row("DraftListTBL", type);
            if (!LoggedIn(s) || row == null || DraftNo(a) != 0)
            {
                Fail(s, PROTOCOL_TYPE.A_DRAFT_START);
                return;
            }
            int costType = Tables.Int(row, 7);
            long cost = Tables.Int(row, 8);
            bool paid = costType == 1 ? a.Pay(cost) : costType == 2 && a.cash >= cost;
            if (!paid)
            {
                Fail(s, PROTOCOL_TYPE.A_DRAFT_START, 2);
                return;
            }
            if (costType == 2) a.cash -= cost;
            List<string[]> define = Tables.Rows("DraftDefineTBL");
            a.draftType = type;
            a.draftEnd = DateTime.Now.AddDays(Tables.Int(row, 3));
            a.draftTokens = a.draftTokensToday = 0;
            a.draftTokenDay = DateTime.Today;
            a.draftTokenNext = DateTime.Now.AddSeconds(define.Count == 0 ? 0 : Tables.Int(define[0], DEF_TOKEN_TIME));
            a.draftPicks.Clear();
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_DRAFT_START);
            w.Serialize((byte)0);
            w.Serialize(DraftNo(a));
            w.Serialize(type);
            w.Serialize(0); // no exchange before
            w.Serialize(0); // no item used
            w.Serialize((byte)costType);
            w.Serialize(costType == 1 ? a.point : a.cash);
            w.Serialize(0); // nominations open now
            w.Serialize(DraftSeconds(a));
            s.Answer(w);
        }

        /// <summary>The draft's tokens, with those come since: DraftDefineTBL's tokens a day, one each token
        /// time; after the day's last the next comes with the next day.</summary>
        public static int DraftTokens(Account a)
        {
            List<string[]> define = Tables.Rows("DraftDefineTBL");
            int daily = define.Count == 0 ? 0 : Tables.Int(define[0], DEF_TOKENS), every = define.Count == 0 ? 0 : Math.Max(1, Tables.Int(define[0], DEF_TOKEN_TIME));
            if (a.draftTokenNext == default(DateTime)) a.draftTokenNext = DateTime.Now.AddSeconds(every); // a draft kept from before its tokens were timed
            while (daily > 0 && a.draftTokenNext <= DateTime.Now)
            {
                if (a.draftTokenNext.Date != a.draftTokenDay) { a.draftTokenDay = a.draftTokenNext.Date; a.draftTokensToday = 0; }
                a.draftTokens++;
                a.draftTokenNext = ++a.draftTokensToday < daily ? a.draftTokenNext.AddSeconds(every) : a.draftTokenDay.AddDays(1);
            }
            return a.draftTokens;
        }

        /// <summary>The slot that nominates next (1 the first): one after those picked.</summary>
        internal static int NextPick(Account a)
        {
            return a.draftPicks.Count + 1;
        }

        /// <summary>The draft running: tokens, the next slot to pick, its time and DraftListDetailTBL's slots with the players nominated.</summary>
        static void OnDraftInfo(ClientSession s, PacketRead r)
        {
            Account a = s.account;
            if (!LoggedIn(s) || DraftNo(a) == 0)
            {
                Fail(s, PROTOCOL_TYPE.A_DRAFT_INFO);
                return;
            }
            List<string[]> slots = Tables.Rows("DraftListDetailTBL").FindAll(x => Tables.Int(x, 0) == DraftNo(a) && Tables.Int(x, 1) == a.draftType);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_DRAFT_INFO);
            w.Serialize((byte)0);
            w.Serialize(DraftNo(a));
            w.Serialize(a.draftType);
            w.Serialize(DraftTokens(a));
            w.Serialize((byte)NextPick(a)); // the slot that picks next
            w.Serialize((byte)0); // not locked
            w.Serialize(DraftBeginSeconds(a));
            w.Serialize(DraftSeconds(a));
            w.Serialize(a.draftTokenDay == DateTime.Today ? a.draftTokensToday : 0);
            w.Serialize(Clamp((a.draftTokenNext - DateTime.Now).TotalSeconds));
            w.Serialize((byte)slots.Count);
            foreach (string[] slot in slots)
            {
                int no = Tables.Int(slot, 2);
                int player = no <= a.draftPicks.Count ? a.draftPicks[no - 1] : 0;
                w.Serialize((byte)no);
                w.Serialize(player);
                w.Serialize((byte)(player == 0 ? 0 : 1));
                w.Serialize(player == 0 ? 0L : MarketPrice(player, 1, 0));
            }
            s.Send(w);
        }

        /// <summary>Exchanges the draft's tokens for nominations (DraftDefineTBL: the gauge's reward per
        /// its maximum of tokens), sent by mail. 1 no draft runs, 2 too few tokens.</summary>
        static void OnDraftExchangeToken(ClientSession s, PacketRead r)
        {
            Account a = s.account;
            List<string[]> define = Tables.Rows("DraftDefineTBL");
            if (!LoggedIn(s) || !DraftRunning(a) || define.Count == 0)
            {
                Fail(s, PROTOCOL_TYPE.A_DRAFT_EXCHANGE_TOKEN);
                return;
            }
            int item = Tables.Int(define[0], DEF_GAUGE_ITEM), use = Math.Max(1, Tables.Int(define[0], DEF_GAUGE_MAX));
            int count = DraftTokens(a) / use;
            if (count == 0)
            {
                Fail(s, PROTOCOL_TYPE.A_DRAFT_EXCHANGE_TOKEN, 2);
                return;
            }
            a.draftTokens -= count * use;
            count *= Tables.Int(define[0], DEF_GAUGE_COUNT);
            MailHandlers.Send(a, MAIL_DRAFT, item, count, "");
            s.Answer(PROTOCOL_TYPE.A_DRAFT_EXCHANGE_TOKEN, (byte)0, item, count, a.draftTokens);
        }

        /// <summary>The market price of each player found by the draft's search (a one-star card).</summary>
        static void OnDraftBasePrice(ClientSession s, PacketRead r)
        {
            int n = r.ReadInt16();
            List<int> players = new List<int>();
            for (int i = 0; i < n; ++i)
            {
                players.Add(r.ReadInt32());
            }
            players = players.FindAll(Tables.IsPlayer);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_DRAFT_PLAYER_BASEPRICE);
            w.Serialize((short)players.Count);
            foreach (int player in players)
            {
                w.Serialize(player);
                w.Serialize(MarketPrice(player, 1, 0));
            }
            s.Send(w);
        }

        /// <summary>Nominates a player in the slot that picks next, using the nominations of
        /// DraftDefineTBL (basic or premium) the team holds. 1 no draft or not that slot's turn, 2
        /// an unknown player or one already nominated, 3 too few nominations.</summary>
        static void OnDraftPick(ClientSession s, PacketRead r)
        {
            int slot = r.ReadByte();
            int player = r.ReadInt32();
            int itemUID = r.ReadInt32();
            int use = r.ReadInt32();
            Account a = s.account;
            List<string[]> define = Tables.Rows("DraftDefineTBL");
            bool slotKnown = Tables.Rows("DraftListDetailTBL").Exists(x => a != null && Tables.Int(x, 0) == DraftNo(a) && Tables.Int(x, 1) == a.draftType && Tables.Int(x, 2) == slot);
            if (!LoggedIn(s) || !DraftRunning(a) || define.Count == 0 || slot != NextPick(a) || !slotKnown)
            {
                Fail(s, PROTOCOL_TYPE.A_DRAFT_PICK);
                return;
            }
            if (!Tables.IsPlayer(player) || a.draftPicks.Contains(player))
            {
                Fail(s, PROTOCOL_TYPE.A_DRAFT_PICK, 2);
                return;
            }
            Item ticket = a.FindItem(itemUID);
            bool premium = ticket != null && ticket.itemID == Tables.Int(define[0], DEF_PREMIUM_ITEM);
            int need = Math.Max(1, Tables.Int(define[0], premium ? DEF_PREMIUM_USE : DEF_BASIC_USE));
            if (ticket == null || (!premium && ticket.itemID != Tables.Int(define[0], DEF_BASIC_ITEM)) || use != need || !a.UseItem(itemUID, need))
            {
                Fail(s, PROTOCOL_TYPE.A_DRAFT_PICK, 3);
                return;
            }
            a.draftPicks.Add(player);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_DRAFT_PICK);
            w.Serialize((byte)0);
            w.Serialize((byte)slot);
            w.Serialize((byte)NextPick(a));
            w.Serialize((byte)0); // not locked
            w.Serialize(player);
            w.Serialize(MarketPrice(player, 1, 0));
            w.Serialize((byte)(premium ? 2 : 1)); // nomination type
            w.Serialize(itemUID);
            w.Serialize(a.ItemCount(itemUID));
            s.Answer(w);
        }

        /// <summary>A player's market price today (a one-star card) and the week's daily averages.</summary>
        static void OnDraftDetailPrice(ClientSession s, PacketRead r)
        {
            int player = r.ReadInt32();
            if (!Tables.IsPlayer(player))
            {
                FailInt(s, PROTOCOL_TYPE.A_DRAFT_PLAYER_DETAILPRICE);
                return;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_DRAFT_PLAYER_DETAILPRICE);
            List<long[]> days = Weekly(player, 1, 0);
            w.Serialize(0);
            w.Serialize(player);
            w.Serialize(Day(DateTime.Today));
            w.Serialize(MarketPrice(player, 1, 0));
            w.Serialize((byte)days.Count);
            foreach (long[] d in days)
            {
                w.Serialize((int)d[0]);
                w.Serialize(d[1]);
            }
            s.Send(w);
        }
        /// <summary>DraftListDetailTBL's slots of the draft running.</summary>
        static List<string[]> DraftSlots(Account a)
        {
            return Tables.Rows("DraftListDetailTBL").FindAll(x => Tables.Int(x, 0) == 1 && Tables.Int(x, 1) == a.draftType);
        }

        /// <summary>Plays the draft once every slot has nominated (or its days are over): one of
        /// the players nominated is drafted, his card comes by mail and the draft ends. 1 no
        /// draft or slots left to nominate.</summary>
        static void OnDraftResult(ClientSession s, PacketRead r)
        {
            Account a = s.account;
            bool ready = LoggedIn(s) && a.draftType != 0 && a.draftPicks.Count > 0
                && (a.draftPicks.Count >= DraftSlots(a).Count || DateTime.Now >= a.draftEnd);
            if (!ready)
            {
                Fail(s, PROTOCOL_TYPE.A_DRAFT_RESULT);
                return;
            }
            int drafted = a.draftPicks[random.Next(a.draftPicks.Count)];
            MailHandlers.SendCard(a, MAIL_DRAFT, drafted, "");
            a.draftType = 0;
            a.draftPicks.Clear();
            a.draftOpenSlots.Clear();
            s.Answer(PROTOCOL_TYPE.A_DRAFT_RESULT, (byte)0, 0, DraftSeconds(a), (byte)1, drafted, MarketPrice(drafted, 1, 0));
        }

        /// <summary>Opens a slot of the draft for DraftListDetailTBL's cost. 1 no draft or no such
        /// slot, 2 open already, 3 too little money.</summary>
        static void OnDraftSlotOpen(ClientSession s, PacketRead r)
        {
            int slot = r.ReadByte();
            Account a = s.account;
            string[] row = LoggedIn(s) && DraftRunning(a) ? DraftSlots(a).Find(x => Tables.Int(x, 2) == slot) : null;
            if (row == null || a.draftOpenSlots.Contains(slot))
            {
                Fail(s, PROTOCOL_TYPE.A_DRAFT_SLOT_OPEN, (byte)(row == null ? 1 : 2));
                return;
            }
            int costType = Tables.Int(row, 3);
            long cost = Tables.Int(row, 4);
            bool paid = costType == 1 ? a.Pay(cost) : costType == 2 && a.cash >= cost;
            if (!paid)
            {
                Fail(s, PROTOCOL_TYPE.A_DRAFT_SLOT_OPEN, 3);
                return;
            }
            if (costType == 2) a.cash -= cost;
            a.draftOpenSlots.Add(slot);
            s.Answer(PROTOCOL_TYPE.A_DRAFT_SLOT_OPEN, (byte)0, (byte)slot, (byte)costType, costType == 1 ? a.point : a.cash);
        }
    }
}
