/// <summary>
/// Bool-returning check of an int value for player search blind types.
/// </summary>
public delegate bool dgOnPlayerSearchBlindTypeCheck(int value);
