using System.Collections.Generic;

/// <summary>
/// A season match mission: its text and, for each level, the reward item.
/// </summary>
public class SeasonGameMissionData
{
	public class Level
	{
		public int level;
		public int itemID;
		public int itemValue;
	}

	public int uID;
	public int stringID;
	public List<Level> levels = new List<Level>();

	public Level GetLevel(int level)
	{
		return levels.Find(l => l.level == level);
	}
}
