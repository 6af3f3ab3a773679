// Stand-in for the game server: the shop (goods lists of every tab and of the special, monthly,
// user case, comeback, chain and mission package offers, buying with game money, the draft agent,
// mission package rewards) and in-app purchase. Bought goods go to the mailbox. The billing
// stand-in never pays (only a test's own call makes it pay): a paid purchase of its goods verifies.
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
        /// <summary>ItemTBL rows of the training help item (training time cut) and the staff card pack.</summary>
        public const int ITEM_TRAINING_HELP = 5101, ITEM_STAFF_PACK = 5201;
        /// <summary>ItemTBL row of a grade 1 equipment piece (the equipment exp up's material; the exp
        /// up box's shop button opens the Hot tab).</summary>
        public const int ITEM_EQUIP_PIECE = 100151;
        /// <summary>ItemTBL rows of the uniforms.</summary>
        public const int ITEM_UNIFORM = 5001;
        /// <summary>Cards the draft agent shows, and the times its cards may be drawn again.</summary>
        const int AGENT_CARDS = 5, AGENT_REOPEN = 3;
        /// <summary>Mail type of goods bought in the shop.</summary>
        public const int MAIL_SHOP = 1;
        /// <summary>Days a monthly pass runs (its ChargeMonthTBL text: cash every day for 30 days).</summary>
        const int PASS_DAYS = 30;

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
            public GoodsEventType eventType;
            /// <summary>The times one person may buy it (GoodsEventType.PersonalCount).</summary>
            public int limit;
            /// <summary>The sub tab; for special goods the banner (R_SHOP_SPACIAL_LIST's category).</summary>
            public byte sub;
        }

        /// <summary>What the stand-in's shop sells.</summary>
        public static readonly Goods[] catalogue =
        {
            new Goods { goodsID = 10001, category = GoodsCategory.PlayerPack, method = GoodsBuyMethod.Gold, itemID = ITEM_PLAYER_PACK, count = 1, price = 5000, order = 1 },
            new Goods { goodsID = 10002, category = GoodsCategory.PlayerPack, method = GoodsBuyMethod.Diamond, itemID = ITEM_PLAYER_PACK, count = 1, price = 10, order = 2 },
            new Goods { goodsID = 10003, category = GoodsCategory.Item, method = GoodsBuyMethod.Gold, itemID = ITEM_MILEAGE, count = 100, price = 2000, order = 1 },
            new Goods { goodsID = 10004, category = GoodsCategory.Item, method = GoodsBuyMethod.Diamond, itemID = ITEM_GOLD, count = 10000, price = 10, order = 2 },
            new Goods { goodsID = 10005, category = GoodsCategory.Mileage, method = GoodsBuyMethod.Mileage, itemID = ITEM_EXP_BALL, count = 5, price = 300, order = 1 },
            new Goods { goodsID = 10007, category = GoodsCategory.Item, method = GoodsBuyMethod.Gold, itemID = ITEM_EXP_BALL, count = 10, price = 1000, order = 0 },
            new Goods { goodsID = 10008, category = GoodsCategory.Item, method = GoodsBuyMethod.Gold, itemID = PieceHandlers.ITEM_PIECE, count = 5, price = 2000, order = 3 },
            new Goods { goodsID = 10009, category = GoodsCategory.Item, method = GoodsBuyMethod.Gold, itemID = ITEM_QUICK_TICKET, count = 5, price = 1000, order = 4 },
            new Goods { goodsID = 10006, category = GoodsCategory.Charge, method = GoodsBuyMethod.Directly, itemID = ITEM_CASH, count = 100, price = 0, order = 1, chargeID = 1 },
            new Goods { goodsID = 10010, category = GoodsCategory.Hot, method = GoodsBuyMethod.Gold, itemID = ITEM_PLAYER_PACK, count = 1, price = 4500, order = 1 },
            new Goods { goodsID = 10011, category = GoodsCategory.Hot, method = GoodsBuyMethod.Gold, itemID = ITEM_TRAINING_HELP, count = 3, price = 1500, order = 2 },
            new Goods { goodsID = 10012, category = GoodsCategory.Package, method = GoodsBuyMethod.Gold, itemID = ITEM_STAFF_PACK, count = 1, price = 5000, order = 1 },
            new Goods { goodsID = 10013, category = GoodsCategory.Package, method = GoodsBuyMethod.Diamond, itemID = ITEM_GOLD, count = 50000, price = 40, order = 2 },
            new Goods { goodsID = 10014, category = GoodsCategory.Item, method = GoodsBuyMethod.Gold, itemID = ITEM_TRAINING_HELP, count = 1, price = 600, order = 5 },
            new Goods { goodsID = 10015, category = GoodsCategory.Uniform, method = GoodsBuyMethod.Gold, itemID = ITEM_UNIFORM, count = 1, price = 3000, order = 1 },
            new Goods { goodsID = 10016, category = GoodsCategory.Uniform, method = GoodsBuyMethod.Mileage, itemID = ITEM_UNIFORM + 1, count = 1, price = 500, order = 2 },
            new Goods { goodsID = 10017, category = GoodsCategory.Mileage, method = GoodsBuyMethod.Mileage, itemID = ITEM_TRAINING_HELP, count = 2, price = 200, order = 2 },
            new Goods { goodsID = 10018, category = GoodsCategory.Hot, method = GoodsBuyMethod.Gold, itemID = ITEM_EQUIP_PIECE, count = 1, price = 2000, order = 4 },
            new Goods { goodsID = 10020, category = GoodsCategory.Hot, method = GoodsBuyMethod.Gold, itemID = ITEM_PLAYER_PACK, count = AGENT_CARDS, price = 3000, order = 3, eventType = GoodsEventType.Agent },
            new Goods { goodsID = 10030, category = GoodsCategory.Spacial, method = GoodsBuyMethod.Gold, itemID = ITEM_STAFF_PACK, count = 2, price = 9000, order = 1, sub = 0 },
            new Goods { goodsID = 10031, category = GoodsCategory.Spacial, method = GoodsBuyMethod.Diamond, itemID = ITEM_TRAINING_HELP, count = 10, price = 20, order = 1, sub = 1 },
            new Goods { goodsID = 10032, category = GoodsCategory.Monthly, method = GoodsBuyMethod.Directly, itemID = ITEM_GOLD, count = 30000, price = 0, order = 1, chargeID = 5 },
            new Goods { goodsID = 10033, category = GoodsCategory.UserCase, method = GoodsBuyMethod.Gold, itemID = ITEM_EXP_BALL, count = 30, price = 2500, order = 1 },
            new Goods { goodsID = 10034, category = GoodsCategory.ComebackPakage, method = GoodsBuyMethod.Directly, itemID = ITEM_QUICK_TICKET, count = 10, price = 0, order = 1, chargeID = 4, eventType = GoodsEventType.PersonalCount, limit = 1 },
            new Goods { goodsID = 10035, category = GoodsCategory.Chain, method = GoodsBuyMethod.Gold, itemID = ITEM_EXP_BALL, count = 10, price = 800, order = 1 },
            new Goods { goodsID = 10036, category = GoodsCategory.Chain, method = GoodsBuyMethod.Gold, itemID = ITEM_TRAINING_HELP, count = 3, price = 1200, order = 2 },
            new Goods { goodsID = 10037, category = GoodsCategory.Chain, method = GoodsBuyMethod.Diamond, itemID = ITEM_STAFF_PACK, count = 1, price = 10, order = 3 },
        };

        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_SHOP_LIST, OnShopList);
            server.On(PROTOCOL_TYPE.R_SHOP_SPACIAL_LIST, OnSpacialList);
            server.On(PROTOCOL_TYPE.R_SHOP_MONTHLY_LIST, OnMonthlyList);
            server.On(PROTOCOL_TYPE.R_SHOP_USERCASE_LIST, OnUserCaseList);
            server.On(PROTOCOL_TYPE.R_SHOP_COMEBACK_LIST, OnComebackList);
            server.On(PROTOCOL_TYPE.R_SHOP_MISSION_LIST, OnMissionList);
            server.On(PROTOCOL_TYPE.N_SHOP_CHAIN_LIST, OnChainList);
            server.On(PROTOCOL_TYPE.R_MISSION_PRODUCT_RECV, OnMissionProductRecv);
            server.On(PROTOCOL_TYPE.R_AGENT_START, OnAgentStart);
            server.On(PROTOCOL_TYPE.R_AGENT_INFO, OnAgentInfo);
            server.On(PROTOCOL_TYPE.R_AGENT_UPDATE, OnAgentUpdate);
            server.On(PROTOCOL_TYPE.R_SHOP_BUY, OnBuy);
            server.On(PROTOCOL_TYPE.R_IAP_INIT, OnIapInit);
            server.On(PROTOCOL_TYPE.R_IAP_VERIFY, OnIapVerify);
        }

        /// <summary>Seconds to the next midnight, when the day's sales and the chain end.</summary>
        static int SecondsToMidnight()
        {
            return Clamp((DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds);
        }

        /// <summary>The head of a goods row of the shop and special lists: the ids, the goods, tag,
        /// texts, background, order and event.</summary>
        static void WriteRowHead(PacketWriter w, Goods g)
        {
            w.Serialize(g.goodsID);
            w.Serialize((byte)g.category);
            w.Serialize(g.sub);
            WriteGoods(w, g);
            w.Serialize((byte)0); // tag
            w.Serialize(string.Empty);
            w.Serialize(string.Empty);
            w.Serialize((byte)0); // background
            w.Serialize(g.order);
            w.Serialize((byte)g.eventType);
        }

        static void OnShopList(ClientSession s, PacketRead r)
        {
            GoodsCategory category = (GoodsCategory)r.ReadByte();
            List<Goods> list = new List<Goods>(Array.FindAll(catalogue, g => g.category == category));
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SHOP_LIST);
            w.Serialize(LobbyInfoHandlers.SecondsToNextMonday()); // mileage reset, weekly as at login
            w.Serialize((byte)list.Count);
            foreach (Goods g in list)
            {
                WriteRowHead(w, g);
                bool agentRunning = g.eventType == GoodsEventType.Agent && s.account != null && s.account.agentCards.Count > 0;
                w.Serialize(g.limit); // limits
                w.Serialize(0);
                w.Serialize(agentRunning ? AgentSeconds(s.account) : 0); // end of sale: the running agent's time
                w.Serialize(0);
                w.Serialize(0);
                w.Serialize((byte)(agentRunning ? GoodsState.Ing : GoodsState.None));
                w.Serialize((byte)1); // shown
                w.Serialize((byte)0); // club level
            }
            w.Serialize((byte)0); // next overall
            s.Send(w);
        }

        const int GoodsManagerSlots = 3;

        /// <summary>How a goods is bought and its price slots (the first used), then its charge tag.</summary>
        static void WriteGoods(PacketWriter w, Goods g)
        {
            w.Serialize((byte)g.method);
            w.Serialize(g.category == GoodsCategory.MissionPackage ? g.count : g.itemID);
            w.Serialize(g.chargeID);
            for (int j = 0; j < GoodsManagerSlots; ++j)
            {
                bool used = j == 0;
                w.Serialize(used ? g.count : 0);
                w.Serialize(used ? g.price : 0);
                w.Serialize(0); // real price: none, no goods is sold at a cut (an event price)
                w.Serialize(0); // bonus item
                w.Serialize(0);
                w.Serialize(0); // bonus mileage
            }
            // charge tag: a monthly goods' pass (the ChargeMonthTBL row of its order)
            string[] pass = g.category == GoodsCategory.Monthly ? Tables.Row("ChargeMonthTBL", g.order) : null;
            w.Serialize((byte)(pass != null ? Tables.Int(pass, 1) : 0));
        }

        static List<Goods> Sold(GoodsCategory category)
        {
            return new List<Goods>(Array.FindAll(catalogue, g => g.category == category));
        }

        /// <summary>The special goods of the banner asked (0 the lobby's, 1 the shop's).</summary>
        static void OnSpacialList(ClientSession s, PacketRead r)
        {
            byte banner = r.ReadByte();
            List<Goods> list = Sold(GoodsCategory.Spacial).FindAll(g => g.sub == banner);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SHOP_SPACIAL_LIST);
            w.Serialize((byte)list.Count);
            foreach (Goods g in list)
            {
                WriteRowHead(w, g);
                w.Serialize(g.limit);
                w.Serialize(0);
                w.Serialize(SecondsToMidnight()); // end of sale
            }
            s.Send(w);
        }

        /// <summary>The month's goods, sold until the month ends.</summary>
        static void OnMonthlyList(ClientSession s, PacketRead r)
        {
            List<Goods> list = Sold(GoodsCategory.Monthly);
            DateTime month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(1);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SHOP_MONTHLY_LIST);
            w.Serialize((byte)list.Count);
            foreach (Goods g in list)
            {
                w.Serialize(g.goodsID);
                w.Serialize((byte)g.category);
                WriteGoods(w, g);
                w.Serialize((byte)0); // tag
                w.Serialize(string.Empty);
                w.Serialize(g.order);
                w.Serialize((byte)g.eventType);
                w.Serialize(g.limit);
                w.Serialize(Clamp((month - DateTime.Now).TotalSeconds));
                w.Serialize(0);
                w.Serialize((byte)1); // purchasable (the box refuses a pass still running)
            }
            s.Send(w);
        }

        static void OnUserCaseList(ClientSession s, PacketRead r)
        {
            List<Goods> list = Sold(GoodsCategory.UserCase);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SHOP_USERCASE_LIST);
            w.Serialize((byte)list.Count);
            foreach (Goods g in list)
            {
                w.Serialize(g.goodsID);
                w.Serialize((byte)g.category);
                w.Serialize(g.sub);
                WriteGoods(w, g);
                w.Serialize((byte)0); // background
                w.Serialize(g.order);
                w.Serialize((byte)g.eventType);
                w.Serialize(g.limit);
                w.Serialize(0);
                w.Serialize(SecondsToMidnight()); // end of sale
            }
            s.Send(w);
        }

        static void OnComebackList(ClientSession s, PacketRead r)
        {
            List<Goods> list = Sold(GoodsCategory.ComebackPakage);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SHOP_COMEBACK_LIST);
            w.Serialize((byte)(LoggedIn(s) ? 0 : 1));
            w.Serialize((byte)list.Count);
            foreach (Goods g in list)
            {
                w.Serialize(g.goodsID);
                w.Serialize((byte)g.category);
                w.Serialize(g.sub);
                WriteGoods(w, g);
                w.Serialize(g.order);
                w.Serialize((byte)g.eventType);
                w.Serialize(g.limit);
                w.Serialize(LoggedIn(s) ? s.account.goodsBought.GetValueOrDefault(g.goodsID) : 0); // bought
            }
            s.Send(w);
        }

        /// <summary>ShopDirectDefineTBL's mission packages (one goods each, its value the package),
        /// and the team's packages bought: the count toward the next step and the rewards taken.</summary>
        static void OnMissionList(ClientSession s, PacketRead r)
        {
            List<Goods> list = MissionPackages();
            Account a = s.account;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SHOP_MISSION_LIST);
            w.Serialize((byte)list.Count);
            foreach (Goods g in list)
            {
                w.Serialize(g.goodsID);
                WriteGoods(w, g);
                w.Serialize((byte)0); // tag
                w.Serialize(string.Empty);
                w.Serialize(g.order);
                w.Serialize((byte)g.eventType);
                w.Serialize(g.limit);
                w.Serialize(0);
                w.Serialize(0);
                w.Serialize((byte)(a != null && a.missionPackages.ContainsKey(g.count) ? GoodsState.Ing : GoodsState.None));
            }
            List<int> bought = a == null ? new List<int>() : new List<int>(a.missionPackages.Keys);
            w.Serialize((byte)bought.Count);
            foreach (int uid in bought)
            {
                w.Serialize(uid);
                w.Serialize(StepCount(a, uid, (int)a.missionPackages[uid][1] + 1));
                w.Serialize((byte)a.missionPackages[uid][1]);
                w.Serialize(Clamp((new DateTime(a.missionPackages[uid][0]).AddDays(PackageDays(uid)) - DateTime.Now).TotalSeconds));
            }
            s.Send(w);
        }

        /// <summary>The mission packages of ShopDirectDefineTBL, bought with diamonds (goods 20000 + package).</summary>
        static List<Goods> MissionPackages()
        {
            return Tables.Rows("ShopDirectDefineTBL").ConvertAll(x => new Goods { goodsID = 20000 + Tables.Int(x, 0), category = GoodsCategory.MissionPackage, method = GoodsBuyMethod.Diamond, itemID = ITEM_CASH, count = Tables.Int(x, 0), price = 30, order = Tables.Int(x, 0) });
        }

        static int PackageDays(int uid)
        {
            string[] row = Tables.Row("ShopDirectDefineTBL", uid);
            return row == null ? 0 : Tables.Int(row, 3);
        }

        static readonly string[] GAME_MODES = { "season", "turnversus", "versus0", "versus1" };

        /// <summary>The team's games played and won in the league modes.</summary>
        static long[] Games(Account a)
        {
            long played = 0, won = 0;
            foreach (string mode in GAME_MODES)
            {
                int[] r = a.Record(mode);
                played += r[0] + r[1] + r[2];
                won += r[0];
            }
            return new[] { played, won };
        }

        /// <summary>A package's count toward a step (ShopDirectListTBL type: 1 games played, 2 games
        /// won since it was bought, else days it has run).</summary>
        static int StepCount(Account a, int uid, int step)
        {
            long[] bought = a.missionPackages[uid];
            string[] row = Tables.Rows("ShopDirectListTBL").Find(x => Tables.Int(x, 0) == uid && Tables.Int(x, 1) == step);
            int type = row == null ? 0 : Tables.Int(row, 2);
            long[] games = Games(a);
            if (type == 1) return (int)(games[0] - bought[2]);
            if (type == 2) return (int)(games[1] - bought[3]);
            return (int)(DateTime.Today - new DateTime(bought[0]).Date).TotalDays + 1;
        }

        /// <summary>Takes a step's reward of a package bought (ShopDirectListTBL: its count and
        /// reward). 1 not bought, 2 not that step's turn, 3 the step's count not reached.</summary>
        static void OnMissionProductRecv(ClientSession s, PacketRead r)
        {
            int uid = r.ReadInt32();
            int step = r.ReadByte();
            Account a = s.account;
            string[] row = Tables.Rows("ShopDirectListTBL").Find(x => Tables.Int(x, 0) == uid && Tables.Int(x, 1) == step);
            if (!LoggedIn(s) || !a.missionPackages.ContainsKey(uid) || row == null)
            {
                Fail(s, PROTOCOL_TYPE.A_MISSION_PRODUCT_RECV);
                return;
            }
            if (a.missionPackages[uid][1] != step - 1)
            {
                Fail(s, PROTOCOL_TYPE.A_MISSION_PRODUCT_RECV, 2);
                return;
            }
            if (StepCount(a, uid, step) < Tables.Int(row, 5))
            {
                Fail(s, PROTOCOL_TYPE.A_MISSION_PRODUCT_RECV, 3);
                return;
            }
            a.missionPackages[uid][1] = step;
            MailHandlers.Send(a, MAIL_SHOP, Tables.Int(row, 6), Tables.Int(row, 7), "");
            s.Answer(PROTOCOL_TYPE.A_MISSION_PRODUCT_RECV, (byte)0, uid, (byte)step);
        }

        /// <summary>The chain goods, the one to buy next being the team's count of chain goods
        /// bought today; the chain starts again each day.</summary>
        static void OnChainList(ClientSession s, PacketRead r)
        {
            Account a = s.account;
            List<Goods> list = Sold(GoodsCategory.Chain);
            list.Sort((x, y) => x.order.CompareTo(y.order));
            PacketWriter w = s.Packet(PROTOCOL_TYPE.E_SHOP_CHAIN_LIST);
            w.Serialize((byte)0);
            w.Serialize((byte)(a == null ? 0 : ChainIndex(a)));
            w.Serialize(SecondsToMidnight());
            w.Serialize((byte)list.Count);
            foreach (Goods g in list)
            {
                w.Serialize(g.goodsID);
                w.Serialize((byte)g.category);
                WriteGoods(w, g);
                w.Serialize((byte)0); // tag
                w.Serialize(string.Empty);
                w.Serialize(g.order);
                w.Serialize((byte)g.eventType);
                w.Serialize(g.limit);
                w.Serialize(SecondsToMidnight());
                w.Serialize(0);
                w.Serialize((byte)(a != null && list.IndexOf(g) < ChainIndex(a) ? 1 : 0)); // bought
            }
            s.Send(w);
        }

        static int ChainIndex(Account a)
        {
            if (a.chainDay != DateTime.Today) return 0;
            return a.chainBought;
        }

        /// <summary>The draft agent's cards: slot (from 1, as the client's card list counts them),
        /// player, enchant and, with having, whether the last reopen kept it.</summary>
        static void WriteAgentCards(PacketWriter w, Account a, bool having)
        {
            w.Serialize((byte)a.agentCards.Count);
            for (int i = 0; i < a.agentCards.Count; ++i)
            {
                int player = a.agentCards[i][0];
                w.Serialize((byte)(i + 1));
                w.Serialize(player);
                w.Serialize((byte)a.agentCards[i][1]);
                w.Serialize(0); // no skill
                w.Serialize((byte)0); // not rented
                w.Serialize((byte)PlayerConst.RecharterMax);
                w.Serialize(RecruitHandlers.MarketPrice(player, a.agentCards[i][1], 0));
                if (having) w.Serialize((byte)(a.agentKept.Contains(i + 1) ? 1 : 0));
            }
        }

        static int AgentSeconds(Account a)
        {
            return Clamp((a.agentEnd - DateTime.Now).TotalSeconds);
        }

        /// <summary>The agent draws AGENT_CARDS cards of its pack's players for a day; buying the
        /// goods then gives them. 1 no agent goods, 2 running already.</summary>
        static void OnAgentStart(ClientSession s, PacketRead r)
        {
            int goodsID = r.ReadInt32();
            Account a = s.account;
            Goods g = Array.Find(catalogue, x => x.goodsID == goodsID && x.eventType == GoodsEventType.Agent);
            List<int> players = g == null ? null : PackPlayers(g.itemID);
            if (!LoggedIn(s) || players == null)
            {
                Fail(s, PROTOCOL_TYPE.A_AGENT_START);
                return;
            }
            if (a.agentCards.Count > 0)
            {
                Fail(s, PROTOCOL_TYPE.A_AGENT_START, 2);
                return;
            }
            for (int i = 0; i < g.count; ++i) a.agentCards.Add(new[] { players[random.Next(players.Count)], 1 });
            a.agentReopen = AGENT_REOPEN;
            a.agentKept.Clear();
            a.agentEnd = DateTime.Now.AddDays(1);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_AGENT_START);
            w.Serialize((byte)0);
            w.Serialize(goodsID);
            w.Serialize(AgentSeconds(a));
            WriteAgentCards(w, a, false);
            s.Answer(w);
        }

        static void OnAgentInfo(ClientSession s, PacketRead r)
        {
            int goodsID = r.ReadInt32();
            Account a = s.account;
            if (!LoggedIn(s) || a.agentCards.Count == 0)
            {
                Fail(s, PROTOCOL_TYPE.A_AGENT_INFO);
                return;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_AGENT_INFO);
            w.Serialize((byte)0);
            w.Serialize(goodsID);
            w.Serialize((byte)(AGENT_REOPEN - a.agentReopen)); // draws used (RuleFutureTBL gives the most)
            w.Serialize(AgentSeconds(a));
            WriteAgentCards(w, a, true);
            s.Send(w);
        }

        /// <summary>Draws the cards not kept again for the goods' price. 1 no agent running, 2 no
        /// draws left, 3 too little money.</summary>
        static void OnAgentUpdate(ClientSession s, PacketRead r)
        {
            int goodsID = r.ReadInt32();
            int n = r.ReadByte();
            List<int> kept = new List<int>();
            for (int i = 0; i < n; ++i)
            {
                kept.Add(r.ReadByte());
                r.ReadInt32();
                r.ReadByte();
                r.ReadInt32();
                r.ReadByte();
                r.ReadByte();
            }
            Account a = s.account;
            Goods g = Array.Find(catalogue, x => x.goodsID == goodsID && x.eventType == GoodsEventType.Agent);
            List<int> players = g == null ? null : PackPlayers(g.itemID);
            if (!LoggedIn(s) || players == null || a.agentCards.Count == 0)
            {
                Fail(s, PROTOCOL_TYPE.A_AGENT_UPDATE);
                return;
            }
            if (a.agentReopen <= 0)
            {
                Fail(s, PROTOCOL_TYPE.A_AGENT_UPDATE, 2);
                return;
            }
            if (!Charge(a, g))
            {
                Fail(s, PROTOCOL_TYPE.A_AGENT_UPDATE, 3);
                return;
            }
            a.agentReopen--;
            a.agentKept = kept;
            for (int i = 0; i < a.agentCards.Count; ++i)
            {
                if (!kept.Contains(i + 1)) a.agentCards[i] = new[] { players[random.Next(players.Count)], 1 };
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_AGENT_UPDATE);
            w.Serialize((byte)0);
            w.Serialize(goodsID);
            w.Serialize((byte)(AGENT_REOPEN - a.agentReopen)); // draws used (RuleFutureTBL gives the most)
            w.Serialize(AgentSeconds(a));
            WriteAgentCards(w, a, true);
            w.Serialize(a.point);
            w.Serialize(a.cash);
            w.Serialize(a.mileage);
            s.Answer(w);
        }

        /// <summary>The answer of a buy (A_SHOP_BUY): the result, the team's money after it, the club's
        /// points and their change, and the goods bought; no goods go straight to the inventory.</summary>
        internal static void SendBuy(ClientSession s, byte result, int goodsID, byte slot, Goods g, long clubPoint, int clubChange)
        {
            Account a = s.account;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SHOP_BUY);
            w.Serialize(result);
            w.Serialize((byte)(result == 0 ? 1 : 0)); // refresh money
            w.Serialize(goodsID);
            w.Serialize(slot);
            w.Serialize(a != null ? a.point : -1L);
            w.Serialize(a != null ? a.cash : -1L);
            w.Serialize(a != null ? a.mileage : -1L);
            w.Serialize(clubPoint);
            w.Serialize(clubChange);
            w.Serialize(0);
            w.Serialize(g == null ? 0 : g.category == GoodsCategory.MissionPackage ? g.count : g.itemID); // a package's goods carry the package, as the list's
            w.Serialize(g == null ? 0 : g.category == GoodsCategory.MissionPackage ? 1 : g.count);
            w.Serialize(0);
            w.Serialize((byte)0);
            s.Send(w);
        }

        /// <summary>The player card bag (every card of the team counts against it) cannot take that many more.</summary>
        internal static bool BagFull(Account a, int adding)
        {
            return a.cards.Count + adding > a.cardInvenCount;
        }

        /// <summary>The goods bought: a player pack opened (its players by mail), else the goods by mail.</summary>
        internal static void Deliver(ClientSession s, Goods g, List<int> pack)
        {
            if (pack != null) OpenPack(s, g.itemID, pack, g.count);
            else MailHandlers.Send(s.account, MAIL_SHOP, g.itemID, g.count, "");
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
            if (ClubHandlers.ShopBuy(s, goodsID, slot)) return;
            Account a = s.account;
            Goods g = Array.Find(catalogue, x => x.goodsID == goodsID) ?? MissionPackages().Find(x => x.goodsID == goodsID);
            byte result = 0;
            List<int> pack = g == null ? null : g.eventType == GoodsEventType.Agent && a != null ? a.agentCards.ConvertAll(x => x[0]) : PackPlayers(g.itemID);
            if (!LoggedIn(s) || g == null || slot != 0)
            {
                result = 6; // unknown goods
            }
            else if ((g.eventType == GoodsEventType.Agent && a.agentCards.Count == 0) || (g.category == GoodsCategory.Chain && Sold(GoodsCategory.Chain).FindAll(x => x.order < g.order).Count != ChainIndex(a))
                || (g.category == GoodsCategory.MissionPackage && a.missionPackages.ContainsKey(g.count)))
            {
                result = 6; // not on sale to the team now
            }
            else if (pack != null && BagFull(a, g.count))
            {
                result = 10; // the player card bag is full
            }
            else if (!Charge(a, g))
            {
                result = 11; // not enough money, or paid with real money
            }
            SendBuy(s, result, goodsID, slot, g, 0L, 0);   // goods go to the mailbox, not to the inventory
            if (result == 0)
            {
                if (g.eventType == GoodsEventType.Agent)
                {
                    OpenPack(s, g.itemID, pack, pack.Count, true);
                    a.agentCards.Clear();
                }
                else if (g.category == GoodsCategory.MissionPackage)
                {
                    long[] games = Games(a);
                    a.missionPackages[g.count] = new long[] { DateTime.Now.Ticks, 0, games[0], games[1] };
                }
                else
                {
                    Deliver(s, g, pack);
                }
                if (g.category == GoodsCategory.Chain)
                {
                    a.chainBought = ChainIndex(a) + 1;
                    a.chainDay = DateTime.Today;
                }
                s.Save();
            }
        }

        /// <summary>The players a card pack item gives (ItemTBL value -> RulePlayerMarketTopTBL types ->
        /// RulePlayerMarketListTBL rows); null when the item is no card pack.</summary>
        internal static List<int> PackPlayers(int itemID)
        {
            string[] item = Tables.Row("ItemTBL", itemID);
            if (item == null || Tables.Int(item, 4) != (int)ITEM_EFFECT_CATEGORY.RANDDOM_CARDPACK_USE) return null;
            string[] top = Tables.Row("RulePlayerMarketTopTBL", Tables.Int(item, 5));
            if (top == null) return null;
            List<int> players = Tables.Rows("RulePlayerMarketListTBL").FindAll(x => x[0] == top[2] && x[1] == top[3]).ConvertAll(x => Tables.Int(x, 2));
            return players.Count == 0 ? null : players;
        }

        /// <summary>Opens a bought pack: count cards drawn from its players join the account's
        /// inventory, and E_CARD_OPEN shows them.</summary>
        internal static void OpenPack(ClientSession s, int itemID, List<int> players, int count, bool inOrder = false)
        {
            PacketWriter w = s.Packet(PROTOCOL_TYPE.E_CARD_OPEN);
            w.Serialize(itemID);
            w.Serialize((byte)count);
            for (int i = 0; i < count; ++i)
            {
                Card c = s.account.AddCard(players[inOrder ? i : random.Next(players.Count)]);
                c.price = RecruitHandlers.MarketPrice(c.playerID, c.enchant, c.breakValue);
                WriteCard(w, c);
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
            s.account.iapTransaction = transactionID;
            s.account.iapProduct = productID;
            w.SerializeA(productID);
            w.SerializeA(LitJson.JsonMapper.ToJson(new Dictionary<string, object>
            {
                { "resCode", 0 }, { "transactionId", transactionID }, { "productId", productID }, { "applicationId", "stand-in" },
            }));
            s.Send(w);
        }

        /// <summary>Id of the last purchase transaction opened (unique while the server runs).</summary>
        static long s_Transaction = DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond;

        /// <summary>Verifies a purchase the store paid: the account's transaction opened last, of the
        /// product of goods the shop sells. A monthly goods' product starts its pass (the ChargeMonthTBL
        /// row of its order) for PASS_DAYS; cash goods give their cash, other goods go by mail and a
        /// personal count goods counts the buy; no other product is credited, nothing is verified twice.</summary>
        static void OnIapVerify(ClientSession s, PacketRead r)
        {
            r.ReadStringA(); // player id
            LitJson.JsonData bought = LitJson.JsonMapper.ToObject(r.ReadStringA())[0];
            r.ReadStringA(); // phone
            byte isRemain = r.ReadByte();
            Account a = s.account;
            string productID = bought["productId"].ToString();
            string[] charge = Tables.Rows("ChargeTBL").Find(x => x[2] == productID);
            Goods g = charge == null ? null : Array.Find(catalogue, x => x.chargeID == Tables.Int(charge, 0));
            string[] pass = g == null || g.category != GoodsCategory.Monthly ? null : Tables.Row("ChargeMonthTBL", g.order);
            bool verified = LoggedIn(s) && g != null && bought["transactionId"].ToString() == a.iapTransaction.ToString() && productID == a.iapProduct;
            if (verified)
            {
                a.iapTransaction = 0;
                if (pass != null) a.monthlyPasses[Tables.Int(pass, 1)] = DateTime.Now.AddDays(PASS_DAYS);
                if (g.itemID == ITEM_CASH) a.cash += g.count;
                else Deliver(s, g, null);
                if (g.eventType == GoodsEventType.PersonalCount) a.goodsBought[g.goodsID] = a.goodsBought.GetValueOrDefault(g.goodsID) + 1;
                s.Save();
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_IAP_VERIFY);
            w.Serialize((byte)(verified ? 0 : 1)); // 1 not verified
            w.Serialize(verified ? g.goodsID : 0);
            w.Serialize(verified ? g.itemID : 0);
            w.Serialize((byte)0); // nothing remains to give
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize(verified && pass != null ? Tables.Int(pass, 1) : 0); // the pass and its seconds left
            w.Serialize(verified && pass != null ? Clamp((a.monthlyPasses[Tables.Int(pass, 1)] - DateTime.Now).TotalSeconds) : 0);
            w.Serialize(a != null ? a.cash : 0L);
            w.Serialize((byte)0);
            w.SerializeA(verified ? charge[3] : "not verified"); // ChargeTBL's item id of the product
            w.SerializeA(verified ? "{\"resCode\":0,\"results\":[{\"transactionId\":" + bought["transactionId"] + ",\"result\":0}]}" : "no purchase of the account to credit");
            s.Send(w);
        }

        /// <summary>The account's monthly passes still running (the login's list): pass, seconds left.</summary>
        internal static void WritePasses(PacketWriter w, Account a)
        {
            List<KeyValuePair<int, DateTime>> running = new List<KeyValuePair<int, DateTime>>(a.monthlyPasses).FindAll(p => p.Value > DateTime.Now);
            w.Serialize((byte)running.Count);
            foreach (KeyValuePair<int, DateTime> p in running)
            {
                w.Serialize(p.Key);
                w.Serialize(Clamp((p.Value - DateTime.Now).TotalSeconds));
            }
        }
    }
}
