using Net;
using UnityEngine;

/// <summary>
/// Receives the homerun mode replies while the homerun scene is active; anything else goes on to
/// GlobalProtocol.
/// </summary>
public class HomerunSceneProtocol : IProtocol
{
	HomerunScene scene { get; set; }
	HomerunSceneManager sceneMgr { get { return scene.sceneMgr; } }
	NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }
	HomerunManager homerunMgr { get { return Singleton<HomerunManager>.Inst; } }

	public bool Initialize(IScene obj)
	{
		scene = obj as HomerunScene;
		if (null == scene) { Debug.LogError("[PROTOCOL] homerun scene object failed!"); return false; }
		netMgr.CallBackRecv(OnRecvMessage);
		return true;
	}

	public void Destroy()
	{
		scene = null;
		netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
	}

	public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{
		switch (pType)
		{
			case PROTOCOL_TYPE.A_HOMERUNMODE_INFO: OnRecv_A_HOMERUNMODE_INFO(reader); break;
			case PROTOCOL_TYPE.A_HOMERUNMODE_TICKET: OnRecv_A_HOMERUNMODE_TICKET(reader); break;
			case PROTOCOL_TYPE.A_HOMERUNMODE_START: OnRecv_A_HOMERUNMODE_START(reader); break;
			case PROTOCOL_TYPE.A_HOMERUNMODE_END: OnRecv_A_HOMERUNMODE_END(reader); break;
			case PROTOCOL_TYPE.E_HOMERUNMODE_REWARD: OnRecv_E_HOMERUNMODE_REWARD(reader); break;
			default: GlobalProtocol.OnRecvMessage(pType, reader); break;
		}
	}

	public void OnSend_R_HOMERUNMODE_INFO()
	{
		GProtocol.OnSend_R_HOMERUNMODE_INFO();
	}

	void OnRecv_A_HOMERUNMODE_INFO(PacketRead reader)
	{
		if (GProtocol.OnRecv_A_HOMERUNMODE_INFO(reader).isOK && scene != null)
		{
			HomerunMainScene main = sceneMgr.currentObject as HomerunMainScene;
			if (main != null) main.ApplyMainUI();
			OnSend_R_HOMERUNMODE_TICKET();
		}
	}

	/// <summary>The ended week's reward (its week, the user's record and rank, what it paid): the box shows it.</summary>
	void OnRecv_E_HOMERUNMODE_REWARD(PacketRead reader)
	{
		if (GProtocol.OnRecv_E_HOMERUNMODE_REWARD(reader).isOK && scene != null)
			HomerunWeeklyRewardBoxUI.OpenDialog();
	}

	public void OnSend_R_HOMERUNMODE_TICKET()
	{
		GProtocol.OnSend_R_HOMERUNMODE_TICKET();
	}

	void OnRecv_A_HOMERUNMODE_TICKET(PacketRead reader)
	{
		if (GProtocol.OnRecv_A_HOMERUNMODE_TICKET(reader).isOK && scene != null)
			scene.RefreshUI();
	}

	/// <summary>
	/// The start request carries the chosen batter, pitcher and buffs of the game set info.
	/// </summary>
	public void OnSend_R_HOMERUNMODE_START()
	{
		Homerun.GameSetInfo info = homerunMgr.GetGameSetInfo();
		if (info != null) GProtocol.OnSend_R_HOMERUNMODE_START(info);
	}

	void OnRecv_A_HOMERUNMODE_START(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_A_HOMERUNMODE_START(reader);
		// 1: not enough point, 2: not enough cash: the shop's question for that money, as a short balance has it.
		E_GAME_MONEY money = (result.server == 1) ? E_GAME_MONEY.eGM_POINT : E_GAME_MONEY.eGM_CASH;
		if (result.server == 0) { if (scene != null) scene.OnMatchStart(); }
		else if (Manage.App.Utility.OpenMoveShopMessageBox(money, homerunMgr.GetBuffItemCost(money))) Debug.LogWarningFormat("[HOMERUN] start refused ({0})", result.server);
	}

	/// <summary>The run's totals (the manager's result) and the batter who played it.</summary>
	public void OnSend_R_HOMERUNMODE_END()
	{
		Homerun.ResultInfo result = homerunMgr.GetResult();
		GProtocol.OnSend_R_HOMERUNMODE_END(result.point, result.hrCount, result.combo, (int)result.distance, homerunMgr.GetGameSetInfo().selectBatterUniqueID, result.lstSpecialBallUID);
	}

	void OnRecv_A_HOMERUNMODE_END(PacketRead reader)
	{
		Homerun.ResultInfo result = null;
		Homerun.RewardInfo reward = null;
		Result r = GProtocol.OnRecv_A_HOMERUNMODE_END(reader, ref result, ref reward);
		if (r.isOK && result != null && scene != null) scene.OnMatchResult(result, reward);
		else Debug.LogWarningFormat("[HOMERUN] run not recorded ({0})", r.server);
	}
}
