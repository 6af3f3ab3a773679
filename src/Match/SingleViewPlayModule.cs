namespace Match
{
	/// <summary>
	/// A single match the user only watches: both sides are played by the AI, as in the AI module.
	/// </summary>
	public class SingleViewPlayModule : SingleAIPlayModule
	{
		public override PlayModuleType GetModuleType()
		{
			return PlayModuleType.SingleView;
		}
	}
}
