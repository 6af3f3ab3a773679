/// <summary>
/// Callback for opening the registration box, with a re-registration flag.
/// </summary>
public delegate void dgAuctionRegistBoxOpen(bool isReregist);
