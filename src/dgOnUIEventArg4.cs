/// <summary>
/// UI callback carrying two ints followed by a byte.
/// </summary>
public delegate void dgOnUIEventArg4(int value, int value2, byte value3);
