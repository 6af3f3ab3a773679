/*
 * Match modes from None 0 to Editor 7, with Max at 8, one past the last mode.
 */
namespace Match
{
	public enum GameMode
	{
		None,
		Season,
		Versus,
		TurnVersus,
		Tutorial,
		HomerunMode,
		ClubOccupy,
		Editor,
		Max
	}
}
