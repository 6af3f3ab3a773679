namespace Versus
{
	/// <summary>
	/// Where the rank point stands against the class lines: inside the class, on the promotion
	/// line (challenger) or on the demotion line.
	/// </summary>
	public enum eBalanceType
	{
		Rank = 0,
		Challenger,
		Demotion,
	}
}
