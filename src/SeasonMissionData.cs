/// <summary>
/// A row of the season mission table.
/// </summary>
public class SeasonMissionData
{
}
