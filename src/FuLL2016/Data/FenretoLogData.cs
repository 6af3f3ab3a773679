namespace FuLL2016.Data
{
    /// <summary>
    /// Log ids of the Full2016LogAPI records that name them (the other records write the numbers):
    /// Mission is 7, as GrowMissionClear/Complete write 7/4 and 7/5; the others take ids that no
    /// written number uses. A detail id counts within its log id.
    /// </summary>
    public static class FenretoLogData
    {
        public enum NMLogId { UserLogin = 1, UserPurchase = 2, PlayerData = 4, Mission = 7 }

        public enum NMLogDetailId
        {
            HomerunMode_End = 1, HomerunSeason_End = 2, TuneVersus_Start = 3, TuneVersus_End = 4,            // UserLogin
            Shop_Buy = 1, ItemGet = 2, ItemUse = 3, ItemChange = 4, ItemDelete = 5,                          // UserPurchase
            CardUpgragde = 1, CardLimitBreak = 2,                                                            // PlayerData
            Mission_Play = 1, Mission_Reward = 2, GrowMission_Start = 3,                                     // Mission (Clear 4, Complete 5)
        }
    }
}
