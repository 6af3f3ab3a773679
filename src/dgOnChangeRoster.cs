/// <summary>
/// Callback receiving an int roster number after a roster change.
/// </summary>
public delegate void dgOnChangePlayRoster(int roster);
