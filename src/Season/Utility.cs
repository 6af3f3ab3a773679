namespace Season
{
	/// <summary>
	/// Season helpers over the season tables.
	/// </summary>
	public static class Utility
	{
	}

}
