/// <summary>
/// Registers the integrated record sub-scenes.
/// </summary>
public class IntegrationRecordSceneManager : TSceneManager<IntegrationRecordSubScene.Type>
{
}
