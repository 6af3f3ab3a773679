/// <summary>
/// Result codes of a played game as the server sends them in a record byte (an occupy match
/// record's result): lose 0, win 1, draw 2, as the versus result counts number them.
/// </summary>
public static class BallGame
{
	public static class ResultType
	{
		public const int Lose = 0;
		public const int Win = 1;
		public const int Draw = 2;
	}
}
