/// <summary>
/// Click callback receiving the byte index of a player to recruit.
/// </summary>
public delegate void dgOnClickRecruit(byte playerIndex);
