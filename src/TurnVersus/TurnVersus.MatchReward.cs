namespace TurnVersus
{
	/// <summary>
	/// What an inning of a turn versus match brought: the active point added and the new sum, the
	/// event ratio and the hitting, pitching and point rewards.
	/// </summary>
	public class MatchReward
	{
		public uint matchIDx;
		public bool isMatchEnd;
		public int addActivePoint;
		public int sumActivePoint;
		public float eventRatio;
		public int hitReward { get; private set; }
		public int pitchingReward { get; private set; }
		public int pointReward { get; private set; }

		public void SetReward(int hit, int pitching, int point)
		{
			hitReward = hit;
			pitchingReward = pitching;
			pointReward = point;
		}
	}
}
