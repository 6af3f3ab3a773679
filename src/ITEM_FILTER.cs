/// <summary>Item table column itemFilter: the goods group an item belongs to.</summary>
public enum ITEM_FILTER
{
	None = 0,
	GameMoney,
	Cash,
	Mileage,
	Item,
	Equip,
	Package,
	RandomPack,
	EquipRandomPack,
	StaffRandomPack,
}
