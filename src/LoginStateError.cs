/*
 * Shows an error message box chosen by the state that moved here, read from
 * stateMgr.previousState. A PolicyAgreement failure offers only a forced quit. Failures in CDN
 * check, patching, server connect or game-server login offer a retry that reloads the login scene.
 * Any other state shows a formatted fatal error and then quits.
 */
using UnityEngine;
using Net;

public class LoginStateError : LoginState
{
	public LoginStateError (TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager) : base (stateManager, sceneManager)
	{}
	
	public override void Enter ()
	{
		base.Enter ();
		
		Debug.LogError (">>> LoginSeqError :: Enter >>> Error - LoginSceneSeq : " + stateMgr.previousState.ToString());

		switch (stateMgr.previousState)
		{
			case LoginSceneSeq.PolicyAgreement :
			{
				MessageBoxUI.Open(MsgType.Ok,
								new dgMsgInvoke(AppMaster.OnForceQuit),
								NotiType.Alert, 900959, 999016); // 알림 / 서버 종료
				break;
			}
			case LoginSceneSeq.CDNCheck:
			case LoginSceneSeq.PatchResources:
			case LoginSceneSeq.ServerConnect:
			case LoginSceneSeq.GameServerLogin:
			{
				MessageBoxUI.Open(	MsgType.OkCancel,
									new dgMsgInvoke(ReloadScene),
									NotiType.Question, 900959, 999015);//알림 / 게임로그인 실패. 재시도하시겠습니까?
				break;
			}
			default : 
			{
				var errMsg = string.Format(Manage.Utility.GetString(999024), string.Format("Login Sequence Error : {0}", stateMgr.previousState.ToString()));
				
				MessageBoxUI.Open(MsgType.Ok,
				                  new dgMsgInvoke(AppMaster.OnForceQuit),
				                  NotiType.Alert, Manage.Utility.GetString(900958), errMsg); // FATAL ERROR!
				
			}
			break;
			
		}
	}

	public void ReloadScene(MsgID id)
	{
		// Loads the login scene again, whatever MsgID is passed in.
		AppScene.Load(SceneType.LoginScene, true);
	}
}
