/*
 * Shows one purchasable count/price option in a club list; Setting blanks and disables it, Apply
 * enables it with a slot's sale count and price, and a click reports the stored slot index through
 * onClickItem.
 */
using System;
using UnityEngine;

public class ClubClickListItemUI : UIBase
{
	/// <summary>
	/// Index given to Apply and passed back unchanged in OnClickItem.
	/// </summary>
	int slotIdx = 0;
	int count = 0;
	long cost = 0;

	#region Serialized private fields
	[SerializeField] UIToggle toggle;
	[SerializeField] UIButton button;
	[SerializeField] UILabel label_Count;
	[SerializeField] UILabel label_Cost;
	#endregion

	#region public - Action
	public Action<int> onClickItem;
	#endregion

	#region public methods
	public override void Init()
	{
		base.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// Puts the row into its empty state: toggle off, button disabled, both labels blank.
	/// </summary>
	public void Setting()
	{
		if (null != toggle)
			toggle.Set(false);

		UIUtil.SetButton(button, false, null);
		UIUtil.SetLabel(label_Count, string.Empty);
		UIUtil.SetLabel(label_Cost, string.Empty);
	}

	/// <summary>
	/// data is not checked for null; the price is formatted as money text before going into the
	/// cost string.
	/// </summary>
	public void Apply(int idx, GoodsSlotData data)
	{
		slotIdx = idx;

		UIUtil.SetButton(button, true, null);
		UIUtil.SetLabel(label_Count, Manage.Utility.GetStringFormat(970336, data.saleCount));
		UIUtil.SetLabel(label_Cost,  Manage.Utility.GetStringFormat(970335, Manage.Utility.GetMoneyText(data.salePrice)));
	}
	#endregion

	#region Private - callback
	public void OnClickItem()
	{
		if (onClickItem != null)
			onClickItem(slotIdx);
	}

	public void OnSelectSound()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
	}
	#endregion
}
