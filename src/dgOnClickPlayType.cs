/// <summary>
/// Click callback receiving the chosen Match.PlayType.
/// </summary>
public delegate void dgOnClickPlayType(Match.PlayType eType);
