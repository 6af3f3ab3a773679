/// <summary>
/// Click callback receiving a byte scout kind.
/// </summary>
public delegate void dgOnClickScouter(byte scoutKind);
