/*
 * Collects the user's unexpired uniform items and sorts them for display. ItemSort gives each item
 * a rank by equip slot and breaks ties by expire time, ascending, then by stack count, descending.
 * GetEquipItemState maps the slot and the expiry to None, Free or Equip.
 */
using System.Collections.Generic;

namespace Manage.App
{
	static class Uniform
	{
		struct ItemSort
		{
			private ItemData data;
			public int order;
			public ItemSort(ItemData data)
			{
				this.data = data;
				order = 0;
				switch ((UniformBuffData.SlotType)data.nEquipSlot)
				{
					case UniformBuffData.SlotType.All: order = 1; break;
					case UniformBuffData.SlotType.A:   order = 2; break;
					case UniformBuffData.SlotType.B:   order = 3; break;
					// Unequipped items rank after the equipped ones: those with an expire time
					// rank 4, and those without one rank 5.
					default: order = (data.nExpireTime != 0.0f) ? 4 : 5; break;
				}
			}

			//< default comparer
			public static int Compare(ItemData left, ItemData right)
			{
				return CompareEx(new ItemSort(left), new ItemSort(right));
			}

			//< default comparer
			public static int CompareEx(ItemSort left, ItemSort right)
			{
				if (left.order > right.order) return 1;
				if (left.order < right.order) return -1;

				if (left.expireTime > right.expireTime) return 1;
				if (left.expireTime < right.expireTime) return -1;

				// Larger stacks sort first, the reverse of the other keys.
				if (left.stackCount < right.stackCount) return 1;
				if (left.stackCount > right.stackCount) return -1;

				return 0;
			}

			public int expireTime { get { return data.nExpireTime; } }
			public int stackCount { get { return data.nStackCount; } }
		}

		public static ItemData.EquipItemState GetEquipItemState(ItemData data)
		{
			if (data.nEquipSlot == (int)UniformBuffData.SlotType.None)
			{
				return (data.nExpireTime == 0) ? ItemData.EquipItemState.None : ItemData.EquipItemState.Free;
			}
			return ItemData.EquipItemState.Equip;
		}

		public static bool GatherUniformItems(ref List<ItemData> lstItems)
		{
			// The ref list is created when null and cleared otherwise, so a caller can reuse one
			// list across calls.
			if (null == lstItems) lstItems = new List<ItemData>(8);
			lstItems.Clear();
			
			List<ItemData> lstSource;
			if (Singleton<ItemManager>.Inst.GatherItemByEffCategory((int)ITEM_EFFECT_CATEGORY.Unifrm, out lstSource) == true)
			{
				foreach (ItemData data in lstSource)
				{
					if (data.isExpire == false)
						lstItems.Add(data);
				}
			}
			
			if (1 < lstItems.Count)
				lstItems.Sort(ItemSort.Compare);

			return (0 < lstItems.Count);
		}
	}
}
