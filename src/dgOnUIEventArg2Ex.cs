/// <summary>
/// UI callback taking two ints and a dgOnUIEvent refresh callback.
/// </summary>
public delegate void dgOnUIEventArg2Ex(int value, int value2, dgOnUIEvent refresh);
