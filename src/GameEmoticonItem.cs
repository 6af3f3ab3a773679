/*
 * One selectable emoticon button in the picker. Apply stores the emoticon ID and sets the
 * thumbnail, and OnClickEvent reports that stored ID through onClickItem. SetOnOff tints the
 * thumbnail to show whether emoticons are enabled.
 */
using UnityEngine;
using System;

public class GameEmoticonItem : UIBase
{
	//==============================================================================================
	// MEMBERS
	//----------------------------------------------------------------------------------------------
	[SerializeField]
	UISprite				sprite_ThumbNail;

	/// <summary>
	/// Assigned by the owning panel. It receives the ID stored by the most recent Apply that had
	/// non-null data.
	/// </summary>
	public Action<int>		onClickItem;

	//==============================================================================================
	// PROPERTIES
	//----------------------------------------------------------------------------------------------
	int	emoticonID	{ get; set;	}

	//==============================================================================================
	// METHODS
	//----------------------------------------------------------------------------------------------
	public void Apply( EmoticonData data )
	{
		if(data == null)
		{
			SetActive(false);
			return;
		}

		SetActive(true);

		// Stored only for non-null data, so a hidden item keeps its previous ID, or 0 if it was
		// never applied.
		emoticonID	= data.ID;

		GameUISetting.ApplyEmoticonThumbnail(sprite_ThumbNail, data.spriteThumbNailName, false);
	}

	public void OnClickEvent()
	{
		if(onClickItem != null)
			onClickItem(emoticonID);
	}

	public void OnClickSound()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
	}

	public void SetOnOff( bool isOn )
	{
		// Color_07 marks the enabled state and Color_04 the disabled one, the same pairing
		// GameEmoticonUI uses for its main icon.
		if(isOn == true)
			UIUtil.SetColor(sprite_ThumbNail, CustomColor.Color_07);
		else
			UIUtil.SetColor(sprite_ThumbNail, CustomColor.Color_04);
	}
}
