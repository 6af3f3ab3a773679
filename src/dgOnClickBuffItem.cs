/// <summary>
/// Click callback taking a buff ID and its active flag.
/// </summary>
public delegate void dgOnClickBuffItem(int buffID, bool bActive);
