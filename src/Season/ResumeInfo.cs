namespace Season
{
	/// <summary>
	/// A match that was left unfinished and can be resumed.
	/// </summary>
	public class ResumeInfo
	{
	}

}
