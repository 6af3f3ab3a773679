/// <summary>
/// Enchant types: None is 0, and Type1 to Type5 take 1 to 5.
/// </summary>
public enum eEnchantType
{
	None,
	Type1,
	Type2,
	Type3,
	Type4,
	Type5
}
