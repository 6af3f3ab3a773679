using System.Collections.Generic;

namespace Season
{
	/// <summary>
	/// A season mission and the player cards that cleared it this season.
	/// </summary>
	public class MissionInfo
	{
		public MissionInfo(SeasonMissionData missionData)
		{
			data = missionData;
			players = new List<PlayerBase>();
		}

		public SeasonMissionData data { get; private set; }
		public int uID { get { return (data != null) ? data.uID : 0; } }
		public List<PlayerBase> players { get; private set; }
		public bool isCleared { get { return 0 < players.Count; } }
	}
}
