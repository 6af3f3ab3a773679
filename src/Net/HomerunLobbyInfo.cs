namespace Net
{
	/// <summary>Homerun mode standing in the mode lobby.</summary>
	public class HomerunLobbyInfo
	{
		public int nRank;
		public int nPoint;
		public byte isEvent;
		public ExpireTimer expireTime = new ExpireTimer();
	}
}
