namespace Match
{
	/// <summary>A settled derby match as the server keeps it (round, entrants, homerun counts).</summary>
	public class HRDerbyRoundResult
	{
		public byte roundNumber;
		public byte homeNoPlayer;
		public byte awayNoPlayer;
		public int homeHRCount;
		public int awayHRCount;

		/// <summary>Earlier rounds first.</summary>
		public static int Compare(HRDerbyRoundResult left, HRDerbyRoundResult right)
		{
			return left.roundNumber.CompareTo(right.roundNumber);
		}
	}
}
