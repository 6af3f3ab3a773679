/// <summary>
/// Callback setting one PlayerPosition on or off for a search.
/// </summary>
public delegate void dgAuctionSearchPosition(PlayerPosition pos, bool value);
