/*
 * In-game announcement and notification kinds; both start with None at 0, so their default values
 * are None.
 */
namespace InGameUI
{
	public enum GameAnnounce
	{
		None,
		PitcherStamina,
		Hold
	}

	public enum GameNotify
	{
		None,
		Skipable,
		Waiting,
		Inputing,
		MatchReady,
		ChangeAi,
		ChangeView,
		ChangeManual,
		AutoRunning,
		AutoThrow,
		ViewGame
	}
}
