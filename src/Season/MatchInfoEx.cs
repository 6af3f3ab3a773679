namespace Season
{
	/// <summary>
	/// A post-season match as the server sends it, with its series and round.
	/// </summary>
	public class MatchInfoEx
	{
		public SeasonSeries seriesType;
		public int roundNumber;
		public int homeTeamID;
		public int awayTeamID;
		public short homeTeamScore;
		public short awayTeamScore;
		public int homePitcherID;
		public int awayPitcherID;

		/// <summary>
		/// Orders by series, then by round, so results are applied in play order.
		/// </summary>
		public static int Compare(MatchInfoEx a, MatchInfoEx b)
		{
			if (a.seriesType != b.seriesType) return ((int)a.seriesType).CompareTo((int)b.seriesType);
			return a.roundNumber.CompareTo(b.roundNumber);
		}
	}
}
