/*
 * Represents one sort-order choice in the staff sort box. It stores the order it stands for,
 * reports it when clicked, and on Apply shows its localized label in the selected or default
 * colour. Its overrides only delegate to FrameFilterSortItem.
 */
using UnityEngine;

public class StaffInvenSortItemUI : FrameFilterSortItem
{
	public System.Action<Staff.SortType> onSortType = null;
	/// <summary>
	/// Serialized per item in the prefab; an item left unset defaults to Grade.
	/// </summary>
	[SerializeField]
	Staff.SortType sortType = Staff.SortType.Grade;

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

		if (null != onSortType)
			onSortType(sortType);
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

	public void Apply(Staff.SortType selFilter)
	{
		// Only the item whose order equals the active one is drawn as selected; the rest reset to
		// Default.
		if (selFilter == sortType)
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
		// Only Grade, NewCoach and OldCoach have labels; any other order shows an empty string.
		switch (sortType)
		{
		case Staff.SortType.Grade:
			return Manage.Utility.GetString(929422);
		case Staff.SortType.NewCoach:
			return Manage.Utility.GetString(929424);
		case Staff.SortType.OldCoach:
			return Manage.Utility.GetString(929425);
		}
		return string.Empty;
	}
}
