/*
 * One sort rule button in the inventory sort box. sortType comes from the inspector. Apply
 * highlights the button when sortType equals the box's current sort and rewrites its label. A
 * click plays a sound and reports sortType through onSortType.
 */
using UnityEngine;
using System;


/// <summary>
/// TeamManage - 필터 / 정렬 아이템 UI
/// </summary>
public class PlayerInvenSortItemUI : FrameFilterSortItem
{
	#region Override Variables
    public System.Action<Card.SortType> onSortType;
    #endregion

    [SerializeField]
	Card.SortType sortType;          // 현재 정렬 룰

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
        if(null != onSortType)
            onSortType( sortType );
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

	public void Apply( Card.SortType selFilter )
    {
		// Selection is by equality with the value the box passes to all its items. Only matching
		// buttons end up in the Select state and colour.
		if( selFilter == sortType ) {
			currSelType = SelectType.Select;
		} else {
			currSelType = SelectType.Default;
		}
		UIUtil.SetLabel( label_Name, GetString(), null);
		UIUtil.SetColor( label_Name, GetColorByLabel( currSelType ) );
    }

	string GetString()
	{
		// The string IDs match those FillterOption uses in PlayerEnchantSortUI for the same four
		// rules. Any other sort type yields an empty label.
		switch(sortType)
		{
		case Card.SortType.HighOverall:
			return Manage.Utility.GetString( 925518 );
		case Card.SortType.LowOverall:
			return Manage.Utility.GetString( 925519 );
		case Card.SortType.OldPlayer:
			return Manage.Utility.GetString( 925521 );
		case Card.SortType.NewPlayer:
			return Manage.Utility.GetString( 925520 );
		}
		return string.Empty;
	}
    #endregion
}
