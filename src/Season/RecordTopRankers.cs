/*
 * Keeps per-category leaderboards of top batters and pitchers, eight batting and seven pitching
 * categories, each a TopRankers with a stat type, a qualification flag and a comparison. Init must
 * run before any other call, since the lists are created there and Clear sets them to null.
 * RefreshTopRankers empties every list, pulls a sorted ranking per category from a
 * PlayerRecRanking or IntegrationRecRanking source, adds entries with shared ranks for ties up to
 * topRanking, and then sets isValid. The query methods read those lists by player, team or
 * category.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Season
{
	public class RecordTopRankers
	{
		/// <summary>
		/// Deepest rank kept; ApplyTopRankers stops at the first entry whose computed rank exceeds
		/// it.
		/// </summary>
		private int topRanking { get; set; }

		private List<TopRankers<BatterRecord>> topBattersList { get; set; }
		private List<TopRankers<PitcherRecord>> topPitchersList { get; set; }
		public bool isValid { get; private set; }


		//###########################################################################
		public void Init(int ranking)
		{
			// isValid stays false until a refresh completes.
			isValid = false;

			this.topRanking = ranking;

			this.topBattersList = new List<TopRankers<BatterRecord>>(8);
			// The bool is forwarded as isRequire to the ranking source; in this set only AVG, OBP,
			// SLG, WHIP and ERA pass true.
			topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.B_AVG, true, BatterRecord.CompareByAVG));
			topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.B_HIT, false, BatterRecord.CompareByHIT));
			topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.B_Homerun, false, BatterRecord.CompareByHomerun));
			topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.B_StealSuccess, false, BatterRecord.CompareByStealSuccess));
			topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.B_RBI, false, BatterRecord.CompareByRBI));
			topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.B_Runs, false, BatterRecord.CompareByRuns));
			topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.B_OBP, true, BatterRecord.CompareByOBP));
			topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.B_SLG, true, BatterRecord.CompareBySLG));

			this.topPitchersList = new List<TopRankers<PitcherRecord>>(7);
			topPitchersList.Add(new TopRankers<PitcherRecord>(UnitEnum.PlayerRecord.P_Win, false, PitcherRecord.CompareByWin));
			topPitchersList.Add(new TopRankers<PitcherRecord>(UnitEnum.PlayerRecord.P_Hold, false, PitcherRecord.CompareByHold));
			topPitchersList.Add(new TopRankers<PitcherRecord>(UnitEnum.PlayerRecord.P_Save, false, PitcherRecord.CompareBySave));
			topPitchersList.Add(new TopRankers<PitcherRecord>(UnitEnum.PlayerRecord.P_WHIP, true, PitcherRecord.CompareByWHIP));
			topPitchersList.Add(new TopRankers<PitcherRecord>(UnitEnum.PlayerRecord.P_Inning, false, PitcherRecord.CompareByInning));
			topPitchersList.Add(new TopRankers<PitcherRecord>(UnitEnum.PlayerRecord.P_PStrikeOut, false, PitcherRecord.CompareByPStrikeOut));
			topPitchersList.Add(new TopRankers<PitcherRecord>(UnitEnum.PlayerRecord.P_ERA, true, PitcherRecord.CompareByERA));
		}

		public void Clear()
		{
			this.isValid = false;
			this.topBattersList = null;
			this.topPitchersList = null;
		}


		//###########################################################################
		public void ClearTopRankers()
		{
			this.isValid = false;

			// These loops throw NullReferenceException if Init was never called or Clear has run
			// since.
			for (int i = 0; i < topBattersList.Count; ++i) {
				topBattersList[i].Clear();
			}

			for (int i = 0; i < topPitchersList.Count; ++i) {
				topPitchersList[i].Clear();
			}
		}

		public bool RefreshTopRankers(PlayerRecRanking recRanking, int userTeamID)
		{
			ClearTopRankers();

			foreach (var eTopRankers in topBattersList) {
				// Each returned list must be sorted best-first, because ApplyTopRankers only
				// compares each entry with its neighbour.
				ApplyTopRankers(eTopRankers, recRanking.GetBatterRecordRanking(eTopRankers.recType, eTopRankers.isRequire, false), userTeamID);
			}
			
			foreach (var eTopRankers in topPitchersList) {
				ApplyTopRankers(eTopRankers, recRanking.GetPitcherRecordRanking(eTopRankers.recType, eTopRankers.isRequire, false), userTeamID);
			}

			Debug.Log("[SEASON] >>>>>>>>>>>>>>>>>>> RefreshTopRankers <<<<<<<<<<<<<<<<<<<");
			// isValid becomes true only after both loops finish, and the method always returns
			// true.
			this.isValid = true;
			return true;
		}

		public bool RefreshTopRankers(IntegrationRecRanking recRanking, int userTeamID)
		{
			ClearTopRankers();

			foreach (var eTopRankers in topBattersList) {
				this.ApplyTopRankers(eTopRankers, recRanking.GetBatterRecordRanking(eTopRankers.recType, eTopRankers.isRequire, false), userTeamID);
			}

			foreach (var eTopRankers in topPitchersList) {
				this.ApplyTopRankers(eTopRankers, recRanking.GetPitcherRecordRanking(eTopRankers.recType, eTopRankers.isRequire, false), userTeamID);
			}

			Debug.Log("[Integration] >>>>>>>>>>>>>>>>>>> RefreshTopRankers <<<<<<<<<<<<<<<<<<<");
			this.isValid = true;
			return true;
		}


		//-------------
		private void ApplyTopRankers<T>(TopRankers<T> topRankers, List<T> sorted, int userTeamID) 
			where T : IRecord
		{
			// A null or empty list adds nothing, leaving that category empty after
			// ClearTopRankers.
			if (null != sorted && 0 < sorted.Count)
			{
				// order counts positions and ranking lags behind it on ties: values 10, 10, 8 get
				// ranks 1, 1, 3.
				int order = 1;
				int ranking = 1;
				T prev = sorted[0];
				topRankers.Add(prev, ranking, userTeamID);

				for (int i = 1; i < sorted.Count; ++i)
				{
					++order;

					// Ties are judged by the category's own comparison; an equal neighbour keeps
					// the earlier rank.
					if (0 != topRankers.comparison(prev, sorted[i])) {
						ranking = order;
					}

					// With topRanking 3 and values 10, 9, 9, 9, 7 the ranks are 1, 2, 2, 2, then 7
					// gets rank 5 and the loop stops, so ties can keep more than topRanking
					// entries.
					if (topRanking < ranking) {
						break;
					}

					prev = sorted[i];
					topRankers.Add(prev, ranking, userTeamID);
				}

				// The re-sort runs only for a positive userTeamID; its ordering is defined by
				// TopRankers.
				if (0 < userTeamID) {
					topRankers.Sort();
				}
			}
		}


		//-------------
		private TopRankers<BatterRecord> GetTopRankBatters(UnitEnum.PlayerRecord recType)
		{
			// Linear search; returns null for a type that Init did not register.
			for (int i = 0; i < topBattersList.Count; ++i) {
				if (topBattersList[i].recType == recType) {
					return topBattersList[i];
				}
			}

			return null;
		}

		private TopRankers<PitcherRecord> GetTopRankPitchers(UnitEnum.PlayerRecord recType)
		{
			for (int i = 0; i < topPitchersList.Count; ++i){
				if (topPitchersList[i].recType == recType) {
					return topPitchersList[i];
				}
			}

			return null;
		}


		//-------------
		public List<TopRankerInfo> GetTopRankInfoOfBatter(int uID)
		{
			// Gathers the player's entries across every batting category, so one player can yield
			// several results.
			var list = new List<TopRankerInfo>();

			for (int i = 0; i < topBattersList.Count; ++i) {
				var topRankers = topBattersList[i];
				for (int j = 0; j < topRankers.rankers.Count; ++j)
				{
					if (topRankers.rankers[j].uniqueID == uID)
					{
						list.Add(topRankers.rankers[j]);
					}
				}
			}

			return list;
		}

		public List<TopRankerInfo> GetTopRankInfoOfPitcher(int uID)
		{
			var list = new List<TopRankerInfo>();

			for (int i = 0; i < topPitchersList.Count; ++i) {
				var topRankers = topPitchersList[i];
				for (int j = 0; j < topRankers.rankers.Count; ++j)
				{
					if (topRankers.rankers[j].uniqueID == uID)
					{
						list.Add(topRankers.rankers[j]);
					}
				}
			}

			return list;
		}


		//-------------
		public List<TopRankerInfo> GetTopRankBattersOfTeam(int tID, int limitRanking = 1)
		{
			var list = new List<TopRankerInfo>();

			for (int i = 0; i < topBattersList.Count; ++i) {
				var topRankers = topBattersList[i];
				for (int j = 0; j < topRankers.rankers.Count; ++j)
				{
					var rank = topRankers.rankers[j];
					if (rank.teamID == tID && rank.ranking <= limitRanking)
					{
						list.Add(rank);
					}
				}
			}

			return list;
		}

		public List<TopRankerInfo> GetTopRankPitchersOfTeam(int tID, int limitRanking = 1)
		{
			var list = new List<TopRankerInfo>();

			for (int i = 0; i < topPitchersList.Count; ++i) {
				var topRankers = topPitchersList[i];
				for (int j = 0; j < topRankers.rankers.Count; ++j)
				{
					var rank = topRankers.rankers[j];
					if (rank.teamID == tID && rank.ranking <= limitRanking)
					{
						list.Add(rank);
					}
				}
			}

			return list;
		}


		//-------------
		public TopRankerInfo GetFirstRankBatter(UnitEnum.PlayerRecord recType)
		{
			var topRankers = GetTopRankBatters(recType);
			if (null == topRankers)
			{
				// Debug.Break pauses the Unity editor on a missing category; null is still
				// returned to the caller.
				Debug.LogError("!!!--ERROR--!!!");
				Debug.Break();
				return null;
			}

			return topRankers.GetFirstRanker();
		}

		public TopRankerInfo GetFirstRankPitcher(UnitEnum.PlayerRecord recType)
		{
			var topRankers = GetTopRankPitchers(recType);
			if (null == topRankers)
			{
				Debug.LogErrorFormat("!!!--ERROR--!!!, {0}",recType);
				Debug.Break();
				return null;
			}

			return topRankers.GetFirstRanker();
		}

		
		//-------------
		public List<TopRankerInfo> GetTopRankBattersOfType(UnitEnum.PlayerRecord recType, int rankerCount)
		{
			var topRankers = GetTopRankBatters(recType);
			if (null == topRankers)
			{
				Debug.LogError("!!!--ERROR--!!!");
				Debug.Break();
				return null;
			}

			// rankerCount caps the result, and a null from At ends it early when the category
			// holds fewer entries.
			var ranker = new List<TopRankerInfo>(rankerCount);
			for (int i = 0; i < rankerCount; ++i)
			{
				var info = topRankers.At(i);
				if (null == info)
				{
					break;
				}

				ranker.Add(info);
			}

			return ranker;
		}

		public List<TopRankerInfo> GetTopRankPitchersOfType(UnitEnum.PlayerRecord recType, int rankerCount)
		{
			var topRankers = GetTopRankPitchers(recType);
			// A missing pitching category returns null with no log or editor break.
			if (null == topRankers)
			{
				return null;
			}

			var ranker = new List<TopRankerInfo>(rankerCount);
			for (int i = 0; i < rankerCount; ++i)
			{
				var info = topRankers.At(i);
				if (null == info)
				{
					break;
				}

				ranker.Add(info);
			}

			return ranker;
		}


	}

}
