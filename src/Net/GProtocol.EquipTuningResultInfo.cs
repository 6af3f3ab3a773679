using System.Collections.Generic;

namespace Net
{
	public static partial class GProtocol
	{
		/// <summary>An equipment tuning: the equipment before and after, the stat it drew and the items spent.</summary>
		public class EquipTuningResultInfo
		{
			public EquipBase prevBase;
			public EquipBase currBase;
			public byte tuningType;
			public int statType;
			public int statGrade;
			public List<ItemUnit> useItemIDs = new List<ItemUnit>();

			public void SetStat(int stat, int grade)
			{
				statType = stat;
				statGrade = grade;
				currBase.SetTuningByPlayerAddStat((PlayerAddStat)stat, grade); // the stat the equipment now has (as the login load sets it)
			}

			public void AddUseItemInfo(int itemID, int count) { useItemIDs.Add(new ItemUnit(itemID, count)); }

			public int prevStatType
			{
				get { return HasTuning(prevBase) ? (int)prevBase.tuningAddStat.listStat[0].statType : 0; }
			}

			public int prevStatValue
			{
				get { return HasTuning(prevBase) ? prevBase.tuningAddStat.listStat[0].statValue : 0; }
			}

			static bool HasTuning(EquipBase equip)
			{
				return equip != null && equip.tuningAddStat != null && equip.tuningAddStat.listStat.Count > 0;
			}
		}
	}
}
