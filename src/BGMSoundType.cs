/// <summary>
/// Background music, the play type of the BGM sound group. 1 and 2 are the lobby tracks that
/// AppSound.PlayRandomBGM picks from.
/// </summary>
public enum BGMSoundType
{
	InGameStart = 3,
	InGameInning,
	InGamePlayerChange,
	InGameWin,
	InGameLose,
}
