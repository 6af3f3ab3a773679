/*
 * Shows the promotion when the app config enables it, then connects to the game server and routes
 * received messages to the protocol handler. The connect result moves the sequence to
 * GameServerLogin or to Error.
 */
using UnityEngine;
using Net;

public class LoginStateServerConnect : LoginState
{
	public LoginStateServerConnect (TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager) : base (stateManager, sceneManager)
	{}
	
	public override void Enter ()
	{
		base.Enter ();
		sceneUI.UpdateStateMsg(Manage.Utility.GetString(999030)); // 게임 서버 접속
		// appConfig is a static set by LoginStateCDNCheck, so that state must have run first.
		if(LoginStateCDNCheck.appConfig.promotion == true)
			ServiceModule.Inst.ShowPromotion();
		ConnectServer();
	}

	public void ConnectServer()
	{
		NetworkManager.Inst.ConnectToServerEx(OnConnectResult, SERVER_TYPE.GSERVER);
		NetworkManager.Inst.CallBackRecv(new NetworkCallBack.OnRecvMessage(protocol.OnRecvMessage));
	}

	public void OnConnectResult(NetworkResult result)
	{
		if(result.bResult)
		{
			Debug.LogWarning("##Network connect success!!");
			sceneUI.UpdateStateMsg(Manage.Utility.GetString(999031)); // % 채널 접속 
			ChangeState(LoginSceneSeq.GameServerLogin, false);
		}
		
		else
		{
			Debug.LogError("##Network connect failed!!");
			ChangeState(LoginSceneSeq.Error, true);
		}
	}
}
