/// <summary>
/// Base state for the season sub-scenes. It gives access to the owning scene, its UI, protocol
/// and manager, and the season manager.
/// </summary>
public class SeasonSubScene : IState, TSceneManager<SeasonSubScene.Type>.IScene
{
	public enum Type
	{
		SeasonLoad = 0,
		SeasonCreate,
		SeasonMain,
		MatchSimul,
		MatchFinish,
		MatchResult,
		SeasonFinish,
		SeasonResult,
		HRDerbyFinish,
		HRDerbyResult,
		AllStarGame,

		Max,
	}

	public SeasonSubScene(SeasonScene root, Type type) : this(root, type, false, true) { }

	public SeasonSubScene(SeasonScene root, Type type, bool bRootScene, bool bBackScene)
	{
		scene = root;
		sceneType = type;
		isRootScene = bRootScene;
		isBackScene = bBackScene;
	}

	public SeasonScene scene { get; private set; }
	public SeasonSceneUI sceneUI { get { return scene.sceneUI; } }
	public SeasonSceneManager sceneMgr { get { return scene.sceneMgr; } }
	public SeasonSceneProtocol sceneProtocol { get { return scene.sceneProtocol; } }
	public SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }
	public SeasonInfo seasonInfo { get { return seasonMgr.seasonInfo; } }
	public RosterManager rosterMgr { get { return Singleton<RosterManager>.Inst; } }
	public UserBase userBase { get { return Singleton<UserBase>.Inst; } }

	public Type sceneType { get; private set; }
	public bool isRootScene { get; private set; }
	public bool isBackScene { get; private set; }

	public virtual void Enter()
	{
		AppScene.Change((int)sceneType);
	}

	public virtual void Exit()
	{
	}

	public virtual void Execute()
	{
	}

	/// <summary>
	/// False hands the back key to the manager.
	/// </summary>
	public virtual bool OnBack()
	{
		return false;
	}
}
