/// <summary>
/// A step of the login sequence, keyed by LoginSceneSeq.
/// </summary>
public interface ILoginState
{
	TStateManager<LoginSceneSeq> stateMgr { get; }
	LoginScene sceneMgr { get; }
}
