/*
 * Keeps roulette state as plain fields and setters: the free-mode flag and timers, the lucky gauge
 * price, the gold spin count, a capped list of recent lucky winners, a bonus reward, the boards
 * and the event data. Derived properties work out whether a spin is free, gold or cash, and
 * compute the gauge maximum and fill rate from table values. The constructor creates the board
 * list and event data, while Initialize creates the winner list and bonus reward, so the winner
 * and bonus methods depend on Initialize.
 */
using UnityEngine;
using System.Collections.Generic;
using Net;

namespace Roulette
{
    public class Reward
    {
        public RewardType type;
        public int itemID;
        public int itemCount;
        public long luckyPrice;

        public bool isLucky
        {
            get { return (0 < luckyPrice) ? true : false; }
        }

        /// <summary>
        /// Only CyclingHit rewards keep the price; all others reset it to 0, so isLucky can be true
        /// only for them.
        /// </summary>
        public void SetCount(long price)
        {
            if (type == RewardType.CyclingHit)  luckyPrice = price;
            else                                luckyPrice = 0;
        }
    }

    public class Winner
    {
        public int luckyIdx;
        public int teamID;
        public long rewardPrice;
        public string name;
    }

    public class BonusReward
    {
        public int itemID;
        public int remainCount;
        public ExpireTimer remainTimer;

        /// <summary>
        /// The item table is looked up on every access.
        /// </summary>
        public ItemTBLData itemData { get { return Manage.Utility.GetItemData(itemID); } }
        public bool isValid { get { return (0 < itemID) ? true : false; } }
        /// <summary>
        /// Reading truncates the timer's total seconds to an int. Writing restarts the timer.
        /// </summary>
        public int remainSec
        {
            get { return (int)remainTimer.totalSeconds; }
            set { remainTimer.Active(value); }
        }

        /// <summary>
        /// Copying through remainSec restarts this timer from the source's seconds rather than
        /// sharing the source's timer.
        /// </summary>
        public void Clone(BonusReward reward)
        {
            itemID = reward.itemID;
            remainCount = reward.remainCount;
            remainSec = reward.remainSec;
        }
    }
}

public class RouletteManager : Singleton<RouletteManager>
{
    public byte btFreeMode;
    public ExpireTimer freeTimer;
    public int freeSec;

    public int luckyIdx;
    public long luckyPrice;
    public int goldCount;

    public ExpireTimer expireTimer;

    /// <summary>
    /// Null until Initialize runs.
    /// </summary>
    public List<Roulette.Winner> lstWinner { get; private set; }
    /// <summary>
    /// The cap is read from the table on every access.
    /// </summary>
    public int winnerMax { get { return LuckyBallDefineTBL.GetData(LuckyBallDefine.Roulette_Lucky_UserList_Count); } }

    public Roulette.BonusReward bonusReward { get; private set; }

    public bool isFreeMode { get { return (0 < btFreeMode) ? true : false; } }
    public bool isGold { get { return IsGold(); } }
    public bool isCash { get { return IsCash(); } }
    public long luckyMax { get { return GetLuckMax(); } }
    public float luckyRate { get { return GetLuckyRate(); } }

    //### 이하 루렛 Goods 상태 값
    public List<Roulette.RouletteData> lstRoulette { get; private set; }
    public int rouletteIndex { get; private set; }
    public byte freeRouletteCount { get; private set; }
    public Roulette.RouletteEventData eventData { get; private set; }

    //골드
    public int goldCountRemain { get { return goldUseMax- goldCount; } }

    public int goldUseMin { get { return 1; } }
    /// <summary>
    /// goldCountRemain is this maximum minus goldCount; with a maximum of 10 and 3 used it is 7.
    /// </summary>
    public int goldUseMax { get { return LuckyBallDefineTBL.GetData(LuckyBallDefine.Roulette_Limit_Gold_Count); } }

    //다이아
    public int diamondUseMin { get { return 1; } }
    public int diamondUseMax { get { return 10; } }

    public ExpireTimer remainTime
    {
        get { return expireTimer; }
    }
    public int eventValue { get; private set; }
    public bool isEventValue
    {
        get { return (0 < eventValue) ? true : false; }
    }


    public RouletteManager()
    {
        lstRoulette = new List<Roulette.RouletteData>();
        eventData = new Roulette.RouletteEventData();
    }

    public void Initialize()
    {
        lstWinner = new List<Roulette.Winner>();
        bonusReward = new Roulette.BonusReward();
    }

    public void Destroy()
    {
        if (lstWinner != null)
            lstWinner.Clear();
    }

    public void Cleanup()
    {
    }

    /// <summary>
    /// After an append brings the count up to winnerMax, the entry with the smallest luckyIdx is
    /// dropped, which may be the new entry. With winnerMax 10, the tenth add leaves 9 entries.
    /// </summary>
    public void AddWinner(Roulette.Winner winner)
    {
        if (lstWinner == null || winner == null)
            return;

        lstWinner.Add(winner);

        if (winnerMax <= lstWinner.Count)
        {
            int min = int.MaxValue;

            for (int i = 0; i < lstWinner.Count; i++)
            {
                // Using <= makes min end at the smallest index. RemoveWinner then removes the
                // first entry with that index.
                if (lstWinner[i].luckyIdx <= min)
                    min = lstWinner[i].luckyIdx;
            }

            RemoveWinner(min);
        }
    }

    public void RemoveWinner(int luckyIdx)
    {
        if (lstWinner == null)
            return;

        // Removing inside the foreach works only because the loop breaks right away.
        foreach (Roulette.Winner value in lstWinner)
        {
            if (value.luckyIdx == luckyIdx)
            {
                lstWinner.Remove(value);
                break;
            }
        }
    }

