/*
 * One entry in a search wrap list: holds a value, an optional league and a display name, and
 * recolors its label for centered, unselected or blind states.
 */
using UnityEngine;

public class AuctionDetailSearchListItemUI : UIBase 
{
	//-----------------------------------------------------------------------
	#region Constant & Variables
	//-----------------------------------------------------------------------
	[SerializeField]
	private UILabel label_Name;

	public int value { get; private set; }
	public int league { get; private set; }
	/// <summary>
	/// Hides the inherited object name; SetBlind relabels from this stored value, so an Apply
	/// overload must run first.
	/// </summary>
	public string name { get; private set; }
	#endregion Constant & Variables

	//-----------------------------------------------------------------------
	#region Event
	//-----------------------------------------------------------------------
	public void Apply( int value, string name )
	{
		// This overload leaves league unchanged.
		this.value				= value;
		this.name				= name;

		UIUtil.SetLabel( label_Name, name );
	}	

	public void Apply( int value, int league, string name )
	{
		this.value				= value;
		this.league				= league;
		this.name				= name;

		UIUtil.SetLabel( label_Name, name );
	}

	/// <summary>
	/// Updates only the league; value, name and label stay as they were.
	/// </summary>
	public void RefreshLeague( int leage)
	{
		this.league = leage;
	}

	public void SelectCenter( string name )
	{
		// Shows the name passed in, not the stored one, in Color_20.
		UIUtil.SetLabel( label_Name, name, CustomColor.Color_20 );;
	}

	public void SelectNone( string name )
	{
		UIUtil.SetLabel( label_Name, name, CustomColor.Color_10 );
	}

	public void SetBlind(bool isBlind)
	{
		// Blind entries use Color_04; others get the same Color_10 as SelectNone.
		UIUtil.SetLabel( label_Name, name, (isBlind ? CustomColor.Color_04 : CustomColor.Color_10 ) );
	}
	#endregion Event
}
