/// <summary>
/// A row of the season default stat raise table: the level it needs and the stat raises.
/// </summary>
public class SeasonDefaultUpStatData
{
	public int level;
	public byte[] stats = new byte[0];
}
