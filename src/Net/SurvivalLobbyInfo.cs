namespace Net
{
	/// <summary>Survival standing in the mode lobby. survivalState: 0 not started, 1 running, 2 pass bought or lost.</summary>
	public class SurvivalLobbyInfo
	{
		public byte survivalState;
		public int nWinCount;
		public int nLoseCount;
		public ExpireTimer expireTime = new ExpireTimer();
	}
}
