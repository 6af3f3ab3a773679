/// <summary>
/// The MonoBehaviour of a loaded scene, as pushed to AppScene: it answers the back key and moves to
/// a sub scene.
/// </summary>
public interface IScene
{
	bool OnBack();
	bool OnMove(int subScene);
}
