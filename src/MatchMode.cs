/// <summary>
/// Which season match a log row belongs to; the name is the first cell of the row.
/// </summary>
public enum MatchMode
{
	PennantRace = 0,
	PostSeason,
	AllStar,
	HRDerby,
}
