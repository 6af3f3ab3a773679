namespace Season
{
	/// <summary>
	/// The in-match mission of the season match and the combo reward it builds up: the mission of
	/// the match being played, and the one of the match before.
	/// </summary>
	public class MatchMission
	{
		/// <summary>
		/// One in-match mission: the table row, its level and goals, how far it got, the player it
		/// is about (0 for the team) and the combo it belongs to.
		/// </summary>
		public class Info
		{
			public int uID;
			public int level;
			public int[] goals = new int[0];
			public int currCount;
			public int playerID;
			public int comboCount;

			public void CopyTo(Info other)
			{
				other.uID = uID; other.level = level; other.goals = goals; other.currCount = currCount;
				other.playerID = playerID; other.comboCount = comboCount;
			}
		}

		public Info playMission { get; private set; }
		public Info prevMission { get; private set; }
		public bool isSucceeded { get; private set; }
		public int comboCount { get { return playMission.comboCount; } }

		public MatchMission()
		{
			playMission = new Info();
			prevMission = new Info();
		}

		/// <summary>
		/// A new mission from the server: the current one becomes the previous one. The last value
		/// is the match result (1 win), which counts the mission as done and keeps the combo going.
		/// </summary>
		public void ApplyMission(int missionID, int level, int value1, int value2, int extra, int result)
		{
			playMission.CopyTo(prevMission);
			isSucceeded = (result == 1) && 0 < playMission.uID;
			playMission.uID = missionID;
			playMission.level = level;
			playMission.goals = new int[] { value1, value2 };
			playMission.currCount = 0;
			playMission.playerID = extra;
			playMission.comboCount = isSucceeded ? prevMission.comboCount + 1 : 0;
		}
	}
}
