/// <summary>
/// Callback receiving the Auction.DefaultInfo of a player to recruit.
/// </summary>
public delegate void dgAuctionRecruitPlayer(Auction.DefaultInfo info);
