/// <summary>
/// Callback taking a player number and a favorite flag.
/// </summary>
public delegate void dgAuctionFavorite(int playerNo, bool isFavorite);
