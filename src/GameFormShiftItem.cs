/*
 * Shows one selectable formation entry in a list. SetFormation fills the icon, name and auto
 * marker from the formation data, and SetSelected and SetAuto recolor the entry. OnClickItem
 * passes the stored formID to the onClickItem callback. A null formation hides the entry and sets
 * formID to -1, which OnClickItem treats as nothing to report.
 */
using UnityEngine;

public class GameFormShiftItem : UIBase
{
	/// <summary>
	/// Group ID of the shown formation: 0 after SetDefault, and -1 when SetFormation received null.
	/// </summary>
	public int formID				{ get; private set; }
	public System.Action<int> onClickItem { get; set; }

	[SerializeField] private UIToggleEx toggle_Object;
	[SerializeField] private UISprite sprite_Icon;
	[SerializeField] private UILabel label_FormName;

	[SerializeField] private GameObject object_Auto;
	[SerializeField] private UISprite sprite_AutoBG;

	/// <summary>
	/// Resets to a blank entry: ID 0, auto marker hidden, the name taken from a fixed string-table
	/// ID, and not selected. The entry stays visible, and ID 0 still passes OnClickItem's -1 check.
	/// </summary>
	public void SetDefault()
	{
		formID = 0;

		if ( object_Auto != null )
		{
			UIUtil.SetActive(object_Auto, false);
		}
		if ( label_FormName != null )
		{
			UIUtil.SetLabel(label_FormName, 910069);
		}

		SetSelected(false);
	}

	public void SetFormation(FormationData formData, AutoFormationData autoFormData, bool bAuto)
	{
		if ( formData == null )
		{
			formID = -1;
			SetActive(false);
			return;
		}

		formID = formData.group_ID;
		SetActive(true);

		// Every refill starts unselected; selecting it is left to the caller.
		SetSelected(false);

		if ( sprite_Icon != null )
		{
			UIUtil.SetSprite(sprite_Icon, formData.mapIcon);
		}
		if ( label_FormName != null )
		{
			UIUtil.SetLabel(label_FormName, Manage.Utility.GetString(formData.formNameID));
		}
		if ( object_Auto != null )
		{
			// The marker shows only when auto data exists and flags its icon, while bAuto
			// separately colors the background in SetAuto.
			UIUtil.SetActive(object_Auto, ( autoFormData != null && autoFormData.isAutoIcon == true ) ? true : false);
		}

		SetAuto(bAuto);
	}

	public void SetSelected(bool bSelect)
	{
		if( toggle_Object != null )
		{
			toggle_Object.Set(bSelect, true);
		}
		if ( label_FormName != null )
		{
			UIUtil.SetColor(label_FormName, (bSelect == true) ? CustomColor.Color_07 : CustomColor.Color_08);
		}
	}

	public void SetAuto(bool bAuto)
	{
		if ( sprite_AutoBG != null )
		{
			UIUtil.SetColor(sprite_AutoBG, bAuto ? CustomColor.Color_15 : CustomColor.Color_03);
		}
	}

	public void OnClickItem()
	{
		// -1 marks an entry hidden by a null formation, so clicks on it are ignored.
		if ( formID == -1 )
		{
			return;
		}

		if ( onClickItem != null )
		{
			onClickItem(formID);

			return;
		}
	}
}
