/// <summary>
/// Base state of the homerun sub-scenes: the main screen and the player and buff selection.
/// </summary>
public class HomerunSubScene : IState, TSceneManager<HomerunSubScene.Type>.IScene
{
	/// <summary>
	/// Sub-scene keys. Max is their count, and HomerunSceneUI sizes its screen slots by it.
	/// </summary>
	public enum Type
	{
		HomerunMain = 0,
		HomerunStart,

		Max,
	}

	/// <summary>
	/// Shorthand for a sub-scene with bRootScene false and bBackScene true.
	/// </summary>
	public HomerunSubScene(HomerunScene root, Type type) : this(root, type, false, true) { }

	public HomerunSubScene(HomerunScene root, Type type, bool bRootScene, bool bBackScene)
	{
		scene = root;
		sceneType = type;
		isRootScene = bRootScene;
		isBackScene = bBackScene;
	}

	/// <summary>
	/// The accessors below all read through scene, so they need a non-null root.
	/// </summary>
	public HomerunScene scene { get; private set; }
	public HomerunSceneUI sceneUI { get { return scene.sceneUI; } }
	public HomerunSceneManager sceneMgr { get { return scene.sceneMgr; } }
	public HomerunSceneProtocol sceneProtocol { get { return scene.sceneProtocol; } }
	public HomerunManager homerunMgr { get { return Singleton<HomerunManager>.Inst; } }
	public CardManager cardMgr { get { return Singleton<CardManager>.Inst; } }
	public UserBase userBase { get { return Singleton<UserBase>.Inst; } }

	public Type sceneType { get; private set; }
	public bool isRootScene { get; private set; }
	public bool isBackScene { get; private set; }

	public virtual void Enter()
	{
		// Entering a sub-scene hands its type number to AppScene.Change.
		AppScene.Change((int)sceneType);
	}

	public virtual void Exit()
	{
	}

	public virtual void Execute()
	{
	}

	/// <summary>
	/// Returning false lets HomerunSceneManager.OnBack fall through to Return. A sub-scene
	/// overrides this to take the back key itself.
	/// </summary>
	public virtual bool OnBack()
	{
		return false;
	}
}
