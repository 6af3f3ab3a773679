using System.Collections.Generic;

namespace Season
{
	/// <summary>
	/// The season missions of the table with the cards that cleared them, and the ones cleared in
	/// the last match.
	/// </summary>
	public class MissionManager
	{
		public List<MissionClear> lstClear { get; private set; }
		Dictionary<int, MissionInfo> missions = new Dictionary<int, MissionInfo>();

		public bool isValid { get { return 0 < missions.Count; } }

		public MissionManager() { lstClear = new List<MissionClear>(); }

		/// <summary>
		/// One entry for each mission of the season mission table.
		/// </summary>
		public bool BuildMissionInfo()
		{
			missions.Clear();
			Dictionary<int, SeasonMissionData> dic = SeasonMissionTBL.GetDataList();
			if (dic == null) return false;
			foreach (KeyValuePair<int, SeasonMissionData> kv in dic) missions[kv.Key] = new MissionInfo(kv.Value);
			return true;
		}

		public void NewMissionClear(int count)
		{
			lstClear = new List<MissionClear>(count);
		}

		/// <summary>
		/// A clear of the list or of the last match; the mission's card is kept on its mission once
		/// the list is in (before, the list brings it).
		/// </summary>
		public void AddMissionClear(int missionID, PlayerBase player)
		{
			SeasonMissionData data;
			if (!SeasonMissionTBL.GetDataList().TryGetValue(missionID, out data)) return;
			MissionClear clear = new MissionClear(data, player);
			lstClear.Add(clear);
			Keep(clear);
		}

		/// <summary>
		/// The cards of the last clears are kept on their missions.
		/// </summary>
		public void ApplyMissionInfo()
		{
			foreach (MissionClear c in lstClear) Keep(c);
		}

		void Keep(MissionClear c)
		{
			if (c.data == null) return;
			MissionInfo info = GetMissionInfo(c.data.uID);
			if (info != null && c.player != null && !info.players.Contains(c.player)) info.players.Add(c.player);
		}

		public MissionInfo GetMissionInfo(int uID)
		{
			MissionInfo info;
			return missions.TryGetValue(uID, out info) ? info : null;
		}
	}
}
