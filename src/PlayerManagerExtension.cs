/// <summary>
/// The short forms of PlayerManager calls that the state machines and the derby module use.
/// </summary>
public static class PlayerManagerExtension
{
	/// <summary>Ends the attacker's situation motion: back to no situation, nothing played.</summary>
	public static void SetAtkSituation(this PlayerManager playerMgr, E_PLAYER_POSITION ePosition)
	{
		playerMgr.SetAtkSituation(ePosition, 0, 0, false);
	}

	/// <summary>
	/// Switches the set item effects of the batter and pitcher; ignoreSecret and ignoreLevel
	/// switch them without playing the effect or its end (the derby resets between pitches).
	/// </summary>
	public static void ActiveSetItemEffect(this PlayerManager playerMgr, bool bActive, bool ignoreSecret, bool ignoreLevel)
	{
		playerMgr.ActiveSetItemEffect(bActive, !ignoreSecret, !ignoreLevel && !bActive);
	}
}
