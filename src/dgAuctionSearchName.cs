/// <summary>
/// Callback receiving a name string for an auction search.
/// </summary>
public delegate void dgAuctionSearchName(string name);
