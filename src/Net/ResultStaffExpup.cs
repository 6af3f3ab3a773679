/*
 * Keeps the staff before and after the upgrade plus what was spent, and derives the experience
 * gained from the two snapshots. A missing snapshot counts as 0.
 */
using System.Collections.Generic;

namespace Net
{
	/// <summary>A staff experience upgrade: the staff before and after and the materials and packs spent.</summary>
	public class ResultStaffExpup
	{
		public StaffBase prevBase;
		public StaffBase currBase;
		public List<StaffBase> lstMaterials = new List<StaffBase>();
		public List<ItemUnit> lstCardPacks = new List<ItemUnit>();

		public int prevExp { get { return prevBase != null ? prevBase.exp.current : 0; } }
		public int remainExp { get { return currBase != null ? currBase.exp.current : 0; } }
		/// <summary>
		/// For example, a previous experience of 120 and a current one of 300 give 180.
		/// </summary>
		public int addExp { get { return remainExp - prevExp; } }

		public void AddMaterial(StaffBase staff) { lstMaterials.Add(staff); }

		public void AddCardPack(ItemData item, int usedCount)
		{
			// A null item is skipped, so lstCardPacks can have fewer entries than calls.
			if (item != null)
			{
				lstCardPacks.Add(new ItemUnit(item.nItemID, usedCount));
			}
		}
	}
}
