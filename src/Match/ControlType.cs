/*
 * Who controls a side: Player 0, AI 1 or Server 2, with Max 3 counting them.
 */
namespace Match
{
	public enum ControlType
	{
		Player,
		AI,
		Server,
		Max
	}
}
