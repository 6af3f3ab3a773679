/*
 * Draws one selectable overall option entry holding an index and its label text. Press and release
 * swap the sprite and label colors, and selecting the entry reports its index through
 * onSelectOption.
 */
using UnityEngine;

public class ShopOverallSelectItemUI : UIBase 
{
	public System.Action<int>		onSelectOption;

	#region Inspector Variable
    [SerializeField]
    private UILabel label_Option;
    [SerializeField]
    private UISprite sprite_Option;
	#endregion

	private bool		isSelected	= false;
	private int			index		= 0;
	private string		text		= string.Empty;

    public int INDEX { get { return index; } }
    public string TEXT { get { return text; } }

	/// <summary>
	/// Only the label changes here; the colors stay as they are until press or release.
	/// </summary>
	public void Apply( int index, string text )
	{
		this.index = index;
		this.text = text;
		UIUtil.SetLabel( label_Option, text );
	}

	public void OnSelectOverall()
	{
		if ( null != onSelectOption )
		{
			onSelectOption( index );
		}

		isSelected = true;
	}

	public void OnPressAction()
	{
		OnSelectOption( true );
	}

	public void OnReleaseAction()
	{
		OnSelectOption( false );
	}

	/// <summary>
	/// The true case uses CustomColor.Color_07 for the sprite and Color_20 for the label. The false
	/// case uses Color_05 for the sprite and a fixed grey-blue for the label.
	/// </summary>
	public void OnSelectOption( bool isActive )
	{
        sprite_Option.color = isActive ? (Color)CustomColor.Color_07 : (Color)CustomColor.Color_05;
        label_Option.color = (Color)(isActive ? CustomColor.Color_20 : new UIColor(130f / 255f, 135f / 255f, 153f / 255f));
	}
}
