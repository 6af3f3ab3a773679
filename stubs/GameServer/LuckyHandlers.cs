// Stand-in for the game server: the lucky ball (one free draw a day, then draws for game money,
// prizes drawn by LuckyBallListTBL's probabilities) (the roulette has no answer ids in the protocol).
using System;
using System.Collections.Generic;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    public static class LuckyHandlers
    {
        const int COL_TYPE = 1, COL_ITEM = 2, COL_COUNT = 3, COL_PROB = 4;

        /// <summary>The jackpot: a share of every paid draw, kept for the server's run.</summary>
        static long jackpot = 100000;
        static int jackpotRound = 1;

        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_LUCKY_INFO, OnInfo);
            server.On(PROTOCOL_TYPE.R_LUCKY_BALL, OnDraw);
            server.On(PROTOCOL_TYPE.N_LUCKY_REFRESH, OnRefresh);
        }

        /// <summary>A value of LuckyBallDefineTBL (one row, its columns in LuckyBallDefine's order).</summary>
        static int Define(LuckyBallDefine d)
        {
            List<string[]> rows = Tables.Rows("LuckyBallDefineTBL");
            return rows.Count > 0 ? Tables.Int(rows[0], (int)d) : 0;
        }

        static int GoldLeft(Account a)
        {
            return Math.Max(0, Define(LuckyBallDefine.Roulette_Limit_Gold_Count) - a.luckyBallCount);
        }

        static void NewDay(Account a)
        {
            if (a.luckyDay.Date != DateTime.Now.Date)
            {
                a.luckyDay = DateTime.Now;
                a.luckyBallCount = 0;
                a.luckyBalls.Clear(); // holds 1 once the day's free draw is used
            }
        }

        static bool FreeLeft(Account a)
        {
            return a.luckyBalls.Count == 0;
        }

        static int SecondsToFree(Account a)
        {
            return FreeLeft(a) ? 0 : Clamp((DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds);
        }

        static void OnInfo(ClientSession s, PacketRead r)
        {
            if (!LoggedIn(s))
            {
                Fail(s, PROTOCOL_TYPE.A_LUCKY_INFO);
                return;
            }
            Account a = s.account;
            NewDay(a);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_LUCKY_INFO);
            w.Serialize((byte)0);
            w.Serialize((byte)(FreeLeft(a) ? 1 : 0));
            w.Serialize((byte)GoldLeft(a));
            w.Serialize(SecondsToFree(a));
            w.Serialize(jackpotRound);
            w.Serialize(jackpot);
            w.Serialize((byte)0); // winners
            w.Serialize(0);       // bonus
            w.Serialize(0);
            w.Serialize(0);
            s.Send(w);
        }

        /// <summary>The screen's poll (E_LUCKY_REFRESH): the jackpot now, after which the client
        /// redraws the top bar's money.</summary>
        static void OnRefresh(ClientSession s, PacketRead r)
        {
            r.ReadInt32(); // the jackpot round the screen shows
            PacketWriter w = s.Packet(PROTOCOL_TYPE.E_LUCKY_REFRESH);
            w.Serialize((byte)0);
            w.Serialize(jackpot);
            w.Serialize(0); // no bonus reward
            w.Serialize(0);
            w.Serialize(0);
            s.Send(w);
        }

        static string[] Draw()
        {
            List<string[]> rows = Tables.Rows("LuckyBallListTBL");
            int total = 0;
            foreach (string[] row in rows) total += Tables.Int(row, COL_PROB);
            int roll = total > 0 ? random.Next(total) : 0;
            foreach (string[] row in rows)
            {
                roll -= Tables.Int(row, COL_PROB);
                if (roll < 0) return row;
            }
            return null;
        }

        static void OnDraw(ClientSession s, PacketRead r)
        {
            bool free = r.ReadByte() != 0;
            bool gold = r.ReadByte() != 0;
            int count = Math.Max(1, (int)r.ReadByte());
            Account a = s.account;
            if (!LoggedIn(s))
            {
                Fail(s, PROTOCOL_TYPE.A_LUCKY_BALL);
                return;
            }
            NewDay(a);
            if (free)
            {
                if (!FreeLeft(a) || count != 1)
                {
                    Fail(s, PROTOCOL_TYPE.A_LUCKY_BALL, 2);
                    return;
                }
                a.luckyBalls.Add(1);
            }
            else if (gold)
            {
                // the day's gold draws used up: it could not be thrown (2); too little gold (1)
                long cost = (long)Define(LuckyBallDefine.Roulette_NeedCost_GOLD_1) * count;
                byte fail = count > GoldLeft(a) ? (byte)2 : !a.Pay(cost) ? (byte)1 : (byte)0;
                if (fail != 0)
                {
                    Fail(s, PROTOCOL_TYPE.A_LUCKY_BALL, fail);
                    return;
                }
                a.luckyBallCount += count;
                jackpot += cost / 10;
            }
            else
            {
                // diamond draws, at their own price
                long cost = (long)Define(LuckyBallDefine.Roulette_NeedCost_Cash_1) * count;
                if (a.cash < cost)
                {
                    Fail(s, PROTOCOL_TYPE.A_LUCKY_BALL, 1);
                    return;
                }
                a.cash -= cost;
            }
            List<string[]> prizes = new List<string[]>();
            for (int i = 0; i < count; ++i)
            {
                string[] row = Draw();
                if (row == null) continue;
                prizes.Add(row);
                int item = Tables.Int(row, COL_ITEM), n = Tables.Int(row, COL_COUNT);
                if (item == ShopHandlers.ITEM_GOLD) a.point += n;
                else if (item == ShopHandlers.ITEM_CASH) a.cash += n;
                else if (item == ShopHandlers.ITEM_MILEAGE) a.mileage += n;
                else MailHandlers.Send(a, ShopHandlers.MAIL_SHOP, item, n, "");
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_LUCKY_BALL);
            w.Serialize((byte)0);
            w.Serialize((byte)prizes.Count);
            w.Serialize((byte)(FreeLeft(a) ? 1 : 0));
            w.Serialize((byte)GoldLeft(a));
            w.Serialize(SecondsToFree(a));
            w.Serialize(jackpot);
            w.Serialize((byte)prizes.Count);
            foreach (string[] row in prizes)
            {
                w.Serialize((byte)Tables.Int(row, COL_TYPE));
                w.Serialize(Tables.Int(row, COL_ITEM));
                w.Serialize(Tables.Int(row, COL_COUNT));
            }
            w.Serialize(0); // bonus item
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize(a.point);
            w.Serialize(a.cash);
            w.Serialize(a.mileage);
            w.Serialize(jackpot);
            s.Answer(w);
        }
    }
}
