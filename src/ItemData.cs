/// <summary>
/// Holds one inventory item's fields as given to the constructor. The constructor also starts the
/// expiry timer from nExpireTime and sets nInvenSortFilter to one bit per filter group: 1 for
/// packages, 2 for the three random-pack filters, 4 for equipment, 8 for plain items, 0 otherwise.
/// An item is temporary when nItemProperty is above 1, and is expired only when it is temporary,
/// has a nonzero nExpireTime and its timer reports expiry. GetExpireTime picks a localized string
/// by the largest nonzero unit left, so 2 days 5 hours uses the day-and-hour format. It falls back
/// to fixed strings for a run-down timer, an expired item or a permanent one. Clear zeroes most
/// fields but leaves the effect values, nItemProperty and the timer untouched.
/// </summary>
public class ItemData
{
    public enum EquipItemState
    {
        Equip,
        Keep,
        Unused,
        None, Free,
    }
    public int				nUniqueID;
    public int				nItemID;
    public int				nStackCount;
    public int				nItemFilter;
	public int				nItemEffCategory;
	public int				nItemEffValue;
	public bool				isEquip;
	public int				nItemProperty;  //1:영구 2:기간(일단위) 3:기간(선분단위)
	public int				nExpireTime;	//기간 만료 시간
	public int              nEquipSlot = 0;
	
	public ExpireTimer		nExpireTimer;

	public int				nInvenSortFilter = 0;


	
	public ItemData(int uniqueID, int itemID, int stackCount,
									int itemEffCategory, int itemEffValueint,
									int itemFilter, bool bEquip,
									int itemProperty, int expireTime, int slotIndex)
    {
		nUniqueID = uniqueID;
		nItemID = itemID;
		nStackCount = stackCount;

		nItemEffCategory = itemEffCategory;
		nItemEffValue = itemEffValueint;

		nItemFilter = itemFilter;
		isEquip = bEquip;

		nItemProperty = itemProperty;
		nExpireTime = expireTime;
		nEquipSlot = slotIndex;

		nExpireTimer.Active(nExpireTime);


		nInvenSortFilter = 0;
		switch((ITEM_FILTER)nItemFilter)
		{
		case ITEM_FILTER.Package:
			nInvenSortFilter = 1;
			break;
		case ITEM_FILTER.RandomPack:
		case ITEM_FILTER.StaffRandomPack:
		case ITEM_FILTER.EquipRandomPack:
			nInvenSortFilter = 2;
			break;
		case ITEM_FILTER.Equip:
			nInvenSortFilter = 4;
			break;
		case ITEM_FILTER.Item:
			nInvenSortFilter = 8;
			break;
		}
    }

	public bool isTemporary
	{
		get { return (nItemProperty > 1 ? true : false); }
	}

	public Bit32Flag xEquipSlot
	{
		get { return new Bit32Flag((uint)nEquipSlot); }
	}

	public bool isExpire
	{
		get
		{
			return (isTemporary && nExpireTime != 0 && nExpireTimer.isExpire) ? true : false;
		}
	}

	public void Clear()
    {
        nUniqueID	= 0;
        nItemID		= 0;
        nStackCount = 0;
        nItemFilter = 0;
		isEquip		= false;
		nExpireTime = 0;
        nEquipSlot	= 0;

		nInvenSortFilter = 0;
	}

	public string GetExpireTime()
	{
		if(isTemporary)
		{
			if(!isExpire)
			{
				if(nExpireTimer.days > 0)
					return Manage.Utility.GetStringFormat(926203, nExpireTimer.days, nExpireTimer.hours);
				else if(nExpireTimer.hours > 0)
					return Manage.Utility.GetStringFormat(926204, nExpireTimer.hours, nExpireTimer.minutes);
				else if(nExpireTimer.minutes > 0)
					return Manage.Utility.GetStringFormat(926205, nExpireTimer.minutes, nExpireTimer.seconds);
				else if(nExpireTimer.seconds > 0)
					return Manage.Utility.GetStringFormat(926206, nExpireTimer.seconds);
				else
					return Manage.Utility.GetString(926207);
			}
			else
				return Manage.Utility.GetString(926218);
		}
		return Manage.Utility.GetString(926211);
	}
}
