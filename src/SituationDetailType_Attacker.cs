/// <summary>
/// Values of the batter's animator parameter nSituationDetailType set by the game (the situation
/// states pick their own values).
/// </summary>
public enum SituationDetailType_Attacker
{
	None = 0,
	HomerunAction,
}
