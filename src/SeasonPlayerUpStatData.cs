/// <summary>
/// A row of the season player stat raise table.
/// </summary>
public class SeasonPlayerUpStatData
{
}
