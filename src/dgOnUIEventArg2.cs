/// <summary>
/// UI callback carrying two int values.
/// </summary>
public delegate void dgOnUIEventArg2(int value, int value2);
