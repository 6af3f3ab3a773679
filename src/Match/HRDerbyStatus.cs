namespace Match
{
	/// <summary>
	/// States follow play order, from Waiting to Ending.
	/// </summary>
	public enum HRDerbyStatus
	{
		Waiting,
		Playing,
		Ending
	}
}
