namespace Versus
{
	/// <summary>
	/// Latest matches of a versus mode.
	/// </summary>
	public class History
	{
	}

}
