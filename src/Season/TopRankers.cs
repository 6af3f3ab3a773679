namespace Season
{
	/// <summary>
	/// The top players of one record kind.
	/// </summary>
	public class TopRankers<T> where T : IRecord
	{
	}

}
