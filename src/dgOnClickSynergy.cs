/// <summary>
/// Click callback receiving the clicked SynergyData.
/// </summary>
public delegate void dgOnClickSynergy(SynergyData data);
