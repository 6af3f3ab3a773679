namespace Net
{
	/// <summary>One item exchange offer: the reward, its cost and the three material slots.</summary>
	public class ExchangeEventItemInfo
	{
		public int nSeq;
		public int nRemainSecond;
		public int nRewardItem;
		public int nExchangeCount;
		public int nMaxCount;
		public int nCostType;
		public int nCost;
		public int[] nMatItemUID = new int[3];
		public int[] nMatItemCount = new int[3];
	}
}
