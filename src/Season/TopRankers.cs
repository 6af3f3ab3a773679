using System;
using System.Collections.Generic;

namespace Season
{
	/// <summary>
	/// The ranked players of one record kind, in the order they were added (best first).
	/// </summary>
	public class TopRankers<T> where T : IRecord
	{
		public TopRankers(UnitEnum.PlayerRecord type, bool require, Comparison<T> compare)
		{
			recType = type;
			isRequire = require;
			comparison = compare;
			rankers = new List<TopRankerInfo>();
		}

		public UnitEnum.PlayerRecord recType { get; private set; }
		/// <summary>
		/// Whether a player needs the minimum of bats (or innings) to be ranked.
		/// </summary>
		public bool isRequire { get; private set; }
		public Comparison<T> comparison { get; private set; }
		public List<TopRankerInfo> rankers { get; private set; }

		public void Clear() { rankers.Clear(); }

		public void Add(T record, int ranking, int userTeamID)
		{
			rankers.Add(new TopRankerInfo(record, ranking, record.teamID == userTeamID));
		}

		public TopRankerInfo At(int index)
		{
			return (0 <= index && index < rankers.Count) ? rankers[index] : null;
		}

		public TopRankerInfo GetFirstRanker() { return At(0); }

		/// <summary>
		/// Keeps the ranking order; among players of the same rank the user's team comes first.
		/// </summary>
		public void Sort()
		{
			List<TopRankerInfo> sorted = new List<TopRankerInfo>(rankers);
			sorted.Sort((a, b) =>
			{
				if (a.ranking != b.ranking) return a.ranking.CompareTo(b.ranking);
				if (a.isUserTeam != b.isUserTeam) return a.isUserTeam ? -1 : 1;
				return rankers.IndexOf(a).CompareTo(rankers.IndexOf(b));
			});
			rankers = sorted;
		}
	}
}
