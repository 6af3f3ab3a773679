namespace Versus
{
	/// <summary>
	/// Progress of a versus match from team choice to the result screens.
	/// </summary>
	public enum eStatus
	{
		None = 0,
		Team,
		Player,
		Order,
		Lineup,
		EnablePlay,
		MatchStart,
		Playing,
		MatchFinish,
		MatchResult,
		MatchResultEx,
		FriendlyWait,
		FriendlyResult,
		FriendlyResultEx,
		End,
	}
}
