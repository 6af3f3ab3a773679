/// <summary>
/// Callback receiving the selected int roster number.
/// </summary>
public delegate void dgOnSelectRoster(int roster);
