/// <summary>
/// A row of the season player stat raise table: the level it needs and the stat raises.
/// </summary>
public class SeasonPlayerUpStatData
{
	public int level;
	public byte[] stats = new byte[0];
}
