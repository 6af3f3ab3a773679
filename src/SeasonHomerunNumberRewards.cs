/// <summary>
/// Season homerun derby rewards by homerun count of a level.
/// </summary>
public class SeasonHomerunNumberRewards
{
}
