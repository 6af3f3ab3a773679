/// <summary>
/// Hall of fame sub-scene of the mission scene.
/// </summary>
public class HallofFame : MissionSubScene
{
}
