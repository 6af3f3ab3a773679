/// <summary>
/// Record lookups of a team record. TYPE.TOTAL finds a player's record by unique ID alone, with no
/// player ID filter (TeamRecord.Find*Record take 0 as "any").
/// </summary>
public static class GameRecord
{
	public static class TYPE
	{
		public const int TOTAL = 0;
	}
}
