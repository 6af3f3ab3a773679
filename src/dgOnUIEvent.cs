/// <summary>
/// Parameterless void UI callback, which the Ex variants also take as a refresh.
/// </summary>
public delegate void dgOnUIEvent();
