// Stand-in for the game server: the shop (goods lists, buying with game money) and in-app purchase.
// Bought goods go to the mailbox. The billing stand-in never pays, so no purchase verifies.
using System;
using System.Collections.Generic;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    public static class ShopHandlers
    {
        public const int ITEM_GOLD = 1, ITEM_CASH = 2, ITEM_MILEAGE = 3;
        /// <summary>ItemTBL row of the player pack: its value is the RulePlayerMarketTopTBL row listing its players.</summary>
        public const int ITEM_PLAYER_PACK = 3001;
        /// <summary>ItemTBL row of the player experience item (the player detail box's level up).</summary>
        public const int ITEM_EXP_BALL = 3101;
        /// <summary>ItemTBL row of the season quick ticket (a quick, simulated season match).</summary>
        public const int ITEM_QUICK_TICKET = 3301;
        /// <summary>Mail type of goods bought in the shop.</summary>
        public const int MAIL_SHOP = 1;

        /// <summary>One goods the shop sells: what it gives for what price (one slot).</summary>
        public class Goods
        {
            public int goodsID;
            public GoodsCategory category;
            public GoodsBuyMethod method;
            /// <summary>Item id given; a player pack (ITEM_PLAYER_PACK) opens at once into player cards.</summary>
            public int itemID;
            public int count;
            public int price;
            public int order;
            /// <summary>ChargeTBL row of goods bought with real money (Directly): the in-app product.</summary>
            public int chargeID;
        }

        /// <summary>What the stand-in's shop sells.</summary>
        public static readonly Goods[] catalogue =
        {
            new Goods { goodsID = 10001, category = GoodsCategory.PlayerPack, method = GoodsBuyMethod.Gold, itemID = ITEM_PLAYER_PACK, count = 1, price = 5000, order = 1 },
            new Goods { goodsID = 10002, category = GoodsCategory.PlayerPack, method = GoodsBuyMethod.Diamond, itemID = ITEM_PLAYER_PACK, count = 1, price = 10, order = 2 },
            new Goods { goodsID = 10003, category = GoodsCategory.Item, method = GoodsBuyMethod.Gold, itemID = ITEM_MILEAGE, count = 100, price = 2000, order = 1 },
            new Goods { goodsID = 10004, category = GoodsCategory.Item, method = GoodsBuyMethod.Diamond, itemID = ITEM_GOLD, count = 10000, price = 10, order = 2 },
            new Goods { goodsID = 10005, category = GoodsCategory.Mileage, method = GoodsBuyMethod.Mileage, itemID = 0, count = 1, price = 300, order = 1 },
            new Goods { goodsID = 10007, category = GoodsCategory.Item, method = GoodsBuyMethod.Gold, itemID = ITEM_EXP_BALL, count = 10, price = 1000, order = 0 },
            new Goods { goodsID = 10008, category = GoodsCategory.Item, method = GoodsBuyMethod.Gold, itemID = PieceHandlers.ITEM_PIECE, count = 5, price = 2000, order = 3 },
            new Goods { goodsID = 10009, category = GoodsCategory.Item, method = GoodsBuyMethod.Gold, itemID = ITEM_QUICK_TICKET, count = 5, price = 1000, order = 4 },
            new Goods { goodsID = 10006, category = GoodsCategory.Charge, method = GoodsBuyMethod.Directly, itemID = ITEM_CASH, count = 100, price = 0, order = 1, chargeID = 1 },
        };

        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_SHOP_LIST, OnShopList);
            server.On(PROTOCOL_TYPE.R_SHOP_SPACIAL_LIST, (s, r) => { r.ReadByte(); SendEmptyList(s, PROTOCOL_TYPE.A_SHOP_SPACIAL_LIST, false); });
            server.On(PROTOCOL_TYPE.R_SHOP_MONTHLY_LIST, (s, r) => SendEmptyList(s, PROTOCOL_TYPE.A_SHOP_MONTHLY_LIST, false));
            server.On(PROTOCOL_TYPE.R_SHOP_USERCASE_LIST, (s, r) => SendEmptyList(s, PROTOCOL_TYPE.A_SHOP_USERCASE_LIST, false));
            server.On(PROTOCOL_TYPE.R_SHOP_COMEBACK_LIST, (s, r) => SendEmptyList(s, PROTOCOL_TYPE.A_SHOP_COMEBACK_LIST, true));
            server.On(PROTOCOL_TYPE.R_SHOP_MISSION_LIST, OnMissionList);
            server.On(PROTOCOL_TYPE.N_SHOP_CHAIN_LIST, OnChainList);
            server.On(PROTOCOL_TYPE.R_SHOP_BUY, OnBuy);
            server.On(PROTOCOL_TYPE.R_IAP_INIT, OnIapInit);
            server.On(PROTOCOL_TYPE.R_IAP_VERIFY, OnIapVerify);
        }

        /// <summary>Seconds to the next midnight, when the mileage shop resets.</summary>
        static int SecondsToMidnight()
        {
            return Clamp((DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds);
        }

        static void OnShopList(ClientSession s, PacketRead r)
        {
            GoodsCategory category = (GoodsCategory)r.ReadByte();
            List<Goods> list = new List<Goods>(Array.FindAll(catalogue, g => g.category == category));
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SHOP_LIST);
            w.Serialize(SecondsToMidnight());
            w.Serialize((byte)list.Count);
            foreach (Goods g in list)
            {
                w.Serialize(g.goodsID);
                w.Serialize((byte)g.category);
                w.Serialize((byte)0); // sub category
                w.Serialize((byte)g.method);
                w.Serialize(g.itemID);
                w.Serialize(g.chargeID);
                for (int j = 0; j < GoodsManagerSlots; ++j)
                {
                    bool used = j == 0;
                    w.Serialize(used ? g.count : 0);
                    w.Serialize(used ? g.price : 0);
                    w.Serialize(used ? g.price : 0);
                    w.Serialize(0); // bonus item
                    w.Serialize(0);
                    w.Serialize(0); // bonus mileage
                }
                w.Serialize((byte)0); // charge tag
                w.Serialize((byte)0); // tag
                w.Serialize(string.Empty);
                w.Serialize(string.Empty);
                w.Serialize((byte)0); // background
                w.Serialize(g.order);
                w.Serialize((byte)0); // event type
                w.Serialize(0); // limits
                w.Serialize(0);
                w.Serialize(0); // end of sale
                w.Serialize(0);
                w.Serialize(0);
                w.Serialize((byte)0); // state
                w.Serialize((byte)1); // shown
                w.Serialize((byte)0); // club level
            }
            w.Serialize((byte)0); // next overall
            s.Send(w);
        }

        const int GoodsManagerSlots = 3;

        /// <summary>Special, monthly, user case and comeback goods are not sold by the stand-in.</summary>
        static void SendEmptyList(ClientSession s, PROTOCOL_TYPE answer, bool withResult)
        {
            PacketWriter w = s.Packet(answer);
            if (withResult)
            {
                w.Serialize((byte)0);
            }
            w.Serialize((byte)0);
            s.Send(w);
        }

        static void OnMissionList(ClientSession s, PacketRead r)
        {
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SHOP_MISSION_LIST);
            w.Serialize((byte)0); // packages
            w.Serialize((byte)0); // purchases
            w.Serialize(0);       // remain time
            s.Send(w);
        }

        /// <summary>The stand-in sells no chain goods: an empty chain (no index, no timer).</summary>
        static void OnChainList(ClientSession s, PacketRead r)
        {
            PacketWriter w = s.Packet(PROTOCOL_TYPE.E_SHOP_CHAIN_LIST);
            w.Serialize((byte)0);
            w.Serialize((byte)0); // chain index
            w.Serialize(0);       // timer
            w.Serialize((byte)0); // goods
            s.Send(w);
        }

        /// <summary>Pays the price in the goods' money and mails the goods to the account.</summary>
        static void OnBuy(ClientSession s, PacketRead r)
        {
            int goodsID = r.ReadInt32();
            byte slot = r.ReadByte();
            for (int i = 0; i < 4; ++i)
            {
                r.ReadByte();
            }
            r.ReadByte(); // club authority
            Account a = s.account;
            Goods g = Array.Find(catalogue, x => x.goodsID == goodsID);
            byte result = 0;
            List<int> pack = g == null ? null : PackPlayers(g.itemID);
            if (!LoggedIn(s) || g == null || slot != 0)
            {
                result = 6; // unknown goods
            }
            else if (pack != null && a.cards.FindAll(c => c.position < 0).Count + g.count > a.cardInvenCount)
            {
                result = 10; // the player card bag is full
            }
            else if (!Charge(a, g))
            {
                result = 11; // not enough money, or paid with real money
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SHOP_BUY);
            w.Serialize(result);
            w.Serialize((byte)(result == 0 ? 1 : 0)); // refresh money
            w.Serialize(goodsID);
            w.Serialize(slot);
            w.Serialize(a != null ? a.point : -1L);
            w.Serialize(a != null ? a.cash : -1L);
            w.Serialize(a != null ? a.mileage : -1L);
            w.Serialize(0L); // club gold
            w.Serialize(0);
            w.Serialize(0); // goods go to the mailbox, not to the inventory
            w.Serialize(g != null ? g.itemID : 0);
            w.Serialize(g != null ? g.count : 0);
            w.Serialize(0);
            w.Serialize((byte)0);
            s.Send(w);
            if (result == 0)
            {
                if (pack != null)
                {
                    OpenPack(s, g.itemID, pack, g.count);
                }
                else
                {
                    MailHandlers.Send(a, MAIL_SHOP, g.itemID, g.count, "");
                }
                s.Save();
            }
        }

        /// <summary>The players a card pack item gives (ItemTBL value -> RulePlayerMarketTopTBL types ->
        /// RulePlayerMarketListTBL rows); null when the item is no card pack.</summary>
        static List<int> PackPlayers(int itemID)
        {
            string[] item = Tables.Rows("ItemTBL").Find(x => Tables.Int(x, 0) == itemID);
            if (item == null || Tables.Int(item, 4) != (int)ITEM_EFFECT_CATEGORY.RANDDOM_CARDPACK_USE) return null;
            string[] top = Tables.Rows("RulePlayerMarketTopTBL").Find(x => Tables.Int(x, 0) == Tables.Int(item, 5));
            if (top == null) return null;
            List<int> players = Tables.Rows("RulePlayerMarketListTBL").FindAll(x => x[0] == top[2] && x[1] == top[3]).ConvertAll(x => Tables.Int(x, 2));
            return players.Count == 0 ? null : players;
        }

        /// <summary>Opens a bought pack: count cards drawn from its players join the account's
        /// inventory, and E_CARD_OPEN shows them.</summary>
        static void OpenPack(ClientSession s, int itemID, List<int> players, int count)
        {
            PacketWriter w = s.Packet(PROTOCOL_TYPE.E_CARD_OPEN);
            w.Serialize(itemID);
            w.Serialize((byte)count);
            for (int i = 0; i < count; ++i)
            {
                Card c = s.account.AddCard(players[random.Next(players.Count)]);
                c.price = CardPrice(c.enchant, c.breakValue);
                w.Serialize(c.uniqueID);
                w.Serialize(c.playerID);
                w.Serialize(c.enchant);
                w.Serialize(c.recharter);
                w.Serialize(c.skillUID);
                w.Serialize(c.price);
                w.Serialize((byte)0); // not a rental card
            }
            s.Send(w);
        }

        static bool Charge(Account a, Goods g)
        {
            switch (g.method)
            {
                case GoodsBuyMethod.Gold:
                    return a.Pay(g.price);
                case GoodsBuyMethod.Diamond:
                    if (a.cash < g.price) return false;
                    a.cash -= g.price;
                    return true;
                case GoodsBuyMethod.Mileage:
                    if (a.mileage < g.price) return false;
                    a.mileage -= g.price;
                    return true;
                default:
                    return false; // real money goes through the in-app purchase, never here
            }
        }

        /// <summary>Opens a purchase: the product id is echoed; payment is the billing's part.</summary>
        static void OnIapInit(ClientSession s, PacketRead r)
        {
            r.ReadStringA(); // player id
            string productID = r.ReadStringA();
            r.ReadStringA(); // item id
            r.ReadStringA(); // phone
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_IAP_INIT);
            if (!LoggedIn(s) || string.IsNullOrEmpty(productID))
            {
                w.Serialize((byte)1); // unable to purchase
                s.Send(w);
                return;
            }
            w.Serialize((byte)0);
            w.Serialize((int)Math.Min(int.MaxValue, s.account.mileage));
            // The client hands (platform id, server response) to the store: the response is the
            // transaction the store opens, as JSON (DraveLio.PurchaseData reads it).
            long transactionID = System.Threading.Interlocked.Increment(ref s_Transaction);
            w.SerializeA(productID);
            w.SerializeA(LitJson.JsonMapper.ToJson(new Dictionary<string, object>
            {
                { "resCode", 0 }, { "transactionId", transactionID }, { "productId", productID }, { "applicationId", "stand-in" },
            }));
            s.Send(w);
        }

        /// <summary>Id of the last purchase transaction opened (unique while the server runs).</summary>
        static long s_Transaction = DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond;

        /// <summary>The billing stand-in never pays: no receipt verifies, the account is not credited.</summary>
        static void OnIapVerify(ClientSession s, PacketRead r)
        {
            r.ReadStringA(); // player id
            r.ReadStringA(); // purchases
            r.ReadStringA(); // phone
            byte isRemain = r.ReadByte();
            Account a = s.account;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_IAP_VERIFY);
            w.Serialize((byte)1); // not verified
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize((byte)0); // nothing remains to give
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize(a != null ? a.cash : 0L);
            w.Serialize((byte)0);
            w.SerializeA("unpaid");
            w.SerializeA("no payment was made");
            s.Send(w);
        }
    }
}
