/*
 * Moves straight to the sign-in state on entry. The terms-view callback maps view results to
 * states: a failed view goes to Error and a closed view goes to NMSignIn. Opened and rewarded
 * views only log.
 */
using System;
using UnityEngine;

public class PolicyAgreement : LoginState
{
	public PolicyAgreement (TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager) : base (stateManager, sceneManager)
	{}
	
	public override void Enter ()
	{
		base.Enter ();
		
		ChangeState(LoginSceneSeq.NMSignIn
		            , false);
	}

	private void OnShowTermsOfServiceView (DraveLio.UIViewState uiViewState)
	{
		Debug.Log ("[Callback] OnShowTermsOfServiceView : " + uiViewState);

		switch (uiViewState)
		{
			case DraveLio.UIViewState.OPENED : 
			{
				Debug.Log ("TermsOfServiceView is opened.");
				break;
			}
			case DraveLio.UIViewState.FAILED : 
			{
				ChangeState(LoginSceneSeq.Error
				            , true);
				break;
			}
			case DraveLio.UIViewState.CLOSED : 
			{
				ChangeState(LoginSceneSeq.NMSignIn
				            , false);
				break;
			}
			case DraveLio.UIViewState.REWARDED : 
			{
				// 현재 사용하지 않는다. 
				Debug.Log ("Rewarded.");
				break;
			}
		}
	}

	private void Delay(int second)
	{
		// Busy-waits on the calling thread. With second = 3 it spins until DateTime.Now passes a
		// deadline 3 seconds ahead, blocking that thread until then.
		DateTime dt = DateTime.Now.Add(new TimeSpan(0,0,0,second));
		
		while (true)
		{ 
			if(dt <= DateTime.Now) break;
		}
	}

}
