/// <summary>
/// UI callback taking an int and a dgOnUIEvent refresh callback.
/// </summary>
public delegate void dgOnUIEventArg1Ex(int value, dgOnUIEvent refresh);
