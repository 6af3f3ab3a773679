/// <summary>
/// Item effect categories (ItemData.nItemEffCategory) gathered by ItemManager.GatherItemByEffCategory.
/// </summary>
public enum ItemEffType
{
	/// <summary>Player experience items (ItemTBL category after the ITEM_EFFECT_CATEGORY values); the effect value is the exp one gives.</summary>
	Exp = 36,
}
