namespace Roulette {
    public enum eType
    {
        NONE,
        GOLD,
        CASH,

        /// <summary>
        /// MAX is an alias of CASH, the highest value, so a loop up to and including MAX covers
        /// every type. A new type must move MAX to it.
        /// </summary>
        MAX = CASH
    }

    public enum eEventType
    {
        NONE = 0,
        ITEM,
        PROBABILITY,        // eventProb 값에 따라 확률적으로 이벤트 지급
    }

    public enum RewardType  // RouletteBlock 에 구성되는 Prefab 순서와 동일하게 만들어줘야 한다. 
    {
        /// <summary>
        /// Values start at 1, so the default value 0 of this enum is not a named reward.
        /// </summary>
        Hit_1 = 1,
        Hit_2 = 2,
        Hit_3 = 3,
        Homerun = 4,
        CyclingHit = 5,
    }

    /// <summary>
    /// Both members are fixed numbers, not a running sequence, so adding a member changes neither.
    /// </summary>
    public enum Roulette_ItemSlot 
    {
        WIN_ADD_SLOT = 5,   //보상연출에 사용되는 아이템이 보여지는 슬롯
        MAX = 8,
    }

}
