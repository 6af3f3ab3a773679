/*
 * Holds the title and close labels of a sliding box and forwards close, action and background
 * clicks to delegates that the owning frame assigns. Load gives this box's panel the depth of the
 * nearest panel above it.
 */
using UnityEngine;
using Manage;

public class ClubSlideBoxBaseFrameRC : MonoBehaviour
{
	[SerializeField]
	private UILabel label_Title;

	[SerializeField]
	private UILabel label_Close;

	public EventDelegate onClose;
	
	public EventDelegate onAction;

	public EventDelegate onBgAction;

	public void Load()
	{
		SetDepth();
	}

	private void SetDepth()
	{
		// The search starts at the parent so that this object's own UIPanel is skipped, which
		// means the box must already be attached under a parent before Load.
		UIPanel panel = NGUITools.FindInParents<UIPanel>( transform.parent.gameObject );
		if( null != panel )
		{
			UIPanel currPanel = gameObject.GetComponent<UIPanel>();
			if( null != currPanel )
			{
				currPanel.depth = panel.depth;
			}
		}
	}

	public void OnClose()
	{
		if ( onClose != null )
			onClose.Execute();
	}
	
	public void OnAction()
	{
		if ( onAction != null )
			onAction.Execute();
	}

	public void OnBgAction()
	{
		if ( onBgAction != null )
			onBgAction.Execute();
	}

	public void SetTitle( int stringID )
	{
		SetTitle( Utility.GetString( stringID ) );
	}
	
	public void SetTitle( string title )
	{
		UIUtil.SetLabel( label_Title, title );
	}

	public void SetLabelClose( int stringID )
	{
		SetLabelClose( Utility.GetString( stringID ) );
	}
	
	public void SetLabelClose( string title )
	{
		UIUtil.SetLabel( label_Close, title );
	}

}
