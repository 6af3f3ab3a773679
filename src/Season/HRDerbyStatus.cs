namespace Season
{
	/// <summary>
	/// Progress of the season homerun derby.
	/// </summary>
	public enum HRDerbyStatus
	{
		None = 0,
		Ready,
		Playing,
		Finish,
		Result,
	}
}
