/*
 * One filter entry, where year 0 is the all-years entry. Apply stores the year, marks the entry
 * selected when it equals the current filter and sets label text and colour; a click plays a sound
 * and reports yearNo through onFilter. The other overrides only pass through to the base class.
 */
using UnityEngine;

public class SynergyFilterItemUI : FrameFilterSortItem
{
	public dgOnUIEventArg1 onFilter;
	public int yearNo;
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
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0f, 0f);
		base.OnClickItem();
		if (this.onFilter != null)
		{
			this.onFilter(this.yearNo);
		}
	}

	protected override void SetColors()
	{
		base.SetColors();
	}

	protected override UIColor GetColorByLabel(FrameFilterSortItem.SelectType selType)
	{
		return base.GetColorByLabel(selType);
	}

	protected override UIColor GetColorBySpriteBG(FrameFilterSortItem.SelectType selType)
	{
		return base.GetColorBySpriteBG(selType);
	}

	public void Apply(int _yearNo, int _curFilter)
	{
		this.yearNo = _yearNo;
		// With curFilter 0, only the all-years entry is marked selected.
		if (this.yearNo == _curFilter)
		{
			this.currSelType = FrameFilterSortItem.SelectType.Select;
		}
		else
		{
			this.currSelType = FrameFilterSortItem.SelectType.Default;
		}
		UIUtil.SetLabel(this.label_Name, this.GetFilterName(), null);
		UIUtil.SetColor(this.label_Name, this.GetColorByLabel(this.currSelType));
	}

	private string GetFilterName()
	{
		// Any non-zero value is shown as the number itself; 0 shows a localized string.
		if (this.yearNo != 0)
		{
			return this.yearNo.ToString();
		}
		return Manage.Utility.GetString(925426);
	}
}
