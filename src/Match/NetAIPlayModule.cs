namespace Match
{
	/// <summary>
	/// A versus simulation in the match room: run as NetViewPlayModule runs a match it does not
	/// control (both sides by the AI), and reported as the AI module, so the game counts it an AI
	/// game (GameManager.isAIGame: the simulation panels show, and a watcher's chat goes to them).
	/// </summary>
	public class NetAIPlayModule : NetViewPlayModule
	{
		public override PlayModuleType GetModuleType()
		{
			return PlayModuleType.NetworkAI;
		}
	}
}
