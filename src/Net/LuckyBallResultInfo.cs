using System.Collections.Generic;

namespace Net
{
	/// <summary>The outcome of a lucky ball draw: prizes won and the jackpot.</summary>
	public class LuckyBallResultInfo
	{
		public int luckyNo;
		public bool isFree;
		public bool isJackpot;
		public long jackpotGold;
		public List<Roulette.Reward> rewardItems = new List<Roulette.Reward>();

		public byte btFree { get { return (byte)(isFree ? 1 : 0); } }
		public byte btJackpot { get { return (byte)(isJackpot ? 1 : 0); } }

		public void Add(Roulette.Reward reward)
		{
			rewardItems.Add(reward);
		}
	}
}
