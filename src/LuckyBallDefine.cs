/// <summary>
/// Settings of the lucky ball (roulette): the columns of LuckyBallDefineTBL in this order.
/// </summary>
public enum LuckyBallDefine
{
    Roulette_NeedCost_GOLD_1,
    Roulette_NeedCost_Cash_1,
    Roulette_Limit_Gold_Count,
    Roulette_Limit_Free_Seconds,
    Roulette_Lucky_Unit,
    Roulette_Lucky_First_Gauge_MaxCost,
    Roulette_Lucky_Second_Gauge_1,
    Roulette_Lucky_Second_Gauge_2,
    Roulette_Lucky_UserList_Count,
}
