using System.Collections.Generic;

namespace Match
{
	/// <summary>
	/// The derby bracket: rounds 1..noMaxRound, each with its matches (one-based); the winner of
	/// match i of a round goes to match (i+1)/2 of the next (away for odd i, home for even).
	/// </summary>
	public class HRDerbyRounds
	{
		readonly List<HRDerbyRound> rounds = new List<HRDerbyRound>();

		public int noMaxRound { get; private set; }
		public int count { get { return rounds.Count; } }

		public void Clear()
		{
			rounds.Clear();
			noMaxRound = 0;
		}

		public void Add(HRDerbyRound round)
		{
			rounds.Add(round);
			if (round.noRound > noMaxRound) noMaxRound = round.noRound;
		}

		public HRDerbyRound GetRound(int noRound, int noMatch)
		{
			return rounds.Find(r => r.noRound == noRound && r.playIndex == noMatch);
		}

		public List<HRDerbyRound> GetRounds(int noRound)
		{
			return rounds.FindAll(r => r.noRound == noRound);
		}

		/// <summary>The match of the round between the two entrants (bracket numbers).</summary>
		public HRDerbyRound FindRound(int noRound, int awayNo, int homeNo)
		{
			HRDerbyRound found = rounds.Find(r => r.noRound == noRound && r.isValid && r.awayPlayer.player.no == awayNo && r.homePlayer.player.no == homeNo);
			if (found == null)
				found = rounds.Find(r => r.noRound == noRound && r.isValid && r.awayPlayer.player.no == homeNo && r.homePlayer.player.no == awayNo);
			return found;
		}

		public bool IsRoundEnd(int noRound)
		{
			List<HRDerbyRound> list = GetRounds(noRound);
			return list.Count > 0 && list.TrueForAll(r => r.isResult);
		}

		/// <summary>Puts the winner of a decided match into his match of the next round.</summary>
		public void SetPlayer(HRDerbyRound round)
		{
			if (round == null || !round.isResult) return;
			HRDerbyPlayerEx winner = round.GetWinner();
			if (winner == null || round.noRound >= noMaxRound) return;
			int next = (round.playIndex + 1) / 2;
			HRDerbyRound nextRound = GetRound(round.noRound + 1, next);
			if (nextRound == null)
			{
				nextRound = new HRDerbyRound(round.noRound + 1, next);
				Add(nextRound);
			}
			nextRound.SetPlayer(round.playIndex % 2 == 0, winner.player, winner.remainTime);
		}

		/// <summary>Settles every match of the round and moves the winners on.</summary>
		public void RoundFinish(int noRound)
		{
			foreach (HRDerbyRound r in GetRounds(noRound))
			{
				if (!r.isResult) r.OnResult();
				SetPlayer(r);
			}
		}
	}
}
