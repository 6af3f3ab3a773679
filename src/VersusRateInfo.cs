/// <summary>
/// Record of a versus mode: the season point before and now, the rank records of this season
/// and the last, and the win, draw, lose and streak counts.
/// </summary>
public class VersusRateInfo
{
	/// <summary>
	/// Rank record of one season.
	/// </summary>
	public class RankRecord
	{
		public int userRank;
		public int successive;
		public int homerun;
		public int strikeOut;
		/// <summary>The rank before the last match: the user rank of the record it was copied to.</summary>
		public int prevRank { get { return null != before ? before.userRank : 0; } }
		internal RankRecord before;
	}

	public int currSeasonPrevPoint;
	public int currSeasonCurrPoint;
	public RankRecord currRankRecord = new RankRecord();
	public RankRecord prevRankRecord = new RankRecord();

	public VersusRateInfo() { currRankRecord.before = prevRankRecord; }

	public int nWinCount;
	public int nDrawCount;
	public int nLoseCount;
	public int nNowSuccessiveCount;
	public int nMaxSuccessiveCount;
	public int nBatterHomerunCount;
	public int nPitcherStrikeOutCount;

	public int currRankUser { get { return currRankRecord.userRank; } }
	public int prevRankUser { get { return prevRankRecord.userRank; } }
	public int nMatchTotalCount { get { return nWinCount + nDrawCount + nLoseCount; } }

	/// <summary>
	/// Wins over wins and losses; draws are left out.
	/// </summary>
	public float winRate
	{
		get { int n = nWinCount + nLoseCount; return (n <= 0) ? 0f : (float)nWinCount / n; }
	}

	/// <summary>
	/// The point of the season start is kept before a new point comes in.
	/// </summary>
	public void SetPoint(int point)
	{
		currSeasonPrevPoint = currSeasonCurrPoint;
		currSeasonCurrPoint = point;
	}
}
