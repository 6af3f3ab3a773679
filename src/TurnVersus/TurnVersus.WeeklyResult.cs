using System.Collections.Generic;

namespace TurnVersus
{
	/// <summary>
	/// The closing of a turn versus week: the final active point and records and the rewards.
	/// </summary>
	public class WeeklyResult
	{
		public int weeklyNo;
		public int activePoint;
		public int[] weeklyRecord = new int[(int)WeeklyInfo.RecordType.Max];
		public int rewardGold;
		public List<ItemUnit> rewardItems = new List<ItemUnit>();
	}
}
