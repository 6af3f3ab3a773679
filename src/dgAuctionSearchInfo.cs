/// <summary>
/// Callback receiving Auction.SearchInfo criteria for an auction search.
/// </summary>
public delegate void dgAuctionSearchInfo(Auction.SearchInfo info);
