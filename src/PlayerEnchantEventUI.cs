/*
 * Shows the active enchant event as text, either formatted from a numeric event value (also stored
 * in eventValue) or as a ready string.
 */
using UnityEngine;


public class PlayerEnchantEventUI : MonoBehaviour 
{
	[SerializeField] private UILabel label_Name;

	public int eventValue { get; private set; }

	public void Setup( int eventValue )
	{
		this.eventValue = eventValue;

		// Passes the value both raw and scaled by 0.01, so 150 gives 150 and 1.5 to the format.
		string name = Manage.Utility.GetStringFormat( 925550, eventValue, eventValue * 0.01 );
		UIUtil.SetLabel( label_Name, name );
	}

	public void Setup( string eventName )
	{
		UIUtil.SetLabel( label_Name, eventName );
	}
}
