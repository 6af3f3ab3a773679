namespace Season
{
	/// <summary>
	/// A season mission cleared with the player card it gave.
	/// </summary>
	public class MissionClear
	{
		public MissionClear(SeasonMissionData missionData, PlayerBase card)
		{
			data = missionData;
			player = card;
		}

		public SeasonMissionData data { get; private set; }
		public PlayerBase player { get; private set; }
	}
}
