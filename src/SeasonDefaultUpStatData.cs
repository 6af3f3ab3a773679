using System.Collections.Generic;
/// <summary>
/// A row of the season default stat raise table.
/// </summary>
public class SeasonDefaultUpStatData
{
	public int level { get; private set; }
	public byte[] stats { get; private set; }
}
