/// <summary>
/// UI callback carrying a single int value.
/// </summary>
public delegate void dgOnUIEventArg1(int value);
