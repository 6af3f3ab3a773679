/// <summary>
/// Click callback taking a versus mode and its IVersusMode UI.
/// </summary>
public delegate void dgOnClickRoster(Versus.eModeType eMode, IVersusMode uiVsMode);
