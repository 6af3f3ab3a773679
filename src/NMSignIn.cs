/*
 * Registers the channel sign-in callback before starting the session sign-in. A successful sign-in
 * runs the security module when Config.isSecurity is set and tags crash reports with the player
 * ID, all before the state change. A failed sign-in moves to Error.
 */
using UnityEngine;

/// <summary>
/// Signs in through the DraveLio session and picks the patch or no-patch path.
/// </summary>
public class NMSignIn : LoginState
{
	bool bTutorial = false;

	public NMSignIn (TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager) : base (stateManager, sceneManager)
	{}
	
	public override void Enter ()
	{
		base.Enter ();
		
		// 채널 로그인 Callback Event 등록.
		DraveLio.Session.GetInstance().SetChannelSignInDelegate(OnSetChannelSignIn);

		// 넷마블 SignIn.
		DraveLio.Session.GetInstance().SignIn(OnSignIn);
	}

	private void OnSignIn (DraveLio.Result result)
	{
		// 5. Session 로그인 Callback.
		Debug.Log ("[DraveLio][Callback] OnSignIn : " + result);

		// 6.
		if (result.IsSuccess ())
		{
			// NMSS-SA
			if (Config.isSecurity == true)
			{
				NmssSaUtility._NmssSaRun();
			}

			GGCrashReport.SetUserKey(DraveLio.Session.GetInstance().GetPlayerID());

			if (Config.isPatchMode == true)
			{
				ChangeState(LoginSceneSeq.PatchResources
				            , false);
			}
			else
			{
				ChangeState(LoginSceneSeq.PatchComplete
				            , false);
			}
		}
		else
		{
			ChangeState(LoginSceneSeq.Error
			            , true);
		}
	}

	public override void Execute ()
	{
		base.Execute ();

		// bTutorial is cleared after the call, so OnTutorial runs once each time the flag is set.
		if (bTutorial == true)
		{
			OnTutorial();
			bTutorial = false;
		}
	}

	private void OnTutorial()
	{
		// The tutorial setup runs only when AppData.Initialize returns true. Otherwise nothing
		// happens here and no state change follows.
		if (AppData.Initialize() == true)
		{
			// Tutorial.
			TutorialManager.Inst.init();
			TutorialManager.Inst.isFullBuild = true;
			TutorialManager.Inst.Start(TutorialInfoTBL.TYPE.InGame);
			
			TutorialLoader.Start(
				TutorialManager.Inst.matchDataMgr,
				1,
				true
			);
		}
	}

	// 넷마블 채널 로그인 Callback.
	private void OnSetChannelSignIn(DraveLio.Result result, int channelCode)
	{
		Debug.Log("[DraveLio][Callback] OnSetChannelSignIn : " + result);

		if(result.IsSuccess())
		{
			// A successful channel sign-in only logs the stored channel IDs, and a failure is
			// ignored.
			Debug.LogFormat("[INFO] Facebook Channel ID : {0} / GooglePlus Channel ID : {1}", SocialManager.facebookChannelID, SocialManager.googleChannelID);
		}
	}
}
