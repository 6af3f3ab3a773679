/// <summary>
/// Tracks one experience item stack: how many are owned, how many are queued for training use, the
/// experience each gives, and the inventory unique ID. The setters replace values, while
/// AddItemUseCount adjusts the use count by a delta.
/// </summary>
public class ExpPoint
{
	public int		itemCurCount	{ get; private set; }  //해당 인벤 아이템 갯수
	public int		itemUseCount	{ get; private set; }  //트레이닝에 사용하고 있는 아이템
	public int		expValue		{ get; private set; }
	public int		invenUID		{ get; private set; }

	public ExpPoint()
	{
		expValue = 0;
		invenUID = 0;
		itemCurCount = 0;
		itemUseCount = 0;
	}

	public ExpPoint(int itemCount, int itemUseCount, int exp, int uID)
	{
		itemCurCount = itemCount;
		this.itemUseCount = itemUseCount;
		expValue = exp;
		invenUID = uID;
	}

	public void SetExpValue(int expValue)
	{
		this.expValue = expValue;
	}

	public void SetInvenUID(int uniqueID)
	{
		invenUID = uniqueID;
	}

	public void SetItemCount(int itemCount)
	{
		itemCurCount = itemCount;
	}

	public void SetItemUseCount(int itemUseCount)
	{
		this.itemUseCount = itemUseCount;
	}

	/// <summary>
	/// Negative deltas undo uses, and the count is clamped at 0, so 1 plus -3 gives 0.
	/// </summary>
	public void AddItemUseCount(int itemUseCount)
	{
		this.itemUseCount += itemUseCount;
		if (this.itemUseCount < 0)
		{
			this.itemUseCount = 0;
		}
	}
}
