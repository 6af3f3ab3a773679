namespace Match
{
	/// <summary>
	/// The records of one match: each team's records and the pitchers of the decision.
	/// </summary>
	public class GameData
	{
		public TeamRecorder	awayTeam		{ get; protected set; }
		public TeamRecorder	homeTeam		{ get; protected set; }
		public int			winPitcherUID	{ get; protected set; }
		public int			losePitcherUID	{ get; protected set; }
		public int			savePitcherUID	{ get; protected set; }
	}
}
