using System.Collections.Generic;

namespace Season
{
	/// <summary>
	/// The season missions of the table and the ones cleared in the last match.
	/// </summary>
	public class MissionManager
	{
		public List<MissionClear> lstClear { get; private set; }
		Dictionary<int, SeasonMissionData> missions = new Dictionary<int, SeasonMissionData>();
		HashSet<int> cleared = new HashSet<int>();

		public bool isValid { get { return 0 < missions.Count; } }

		public MissionManager() { lstClear = new List<MissionClear>(); }

		/// <summary>
		/// Takes the missions of the season mission table.
		/// </summary>
		public bool BuildMissionInfo()
		{
			missions.Clear();
			cleared.Clear();
			Dictionary<int, SeasonMissionData> dic = SeasonMissionTBL.GetDataList();
			if (dic == null) return false;
			foreach (KeyValuePair<int, SeasonMissionData> kv in dic) missions[kv.Key] = kv.Value;
			return true;
		}

		public void NewMissionClear(int count)
		{
			lstClear = new List<MissionClear>(count);
		}

		public void AddMissionClear(int missionID, PlayerBase player)
		{
			SeasonMissionData data;
			missions.TryGetValue(missionID, out data);
			if (data == null) SeasonMissionTBL.GetDataList().TryGetValue(missionID, out data);
			lstClear.Add(new MissionClear(data, player));
			cleared.Add(missionID);
		}

		/// <summary>
		/// The cleared missions of the last reply are kept as done.
		/// </summary>
		public void ApplyMissionInfo()
		{
			foreach (MissionClear c in lstClear)
				if (c.data != null) cleared.Add(c.data.uID);
		}

		public SeasonMissionData GetMissionInfo(int uID)
		{
			SeasonMissionData data;
			return missions.TryGetValue(uID, out data) ? data : null;
		}

		public bool IsCleared(int uID) { return cleared.Contains(uID); }
	}
}
