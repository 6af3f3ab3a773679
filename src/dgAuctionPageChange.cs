/// <summary>
/// Callback receiving the PlayerRecruit.AuctionState of the changed page.
/// </summary>
public delegate void dgAuctionPageChange(PlayerRecruit.AuctionState stat);
