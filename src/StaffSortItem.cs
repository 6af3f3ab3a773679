/*
 * A selectable sort entry: a click plays the menu sound, runs the base item's click handling and
 * reports this entry's serialized sortType through onClickSort. The owner then calls Apply on
 * every entry with the active sort, which marks the matching entry selected and the others
 * default, and rewrites the label text and color. The press, release and color overrides only
 * defer to the base class.
 */
using UnityEngine;

public class StaffSortItem : FrameFilterSortItem 
{
	public System.Action<Staff.SortType>	onClickSort;

	[SerializeField]
	private	Staff.SortType	sortType;

	#region Init / Clear ================================================================================
	public override void Init()
	{
		base.Init();
	}

	#endregion

	#region OnPress / Release / Click =========================================================	
	public override void OnPressItem()
	{
		base.OnPressItem();
	}

	public override void OnReleaseItem()
	{
		base.OnReleaseItem();
	}

	/// <summary>
	/// The callback fires after the base handling. With no subscriber, the click only updates the
	/// base item.
	/// </summary>
	public override void OnClickItem()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		base.OnClickItem();

		if (onClickSort != null) 
		{
			onClickSort(this.sortType);
		}
	}
	#endregion


	#region Color - Item =========================================================
	protected override void SetColors()
	{
		base.SetColors();
	}

	// Label Color
	protected override UIColor GetColorByLabel(SelectType selType)
	{
		return base.GetColorByLabel(selType);
	}

	// BG Color
	protected override UIColor GetColorBySpriteBG(SelectType selType)
	{
		return base.GetColorBySpriteBG(selType);
	}
	#endregion
	#region Apply =========================================================
	public void Apply(Staff.SortType selSort)
	{
		if(selSort == this.sortType)
		{
			currSelType = SelectType.Select;

			UIUtil.SetLabel(label_Name, GetSortName());
		}
		else
		{
			currSelType = SelectType.Default;

			UIUtil.SetLabel(label_Name, GetSortName());
		}

		UIUtil.SetColor(label_Name, GetColorByLabel(currSelType));
	}

	/// <summary>
	/// Only the three listed sort types have a text ID, and any other sort type gives an empty
	/// label.
	/// </summary>
	private string GetSortName()
	{
		switch (this.sortType) 
		{
		case Staff.SortType.Grade:		// 랭크순
			return Manage.Utility.GetString(929422);

		case Staff.SortType.NewCoach:	            // 최근 고용순
			return Manage.Utility.GetString(929424);
					
		case Staff.SortType.OldCoach:	            // 오래된 고용순
			return Manage.Utility.GetString(929425);
					
		}

		return string.Empty;
	}
	#endregion	
}
