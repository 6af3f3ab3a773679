namespace Season
{
	/// <summary>
	/// One award given to a player at the end of a season.
	/// </summary>
	public class PlayerAwardInfo
	{
		public PlayerAwardInfo(int awardType, int rank, int pID, int tID)
		{
			type = awardType;
			ranking = rank;
			playerID = pID;
			teamID = tID;
		}

		public int type { get; private set; }
		public int ranking { get; private set; }
		public int playerID { get; private set; }
		public int teamID { get; private set; }
	}
}
