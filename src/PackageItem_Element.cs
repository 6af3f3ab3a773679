/*
 * Shows one item, given its id and count, in the linked item slot, with the tooltip off and the
 * AppResc.uiItemIconCMK128 icon prefab.
 */
using UnityEngine;

public class PackageItem_Element : MonoBehaviour 
{
	#region Inspector Variables
	[SerializeField] private Unit.ItemUnitUI	itemUI;
	#endregion

	public void ApplyItem( int id, long count )
	{
		if ( null != itemUI )
		{
			itemUI.SetToolTip( null, false );
			itemUI.SetItemIconPrefab( new UIResc( AppResc.uiItemIconCMK128 ), false );
			itemUI.Apply( new ItemUnit( id, count ), true );
		}
	}
}
