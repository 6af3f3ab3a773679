using System.Collections.Generic;
/// <summary>
/// A row of the season match mission table.
/// </summary>
public class SeasonGameMissionData
{
}
