namespace Season
{
	/// <summary>
	/// Rounds and results of the season homerun derby.
	/// </summary>
	public class HRDerbyManager
	{
	}

}
