namespace Net
{
	public static partial class GProtocol
	{
		/// <summary>A club occupy party match as the log keeps it: where, against whom, which round and the club money left.</summary>
		public class LogOccupyPartyMatchInfo
		{
			public int stadiumAreaNo;
			public int submitStadiumID;
			public int clubKey;
			public int submitTurnCount;
			public int matchClubKey;
			public int matchRound;
			public long remainClubMoney;
		}
	}
}
