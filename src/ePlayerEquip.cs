/// <summary>
/// Equipment slots of a player card: six, numbered 0-5 as PlayerEquipData.GetEquipSlot gives them.
/// </summary>
public enum ePlayerEquip
{
	e_equip_max = 6,
}
