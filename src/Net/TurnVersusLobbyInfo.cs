namespace Net
{
	/// <summary>Turn versus standing in the mode lobby.</summary>
	public class TurnVersusLobbyInfo
	{
		public int nActivePoint;
		public byte btTurnCount;
		public byte isEvent;
		public ExpireTimer expireTime = new ExpireTimer();
	}
}
