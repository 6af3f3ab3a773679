namespace Versus
{
	/// <summary>
	/// What a versus ranking list is ordered by.
	/// </summary>
	public enum eRankType
	{
		RankPoint = 0,
		WinCount,
		MaxSuccessive,

		Max,
	}
}
