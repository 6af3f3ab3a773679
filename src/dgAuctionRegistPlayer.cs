/// <summary>
/// Callback receiving the Auction.TradeRecordInfo of a player to register.
/// </summary>
public delegate void dgAuctionRegistPlayer(Auction.TradeRecordInfo info);
