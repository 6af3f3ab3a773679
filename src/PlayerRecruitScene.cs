/*
 * Sets up recruiting when its MonoBehaviour starts. It registers itself with AppScene, creates the
 * protocol handler, the sub-scene manager and the UI, then enters the sub-scene AppScene asked
 * for. Update drives the manager each frame, and back and move requests go through it. OnDestroy
 * nulls each part so that later calls find nothing.
 */
using UnityEngine;

/// <summary>
/// Root MonoBehaviour of recruiting: the lobby, the auction and the draft. The sub-scene to open
/// comes from AppScene (0 lobby, 1 auction, 2 scout, 3 pieces, 4 draft).
/// </summary>
public class PlayerRecruitScene : MonoBehaviour, IScene
{
	public PlayerRecruitSceneProtocol sceneProtocol { get; private set; }
	public PlayerRecruitSceneManager sceneMgr { get; private set; }
	public PlayerRecruitSceneUI sceneUI { get; private set; }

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
		sceneProtocol = new PlayerRecruitSceneProtocol();
		sceneProtocol.Initialize(this);

		sceneMgr = new PlayerRecruitSceneManager();
		sceneMgr.Initialize(this);

		sceneUI = MainUI.ActiveUI<PlayerRecruitSceneUI>(UI.PlayerRecruitScene, new UIResc("PlayerRecruit/PlayerRecruitSceneUI"));

		MainTopUI.Active();

		// The pieces type has no registered sub-scene, so the lobby opens and piece info is
		// requested instead. Any other type that Change refuses also falls back to the lobby.
		PlayerRecruitSubScene.Type type = (PlayerRecruitSubScene.Type)Singleton<AppScene>.Inst.subSceneType;
		if (type == PlayerRecruitSubScene.Type.PlayerPiece)
		{
			sceneMgr.Change(PlayerRecruitSubScene.Type.Lobby, true);
			sceneProtocol.OnSend_R_PIECE_INFO();
		}
		else if (!sceneMgr.Change(type, true))
			sceneMgr.Change(PlayerRecruitSubScene.Type.Lobby, true);
		return true;
	}

	public bool OnBack()
	{
		// Before Initialize or after OnDestroy the manager is null, and both handlers return
		// false.
		if (sceneMgr == null) return false;
		return sceneMgr.OnBack();
	}

	public bool OnMove(int subScene)
	{
		if (sceneMgr == null) return false;
		sceneMgr.Change((PlayerRecruitSubScene.Type)subScene);
		return true;
	}
}
