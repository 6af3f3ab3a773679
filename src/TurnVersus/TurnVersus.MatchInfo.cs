namespace TurnVersus
{
	/// <summary>
	/// A turn versus match in the lobby list: the other team, the inning reached, the score and
	/// the time left for the turn.
	/// </summary>
	public class MatchInfo
	{
		public uint matchIDx;
		public string otherTeamName = string.Empty;
		public int otherTeamID;
		public int countryCode;
		public int inning;
		public Match.InningType inningType;
		public int awayUserIDx;
		public int homeUserIDx;
		public int awayTeamScore;
		public int homeTeamScore;
		public int latestInningScore;
		public double remainTurnTime;
		public Match.InningType pushInningType;

		public bool isMyHome { get; private set; }
		public ExpireTimer turnTimer;

		/// <summary>
		/// Works out the side of the user and starts the turn timer once the fields are read.
		/// </summary>
		public void Adjust()
		{
			isMyHome = homeUserIDx == Singleton<UserBase>.Inst.nUserKey;
			turnTimer = new ExpireTimer();
			turnTimer.Active(remainTurnTime);
		}
	}
}
