// Callers outside the network layer name it without the namespace.
global using GoodsBuyData = Net.GoodsBuyData;

using System;
using System.Collections.Generic;

namespace Net
{
    /// <summary>
    /// Reply of a shop purchase: the goods bought, the balances left and the item it gave.
    /// </summary>
    public class GoodsBuyData
    {
        public byte refreshMoney;
        public int goodsID;
        public byte slotIndex;
        public long remainPoint;
        public long remainCash;
        public long remainMileage;
        public long remainClubGold;
        public int changeClubGold;
        public int itemInvenUID;
        public int itemUID;
        public int itemCount;
        public int expireTime;

        /// <summary>Balances are taken from this reply only when the server set the refresh flag.</summary>
        /// <summary>Club gold the purchase spent (a negative change) or gave (a positive one).</summary>
        public int useClubMoney { get { return changeClubGold < 0 ? -changeClubGold : 0; } }
        public int rewardClubMoney { get { return 0 < changeClubGold ? changeClubGold : 0; } }

        public bool isRefreshMoney { get { return refreshMoney != 0; } }
    }
}
