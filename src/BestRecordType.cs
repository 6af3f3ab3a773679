/// <summary>
/// Kinds of a season team's best records, numbered as the server sends their index.
/// </summary>
public enum BestRecordType
{
	Win = 0,
	Lose,
	Draw,
	WinRate,
	Runs,
	Hit,
	Homerun,
	Steal,
	HitRate,
	PRuns,
	PStrikeOut,
	PHitRate,
	WHIP,
	BST,
}
