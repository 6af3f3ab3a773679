/// <summary>
/// Callback receiving the byte index of the chosen combo entry.
/// </summary>
public delegate void dgOnSelectCombo(byte index);
