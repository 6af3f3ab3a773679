using UnityEngine;
/// <summary>One card of the reward pick: face down until opened with its item.</summary>
public class MatchRewardPickSlotUI : UIBase
{
	[SerializeField] UILabel label_Item;

	public int slotIndex { get; private set; }
	public ItemUnit item { get; private set; }
	public bool isPicked { get; private set; }
	public bool isOpen { get; private set; }
	System.Action<int> onPick;

	public void Init(int index, System.Action<int> onPick)
	{
		base.Init();
		slotIndex = index;
		this.onPick = onPick;
		isOpen = isPicked = false;
	}

	public void OnClick()
	{
		if (!isOpen && onPick != null) onPick(slotIndex);
	}

	public void Open(ItemUnit pickItem, bool picked)
	{
		item = pickItem;
		isPicked = picked;
		isOpen = true;
		SetLabel(label_Item, pickItem != null ? Manage.Utility.GetItemName(pickItem, true) : "");
		SetActive(true);
	}

	public void Open(ItemUnit deco) { Open(deco, false); }

	/// <summary>Face down again for the pick: its item no longer shows and a tap picks it.</summary>
	public void Hide()
	{
		isOpen = false;
		SetLabel(label_Item, "");
	}
}
