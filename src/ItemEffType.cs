/// <summary>
/// Item effect categories (ItemData.nItemEffCategory) gathered by ItemManager.GatherItemByEffCategory.
/// </summary>
public enum ItemEffType
{
	Exp = 3,
}
