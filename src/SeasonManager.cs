/// <summary>
/// State of the running season.
/// </summary>
public class SeasonManager : Singleton<SeasonManager>
{
}
