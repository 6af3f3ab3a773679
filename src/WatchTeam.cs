/// <summary>
/// A team of a watched versus match.
/// </summary>
public class WatchTeam
{
}
