/// <summary>
/// Result of one season match.
/// </summary>
public class SeasonMatchResult
{
}
