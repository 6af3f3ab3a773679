/// <summary>
/// Callback taking a PlayerPositionPadKeyUI.KeyType and its on or off value.
/// </summary>
public delegate void dgOnClickPadKey(PlayerPositionPadKeyUI.KeyType keyType, bool value);
