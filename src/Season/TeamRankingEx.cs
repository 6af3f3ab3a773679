using System.Collections.Generic;
using UnityEngine;

namespace Season
{
	/// <summary> 팀 랭킹 (확장) </summary>
	public class TeamRankingEx
	{
		#region Constructor

		public TeamRankingEx(int capacity = 0)
		{
			groupList = new List<RankGroup>(Mathf.Max((int)Value.DefaultCapacity, capacity));
		}

		#endregion

		#region Properties

		/// <summary> 리그별 그룹 리스트 </summary>
		public List<RankGroup> groupList { get; private set; }

		#endregion

		#region Extern Functions

		/// <summary> 리스트 초기화 </summary>
		public void Clear()
		{
			groupList.Clear();
		}

		/// <summary> 팀 추가 </summary>
		public void Add(TeamRankInfo team, int capacity = 0, bool isDivisionRank = false)
		{
			RankGroup group = Find(team.league, team.division);
			if (group == null)
			{
				int tempLeague = team.league;
				// When groups are per league only, the division is stored as 0, which Find treats
				// as matching any division.
				int tempDivision = (isDivisionRank) ? team.division : 0;

				group = new RankGroup(tempLeague, tempDivision, capacity);
				groupList.Add(group);
			}

			// Always true at this point; the group is either found or just created.
			if (group != null)
				group.teamRanking.Add(team);
		}

		/// <summary> 팀 제거 </summary>
		public void Remove(TeamRankInfo team)
		{
			RankGroup group = Find(team.league, team.division);
			if (group != null)
				group.teamRanking.Remove(team);
		}

		/// <summary> 리그별 그룹 찾기 </summary>
		public RankGroup Find(int league, int division = 0)
		{
			for (int i=0; i<groupList.Count; ++i)
			{
				RankGroup group = groupList[i];
				// A group with division 0 covers the whole league and matches before any
				// division-specific group later in the list.
				if (group.league == league && (group.division == 0 || group.division == division))
				{
					return group;
				}
			}
			return null;
		}

		/// <summary> 리그별 팀 랭킹 리스트 얻기 </summary>
		public TeamRanking GetRanking(int league, int division = 0)
		{
			RankGroup group = Find(league, division);
			return (group != null) ? group.teamRanking : null;
		}

		/// <summary> 팀 랭킹 적용 </summary>
		public void ApplyRanking()
		{
			for (int i=0; i<groupList.Count; ++i)
			{
				groupList[i].teamRanking.ApplyRanking();
			}
		}

		/// <summary> 팀 랭킹 적용 </summary>
		public void ApplyUniqueRank()
		{
			for (int i = 0; i < groupList.Count; ++i)
			{
				groupList[i].teamRanking.ApplyUniqueRank();
			}
		}

		/// <summary> 팀 승차 계산 </summary>
		public void ApplyGameBehind()
		{
			for (int i = 0; i < groupList.Count; ++i)
			{
				groupList[i].teamRanking.ApplyGameBehind();
			}
		}

		#endregion

		/// <summary> 리그 그룹 정보 </summary>
		public class RankGroup
		{
			/// <summary> 초기화 </summary>
			public RankGroup(int league, int division, int capacity = 0)
			{
				this.league = league;
				this.division = division;
				this.teamRanking = new TeamRanking(Mathf.Max((int)Value.DefaultTeamCapacity, capacity));
			}

			/// <summary> 리그 </summary>
			public int league { get; private set; }

			/// <summary> 디비전 </summary>
			public int division { get; private set; }

			/// <summary> 팀 랭킹 리스트 </summary>
			public TeamRanking teamRanking { get; private set; }
		}

		enum Value
		{
			/// <summary>
			/// One group is expected by default, one per league once teams are added.
			/// </summary>
			DefaultCapacity = 1,
			DefaultTeamCapacity = 5,
		}
	}
}
