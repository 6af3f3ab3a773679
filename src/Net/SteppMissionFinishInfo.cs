using System.Collections.Generic;

namespace Net
{
	/// <summary>A finished step mission: the player card it gave and the equipment that came with it.</summary>
	public class SteppMissionFinishInfo
	{
		public PlayerBase player;
		public List<int> equipItemIDs = new List<int>();

		public void SetPlayerBase(PlayerBase playerBase) { player = playerBase; }
	}
}
