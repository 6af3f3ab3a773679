/// <summary>
/// Base state for the versus sub-scenes. The mode sub-scenes take the numbers of their
/// Versus.eModeType, which the mode select passes to the versus scene.
/// </summary>
public class VersusSubScene : IState, TSceneManager<VersusSubScene.Type>.IScene, VersusMode.IRefresh
{
	public enum Type
	{
		VersusAction = (int)Versus.eModeType.Action,
		VersusSimul = (int)Versus.eModeType.Simulation,
		VersusMain = 2,
		FriendShipMain = 3,
		MatchStart,
		MatchFinish,
		MatchResult,
		FriendShipResult,

		Max,
	}

	public VersusSubScene(VersusScene root, Type type) : this(root, type, false, true) { }

	public VersusSubScene(VersusScene root, Type type, bool bRootScene, bool bBackScene)
	{
		scene = root;
		sceneType = type;
		isRootScene = bRootScene;
		isBackScene = bBackScene;
	}

	public VersusScene scene { get; private set; }
	public VersusSceneUI sceneUI { get { return scene.sceneUI; } }
	public VersusSceneManager sceneMgr { get { return scene.sceneMgr; } }
	public VersusSceneProtocol sceneProtocol { get { return scene.sceneProtocol; } }
	public VersusManager versusMgr { get { return Singleton<VersusManager>.Inst; } }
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

	public virtual bool OnBack()
	{
		return false;
	}

	/// <summary>
	/// Redraws the sub-scene from the versus manager; sub-scenes that show versus info override it.
	/// </summary>
	public virtual void Refresh()
	{
	}
}
