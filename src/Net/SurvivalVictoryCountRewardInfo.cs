/*
 * Collects the items of one survival win-count reward along with its type and step number; only
 * this class's own methods can set these values.
 */
using System.Collections.Generic;

namespace Net
{
	public class SurvivalVictoryCountRewardInfo
	{
		public byte rewardType									{ get; private set; }					// 1: 일반 / 2: 프리미엄
		public byte rewardStepNo								{ get; private set; }					// 1,3,5,8,12,16,22,29,40,51


		public List<ItemUnit> itemUnits							{ get; private set; }

		public SurvivalVictoryCountRewardInfo()
		{
			itemUnits = new List<ItemUnit>();
		}

		public void SetRewardType(bool bPremium)
		{
			// Premium gives 2, and anything else gives 1.
			rewardType = bPremium ? (byte)2 : (byte)1;
		}

		public void SetRewardStepNo(byte stepNo)
		{
			rewardStepNo = stepNo;
		}

		public void Add(int itemID, long itemCount)
		{
			Add(new ItemUnit(itemID, itemCount));
		}

		/// <summary>
		/// Units whose isValid is false are dropped without any notice.
		/// </summary>
		public void Add(ItemUnit unit)
		{
			if(unit.isValid)
			{
				itemUnits.Add(unit);
			}
		}
	}
}
