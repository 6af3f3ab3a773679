/// <summary>
/// Describes one exchange offer, taken from either a table row or a server event entry, with its
/// reward, up to three materials, price, count limit and remaining time. Refresh derives the state:
/// Complete when the limit is reached, otherwise Disable if any configured material is short in the
/// inventory, and Enable if not. If the reward item is missing from ItemTBL, the constructors
/// return early and leave ExchangeUID at 0.
/// </summary>
public class ItemExchangeData
{
	public enum State
	{
		Enable = 0,
		Disable,
		Complete,
	}
	public enum Type
	{
		All = 0,
		PlayerPick = 1,
		StaffPick = 2,
		Item = 3,
		Evnet = 4,
	}
	
	public Type type;
	public State state;
	public int ExchangeUID;
	public int CurrentCount;
	public int ExchangeMax;

	public int RewardItem;
	public int[] MaterialUID = new int[3];
	public int[] MaterailCount = new int[3];

	public int MoneyType;
	public int Money;

	public ExpireTimer RemainTime = new ExpireTimer();
	public int[] InvenID = new int[3];
	public bool isMax = true;

	public ItemExchangeData(ItemExchangeTBLData data)
	{
		var itemdata = ItemTBL.GetData(data.nExchangeItemUID);
		if (itemdata == null)
			return;

		type = (ItemExchangeData.Type)data.nExchangeCategory;
		ExchangeUID = data.nUID;
		RewardItem = data.nExchangeItemUID;

		MoneyType = data.nMoneyType;
		Money = data.nPrice;

		for (int i = 0 ; i < data.nMaterialItemUID.Length ; i++)
		{
			MaterialUID[i] = data.nMaterialItemUID[i];
			MaterailCount[i] = data.nMaterialItemValue[i];
		}
		// The table's maximum (0 no limit): Refresh marks the exchange Complete once it is reached.
		ExchangeMax = data.nMax;
		isMax = (data.nMax > 0) ? true : false;

		Refresh();
	}

	public ItemExchangeData(Net.ExchangeEventItemInfo data)
	{
		var itemdata = ItemTBL.GetData(data.nRewardItem);
		if (itemdata == null)
			return;

		type = Type.Evnet;
		ExchangeUID = data.nSeq;
		RewardItem = data.nRewardItem;
		MoneyType = data.nCostType;
		Money = data.nCost;
		CurrentCount = data.nExchangeCount;
		ExchangeMax = data.nMaxCount;
		RemainTime.Active(data.nRemainSecond);
		for (int i = 0 ; i < data.nMatItemUID.Length ; i++)
		{
			MaterialUID[i] = data.nMatItemUID[i];
			MaterailCount[i] = data.nMatItemCount[i];
		}
		Refresh();
	}

	// 개별 재료 체크
	private bool IsMaterialEnabled(int i)
	{
		// A slot counts as a material only when both its UID and required count are positive;
		// Refresh skips empty slots.
		return (MaterialUID[i] > 0 && MaterailCount[i] > 0) ? true : false;
	}

	private bool IsMaterialExchangeEnabled(int i)
	{
		// Checks only the stack of the item found by GetItemByItemID; if no item is found, the
		// material counts as short.
		var itemdata = Singleton<ItemManager>.Inst.GetItemByItemID(MaterialUID[i]);
		if (itemdata == null)
			return false;
		return (MaterailCount[i] <= itemdata.nStackCount) ? true : false;
	}

	public void UpdateCurrentCount(int count)
	{
		CurrentCount = count;
		Refresh();
	}

	public void Refresh()
	{
		state = State.Enable;

		if (ExchangeMax > 0 && CurrentCount >= ExchangeMax)
		{
			state = State.Complete;
			return;
		}

		for (int i = 0 ; i < MaterialUID.Length ; i++)
		{
			if (IsMaterialEnabled(i) == false)
				continue;
			// Once one material is short, the state stays Disable and later inventory lookups are
			// skipped. Example: needing 5 with a stack of 3 gives Disable.
			if (state == State.Enable)
				state = (IsMaterialExchangeEnabled(i)) ? State.Enable : State.Disable;
		}
	}

	/// <summary>
	/// Orders by descending ExchangeUID, so 12 sorts before 7.
	/// </summary>
	public static int ByID(ItemExchangeData left, ItemExchangeData right)
	{
		if (left.ExchangeUID > right.ExchangeUID) return -1;
		if (left.ExchangeUID < right.ExchangeUID) return 1;
		return 0;
	}
}
