namespace Net
{
	/// <summary>The mode select lobby: each mode's standing as the server reports it.</summary>
	public class GameModeLobbyInfo
	{
		public VersusLobbyInfo versusInfo = new VersusLobbyInfo();
		public HomerunLobbyInfo homerunInfo = new HomerunLobbyInfo();
		public TurnVersusLobbyInfo turnVersusInfo = new TurnVersusLobbyInfo();
		public SurvivalLobbyInfo survivalLobbyInfo = new SurvivalLobbyInfo();
	}
}
