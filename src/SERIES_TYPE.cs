/// <summary>
/// Series names of the season screens as SeasonManager.seriesType compares them: the regular
/// season is the pennant race.
/// </summary>
public static class SERIES_TYPE
{
	public const SeasonSeries REGULAR = SeasonSeries.PennantRace;
}
