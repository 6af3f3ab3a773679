/// <summary>
/// Whether a season match is one of the regular season or of the post-season.
/// </summary>
public enum SeasonSeriesType
{
	REGULAR_SEASON = 0,
	POST_SEASON,
}
