namespace TurnVersus
{
	/// <summary>
	/// A turn versus match loaded with its teams and its result so far.
	/// </summary>
	public class MatchInfoEx
	{
		public uint matchIDx;
		public bool isMatchEnd;
		public Match.TeamInfo awayTeamInfo;
		public Match.TeamInfo homeTeamInfo;
		public Match.GameResult matchResult;
	}
}
