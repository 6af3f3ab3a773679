/// <summary>
/// Base state of the integrated record sub-scenes.
/// </summary>
public class IntegrationRecordSubScene : IState, TSceneManager<IntegrationRecordSubScene.Type>.IScene
{
}
