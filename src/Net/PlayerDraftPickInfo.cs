using System.Collections.Generic;

namespace Net
{
	/// <summary>Players picked in a player draft, with the slot and the item spent.</summary>
	public class PlayerDraftPickInfo
	{
		public byte draftType;
		public int slotNo;
		public int useItemID;
		public int useItemCount;
		public List<int> playerIDs = new List<int>();

		public void Add(int playerID) { playerIDs.Add(playerID); }
	}
}
