/*
 * Represents one selectable filter choice in the staff filter box: it holds the filter type it
 * stands for, plays a sound and reports that type when clicked, and on Apply sets its label text
 * and colour by whether it matches the active filter. The overrides only pass through to
 * FrameFilterSortItem, so look and press handling come from the base class.
 */
using UnityEngine;

public class StaffInvenFilterItemUI : FrameFilterSortItem
{
	public System.Action<Staff.FilterType> onFilterType = null;
	/// <summary>
	/// Serialized so each item in the prefab can be set to a different filter; None is also a
	/// valid, labelled choice.
	/// </summary>
	[SerializeField]
	Staff.FilterType filterType = Staff.FilterType.None;

	public override void Init()
	{
		base.Init();
	}

	public override void OnPressItem()
	{
		base.OnPressItem();
	}

	public override void OnReleaseItem()
	{
		base.OnReleaseItem();
	}

	public override void OnClickItem()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		base.OnClickItem();

		// onFilterType is set by StaffInvenFilterBoxUI; with no listener the click only plays a
		// sound and updates the base item.
		if (null != onFilterType)
			onFilterType(filterType);
	}

	protected override void SetColors()
	{
		base.SetColors();
	}

	protected override UIColor GetColorByLabel(SelectType selType)
	{
		return base.GetColorByLabel(selType);
	}

	protected override UIColor GetColorBySpriteBG(SelectType selType)
	{
		return base.GetColorBySpriteBG(selType);
	}

	public void Apply(Staff.FilterType selFilter)
	{
		// Example: with the active filter Pitcher, only the Pitcher item becomes Select and all
		// others go back to Default.
		if (selFilter == filterType)
		{
			currSelType = SelectType.Select;
		}
		else
		{
			currSelType = SelectType.Default;
		}

		UIUtil.SetLabel(label_Name, GetString(), null);
		UIUtil.SetColor(label_Name, GetColorByLabel(currSelType));
	}

	string GetString()
	{
		// Each filter maps to a string-table ID; a filter type not listed here gets an empty
		// label.
		switch (filterType)
		{
		case Staff.FilterType.None:
			return Manage.Utility.GetString(929417);
		case Staff.FilterType.Manager:
			return Manage.Utility.GetString(929418);
		case Staff.FilterType.Pitcher:
			return Manage.Utility.GetString(929419);
		case Staff.FilterType.Batter:
			return Manage.Utility.GetString(929420);
		case Staff.FilterType.Head:
			return Manage.Utility.GetString(929421);
		}
		return string.Empty;
	}
}
