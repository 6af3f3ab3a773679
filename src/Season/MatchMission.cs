namespace Season
{
	/// <summary>
	/// The in-match mission of the season match and the combo reward it builds up: the mission of
	/// the match being played, and the one of the match before.
	/// </summary>
	public class MatchMission
	{
		public GameMission playMission { get; private set; }
		public GameMission prevMission { get; private set; }
		public bool isSucceeded { get; private set; }
		public int comboCount { get { return playMission.comboCount; } }

		public MatchMission()
		{
			playMission = new GameMission();
			prevMission = new GameMission();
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
