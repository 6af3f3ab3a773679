/*
 * Holds the result of an equipment experience upgrade. The caller stores the resulting equipment
 * with SetEquipBase and appends the spent item ids and packs. The properties derive validity and
 * remaining experience from that equipment.
 */
using System.Collections.Generic;

namespace Net
{
	public static partial class GProtocol
	{
		/// <summary>An equipment experience upgrade: the materials spent and the experience gained.</summary>
		public class EquipExpUpResultInfo
		{
			public EquipBase eqBase;
			public int rewardExp;
			public List<int> delItemIDs = new List<int>();
			public List<ItemUnit> usedPacks = new List<ItemUnit>();

			public bool isValid { get { return eqBase != null; } }
			/// <summary>
			/// Falls back to 0 while no equipment is set, so it can be read before checking
			/// isValid.
			/// </summary>
			public int remainExp { get { return eqBase != null ? eqBase.exp : 0; } }

			public void SetEquipBase(EquipBase equip) { eqBase = equip; }
			public void AddDelItemID(int itemID) { delItemIDs.Add(itemID); }
			public void AddCardPack(int itemID, int count) { usedPacks.Add(new ItemUnit(itemID, count)); }
		}
	}
}
