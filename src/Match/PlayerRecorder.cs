namespace Match
{
	/// <summary>
	/// The records of one player: this match (batterRecord/pitcherRecord and the streaks), the
	/// season before the match (SetSeasonRecord) and their sum (RefreshTotalReocrd).
	/// </summary>
	public class PlayerRecorder
	{
		public BatterRecord		batterRecord	{ get; private set; }
		public PitcherRecord	pitcherRecord	{ get; private set; }
		public StreakRecord		streakRecord	{ get; private set; }
		public IRecord			seasonBatter	{ get; private set; }
		public IRecord			seasonPitcher	{ get; private set; }
		public BatterRecord		totalBatter		{ get; private set; }
		public PitcherRecord	totalPitcher	{ get; private set; }
		/// <summary>Season plus this match, as a batter.</summary>
		public BatterRecord		totalRecord		{ get { return totalBatter; } }
		/// <summary>The pitcher the batter faces in the current at bat.</summary>
		public Player			opponentPitcher	{ get; set; }
		/// <summary>1 for the starting pitcher, then 2, 3 ... for each reliever in order.</summary>
		public int				pitcherOrder	{ get; set; }

		readonly int uniqueID, playerID, teamID;

		public PlayerRecorder(PlayerBase player)
		{
			uniqueID = player != null ? player.uniqueID : 0;
			playerID = player != null ? player.playerID : 0;
			teamID = player != null ? player.teamID : 0;
			batterRecord = new BatterRecord(uniqueID, playerID, teamID);
			pitcherRecord = new PitcherRecord(uniqueID, playerID, teamID);
			streakRecord = new StreakRecord(uniqueID, playerID, teamID);
			totalBatter = new BatterRecord(uniqueID, playerID, teamID);
			totalPitcher = new PitcherRecord(uniqueID, playerID, teamID);
		}

		public void Reset()
		{
			batterRecord.Reset();
			pitcherRecord.Reset();
			streakRecord.Reset();
			opponentPitcher = null;
			pitcherOrder = 0;
		}

		public void AddRecord(BatterRecord.Type type, int value = 1) { batterRecord.AddRecord(type, value); }
		public void AddRecord(PitcherRecord.Type type, int value = 1) { pitcherRecord.AddRecord(type, value); }

		public void SetRecord(BatterRecord.Type type, int value) { batterRecord.SetRecord(type, value); }
		/// <summary>add: adds the value to the record instead of replacing it.</summary>
		public void SetRecord(PitcherRecord.Type type, int value, bool add)
		{
			if (add) pitcherRecord.AddRecord(type, value);
			else pitcherRecord.SetRecord(type, value);
		}
		public void SetRecord(PitcherRecord.Type type, int value) { SetRecord(type, value, false); }
		public void SetRecord(StreakRecord.Type type, StreakRecord.Value value) { streakRecord.SetRecord(type, value); }

		public void SetRecord(StreakRecord.Type type, int value)
		{
			StreakRecord.Value v = streakRecord.GetRecord(type);
			v.ongoing = (ushort)value;
			if (v.maximum < v.ongoing) v.maximum = v.ongoing;
			streakRecord.SetRecord(type, v);
		}

		public int GetRecord(BatterRecord.Type type) { return batterRecord.GetRecord(type); }
		public int GetRecord(PitcherRecord.Type type) { return pitcherRecord.GetRecord(type); }
		public StreakRecord.Value GetRecord(StreakRecord.Type type) { return streakRecord.GetRecord(type); }

		/// <summary>Keeps the season record the match starts from (a BatterRecord or PitcherRecord).</summary>
		public void SetSeasonRecord(IRecord record)
		{
			if (record is PitcherRecord) seasonPitcher = record;
			else seasonBatter = record;
			RefreshTotalReocrd();
		}

		/// <summary>Season record plus this match, type by type.</summary>
		public void RefreshTotalReocrd()
		{
			for (int i = 0; i < (int)BatterRecord.Type.RecordMax; ++i)
			{
				int season = (seasonBatter is BatterRecord sb) ? sb.GetRecord((BatterRecord.Type)i) : 0;
				totalBatter.SetRecord((BatterRecord.Type)i, season + batterRecord.GetRecord((BatterRecord.Type)i));
			}
			for (int i = 0; i < pitcherRecord.record.Length; ++i)
			{
				int season = (seasonPitcher is PitcherRecord sp) ? sp.GetRecord((PitcherRecord.Type)i) : 0;
				totalPitcher.SetRecord((PitcherRecord.Type)i, season + pitcherRecord.GetRecord((PitcherRecord.Type)i));
			}
		}
	}
}
