namespace Season
{
	/// <summary>
	/// The in-match missions of a season match and the combo reward they build up.
	/// </summary>
	public class MatchMission
	{
	}

}
