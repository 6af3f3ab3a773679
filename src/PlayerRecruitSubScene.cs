/// <summary>
/// Base state of the recruit sub-scenes; the types are the sub-scene numbers AppScene passes.
/// </summary>
public class PlayerRecruitSubScene : IState, TSceneManager<PlayerRecruitSubScene.Type>.IScene
{
	/// <summary>
	/// Cast to int for AppScene.Change and for the PlayerRecruitSceneUI slot indices; Max stays
	/// last as the slot count, so new types go before it.
	/// </summary>
	public enum Type
	{
		Lobby = 0,
		Auction = 1,
		Scout = 2,
		PlayerPiece = 3,
		PlayerDraft = 4,

		Max,
	}

	/// <summary>
	/// The root is kept so the UI, manager and protocol properties can read through it; a null root
	/// breaks them.
	/// </summary>
	public PlayerRecruitSubScene(PlayerRecruitScene root, Type type, bool bRootScene, bool bBackScene)
	{
		scene = root;
		sceneType = type;
		isRootScene = bRootScene;
		isBackScene = bBackScene;
	}

	public PlayerRecruitScene scene { get; private set; }
	public PlayerRecruitSceneUI sceneUI { get { return scene.sceneUI; } }
	public PlayerRecruitSceneManager sceneMgr { get { return scene.sceneMgr; } }
	public PlayerRecruitSceneProtocol sceneProtocol { get { return scene.sceneProtocol; } }
	public AuctionManager auctionMgr { get { return Singleton<AuctionManager>.Inst; } }
	public CardManager cardMgr { get { return Singleton<CardManager>.Inst; } }
	public UserBase userBase { get { return Singleton<UserBase>.Inst; } }

	/// <summary>
	/// Set only by the constructor.
	/// </summary>
	public Type sceneType { get; private set; }
	public bool isRootScene { get; private set; }
	public bool isBackScene { get; private set; }

	/// <summary>
	/// Overrides call this first, as the scout scene does, so AppScene learns the sub-scene number
	/// before its screen opens.
	/// </summary>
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
}
