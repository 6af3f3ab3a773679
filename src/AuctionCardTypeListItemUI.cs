/*
 * List entry for one player-kind filter: Apply stores the numeric kind and shows its name, and a
 * click passes that stored number to the handler held in onClickPlayerType.
 */
using UnityEngine;
using System;

public class AuctionCardTypeListItemUI : UIBase 
{
	//-----------------------------------------------------------------------
	#region Constant & Variables
	//-----------------------------------------------------------------------
	[SerializeField]
	private UILabel label_Name;
	[SerializeField]
	private UISprite sprite_BG;

	/// <summary>
	/// Sent on click; the selector gives its first, fixed entry the value 0.
	/// </summary>
	public int value { get; private set; }
	public Action<int> onClickPlayerType;
	#endregion Constant & Variables

	//-----------------------------------------------------------------------
	#region Event
	//-----------------------------------------------------------------------		
	public void Apply( int value, string name )
	{
		this.value				= value;

		UIUtil.SetLabel( label_Name, name );
	}	

	public void OnClickPlayerType()
	{
		if( null != onClickPlayerType )
		{
			onClickPlayerType( value );
		}
	}

	#endregion Event
}
