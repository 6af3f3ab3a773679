/*
 * Large frame prefab part whose title and close labels come from serialized fields. Load only
 * copies its parent panel's depth, and OnClose plays the cancel sound before running the owner's
 * delegate.
 */
using UnityEngine;

public class ClubBoxBaseLargeFrameRC : MonoBehaviour
{
	[SerializeField] UILabel				label_Title;
	[SerializeField] UILabel				label_Close;

	public EventDelegate					onClose;

	public void Load()
	{
		SetDepth();
	}

	void SetDepth()
	{
		// Set Depth
		UIPanel panel		=	NGUITools.FindInParents<UIPanel> (transform.parent.gameObject);
		if (null != panel)
		{
			UIPanel panel2	=	gameObject.GetComponent<UIPanel>();
			if (null != panel2)
			{
				panel2.depth	=	panel.depth;
			}
		}
	}

	/// <summary>
	/// The cancel sound plays even when no close delegate is assigned.
	/// </summary>
	public void OnClose()
	{
		AppSound.PlayUISound( UIEffectSound.Cancel, true );
		if ( onClose != null )	onClose.Execute();
	}

	public void SetTitle( int stringID )
	{
		SetTitle( Manage.Utility.GetString( stringID ) );
	}

	public void SetTitle(string title)
	{
		UIUtil.SetLabel( label_Title, title );
	}

	public void SetLabelClose( int stringID )
	{
		SetLabelClose( Manage.Utility.GetString( stringID ) );
	}

	public void SetLabelClose(string title)
	{
		UIUtil.SetLabel( label_Close, title );
	}
}
