namespace Season
{
	/// <summary>
	/// One player picked for an all-star team, with the team he comes from.
	/// </summary>
	public class AllStarPlayer
	{
		public AllStarPlayer(int uID, int pID, int pos, int order, int tID)
		{
			uniqueID = uID; playerID = pID; position = pos; lineup = order; teamID = tID;
		}

		public int uniqueID { get; private set; }
		public int playerID { get; private set; }
		public int position { get; private set; }
		public int lineup { get; private set; }
		public int teamID { get; private set; }
	}
}
