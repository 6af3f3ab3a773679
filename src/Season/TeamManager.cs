using System.Collections.Generic;
using UnityEngine;

namespace Season
{
	/// <summary> 팀 관리 클래스 </summary>
	public class TeamManager
	{
		#region Constructor

		public TeamManager(int capacity = 0)
		{ 
			// Capacity never drops below 10 even when a smaller or zero value is passed.
			teams = new List<Team>(Mathf.Max((int)Value.DefaultCapacity, capacity));
		}

		#endregion

		#region Properties

		/// <summary> 팀 정보 리스트 </summary>
		public List<Team> teams { get; private set; }

		/// <summary> 팀 개수 </summary>
		public int teamCount { get { return teams.Count; } }

		/// <summary> 유효한 데이터를 가지고 있는지 여부 </summary>
		public bool isValid { get { return (teams.Count > 0) ? true : false; } }

		#endregion

		#region Extern Functions

		/// <summary> 리스트 초기화 </summary>
		public void Clear()
		{
			teams.Clear();
		}

		/// <summary> 팀 추가 </summary>
		public void AddTeam(Team team)
		{
			if (team == null)
				return;

			teams.Add(team);
		}

		/// <summary> 팀 제거 </summary>
		public void RemoveTeam(Team team)
		{
			if (team == null)
				return;

			// Removes only the first matching reference; a team added twice stays once.
			teams.Remove(team);
		}

		/// <summary> 팀 ID로 팀 찾기 </summary>
		public Team FindTeam(int tID)
		{
			if (teams == null)
				return null;

			foreach(Team team in teams)
			{
				if (team.teamID == tID)
					return team;
			}
			return null;
		}

		/// <summary> 순위로 팀 찾기 </summary>
		public Team FindTeamByRank(int rank)
		{
			if (teams == null)
				return null;

			foreach (Team team in teams)
			{
				// Returns the first team in list order with that rank, so with tied ranks later
				// teams sharing it are never returned.
				if (team.rankInfo.ranking == rank)
					return team;
			}
			return null;
		}

		/// <summary> 시드번호로 팀 찾기 </summary>
		public Team FindTeamBySeedNo(int seedNo)
		{
			if (teams == null)
				return null;

			foreach (Team team in teams)
			{
				// Seed numbers start at 0 for every team, so searching for 0 before seeds are set
				// returns the first team.
				if (team.seedNo == seedNo)
					return team;
			}
			return null;
		}

		#endregion

		enum Value
		{
			DefaultCapacity = 10,
		}
	}
}
