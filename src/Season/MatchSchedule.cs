using System.Collections.Generic;

namespace Season
{
	/// <summary>
	/// The pennant race schedule: the matches of each round.
	/// </summary>
	public class MatchSchedule
	{
		List<List<MatchInfo>> rounds = new List<List<MatchInfo>>();

		public int roundCount { get { return rounds.Count; } }

		public void Clear() { rounds.Clear(); }

		public void AddMatch(int roundNumber, int awayID, int homeID)
		{
			while (rounds.Count < roundNumber) rounds.Add(new List<MatchInfo>());
			rounds[roundNumber - 1].Add(new MatchInfo(roundNumber, awayID, homeID));
		}

		public List<MatchInfo> GetRound(int roundNumber)
		{
			return (0 < roundNumber && roundNumber <= rounds.Count) ? rounds[roundNumber - 1] : null;
		}

		public MatchInfo Find(int roundNumber, int awayID, int homeID)
		{
			List<MatchInfo> round = GetRound(roundNumber);
			return (round != null) ? round.Find(m => m.IsMatchTeam(awayID, homeID)) : null;
		}

		/// <summary>
		/// Whether the schedule is up to date for the round: the round exists (the pennant race
		/// result round counts as the one after the last) and every match before it has its result.
		/// </summary>
		public bool IsValid(int roundNumber, bool isResult)
		{
			if (GetRound(roundNumber) == null && !(isResult && roundNumber == rounds.Count + 1)) return false;
			for (int r = 1; r < roundNumber && r <= rounds.Count; ++r)
				if (rounds[r - 1].Exists(m => !m.isMatchEnd)) return false;
			return true;
		}
	}
}
