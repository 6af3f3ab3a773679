namespace Match
{
	/// <summary>
	/// A homerun derby entrant: his card, his bracket number, whether the user plays him, and
	/// his derby totals (homeruns, longest, points).
	/// </summary>
	public class HRDerbyPlayer
	{
		public PlayerBase	player			{ get; private set; }
		public int			no				{ get; private set; }
		public int			realTeamID		{ get; private set; }
		/// <summary>The team he plays the derby for (his real team).</summary>
		public int			teamID			{ get { return realTeamID != 0 ? realTeamID : (player != null ? player.teamID : 0); } }
		public bool			isUserCtrl		{ get; private set; }
		public int			playerID		{ get { return player != null ? player.uniqueID : 0; } }
		public int			homerunCount	{ get; private set; }
		public int			hitCount		{ get; private set; }
		public float		maxDistance		{ get; private set; }
		public int			totalPoint		{ get; private set; }
		public int			comboCount		{ get; private set; }

		public HRDerbyPlayer() { }

		public HRDerbyPlayer(PlayerBase player, int no, int realTeamID, bool isUserCtrl)
		{
			this.player = player;
			this.no = no;
			this.realTeamID = realTeamID;
			this.isUserCtrl = isUserCtrl;
		}

		/// <summary>A ball put in play: homerun 1 or 0, its distance, the points and the combo flag.</summary>
		public void AddRecord(int homerun, float distance, int point, int combo)
		{
			++hitCount;
			homerunCount += homerun;
			if (distance > maxDistance) maxDistance = distance;
			totalPoint += point;
			comboCount += combo;
		}

		public static implicit operator PlayerBase(HRDerbyPlayer p) { return p != null ? p.player : null; }
	}
}
