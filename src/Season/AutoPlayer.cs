namespace Season
{
	/// <summary>
	/// Plays season rounds one after another on its own until told to stop.
	/// </summary>
	public class AutoPlayer
	{
	}

}
