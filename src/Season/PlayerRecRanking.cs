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
	}
}
