namespace Versus
{
	/// <summary>
	/// The columns of a mode's record line.
	/// </summary>
	public enum eModeRecordType
	{
		Rate = 0,
		Win,
		Draw,
		Lose,
		RankPoint,
		PrevRank,
		NowRank,
		MaxSuccessiveCoun,
		NowSuccessiveCount,
	}
}
