namespace VersusMode
{
	/// <summary>
	/// A versus sub-scene that redraws itself when versus info arrives.
	/// </summary>
	public interface IRefresh
	{
		void Refresh();
	}
}
