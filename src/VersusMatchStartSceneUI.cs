/*
 * Holds one slot for the matching screen. Apply creates and fills it, and RefreshTime passes the
 * countdown on, so Apply has to run first, as the start scene's Enter does.
 */
using UnityEngine;

public class VersusMatchStartSceneUI : UIManager
{
	public enum UIType
	{
		VersusMatchingUI,
		
		Max,
	}

	VersusMatchingUI		uiMatching;
		
	public override void Init()
	{
		this.NewBases((int)UIType.Max);
		
		base.Init();
	}
	
	public override void Clear()
	{
		base.Clear();
	}

	public void Apply()
	{
		uiMatching			= this.Active<VersusMatchingUI>  ((int)UIType.VersusMatchingUI,  new UIResc("Versus/VersusMatchingUI"),  null, false, true); 

		if (uiMatching != null)
			uiMatching.Apply();
	}

	public void RefreshTime(float time)
	{
		uiMatching.UpdateTime(time);
	}
}
