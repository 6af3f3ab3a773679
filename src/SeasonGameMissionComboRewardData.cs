/// <summary>
/// A row of the season match mission combo reward table.
/// </summary>
public class SeasonGameMissionComboRewardData
{
}
