/*
 * Match player states from Disconnect 0 to Intro 7, with Max at 8 as their count.
 */
namespace Match
{
	public enum MatchPlayerStatus
	{
		Disconnect,
		Init,
		Ready,
		Loading,
		Wait,
		Play,
		View,
		Intro,
		Max
	}
}
