/// <summary>
/// A record of one player (batter, pitcher, real, streak or total).
/// </summary>
public interface IRecord
{
}
