namespace Auction
{
    /// <summary>
    /// Tabs of the auction record list; the value is the record type of the rows it lists
    /// (TradeRecordInfo.RECORDTYPE_RECRUIT for bought, RECORDTYPE_REGIST for put on sale).
    /// </summary>
    public enum ListTabType
    {
        TabBuyHistory = TradeRecordInfo.RECORDTYPE_RECRUIT,
        TabRegistState = TradeRecordInfo.RECORDTYPE_REGIST,
    }
}
