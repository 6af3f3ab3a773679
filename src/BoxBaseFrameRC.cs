/*
 * Frame prefab part that copies its parent panel's depth on Start and, on close, plays the cancel
 * sound and runs every onClose delegate.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoxBaseFrameRC : MonoBehaviour
{
	public UILabel Title;

	[HideInInspector]
	public List< EventDelegate > onClose = new List< EventDelegate >();
	
	private void Awake()
	{
	}
	
	private void Start()
	{
		UIPanel panel = NGUITools.FindInParents< UIPanel >( transform.parent.gameObject );
		if( panel != null )
			gameObject.GetComponent< UIPanel >().depth = panel.depth;
	}
	
	public void OnClose()
	{
		AppSound.PlayUISound( UIEffectSound.Cancel, true );
		EventDelegate.Execute( onClose );
	}
}
