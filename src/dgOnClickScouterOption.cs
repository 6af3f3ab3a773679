/// <summary>
/// Click callback taking a scouter option type and its byte state.
/// </summary>
public delegate void dgOnClickScouterOption(SCOUTER_OPTION_TYPE type, byte optionState);
