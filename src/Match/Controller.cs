namespace Match
{
	/// <summary>
	/// One input controller of a match; GameController holds one per side.
	/// </summary>
	public class Controller
	{
	}
}
