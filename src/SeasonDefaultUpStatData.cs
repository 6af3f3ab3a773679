/// <summary>
/// A row of the season default stat raise table.
/// </summary>
public class SeasonDefaultUpStatData
{
}
