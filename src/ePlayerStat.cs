/// <summary>
/// Stat slots of a player in the match lists: the PlayerAddStat stats (0..13), then the card's index
/// value, which only player entries carry (staff entries skip it).
/// </summary>
public enum ePlayerStat
{
	e_pStat_Index = (int)PlayerAddStat.Max,
	e_pStat_Max,
}
