namespace Season
{
	/// <summary>
	/// A match of the current round: its info and, when played, its result.
	/// </summary>
	public class MatchPlay
	{
	}

}
