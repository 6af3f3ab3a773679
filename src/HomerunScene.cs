using UnityEngine;

/// <summary>
/// Root MonoBehaviour of the homerun mode. It owns the protocol handler, the sub-scene manager and
/// the scene UI, and asks the server for the mode info on start.
/// </summary>
public class HomerunScene : MonoBehaviour, IScene
{
	/// <summary>
	/// Sub-scene numbers other scenes load this scene with.
	/// </summary>
	public enum SubScene
	{
		Main = (int)HomerunSubScene.Type.HomerunMain,
		Start = (int)HomerunSubScene.Type.HomerunStart,
	}

	public HomerunSceneProtocol sceneProtocol { get; private set; }
	public HomerunSceneManager sceneMgr { get; private set; }
	public HomerunSceneUI sceneUI { get; private set; }

	public HomerunManager homerunMgr { get { return Singleton<HomerunManager>.Inst; } }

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
		sceneProtocol = new HomerunSceneProtocol();
		sceneProtocol.Initialize(this);

		sceneMgr = new HomerunSceneManager();
		sceneMgr.Initialize(this);

		sceneUI = MainUI.ActiveUI<HomerunSceneUI>(UI.HomerunScene, new UIResc("Homerun/HomerunSceneUI"));

		MainTopUI.Active();

		homerunMgr.OnStatus(Homerun.HomerunState.Main);
		sceneMgr.Change(HomerunSubScene.Type.HomerunMain, true);

		sceneProtocol.OnSend_R_HOMERUNMODE_INFO();
		return true;
	}

	public bool OnBack()
	{
		if (sceneMgr == null) return false;
		return sceneMgr.OnBack();
	}

	public bool OnMove(int subScene)
	{
		return sceneMgr != null;
	}

	/// <summary>
	/// Redraws the current sub-scene from the manager's data and the top bar.
	/// </summary>
	public void RefreshUI()
	{
		if (sceneMgr == null) return;
		HomerunMainScene main = sceneMgr.currentObject as HomerunMainScene;
		if (main != null)
		{
			main.RefreshMainUI();
			main.UpdateTicketInfo();
		}
		MainTopUI.Active();
	}

	/// <summary>
	/// The game is played in the play scene; coming back lands on the homerun main screen.
	/// </summary>
	public void OnMatchStart()
	{
		Singleton<AppScene>.Inst.ChangeSubSceneType((int)HomerunSubScene.Type.HomerunMain);
		Match.HRDerby.ApplyHomerunMode(homerunMgr.matchDataMgr, homerunMgr.GetGameSetInfo());
		GameData.OnMatchMode(Match.GameMode.HomerunMode);
		AppScene.Load(SceneType.GamePlayScene, false);
		AppSound.StopBGMSound();
	}
}
