namespace Net
{
	/// <summary>A player card's records, this season's and the totals, for the season, action and simulation modes.</summary>
	public class PlayerRecordInfo
	{
		public PlayerBase player;
		public IRecord seasonRecord;
		public IRecord actionRecord;
		public IRecord simulRecord;
		public IRecord seasonTotalRecord;
		public IRecord actionTotalRecord;
		public IRecord simulTotalRecord;

		public PlayerRecordInfo(PlayerBase player)
		{
			this.player = player;
		}

		public void SetRecord(IRecord season, IRecord action, IRecord simul)
		{
			seasonRecord = season;
			actionRecord = action;
			simulRecord = simul;
		}

		public void SetRecordTotal(IRecord season, IRecord action, IRecord simul)
		{
			seasonTotalRecord = season;
			actionTotalRecord = action;
			simulTotalRecord = simul;
		}
	}
}
