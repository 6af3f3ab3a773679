/*
 * Keeps ItemUnit entries in the order they were added, skipping nulls.
 */
using System.Collections.Generic;

/// <summary>A list of ItemUnit rewards or costs.</summary>
public class ItemUnits
{
	public List<ItemUnit> items { get; private set; }
	public ItemUnits(int capacity = 4) { items = new List<ItemUnit>(capacity); }
	public int count { get { return items.Count; } }
	public void Add(ItemUnit item) { if (null != item) items.Add(item); }
	/// <summary>
	/// An out-of-range index gives a new empty unit with itemID 0, so its isValid is false.
	/// </summary>
	public ItemUnit At(int index) { return (0 <= index && index < items.Count) ? items[index] : new ItemUnit(); }
}
