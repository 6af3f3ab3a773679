/// <summary>
/// Base state of the recruit sub-scenes.
/// </summary>
public class PlayerRecruitSubScene : IState, TSceneManager<PlayerRecruitSubScene.Type>.IScene
{
}
