namespace Versus
{
	/// <summary>
	/// One of the latest matches of a versus mode: the opponent, the score, the result and the
	/// rank point it brought.
	/// </summary>
	public class MatchPoint
	{
		public int vsTeamID;
		public string vsTeamName = string.Empty;
		public byte vsTeamNational;
		public short homeScore;
		public short awayScore;
		public byte result;
		public int rankPoint;
		public byte matchType;
	}
}
