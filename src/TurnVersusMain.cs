/// <summary>
/// Turn versus lobby sub-scene.
/// </summary>
public class TurnVersusMain : TurnVersusSubScene
{
}
