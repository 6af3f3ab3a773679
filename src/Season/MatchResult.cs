namespace Season
{
	/// <summary>
	/// Score and pitchers of a finished season match.
	/// </summary>
	public class MatchResult
	{
		public int awayScore { get; private set; }
		public int homeScore { get; private set; }
		public int awayPitcherUID { get; private set; }
		public int homePitcherUID { get; private set; }
		public int winPitcherUID { get; private set; }
		public int losePitcherUID { get; private set; }
		public bool isValid { get; private set; }

		public void Set(int away, int home, int awayPitcher, int homePitcher, int winPitcher, int losePitcher)
		{
			awayScore = away; homeScore = home;
			awayPitcherUID = awayPitcher; homePitcherUID = homePitcher;
			winPitcherUID = winPitcher; losePitcherUID = losePitcher;
			isValid = true;
		}

		public void Clear()
		{
			awayScore = homeScore = 0;
			awayPitcherUID = homePitcherUID = winPitcherUID = losePitcherUID = 0;
			isValid = false;
		}
	}
}
