/// <summary>
/// One line of a hall of fame ranking: the record kind, the team, its record and its rank and
/// rank change. A reward line (no team, no rank) carries its rank as the second value.
/// </summary>
public class HallofFameRankingData
{
	public HallofFameRankingData(int recordType, int rankChange, int teamNo, string teamName, long record, int gmCount, int rank, int country)
	{
		this.type = recordType;
		this.rankChange = rankChange;
		this.teamNo = teamNo;
		this.teamName = teamName;
		this.record = record;
		this.gmCount = gmCount;
		this.rank = (rank == StaticFunc.INVALID_INDEX && string.IsNullOrEmpty(teamName)) ? rankChange : rank;
		this.country = country;
	}

	public int type { get; private set; }
	public int rankChange { get; private set; }
	public int teamNo { get; private set; }
	public string teamName { get; private set; }
	public long record { get; private set; }
	public int gmCount { get; private set; }
	public int rank { get; private set; }
	public int country { get; private set; }

	/// <summary>
	/// The weekly reward of the rank, from the reward table of the record kind.
	/// </summary>
	public int reward { get { return (0 < rank) ? HOFWeeklyResultRewardTBL.GetReward(type, rank) : 0; } }
}
