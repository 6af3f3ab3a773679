/// <summary>
/// UI callback carrying a single bool value.
/// </summary>
public delegate void dgOnUIEventArg3(bool value);
