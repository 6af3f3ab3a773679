/*
 * Two expup modes: EquipItem is 0 and the default, and CardPack is 1.
 */
namespace EquipUpgrade.Expup
{
	public enum ExpupModeType
	{
		EquipItem,
		CardPack
	}
}
