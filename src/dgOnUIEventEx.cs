/// <summary>
/// UI callback taking only a dgOnUIEvent to refresh with.
/// </summary>
public delegate void dgOnUIEventEx(dgOnUIEvent refresh);
