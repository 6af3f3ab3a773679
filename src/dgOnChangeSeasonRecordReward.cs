/// <summary>
/// Callback receiving an isReward flag when the record reward view changes.
/// </summary>
public delegate void dgOnChangeReward(bool isReward);
