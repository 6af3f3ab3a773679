/// <summary>
/// Hall of fame rankings.
/// </summary>
public class HallofFameManager : Singleton<HallofFameManager>
{
}
