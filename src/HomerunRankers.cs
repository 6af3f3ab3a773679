/// <summary>
/// Ranking of the season homerun derby.
/// </summary>
public class HomerunRankers
{
}