    public void ActiveTimer()
    {
        freeTimer.Active(freeSec);
    }

    /// <summary>
    /// Gold needs a gold count from 1 to goldUseMax; a count of 0 means the spin is not gold.
    /// </summary>
    private bool IsGold()
    {
        if (isFreeMode)
            return false;
        
        return ((0 < goldCount) && goldCount <= goldUseMax) ? true : false;
    }

    /// <summary>
    /// Cash whenever the spin is neither free nor gold, so exactly one of free, gold and cash
    /// holds.
    /// </summary>
    private bool IsCash()
    {
        if (isFreeMode)
            return false;

        return (!isGold) ? true : false;
    }

    private long GetLuckMax()
    {
        int valueUnit = LuckyBallDefineTBL.GetData(LuckyBallDefine.Roulette_Lucky_Unit);
        int valueCount = LuckyBallDefineTBL.GetData(LuckyBallDefine.Roulette_Lucky_First_Gauge_MaxCost);
        // Both values are widened to long before multiplying so the product does not overflow int.
        return ((long)valueUnit * (long)valueCount);
    }

    /// <summary>
    /// A price of 500 against a maximum of 2000 gives 0.25. The result is 0 when either value is
    /// non-positive, and it is not clamped, so a price above the maximum exceeds 1.
    /// </summary>
    private float GetLuckyRate()
    {
        if (0 < luckyPrice)
        {
            if (0 < luckyMax)
                return ((float)luckyPrice / (float)luckyMax);
        }

        return 0.0f;
    }

    /// <summary>
    /// A different item replaces the whole object with the caller's instance. The same item updates
    /// only remainCount, and only when the current reward is valid; its timer is kept.
    /// </summary>
    public void SetBonusReward(Roulette.BonusReward reward)
    {
        if (reward.itemID != bonusReward.itemID)
            bonusReward = reward;
        else if (bonusReward.isValid)
            bonusReward.remainCount = reward.remainCount;
    }



    public void SetRouletteIndex(int index)
    {
        rouletteIndex = index;
    }

    public void SetFreeRouletteCount(byte btCount)
    {
        freeRouletteCount = btCount;
    }

    public void SetRouletteEventType(Roulette.eEventType eventType)
    {
        if (eventData != null)
            eventData.eventType = eventType;
    }

    /// <summary>
    /// The type value minus one is the index, so only types with value 1 or 2 fit the two-entry
    /// array.
    /// </summary>
    public void SetRouletteEventInfo(Roulette.eType type, float prob)
    {
        if (eventData != null)
            eventData.addProbEventValue[(int)type - 1] = prob;
    }
    
    public void SetFreeRemainTime(int remainSec)
    {
        expireTimer.Active(remainSec);
    }

    public Roulette.RouletteData GetRouletteData(Roulette.eType type)
    {
        foreach (Roulette.RouletteData data in lstRoulette)
        {
            if (data.type == type)
                return data;
        }

        return null;
    }

    public ItemUnitEx GetRouletteItemBySlotIndex(Roulette.eType type, byte slotIndex)
    {
        Roulette.RouletteData data = GetRouletteData(type);
        if (data != null)
        {
            // Slot indices of 8 or more return null.
            if (0 <= slotIndex && slotIndex < data.items.Length)
                return data.items[slotIndex];
        }

        return null;
    }

    public Roulette.eEventType GetRouletteEventType()
    {
        if (eventData != null)
            return eventData.eventType;

        return Roulette.eEventType.NONE;
    }

    public float GetRouletteEventRate(Roulette.eType type)
    {
        return eventData.addProbEventValue[(int)type - 1];
    }

    /// <summary>
    /// An ITEM event is always active. A PROBABILITY event is active only if either extra value is
    /// positive.
    /// </summary>
    public bool IsActiveRouletteEvent()
    {
        switch (eventData.eventType)
        {
            case Roulette.eEventType.ITEM:                  //이벤트 타입이 특정 아이템에 대한 Hit 아이템 설정일 경우일 때
                return true;

            case Roulette.eEventType.PROBABILITY:
                for (int i = 0; i < 2; ++i)
                {
                    if (0.0f < eventData.addProbEventValue[i])
                        return true;
                }
                break;
        }

        return false;
    }
    
    /// <summary>
    /// Checks only the type's probability and ignores the event type, unlike GetEventInfoByType.
    /// </summary>
    public bool IsActiveRouletteEventByType(Roulette.eType type)
    {
        float prob = eventData.addProbEventValue[(int)type - 1];
        if (0.0f < prob)
            return true;

        return false;
    }

    /// <summary>
    /// A probability event takes priority over the free-roulette text. When neither applies,
    /// eventDesc is empty and the result is false.
    /// </summary>
    public bool GetEventInfoByType(Roulette.eType type, out string eventDesc)
    {
        float prob = eventData.addProbEventValue[(int)type - 1];

        if ((eventData.eventType == Roulette.eEventType.PROBABILITY) && (0.0f < prob))
        {
            float value = (prob * 100.0f);
            bool isFloat = false;
            // A non-whole probability keeps one decimal: 1.5 becomes 150, which is not a multiple
            // of 100, so it is shown as 1.5. A probability of 2 becomes 200 and is shown as 2.
            if (value % 100 != 0)
                isFloat = true;

            if (isFloat)
                eventDesc = Manage.Utility.GetStringFormat(942019, prob.ToString("F1"));
            else
                eventDesc = Manage.Utility.GetStringFormat(942019, prob.ToString());

            return true;
        }
        else if (0 < freeRouletteCount)
        {
            eventDesc = Manage.Utility.GetString(942013);
            return true;
        }

        eventDesc = string.Empty;
        return false;
    }
    
    public void SetRouletteEventValue(int eventValue)
    {
        this.eventValue = eventValue;
    }
}
