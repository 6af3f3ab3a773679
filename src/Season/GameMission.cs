namespace Season
{
	/// <summary>
	/// One in-match mission of a season match: the table row, its level and goals, how far it got
	/// and the combo it belongs to.
	/// </summary>
	public class GameMission
	{
		public int uID;
		public int level;
		public int[] goals = new int[0];
		public int currCount;
		public int playerID;
		public int comboCount;

		public void CopyTo(GameMission other)
		{
			other.uID = uID; other.level = level; other.goals = goals; other.currCount = currCount;
			other.playerID = playerID; other.comboCount = comboCount;
		}
	}
}
