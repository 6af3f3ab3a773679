namespace Season
{
	/// <summary>
	/// Where an unfinished season match stopped: the inning and the score.
	/// </summary>
	public class ResumeInfo
	{
		public int inning { get; private set; }
		public Match.InningType inningType { get; private set; }
		public int awayScore { get; private set; }
		public int homeScore { get; private set; }
		public bool isValid { get { return 0 < inning; } }

		public void SetInning(int inn, Match.InningType type) { inning = inn; inningType = type; }
		public void SetScore(int away, int home) { awayScore = away; homeScore = home; }
		public void Clear() { inning = 0; inningType = default(Match.InningType); awayScore = homeScore = 0; }
	}
}
