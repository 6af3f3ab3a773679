using System.Collections.Generic;

namespace Net
{
	/// <summary>Equipment put on or taken off a player card: the card wears (or loses) it in its slot.</summary>
	public class PlayerEquipResultInfo
	{
		public PlayerBase player;
		public int equipType;
		public EquipBase eqBase;
		public List<int> lstUnequipItemID;

		public PlayerEquipResultInfo(PlayerBase player)
		{
			this.player = player;
		}

		public void OnEquip(int type, EquipBase equip)
		{
			equipType = type;
			eqBase = equip;
			if (player != null) player.OnEquip(equip);
		}

		public void UnEquip(int type, int itemID)
		{
			if (lstUnequipItemID == null)
			{
				lstUnequipItemID = new List<int>();
			}
			lstUnequipItemID.Add(itemID);
			if (player != null) player.OnUnEquip((EquipType)type);
		}
	}
}
