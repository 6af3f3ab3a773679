/// <summary>
/// Which hall of fame ranking a reply is about.
/// </summary>
public class HofRankTypeInfo
{
}
