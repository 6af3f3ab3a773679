/*
 * Displays one received emoticon. Apply hides the view when the data is null. Otherwise it fills
 * the emoticon sprite and the background sprite from the data, rebuilds the optional sprite
 * animation, and then shows the view.
 */
using UnityEngine;

public class GameEmoticon : UIBase
{
	//==============================================================================================
	// MEMBERS
	//----------------------------------------------------------------------------------------------
	[SerializeField]
	UISprite				sprite_Emoticon;

	[SerializeField]
	UISprite				sprite_BG;

	[SerializeField]
	UISpriteAnimationEx		ani;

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

		GameUISetting.ApplyEmoticon(sprite_Emoticon, data.atlasEmoticonName, false);

		GameUISetting.ApplyEmoticonBG(sprite_BG, data.spriteEmoticonBG, false);

		// The animation is optional. It is rebuilt only after both sprites have been applied, and
		// only when one is assigned.
		if(ani != null)
			ani.RebuildSpriteList();

		SetActive(true);
	}
}
