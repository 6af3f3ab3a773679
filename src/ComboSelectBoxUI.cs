/*
 * Shows a popup list of combo items laid out in a grid and reports the chosen item. Apply
 * highlights the selected item, wires each item's click back to this box, then repositions and
 * shows the grid. A click then flows from ComboSelectListItem through OnClick_SelectComboItem to
 * the box's onSelectCombo.
 */
using UnityEngine;
using Manage;

public class ComboSelectBoxUI : UIBase
{
	[SerializeField]
	UIGrid			uiGrid;

	[SerializeField]
	UIBase			prefab_ListItem;
	GameObjectPool	pool_ListItem;

	public			dgOnSelectCombo		onSelectCombo;		


	public override void Init()
	{
		base.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void SetPanelDepth( int depth )
	{
		UIPanel panel = this.gameObject.GetComponent<UIPanel>();
		if( panel != null ) panel.depth = depth;
	}

	public void Apply( byte selectedIndex)
	{
		byte childCount = (byte)uiGrid.transform.childCount;
		
		// 팝업 리스트
		for( byte i = 0; i < childCount; ++i )
		{
			ApplyItem( i, selectedIndex);
		}
		
		RefreshUI();
	}

	void ApplyItem( byte index, byte selectedIndex)
	{
		ComboSelectListItem listItem = uiGrid.GetChild( index ).GetComponent<ComboSelectListItem>();
		if( listItem != null )
		{
			// Items are numbered from 1, so selectedIndex is one-based: with selectedIndex 2 the
			// grid child at index 1 is highlighted, and clicking that child reports 2.
			listItem.Apply( (byte)(index + 1), selectedIndex );
			listItem.onSelectCombo	= OnClick_SelectComboItem;
		}
	}

	void RefreshUI()
	{
		// repositionNow makes the grid lay out its children again on its next update, after which
		// the box is shown.
		if( uiGrid != null ) uiGrid.repositionNow = true;
		SetActive( true );
	}
	
	public void OnClick_SelectComboItem( byte index )
	{
		if( onSelectCombo != null ) onSelectCombo( index );
	}

	public void OnClose()
	{
		SetActive( false );
	}
}

public class ComboSelectListItem : UIBase
{
	public dgOnSelectCombo		onSelectCombo;

	[SerializeField]
	UILabel				label_Name;
	[SerializeField]
	int					NameStringID;


	bool				isSelected	= false;
	byte				currItemIndex = 1;

	public void Apply( byte index, byte selectedIndex)
	{
		currItemIndex = index;
		bool isSelected = false;
		if(selectedIndex == currItemIndex)
		{
			isSelected = true;
		}
		
		SetNameColor( isSelected );
	}

	void SetNameColor( bool isSelected = false )
	{
		Color orgColor = new Color();
		if(isSelected)
		{
			orgColor = (Color)CustomColor.Color_12;
		}
		else
		{
			orgColor = (Color)CustomColor.Color_10;
		}

		label_Name.color = orgColor;
		// The name text is set again from NameStringID on every Apply, together with the selected
		// or unselected color.
		UIUtil.SetLabel(label_Name, Utility.GetString(NameStringID));
	}

	public void OnClick_ComboItem()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0, 0);
		// The reported value is the one-based index given by the last Apply, or 1 if Apply never
		// ran.
		if( onSelectCombo != null ) onSelectCombo( currItemIndex );
	}
}
