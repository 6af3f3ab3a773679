/*
 * Holds the result of an equipment transcend. SetEquipBase stores the resulting equipment, and
 * AddDelItemID appends each spent item with its count. The properties derive validity, success and
 * the resulting item id from these fields.
 */
using System.Collections.Generic;

namespace Net
{
	public static partial class GProtocol
	{
		/// <summary>An equipment transcend: the item before, the materials spent and the outcome (1 = success).</summary>
		public class EquipTranscendResultInfo
		{
			public EquipBase eqBase;
			public int orgItemID;
			public byte enchantResult;
			public List<TranscendItemInfo> delItemInfos = new List<TranscendItemInfo>();

			public bool isValid { get { return eqBase != null; } }
			/// <summary>
			/// Only a result byte of exactly 1 counts as success, so 0 and every other value read
			/// as failure.
			/// </summary>
			public bool isSuccess { get { return enchantResult == 1; } }
			public int resultItemID { get { return eqBase != null ? eqBase.itemID : 0; } }

			public void SetEquipBase(EquipBase equip) { eqBase = equip; }

			public void AddDelItemID(int itemID, int count)
			{
				TranscendItemInfo info = new TranscendItemInfo();
				info.itemID = itemID;
				info.count = count;
				delItemInfos.Add(info);
			}
		}
	}
}
