namespace Season
{
	/// <summary>
	/// One team of a post-season series and its wins in the series.
	/// </summary>
	public class SeriesTeam
	{
		public SeriesTeam(Team t)
		{
			team = t;
		}

		public Team team { get; private set; }
		public int teamID { get { return team != null ? team.teamID : 0; } }
		public bool isUserTeam { get { return team != null && team.isUserTeam; } }
		public int winCount { get; private set; }
		public int loseCount { get; private set; }
		public int drawCount { get; private set; }

		public void Clear() { winCount = loseCount = drawCount = 0; }
		public void AddWin() { ++winCount; }
		public void AddLose() { ++loseCount; }
		public void AddDraw() { ++drawCount; }
	}
}
