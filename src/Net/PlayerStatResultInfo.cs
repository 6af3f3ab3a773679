namespace Net
{
	/// <summary>A player card's training stats and points after a stat change or reset.</summary>
	public class PlayerStatResultInfo
	{
		public PlayerBase player;

		public PlayerStatResultInfo(PlayerBase player)
		{
			this.player = player;
		}

		public void AddStat(byte type, byte value)
		{
			player.trainingStatus.Set((PlayerAddStat)type, value);
		}

		public void SetStat(byte type, int value)
		{
			player.trainingStatus.Set((PlayerAddStat)type, value);
		}

		public void SetTrainingPoint(int point)
		{
			player.trainingPoint = point;
		}
	}
}
