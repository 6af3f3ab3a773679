/// <summary>
/// Callback taking the re-register flag and the resulting Auction.TradeRecordInfo.
/// </summary>
public delegate void dgAuctionRegistComplete(bool isReregist, Auction.TradeRecordInfo info);
