/// <summary>
/// Inventory filter bits; the inventory keeps a mask of them and toggles one with XOR.
/// </summary>
public enum ITEM_FILTER_TYPE
{
	Package = 1 << 0,
	RandomPack = 1 << 1,
	Equip = 1 << 2,
	Item = 1 << 3,
}
