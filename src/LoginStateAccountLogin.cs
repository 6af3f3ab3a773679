/*
 * Sends the game account login request on entry, then polls each frame until the game server
 * reports a login, and then picks once between entering the game and showing channel selection. A
 * first-login marker in PlayerPrefs decides this. While the marker is unset on an iPhone or
 * Android player, a callback is stored on SocialManager, the marker is written, and the channel UI
 * opens. The game is entered when that callback later fires.
 */
using UnityEngine;
using Net;

public class LoginStateAccountLogin : LoginState
{
	/// <summary>
	/// Execute runs every frame, so this flag keeps the login branch to one run per state instance.
	/// </summary>
	bool bFirstExecute = false;

	public LoginStateAccountLogin (TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager) : base (stateManager, sceneManager)
	{}
	
	public override void Enter ()
	{
		base.Enter ();
		sceneUI.UpdateStateMsg(Manage.Utility.GetString(999032)); //캐릭터의 데이타를 불러오고 있습니다
		protocol.OnSend_R_GAMEACCOUNT_LOGIN();
	}

	public override void Execute()
	{
		base.Execute();

		if(Net.GServer.isLogin && bFirstExecute == false)
		{
			bFirstExecute = true;

			if(PlayerPrefs.GetInt(SocialManager.firstLoginKey) != SocialManager.firstLoginValue)
			{
				if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
				{
					SocialManager.onFirstLogin = new EventDelegate.Callback(OnFirstLoginFaceBook);
					PlayerPrefs.SetInt(SocialManager.firstLoginKey, SocialManager.firstLoginValue);
					sceneUI.UpdateSelectChannel();
				}
				
				else if(Application.platform ==  RuntimePlatform.IPhonePlayer)
				{
					SocialManager.onFirstLogin = new EventDelegate.Callback(OnFirstLoginApple);
					PlayerPrefs.SetInt(SocialManager.firstLoginKey, SocialManager.firstLoginValue);
					sceneUI.UpdateSelectChannel();
				}
				
				else
				{
					sceneUI.UpdateEnterGame();
				}
			}
			
			else
			{
				sceneUI.UpdateEnterGame();
			}
		}	
	}

	void OnFirstLoginFaceBook()
	{
		// Execute writes the marker before it opens the channel UI, so this check passes when the
		// callback comes from that path.
		if(PlayerPrefs.GetInt(SocialManager.firstLoginKey) == SocialManager.firstLoginValue)
		{
			sceneUI.UpdateEnterGame();
		}
	}

	void OnFirstLoginApple()
	{
		if(null == sceneUI)
			return;
		if(PlayerPrefs.GetInt(SocialManager.firstLoginKey) == SocialManager.firstLoginValue)
		{
			sceneUI.UpdateEnterGame();
		}
	}
}
