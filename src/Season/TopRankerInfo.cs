namespace Season
{
	/// <summary>
	/// A player placed on a season record ranking.
	/// </summary>
	public class TopRankerInfo
	{
		public TopRankerInfo(IRecord rec, int rank, bool userTeam)
		{
			record = rec;
			ranking = rank;
			isUserTeam = userTeam;
		}

		public IRecord record { get; private set; }
		public int ranking { get; private set; }
		public bool isUserTeam { get; private set; }
		public int uniqueID { get { return record != null ? record.uID : 0; } }
		public int teamID { get { return record != null ? record.teamID : 0; } }
	}
}
