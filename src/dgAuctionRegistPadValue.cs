/// <summary>
/// Callback passing an int entered on a pad and its RegistPadInfo.Type.
/// </summary>
public delegate void dgAuctionRegistPadValue(int value, RegistPadInfo.Type type);
