/*
 * Holds every exchange offer keyed by ExchangeUID. Initilize rebuilds the set from the table,
 * Apply adds server event offers, and Get filters and sorts them by type.
 */
using System.Collections.Generic;

public class ItemExchangeManager : Singleton<ItemExchangeManager>
{
	Dictionary<int, ItemExchangeData> datalist = new Dictionary<int, ItemExchangeData>();

	public void Initilize()
	{
		datalist.Clear();
		foreach (var item in ItemExchangeTBL.GetData())
		{
			ItemExchangeData data = new ItemExchangeData(item.Value);
			// An ExchangeUID of 0 means the constructor rejected the row, so it is left out.
			if (data.ExchangeUID == 0)
				continue;
			datalist.Add(data.ExchangeUID, data);
		}
	}

	/// <summary>
	/// ORs together the type values of offers still available and skips expired events; for
	/// example, PlayerPick and a live event give 1 | 4 = 5.
	/// </summary>
	public int ItemMenus()
	{
		int ret = 0;
		foreach (var item in datalist)
		{
			if (item.Value.type == ItemExchangeData.Type.Evnet && item.Value.RemainTime.isExpire == true)
				continue;
			if ((ret & (int)item.Value.type) <= 0)
				ret |= (int)item.Value.type;
		}
		return ret;
	}

	public List<ItemExchangeData> Get(ItemExchangeData.Type t)
	{
		List<ItemExchangeData> list = new List<ItemExchangeData>();
		foreach (var item in datalist)		
		{
			// Only money types 0 and 1 are listed.
			if (item.Value.MoneyType == 0 || item.Value.MoneyType == 1)
			{
				if (item.Value.type == ItemExchangeData.Type.Evnet && item.Value.RemainTime.isExpire == true)
					continue;

				if (t == ItemExchangeData.Type.All)
					list.Add(item.Value);
				else if (t == item.Value.type)
					list.Add(item.Value);
			}
		}
		list.Sort(ItemExchangeData.ByID);
		return list;
	}

	public void Apply(Net.ExchangeEventItemInfo exchanginfo)
	{
		ItemExchangeData data = new ItemExchangeData(exchanginfo);
		// Dictionary.Add throws if an offer with the same ExchangeUID is already held.
		datalist.Add(data.ExchangeUID, data);
	}

	public ItemExchangeData Get(int uid)
	{
		ItemExchangeData data = null;
		datalist.TryGetValue(uid, out data);
		return data;
	}

	public void Refresh()
	{
		foreach(var item in datalist)
		{
			item.Value.Refresh();
		}
	}
}
