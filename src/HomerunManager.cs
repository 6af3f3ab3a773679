/// <summary>
/// State of the homerun mode.
/// </summary>
public class HomerunManager : Singleton<HomerunManager>
{
}
