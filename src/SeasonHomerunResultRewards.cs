/// <summary>
/// Season homerun derby rewards by rank of a level.
/// </summary>
public class SeasonHomerunResultRewards
{
}
