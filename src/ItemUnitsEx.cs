using System.Collections.Generic;

/// <summary>A list of ItemUnitEx, as opened from a pack.</summary>
public class ItemUnitsEx
{
	public List<ItemUnitEx> items { get; private set; }
	public ItemUnitsEx(int capacity = 4) { items = new List<ItemUnitEx>(capacity); }
	public int count { get { return items.Count; } }
	public void Add(ItemUnitEx item) { if (null != item) items.Add(item); }
	public ItemUnitEx At(int index) { return (0 <= index && index < items.Count) ? items[index] : null; }
}
