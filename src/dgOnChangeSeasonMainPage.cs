/// <summary>
/// Callback taking the selected SeasonMainScene.Page and a forced flag.
/// </summary>
public delegate void dgOnChangePage(SeasonMainScene.Page selPage, bool forced);
