namespace Net
{
	/// <summary>Versus standing in the mode lobby: ranks and rank points per mode, a match in play, events.</summary>
	public class VersusLobbyInfo
	{
		public int actionRanking;
		public int simulRanking;
		public int nActionRankPoint;
		public int nSimulRankPoint;
		public byte btPlaying;
		public byte btModeType;
		public byte isActionEvent;
		public byte isSimulEvent;

		public bool isPlaying { get { return btPlaying > 0; } }
		public Versus.eModeType modeType { get { return (Versus.eModeType)btModeType; } }
		public ExpireTimer expireTime = new ExpireTimer();
	}
}
