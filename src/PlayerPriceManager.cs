/*
 * Caches player card prices keyed by player ID and enchant, each entry with an expiry timer. Add
 * inserts an entry or refreshes it in place, and Get returns 0 for unknown keys. Checking prunes
 * the caller's request list down to keys whose cached price is missing or expired, running Clean
 * first once the cache holds 500 entries. Clean drops expired entries and empties the whole cache
 * if 500 or more remain.
 */
using System.Collections;
using System.Collections.Generic;
using Manage;

public struct PriceKey
{
	public int playerID;
	public int enchant;
	public byte breakValue;

	public PriceKey(int playerID, int enchant, byte breakValue)
	{
		this.playerID = playerID;
		this.enchant = enchant;
		this.breakValue = breakValue;
	}

	public void Set(int playerID, int enchant, byte breakValue)
	{
		this.playerID = playerID;
		this.enchant = enchant;
		this.breakValue = breakValue;
	}
}

public class PlayerPrice
{
	public int playerID;
	public int enchant;
	public byte breakValue;
	public long price;
	public ExpireTimer expireTimer = new ExpireTimer();

	public PlayerPrice(int playerID, int enchant, byte breakValue, long price, int remainSec)
	{
		Set(playerID, enchant, breakValue, price, remainSec);
	}

	public void Set(int playerID, int enchant, byte breakValue, long price, int remainSec)
	{
		this.playerID = playerID;
		this.enchant = enchant;
		this.breakValue = breakValue;
		this.price = price;
		expireTimer.Active(remainSec);
	}

	/// <summary>
	/// Copies another price's fields and restarts this timer from that price's remaining seconds.
	/// </summary>
	public void Set(PlayerPrice price)
	{
		Set(price.playerID, price.enchant, price.breakValue, price.price, price.expireTimer.seconds);
	}
}

public class PlayerPriceManager : Singleton<PlayerPriceManager>
{
	public Dictionary<PriceKey, PlayerPrice> dicPrices = new Dictionary<PriceKey, PlayerPrice>(new PriceComparer());

	/// <summary>
	/// Keys compare by playerID and enchant only, so two keys differing only in breakValue share
	/// one entry. The XOR hash can collide, for example (5,3) and (6,0) both hash from 6, but
	/// Equals still tells them apart.
	/// </summary>
	public class PriceComparer : IEqualityComparer<PriceKey>
	{
		bool IEqualityComparer<PriceKey>.Equals(PriceKey lhs, PriceKey rhs)
		{
			return (lhs.playerID == rhs.playerID && lhs.enchant == rhs.enchant) ? true : false;
		}
		int IEqualityComparer<PriceKey>.GetHashCode(PriceKey obj)
		{
			return (obj.playerID ^ obj.enchant).GetHashCode();
		}
	}

	/// <summary>
	/// Uses each item's CardUID as the player ID with breakValue 0, and returns null when data or
	/// its card list is null.
	/// </summary>
	public static List<PriceKey> MakeKeyList(CollectionData data)
	{
		if (null == data)
		{
			return null;
		}

		List<CollectionListItemData> list = data.GetCardInfo();
		if (null == list)
		{
			return null;
		}

		var keys = new List<PriceKey>(list.Count);

		for (int i = 0; i < list.Count; ++i)
		{
			keys.Add(new PriceKey(list[i].CardUID, list[i].CardEnchantValue, 0));
		}

		return keys;
	}

	int cleanCount { get { return 500; } }

	public void Add(PlayerPrice priceInfo)
	{
		var key = new PriceKey(priceInfo.playerID, priceInfo.enchant, priceInfo.breakValue);

		if (false == dicPrices.ContainsKey(key))
		{
			dicPrices.Add(key, priceInfo);
		}
		else
		{
			dicPrices[key].Set(priceInfo);
		}
	}

	public long Get(PriceKey key)
	{
		if (dicPrices.Count <= 0) return 0;
		if (false == dicPrices.ContainsKey(key)) return 0;

		return dicPrices[key].price;
	}

	public long Get(int playerID, byte enchant, byte breakValue)
	{
		return Get(new PriceKey(playerID, enchant, breakValue));
	}

	public void Clean()
	{
		var cleanList = new List<PriceKey>();

		// Expired keys are gathered first and removed afterward, because removing from a
		// Dictionary while enumerating it throws.
		Dictionary<PriceKey, PlayerPrice>.Enumerator em = dicPrices.GetEnumerator();
		while (em.MoveNext())
		{
			KeyValuePair<PriceKey, PlayerPrice> item = em.Current;
			if (item.Value.expireTimer.isExpire)
			{
				cleanList.Add(item.Key);
			}
		}

		for (int i = 0; i < cleanList.Count; ++i)
		{
			dicPrices.Remove(cleanList[i]);
		}

		if (cleanCount <= dicPrices.Count)
		{
			Clear();
		}
	}

	public void Clear()
	{
		dicPrices.Clear();
	}

	/// <summary>
	/// 검사 후 lstReq에 남은 키는 유효하지 않는 선수이므로 검색을 요청해야한다.
	/// </summary>
	public bool Checking(ref List<PriceKey> lstReq)
	{
		if (cleanCount <= dicPrices.Count)
		{
			Clean();
		}

		if (null != lstReq)
		{
			// Walks backward so RemoveAt does not shift entries not yet visited. The method
			// returns true when nothing is left to request, including when the list is null.
			for (int i = lstReq.Count - 1; i >= 0; --i)
			{
				if (dicPrices.ContainsKey(lstReq[i]) && false == dicPrices[lstReq[i]].expireTimer.isExpire)
				{
					lstReq.RemoveAt(i);
				}
			}
		}

		return null == lstReq || 0 >= lstReq.Count ? true : false;
	}
}
