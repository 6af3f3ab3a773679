/// <summary>
/// Parameterless callback that returns a bool for advancing to the next step.
/// </summary>
public delegate bool dgOnNextEvent();
