namespace TurnVersus
{
	/// <summary>
	/// A turn versus match with its turn state.
	/// </summary>
	public class MatchInfoEx
	{
	}

}
