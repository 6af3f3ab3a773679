namespace Versus
{
	/// <summary>
	/// Ranking pages of the versus history; tables store them one-based.
	/// </summary>
	public enum eRankKind
	{
		UserRank = 0,
		UserClass,
		MaxSuccessive,
		HomeRun,
		StrikeOut,

		Max,
	}
}
