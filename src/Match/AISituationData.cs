namespace Match
{
	/// <summary>
	/// A game situation of the AI situation table: score trend and margin, runners, outs and
	/// count (-1 = any).
	/// </summary>
	public class AISituationData
	{
		public AISituationTBL.ScoreType	scoreType;
		public int						scoreUnitMin;
		public int						scoreUnitMax;
		public BaseRunnerState			runnerState;
		public int						outCount;
		public int						strikeCount;
		public int						ballCount;
	}
}
