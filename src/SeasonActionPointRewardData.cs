/// <summary>
/// A row of the season action point reward table.
/// </summary>
public class SeasonActionPointRewardData
{
}
