/// <summary>
/// Click callback taking a versus mode, a game rule and an inning type.
/// </summary>
public delegate void dgOnClickRule(Versus.eModeType eMode, Match.GameRule ruleType, Versus.eInningType inningType);
