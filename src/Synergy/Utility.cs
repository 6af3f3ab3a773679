using System.Collections.Generic;

namespace Synergy
{
	/// <summary>Player synergies against a roster lineup: a synergy is in force when every player it lists is in the lineup.</summary>
	public static class Utility
	{
		/// <summary>Marks each listed player that the roster's lineup holds; false when there is no list or roster.</summary>
		public static bool ApplyPlayerInfoByRoster(List<PlayerInfo> players, int rosterNo)
		{
			Roster roster = Singleton<RosterManager>.Inst.FindRoster(rosterNo);
			if (null == players || null == roster) return false;
			List<PlayerBase> lineup = roster.GetLineupPlayers();
			foreach (PlayerInfo info in players)
				info.isLineup = null != lineup.Find(p => p.playerID == info.playerID);
			return true;
		}

		public static int GetEnableSynergyCount(int rosterNo)
		{
			List<SynergyData> list = PlayerSynergyTBL.GetDataList();
			if (null == list) return 0;
			int count = 0;
			foreach (SynergyData data in list)
			{
				if (0 == data.lstCount || !ApplyPlayerInfoByRoster(data.lstPlayers, rosterNo)) continue;
				if (data.lstPlayers.TrueForAll(p => p.isLineup)) ++count;
			}
			return count;
		}
	}
}
