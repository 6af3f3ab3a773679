/*
 * One position filter button in the inventory filter box. Its filter type is set in the inspector.
 * Apply marks it selected when that type equals the box's current filter and relabels it. A click
 * plays a sound and reports the button's own type through onFilterType.
 */
using UnityEngine;
using System;


/// <summary>
/// TeamManage - 필터 / 정렬 아이템 UI
/// </summary>
public class PlayerInvenFilterItemUI : FrameFilterSortItem
{
	#region Override Variables
	public System.Action<Card.FilterType> onFilterType;
    #endregion

    [SerializeField]
	Card.FilterType filterType;

	#region Override Functions

    // 초기화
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
		
	#endregion
	
	#region Local Functions
	
	public override void OnClickItem()
    {
        AppSound.PlayUISound( UIEffectSound.MenuSelect );

        base.OnClickItem();

        // 콜백이 있다면
        if(null != onFilterType)
            onFilterType( filterType );
    }

    /// <summary>
    /// These colour overrides only defer to FrameFilterSortItem.
    /// </summary>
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

	public void Apply( Card.FilterType selFilter )
    {
		// Every item in the box receives the same selFilter, so only items whose type matches are
		// shown as selected.
		if( selFilter == filterType ) {
			currSelType = SelectType.Select;
		} else {
			currSelType = SelectType.Default;
		}
		UIUtil.SetLabel( label_Name, GetString(), null);
		UIUtil.SetColor( label_Name, GetColorByLabel( currSelType ) );
    }

	string GetString()
	{
		// A filter type other than All, Pitcher or Batter gets an empty label.
		switch(filterType)
		{
		case Card.FilterType.All:
			return Manage.Utility.GetString( 925522 );
		case Card.FilterType.Pitcher:
			return Manage.Utility.GetString( 925523 );
		case Card.FilterType.Batter:
			return Manage.Utility.GetString( 925524 );
		}
		return string.Empty;
	}
    #endregion
}
