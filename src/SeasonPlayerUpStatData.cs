using System.Collections.Generic;
/// <summary>
/// A row of the season player stat raise table.
/// </summary>
public class SeasonPlayerUpStatData
{
	public int level { get; private set; }
	public byte[] stats { get; private set; }
}
