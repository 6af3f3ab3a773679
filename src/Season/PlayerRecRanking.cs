namespace Season
{
	/// <summary>
	/// Players of the season ordered by each record. The records of every team are gathered in one
	/// record set; the sorting and the top boards are those of the integrated ranking.
	/// </summary>
	public class PlayerRecRanking : IntegrationRecRanking
	{
		public PlayerRecRanking() : base((int)IntegrationRecordSubScene.Type.Season)
		{
		}

		public Integration.Record.ModeRecordInfo records { get; private set; }

		public void Init(int topRanking)
		{
			records = new Integration.Record.ModeRecordInfo((int)IntegrationRecordSubScene.Type.Season, 0, 0, false);
			Init(records, topRanking);
		}

		/// <summary>
		/// The season's records are kept by each team (the record answers of the season load and the
		/// games played): they are gathered into the record set before it is sorted.
		/// </summary>
		public new void RefreshPlayerRecRanking(int userTeamID, bool isForce = false)
		{
			records.Reset();
			foreach (Team team in Singleton<SeasonManager>.Inst.teamMgr.teams)
			{
				foreach (BatterRecord rec in team.recordInfo.batterRecords) records.InsertBatterRecord(rec.Clone(), false);
				foreach (PitcherRecord rec in team.recordInfo.pitcherRecords) records.InsertPitcherRecord(rec.Clone(), false);
			}
			base.RefreshPlayerRecRanking(userTeamID, isForce);
		}
	}
}
