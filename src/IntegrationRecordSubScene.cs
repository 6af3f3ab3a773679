/*
 * Base state for the integrated record sub-scenes. It holds the root scene, its type and two
 * flags, and reads the scene's UI, manager, protocol and set info through the root. Enter,
 * Execute, Exit and OnBack are left for subclasses to override.
 */
using Integration.Record;

/// <summary>
/// Base state of the integrated record sub-scenes. The types follow the server's mode numbers:
/// the home-run race reply is mode 3.
/// </summary>
public class IntegrationRecordSubScene : IState, TSceneManager<IntegrationRecordSubScene.Type>.IScene
{
	public enum Type
	{
		/// <summary>
		/// None marks no mode. IntegrationRecordScene.Apply opens Season in its place.
		/// </summary>
		None = -1,
		Season = 0,
		VersusAction = 1,
		VersusSimul = 2,
		HomerunRace = 3,

		Max,
	}

	public IntegrationRecordSubScene(IntegrationRecordScene root, Type type, bool bRootScene, bool bBackScene)
	{
		scene = root;
		sceneType = type;
		isRootScene = bRootScene;
		isBackScene = bBackScene;
	}

	public IntegrationRecordScene scene { get; private set; }
	public IntegrationRecordSceneUI sceneUI { get { return scene.sceneUI; } }
	public IntegrationRecordSceneManager sceneMgr { get { return scene.sceneMgr; } }
	public IntegrationRecordSceneProtocol sceneProtocol { get { return scene.sceneProtocol; } }
	public SetInfo setInfo { get { return scene.setInfo; } }
	public IntegrationRecordManager integRecordMgr { get { return Singleton<IntegrationRecordManager>.Inst; } }

	public Type sceneType { get; private set; }
	public bool isRootScene { get; private set; }
	public bool isBackScene { get; private set; }

	public virtual void Enter()
	{
	}

	public virtual void Exit()
	{
	}

	public virtual void Execute()
	{
	}

	/// <summary>
	/// Returning false lets IntegrationRecordSceneManager.OnBack fall back to Return.
	/// </summary>
	public virtual bool OnBack()
	{
		return false;
	}
}
