/*
 * Comparison and selection helpers for lucky-ball roulette data: CompareByType orders by type
 * descending, CompareBySlotNo by slot ascending, and GetBestType picks the highest reward type.
 */
using UnityEngine;

namespace Roulette.App
{
	public static class Utility
	{
		public static int CompareByType(LuckyBallListData left, LuckyBallListData right)
		{
			if (left.type < right.type) return 1;
			if (left.type > right.type) return -1;
			
			return 0;
		}

		public static int CompareBySlotNo(LuckyBallListData left, LuckyBallListData right)
		{
			if (left.slotNo < right.slotNo) return -1;
			if (left.slotNo > right.slotNo) return 1;
			return 0;
		}

		public static RewardType GetBestType(System.Collections.Generic.List<Reward> lst)
		{
			if (null != lst)
			{
				// Hit_1 is the floor, so a null list, an empty one or one holding only lower types
				// yields Hit_1.
				RewardType type = RewardType.Hit_1;
				for (int i = 0; i < lst.Count; i++)
					if (type < lst[i].type) type = lst[i].type;
				return type;
			}
			return RewardType.Hit_1;
		}
	}
}
