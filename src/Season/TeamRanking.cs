using System;
using System.Collections.Generic;
using UnityEngine;

namespace Season
{
	/// <summary> 팀 랭킹 </summary>
	public class TeamRanking
	{
		#region Constructor

		public TeamRanking(int capacity = 0)
		{
			teamRanks = new List<TeamRankInfo>(Mathf.Max((int)Value.DefaultCapacity, capacity));
		}

		#endregion

		#region Properties

		/// <summary> 팀 랭킹 리스트 </summary>
		public List<TeamRankInfo> teamRanks { get; private set; }

		/// <summary> 참가한 팀 수 </summary>
		public int teamCount { get { return teamRanks.Count; } }

		#endregion

		#region Extern Functions

		/// <summary> 리스트 초기화 </summary>
		public void Clear()
		{
			teamRanks.Clear();
		}

		/// <summary> 팀 추가 </summary>
		public void Add(TeamRankInfo team)
		{
			teamRanks.Add(team);
		}

		/// <summary> 팀 제거 </summary>
		public void Remove(TeamRankInfo team)
		{
			teamRanks.Remove(team);
		}

		/// <summary> 팀 ID로 팀 데이터 찾기 </summary>
		public TeamRankInfo Find(int tID)
		{
			foreach(TeamRankInfo team in teamRanks)
			{
				if (team.teamID == tID)
					return team;
			}
			return null;
		}
		
		/// <summary> 팀 랭킹 적용 </summary>
		public bool ApplyRanking()
		{
			// An empty list is left untouched and reports false, since there is no top team to
			// measure from.
			if (teamRanks.Count <= 0)
				return false;

			// 1. 정렬
			teamRanks.Sort(TeamRankInfo.CompareByGameRecordsEx);

			// 2. 랭킹 설정
			int count = 0;
			int ranking = 0;

			// -1 cannot equal any real rate, so the first team always starts a new rank.
			float prevWinRate = -1;
			int prevWinCount = 0;
			int prevLoseCount = 0;

			// The first team after sorting is the leader that every games-behind value is measured
			// against.
			TeamRankInfo topRankTeam = teamRanks[0];
			foreach (TeamRankInfo team in teamRanks)
			{
				++count;
				// Teams whose rate, wins and losses all match share a rank, and the next distinct
				// record skips ahead: ranks 1, 2, 2, 4.
				if (prevWinRate != team.winRate || prevWinCount != team.winCount || prevLoseCount != team.loseCount)
				{
					ranking = count;
					prevWinRate = team.winRate;
					prevWinCount = team.winCount;
					prevLoseCount = team.loseCount;
				}
				team.ApplyTeamRanking(topRankTeam, ranking);
			}

			return true;
		}

		/// <summary> 팀 랭킹 적용 </summary>
		/// <remarks>
		///     ※ 동률 순위를 생성하지 않는다.
		///        - 팀 순위가 지정되어 있는 TSD(동점 시즌 일자)를 생성 할때 사용.
		/// </remarks>
		public bool ApplyUniqueRank()
		{
			if (teamRanks.Count <= 0)
				return false;

			// 1. 정렬
			teamRanks.Sort(TeamRankInfo.CompareByGameRecordsEx);

			// 2. 랭킹 설정
			int count = 0;

			TeamRankInfo topRankTeam = teamRanks[0];
			foreach (TeamRankInfo team in teamRanks)
			{
				// Every team gets its own position 1..N; ties are split only by the sortID order
				// from the sort.
				team.ApplyTeamRanking(topRankTeam, ++count);
			}

			return true;
		}

		/// <summary> 팀 승차 계산 </summary>
		public bool ApplyGameBehind()
		{
			if (teamRanks.Count <= 0)
				return false;

			// 1. 정렬
			teamRanks.Sort(TeamRankInfo.CompareByTeamRanking);

			// 2. 1위 팀과 승차 계싼
			TeamRankInfo topRankTeam = teamRanks[0];
			foreach (TeamRankInfo team in teamRanks)
			{
				team.ApplyGameBehind(topRankTeam);
			}

			return true;
		}

		/// <summary> 이전 랭킹 적용 </summary>
		public bool Adjust()
		{
			if (teamRanks.Count <= 0)
				return false;

			// 1. 이전 랭킹으로 정렬
			teamRanks.Sort(TeamRankInfo.CompareByPrevRanking);

			// 2. 이전 랭킹 설정
			int count = 0;
			int prevRanking = 0;
			// Starts at 0, so teams whose previous rank is 0 keep 0 in this pass.
			int prevOrdinal = 0;

			foreach (TeamRankInfo team in teamRanks)
			{
				++count;
				// Teams with the same old value share the position of the first of them, and the
				// next distinct value skips ahead: 1, 2, 2, 4.
				if (prevOrdinal != team.prevRanking)
				{
					prevRanking = count;
					prevOrdinal = team.prevRanking;
				}
				team.ApplyPrevRanking(prevRanking);
			}

			// 2. 랭킹으로 정렬
			teamRanks.Sort(TeamRankInfo.CompareByTeamRanking);

			// 3. 랭킹 설정
			count = 0;
			int ranking = 0;
			int curOrdinal = 0;

			TeamRankInfo topRankTeam = teamRanks[0];
			foreach (TeamRankInfo team in teamRanks)
			{
				++count;
				// Same as above for the current rank: each team of a tied group gets the group's new
				// rank, its old rank as prev rank, and its games-behind.
				if (curOrdinal != team.ranking)
				{
					ranking = count;
					curOrdinal = team.ranking;
				}
				team.ApplyTeamRanking(topRankTeam, ranking);
			}

			return true;
		}

		#endregion

		enum Value
		{
			DefaultCapacity = 5,
		}
	}
}
