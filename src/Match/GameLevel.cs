/*
 * Five difficulty levels numbered from VeryEasy at 0 to VeryHard at 4.
 */
namespace Match
{
	public enum GameLevel
	{
		VeryEasy,
		Easy,
		Normal,
		Hard,
		VeryHard
	}
}
