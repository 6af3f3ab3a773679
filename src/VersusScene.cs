using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Root MonoBehaviour of the versus and friendly match modes. The sub-scene to open comes from
/// AppScene (0 action, 1 simulation as Versus.eModeType numbers them, 2 versus main, 3 friendly
/// match).
/// </summary>
public class VersusScene : MonoBehaviour, IScene
{
	public VersusSceneProtocol sceneProtocol { get; private set; }
	public VersusSceneManager sceneMgr { get; private set; }
	public VersusSceneUI sceneUI { get; private set; }

	public VersusManager versusMgr { get { return Singleton<VersusManager>.Inst; } }

	void Start()
	{
		AppScene.Push(this);
		Initialize();
	}

	void OnDestroy()
	{
		if (sceneProtocol != null) { sceneProtocol.Destroy(); sceneProtocol = null; }
		if (sceneMgr != null) { sceneMgr.Destroy(); sceneMgr = null; }
		if (sceneUI != null) { sceneUI = null; MainUI.CleanUIs(); }
	}

	void Update()
	{
		if (sceneMgr != null) sceneMgr.Update();
	}

	bool Initialize()
	{
		sceneProtocol = new VersusSceneProtocol();
		sceneProtocol.Initialize(this);

		sceneMgr = new VersusSceneManager();
		sceneMgr.Initialize(this);

		sceneUI = MainUI.ActiveUI<VersusSceneUI>(UI.VersusScene, new UIResc("Versus/VersusSceneUI"));

		MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(915050));
		MainTopUI.Active();

		VersusSubScene.Type type = (VersusSubScene.Type)Singleton<AppScene>.Inst.subSceneType;
		if (type < VersusSubScene.Type.VersusAction || type > VersusSubScene.Type.FriendShipMain) type = VersusSubScene.Type.VersusMain;
		// a match joined from another scene (survival) starts here; back from a network match the
		// finish screen waits for the match room's result
		if (versusMgr.status == Versus.eStatus.MatchStart) type = VersusSubScene.Type.MatchStart;
		if (versusMgr.status == Versus.eStatus.MatchFinish) type = VersusSubScene.Type.MatchFinish;
		sceneMgr.Change(type, true);
		return true;
	}

	public bool OnBack()
	{
		if (sceneMgr == null) return false;
		return sceneMgr.OnBack();
	}

	public bool OnMove(int subScene)
	{
		if (sceneMgr == null) return false;
		VersusSubScene.Type type = (VersusSubScene.Type)subScene;
		if (type >= VersusSubScene.Type.VersusAction && type <= VersusSubScene.Type.FriendShipMain)
			sceneMgr.Change(type);
		return true;
	}

	/// <summary>
	/// Redraws the current sub-scene when it can refresh itself, and the top bar.
	/// </summary>
	public void RefreshUI()
	{
		if (sceneMgr == null) return;
		VersusMode.IRefresh mode = sceneMgr.currentObject as VersusMode.IRefresh;
		if (mode != null) mode.Refresh();
		MainTopUI.Active();
	}

	public void OnSendPlayerRecharter(List<int> uIDs)
	{
		if (sceneProtocol != null) sceneProtocol.OnSend_R_TEAMCARD_RECHARTER(uIDs);
	}
}
