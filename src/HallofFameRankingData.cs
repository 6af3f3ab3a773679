/// <summary>
/// One line of a hall of fame ranking.
/// </summary>
public class HallofFameRankingData
{
}
