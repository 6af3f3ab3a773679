/// <summary>Row of EquipListTBL: one equipment piece, its grade, set and the stats it adds.</summary>
public class PlayerEquipData
{
	public int uniqueID;
	public int equipType;
	public int grade;
	public int setID;
	public int transcendItemID;
	public string gradeIcon = string.Empty;
	public AddStatData[] addStat = new AddStatData[0];

	public EquipType enum_EquipType { get { return (EquipType)equipType; } }
	/// <summary>
	/// Pitcher equipment is every type from PitcherGoggles up to but not including Max. Batter
	/// equipment runs from Bat up to but not including PitcherGoggles. Both ranges rely on the
	/// EquipType order and cannot overlap, and types below Bat are neither.
	/// </summary>
	public bool isPitcher { get { return (int)EquipType.PitcherGoggles <= equipType && equipType < (int)EquipType.Max; } }
	public bool isBatter { get { return (int)EquipType.Bat <= equipType && equipType < (int)EquipType.PitcherGoggles; } }
	/// <summary>
	/// A setID of 0 or less means the piece is in no set.
	/// </summary>
	public bool isSetEquip { get { return 0 < setID; } }

	public int GetEquipSlot() { return GetEquipSlot(enum_EquipType); }

	/// <summary>Slot 0-5 on the card, in the order of TeamManage.Equip.EquipFilterType; -1 for none.</summary>
	public static int GetEquipSlot(EquipType type)
	{
		switch (type)
		{
			// Batter and pitcher types share slots (both goggles give 0), so a slot number alone
			// does not tell batter gear from pitcher gear.
			case EquipType.BatterGoggles: case EquipType.PitcherGoggles: return 0;
			case EquipType.Bat: case EquipType.PitcherBubblegum: return 1;
			case EquipType.BatterGlove: case EquipType.PitcherNecklace: case EquipType.BatterNecklace: return 2;
			case EquipType.BatterDefGlove: case EquipType.PitcherGlove: return 3;
			case EquipType.BatterGuard: case EquipType.ElbowGuard: case EquipType.AnkleGuard: case EquipType.PitcherRosinbag: return 4;
			case EquipType.BatterSpikes: case EquipType.PitcherSpikes: return 5;
		}
		// Any type not listed, Max included, gets -1.
		return -1;
	}
}
