/// <summary>
/// Base state of the homerun sub-scenes.
/// </summary>
public class HomerunSubScene : IState, TSceneManager<HomerunSubScene.Type>.IScene
{
}
