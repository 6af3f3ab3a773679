/// <summary>
/// Parameterless click callback that returns a bool to its caller.
/// </summary>
public delegate bool dgOnClickEvent();
