/*
 * Gathers what opening several mails at once produced: the opened mail uids, the players, equips,
 * staff and items they gave, the money gained and the balances left. The Add methods append to
 * lists that start empty, while the Set methods overwrite earlier values, so a second call keeps
 * only its own amounts.
 */
using System.Collections.Generic;

namespace Net
{
	/// <summary>Mails opened at once: their uids, what they gave and the balances after.</summary>
	public class MailOpenInfo
	{
		public List<int> openMailUIDs = new List<int>();
		public ItemUnitsEx ShowobtainItems = new ItemUnitsEx();
		public List<PlayerBase> obtainPlayers = new List<PlayerBase>();
		public List<EquipBase> obtainEquips = new List<EquipBase>();
		public List<StaffBase> obtainStaffs = new List<StaffBase>();
		public List<ItemUnit> obtainItems = new List<ItemUnit>();
		public long obtainPoint;
		public long obtainCash;
		public long obtainMileage;
		public long remainPoint;
		public long remainCash;
		public long remainMileage;
		public int invenItemCount;

		public void AddOpenMailUID(int mailUID) { openMailUIDs.Add(mailUID); }
		/// <summary>
		/// Each call adds a new unit, even for an item id already listed, so repeats are kept as
		/// separate entries.
		/// </summary>
		public void AddObtainItem(int itemID, long count) { obtainItems.Add(new ItemUnit(itemID, count)); }
		public void AddObtainPlayer(PlayerBase player) { obtainPlayers.Add(player); }
		public void AddObtainEquip(EquipBase equip) { obtainEquips.Add(equip); }
		public void AddObtainStaff(StaffBase staff) { obtainStaffs.Add(staff); }
		public void SetInvenItemCount(int count) { invenItemCount = count; }

		public void SetObtainMoney(long point, long cash, long mileage)
		{
			obtainPoint = point;
			obtainCash = cash;
			obtainMileage = mileage;
		}

		/// <summary>
		/// Holds the balances after opening, whereas SetObtainMoney holds only the amounts gained.
		/// </summary>
		public void SetRamainMoney(long point, long cash, long mileage)
		{
			remainPoint = point;
			remainCash = cash;
			remainMileage = mileage;
		}
	}
}
