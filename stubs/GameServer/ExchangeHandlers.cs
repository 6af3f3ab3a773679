// Stand-in for the game server: item exchange (mailbox). ItemExchangeTBL's rows are the client's
// own list; the event exchanges are the table's rows of the event category. An exchange takes the
// materials from the inventory and the money, and mails the item.
using System;
using System.Collections.Generic;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    public static class ExchangeHandlers
    {
        /// <summary>ItemExchangeTBL columns: UID, category, reward, three (material, count), money type, price, max.</summary>
        const int COL_CATEGORY = 1, COL_REWARD = 2, COL_MATERIAL = 3, COL_MONEY = 9, COL_PRICE = 10, COL_MAX = 11;
        const int EVENT_CATEGORY = 4;

        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_ITEM_EXCHANGE_INFO, OnInfo);
            server.On(PROTOCOL_TYPE.R_ITEM_EXCHANGE, OnExchange);
        }

        static int Done(Account a, int uid)
        {
            int n;
            return a != null && a.exchanges.TryGetValue(uid, out n) ? n : 0;
        }

        /// <summary>The event exchanges running (ItemExchangeTBL's event rows) until the week's end.</summary>
        static void OnInfo(ClientSession s, PacketRead r)
        {
            List<string[]> events = Tables.Rows("ItemExchangeTBL").FindAll(x => Tables.Int(x, COL_CATEGORY) == EVENT_CATEGORY);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_ITEM_EXCHANGE_INFO);
            w.Serialize((byte)events.Count);
            foreach (string[] row in events)
            {
                w.Serialize(Tables.Int(row, 0));
                w.Serialize(LobbyInfoHandlers.SecondsToNextMonday());
                w.Serialize(Tables.Int(row, COL_REWARD));
                w.Serialize((short)Done(s.account, Tables.Int(row, 0)));
                w.Serialize((short)Tables.Int(row, COL_MAX));
                w.Serialize((byte)Tables.Int(row, COL_MONEY));
                w.Serialize(Tables.Int(row, COL_PRICE));
                for (int j = 0; j < 3; ++j)
                {
                    w.Serialize(Tables.Int(row, COL_MATERIAL + j * 2));
                    w.Serialize(Tables.Int(row, COL_MATERIAL + j * 2 + 1));
                }
            }
            s.Send(w);
        }

        /// <summary>count exchanges of a row: 1 materials short, 2 money short, 3 over the row's
        /// max, 4 no such exchange.</summary>
        static void OnExchange(ClientSession s, PacketRead r)
        {
            int uid = r.ReadInt32();
            int count = r.ReadInt16();
            for (int i = 0; i < 3; ++i) r.ReadInt32(); // the inventory stacks; the server finds its own
            Account a = s.account;
            string[] row = Tables.Row("ItemExchangeTBL", uid);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_ITEM_EXCHANGE);
            byte result = 0;
            List<Item> stacks = new List<Item>();
            List<int> need = new List<int>();
            if (!LoggedIn(s) || row == null)
            {
                result = 4;
            }
            else if (count <= 0)
            {
                result = 1; // the box found too few materials for one
            }
            else
            {
                for (int j = 0; j < 3; ++j)
                {
                    int item = Tables.Int(row, COL_MATERIAL + j * 2), n = Tables.Int(row, COL_MATERIAL + j * 2 + 1) * count;
                    if (item <= 0 || n <= 0) continue;
                    Item stack = a.items.Find(x => x.itemID == item && x.count >= n);
                    if (stack == null) result = 1;
                    stacks.Add(stack);
                    need.Add(n);
                }
                int max = Tables.Int(row, COL_MAX);
                long price = (long)Tables.Int(row, COL_PRICE) * count;
                int money = Tables.Int(row, COL_MONEY);
                if (result == 0 && max > 0 && Done(a, uid) + count > max) result = 3;
                else if (result == 0 && (money == 0 ? a.point : money == 1 ? a.cash : a.mileage) < price) result = 2;
                if (result == 0)
                {
                    if (money == 0) a.point -= price;
                    else if (money == 1) a.cash -= price;
                    else a.mileage -= price;
                }
            }
            w.Serialize(result);
            if (result != 0)
            {
                s.Send(w);
                return;
            }
            a.exchanges[uid] = Done(a, uid) + count;
            w.Serialize(uid);
            w.Serialize((short)a.exchanges[uid]);
            w.Serialize(Tables.Int(row, COL_REWARD));
            w.Serialize(a.point);
            w.Serialize(a.cash);
            w.Serialize((byte)stacks.Count);
            for (int j = 0; j < stacks.Count; ++j)
            {
                w.Serialize(stacks[j].itemID);
                w.Serialize(need[j]);
                w.Serialize(stacks[j].uniqueID);
                a.UseItem(stacks[j].uniqueID, need[j]);
            }
            s.Send(w);
            MailHandlers.Send(a, ShopHandlers.MAIL_SHOP, Tables.Int(row, COL_REWARD), count, "");
            s.Save();
        }
    }
}
