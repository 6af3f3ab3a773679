/*
 * Routes network messages for the team-creation scene. Initialize binds to a TeamCreateScene,
 * resets login and load-count state, and installs OnRecvMessage as the receive callback until
 * Destroy restores GlobalProtocol.OnRecvMessage. Name-check and team-create answers are handled
 * here. Game, card and item load messages go to the global handler, and once the login flag is set
 * the app moves to the main menu. Sends go through Net.GProtocol or through a packet built here
 * for R_TEAM_CREATE2.
 */
using System;
using Net;
using Manager;

public class TeamCreateSceneProtocol : IProtocol
{
	private static NetworkCallBack.OnRecvMessage onRecvMessageCache;

	private TeamCreateSceneUI sceneUI
	{
		get
		{
			return this.scene.sceneUI;
		}
	}

	private TeamCreateSceneManager sceneMgr
	{
		get
		{
			return this.scene.sceneMgr;
		}
	}

	private TeamCreateScene scene
	{
		get;
		set;
	}

	private DataGlobalProtocol globalProtocol
	{
		get
		{
			return Singleton<DataGlobalProtocol>.Inst;
		}
	}

	private NetworkManager netMgr
	{
		get
		{
			return Singleton<NetworkManager>.Inst;
		}
	}

	public bool Initialize(IScene obj)
	{
		// Returns false when obj is not a TeamCreateScene, so in that case the receive callback is
		// never registered.
		this.scene = ((obj is TeamCreateScene) ? ((TeamCreateScene)((object)obj)) : null);
		if (null == this.scene)
		{
			UnityEngine.Debug.LogError("[PROTOCOL] teamcreate scene object failed!");
			return false;
		}
		// Resets the login state and load counter before this scene's receive callback is
		// installed.
		Net.GServer.OnLogin(false);
		Net.GServer.OnLoadDataCount(0);
		this.netMgr.CallBackRecv(new NetworkCallBack.OnRecvMessage(this.OnRecvMessage));
		return true;
	}

	public void Destroy()
	{
		this.scene = null;
		this.netMgr.CallBackRecv(new NetworkCallBack.OnRecvMessage(GlobalProtocol.OnRecvMessage));
	}

	public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{
		switch (pType)
		{
		case PROTOCOL_TYPE.A_TEAMNAME_CHECK:
			this.OnRecv_A_TEAMNAME_CHECK(reader);
			break;
		case PROTOCOL_TYPE.A_TEAM_CREATE:
			this.OnRecv_A_TEAM_CREATE(reader);
			break;
		// GlobalProtocol still processes every load message first. Only when isLogin is true
		// afterwards does this code init the previous exchange, send the create-team and login
		// logs, clear field notify and load the main menu.
		case PROTOCOL_TYPE.E_LOAD_GAMEINFO:
		case PROTOCOL_TYPE.E_LOAD_CARDINFO:
		case PROTOCOL_TYPE.E_LOAD_ITEMINFO:
			GlobalProtocol.OnRecvMessage(pType, reader);
			if (Net.GServer.isLogin)
			{
				Singleton<UserBase>.Inst.InitPrevExchange();
				Log.LogSystem.OnSend_CreateTeam_Log();
				Log.LogSystem.OnSend_Login_Log();
				Singleton<ClubManager>.Inst.isFieldNotify = false;
				AppScene.Load(SceneType.MainMenuScene, false);
			}
			break;
		default:
			GlobalProtocol.OnRecvMessage(pType, reader);
			break;
		}
	}

	/// <summary>
	/// Returns 1 when Packet.Lock refuses, -1 when the send fails, and 0 once the packet is sent.
	/// Team, nation and tutorial values are written as single bytes, so only 0–255 survive
	/// unchanged. For example, teamNo 300 is sent as 44.
	/// </summary>
	public int OnSend_R_TEAM_CREATE2(string teamName, int teamNo, int nationNo, int BatterUID, int PitcherUID, int tutorial)
	{
		if (!Packet.Lock(PROTOCOL_TYPE.R_TEAM_CREATE))
		{
			return 1;
		}
		WaitingUI.Active(true, true, null);
		PacketWriter packetWriter = this.netMgr.PacketEx(PROTOCOL_TYPE.R_TEAM_CREATE2, PACKET_ENCRYPT_TYPE.pET_AES);
		packetWriter.Serialize(teamName);
		packetWriter.Serialize((byte)teamNo);
		packetWriter.Serialize((byte)nationNo);
		packetWriter.Serialize(BatterUID);
		packetWriter.Serialize(PitcherUID);
		packetWriter.Serialize((byte)tutorial);
		return (!packetWriter.SendPacketEx(false)) ? -1 : 0;
	}

	private void OnRecv_A_TEAM_CREATE(PacketRead reader)
	{
		// Only server codes 1 and 2 show an alert, with text 920005 or 920006. Every other code,
		// including 0, returns without further action here.
		Net.Result result = Net.GProtocol.OnRecv_A_TEAM_CREATE(reader);
		sbyte server = (sbyte)result.server;
		if (server != 0)
		{
			if (server == 1)
			{
				MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 900088, 920005, 0, 0, -1L, -1L, -1L, -1L);
				return;
			}
			if (server == 2)
			{
				MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 900088, 920006, 0, 0, -1L, -1L, -1L, -1L);
				return;
			}
			if (server == 3)
			{
				return;
			}
			if (server == 4)
			{
				return;
			}
			if (server != 100)
			{
				return;
			}
		}
		return;
	}

	public void OnSend_R_TEAMNAME_CHECK(string teamName)
	{
		Net.GProtocol.OnSend_R_TEAMNAME_CHECK(teamName);
	}

	private void OnRecv_A_TEAMNAME_CHECK(PacketRead reader)
	{
		Net.Result result = Net.GProtocol.OnRecv_A_TEAMNAME_CHECK(reader);
		if (result.isOK)
		{
			// On success, the name step advances, but only if it is the current subscene.
			TeamNameSelectScene teamNameSelectScene = this.sceneMgr.currentObject as TeamNameSelectScene;
			if (teamNameSelectScene != null)
			{
				teamNameSelectScene.OnNext();
			}
		}
		// Codes 0–3 map to text IDs 920015–920018; for example, server 2 gives 920017. Any other
		// code, including a negative one, gives 920019. The label ID and a success flag (true only
		// for server 0) are then passed to the TeamName subscene.
		int szResult = 0;
		sbyte server = (sbyte)result.server;
		switch (server)
		{
		case 0:
		case 1:
		case 2:
		case 3:
			szResult = 920015 + result.server;
			break;
		default:
			szResult = 920019;
			break;
		}
		((TeamNameSelectScene)this.scene.sceneMgr.Find(TeamCreateSubScene.Type.TeamName)).ReciveNameCheck(szResult, (result.server == 0) ? true : false);
	}
}
