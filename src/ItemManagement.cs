/// <summary>Item tags the match reads from item data.</summary>
public static class ItemManagement
{
	/// <summary>Homerun derby buff kinds (HomerunBuffItemData.buffID).</summary>
	public enum ITEM_TAG
	{
		NONE = 0,
		HOMERUN_DERBY_BUFF_TIME = 1,
		HOMERUN_DERBY_BUFF_SHIELD = 2,
		HOMERUN_DERBY_BUFF_COMBO = 3,
		HOMERUN_DERBY_BUFF_BURNING = 4,
	}
}
