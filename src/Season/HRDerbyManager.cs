using System.Collections.Generic;

namespace Season
{
	/// <summary>
	/// The season homerun derby: the derby info of the match engine, its players and its rounds,
	/// and the user's round. The entrants are the season's homerun leaders (seeds 1..n); the
	/// bracket pairs them by seed (1-8, 4-5, 2-7, 3-6 of eight) and the winners of matches 2k-1
	/// and 2k of a round meet in match k of the next.
	/// </summary>
	public class HRDerbyManager
	{
		public HRDerbyManager()
		{
			info = new Match.HRDerby();
			players = new HRDerbyPlayers();
			rounds = info.rounds;
		}

		public Match.HRDerby info { get; private set; }
		public HRDerbyPlayers players { get; private set; }
		public Match.HRDerbyRounds rounds { get; private set; }
		public HRDerbyStatus status { get; private set; }
		public bool isValid { get { return 0 < players.count; } }

		/// <summary>
		/// A new derby: its entrants are the season's homerun rankers when the client holds them
		/// (the server's replies then fill or replace them by seed).
		/// </summary>
		public bool Build(SeasonManager seasonMgr)
		{
			Clear();
			HomerunRankers rankers = seasonMgr.homerunRankers;
			BatterRecord record = null;
			for (int i = 0; rankers != null && rankers.GetAIRanker(i, ref record); ++i)
			{
				bool isUser = seasonMgr.IsUserTeam(record.teamID);
				PlayerBase card = isUser ? Manage.Utility.FindPlayerCard(record.uniqueID) : PlayerFactory.BuildNewCard(record.playerUID, record.enchant, 0);
				if (card == null) return false;
				if (!isUser) card.uniqueID = record.playerUID;
				ApplyRanker(card, i + 1, record.teamID, isUser);
			}
			status = HRDerbyStatus.Ready;
			return true;
		}

		public void Clear()
		{
			players.Clear();
			rounds.Clear();
			info.roundNumber = 1;
			info.resultRound = 0;
			info.isEnding = false;
			info.info.isDrawRound = false;
			status = HRDerbyStatus.None;
		}

		public void ApplyStatus(HRDerbyStatus st) { status = st; }

		/// <summary>
		/// The derby's state as the server has it (the derby info, the end of a user's match): the
		/// round the user's derby ended in (0 while he is in it; rounds + 1 for the winner), the round
		/// to play, the entrants' count and the team the user plays for (as the entrants already tell).
		/// The same round again after a user's match is its rematch (a draw).
		/// </summary>
		public void ApplyInfo(int resultRound, int roundNumber, int count, int teamID)
		{
			Match.HRDerbyRound user = GetUserPlayRound();
			info.info.isDrawRound = resultRound == 0 && roundNumber == info.roundNumber && user != null && user.isResult;
			if (info.info.isDrawRound) user.Reset();
			info.resultRound = resultRound;
			info.isEnding = 0 < resultRound;
			if (0 < roundNumber) info.roundNumber = roundNumber;
		}

		/// <summary>The entrant of a seed (a server's row replaces the one the client built).</summary>
		public void ApplyRanker(PlayerBase player, int round, int realTeamID, bool isUser)
		{
			players.Set(new Match.HRDerbyPlayer(player, round, realTeamID, isUser), isUser);
			BuildRounds();
		}

		/// <summary>The bracket of the entrants: every round's matches, the first round's filled.</summary>
		void BuildRounds()
		{
			rounds.Clear();
			int size = 1, noMax = 0;
			while (size < players.count) { size *= 2; ++noMax; }
			int[] seeds = { 1 };
			while (seeds.Length < size)
			{
				int[] next = new int[seeds.Length * 2];
				for (int i = 0; i < seeds.Length; ++i) { next[2 * i] = seeds[i]; next[2 * i + 1] = seeds.Length * 2 + 1 - seeds[i]; }
				seeds = next;
			}
			float playTime = SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.PlayTime);
			for (int r = 1, matches = size / 2; r <= noMax; ++r, matches /= 2)
			{
				for (int m = 1; m <= matches; ++m)
				{
					Match.HRDerbyRound round = new Match.HRDerbyRound(r, m);
					if (r == 1)
					{
						round.SetPlayer(false, players.At(seeds[2 * m - 2] - 1), playTime);
						round.SetPlayer(true, players.At(seeds[2 * m - 1] - 1), playTime);
					}
					rounds.Add(round);
				}
			}
		}

		/// <summary>The user's match of the round being played.</summary>
		public Match.HRDerbyRound GetUserPlayRound() { return info.GetPlayerRound(); }

		/// <summary>The matches of the round being played.</summary>
		public List<Match.HRDerbyRound> GetPlayRounds(bool withUser)
		{
			return rounds.GetRounds(info.roundNumber).FindAll(r => withUser || !r.isUserCtrl);
		}

		/// <summary>
		/// The user's derby match as the play scene plays it: his batter (away, batting) against the
		/// derby pitcher, from the season's play roster, at the season level's homerun stadium.
		/// </summary>
		public bool BuildMatch(SeasonManager seasonMgr)
		{
			Match.HRDerbyRound round = GetUserPlayRound();
			if (round == null) return false;
			Match.DataManager data = seasonMgr.matchDataMgr;
			int pitcherID = SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.PitcherUID);
			data.Initialize();
			data.SetPlayType(Match.PlayType.Play);
			data.SetPlayRoster(seasonMgr.playRoster);
			data.SetModuleType(Match.PlayModuleType.HomerunDerby);
			data.setInfo.stadiumID = Utility.GetSeasonMatchStadiumID(0, null);
			if (!TeamFactory.BuildSeasonHRDerbyEx(data, FieldType.Away, round.GetUserPlayer(), pitcherID, 0)
				|| !TeamFactory.BuildSeasonHRDerbyEx(data, FieldType.Home, round.GetAIPlayer(), pitcherID, 0))
				return false;
			data.ApplyHRDerby(info);
			return true;
		}

		/// <summary>
		/// The homeruns an AI player hits in a simulated round: a draw over the round's swings with
		/// the chance of the homerun define table for the player's power.
		/// </summary>
		public static bool GetSimulResult(int seasonLevel, PlayerBase player, out int homerun, out float distance, bool isDrawRound)
		{
			homerun = 0;
			distance = 0f;
			if (player == null) return false;
			int chance = SeasonHomerunDefineTBL.GetData(isDrawRound ? SeasonHomerunDefine.AI_HitChance_Rematch : SeasonHomerunDefine.AI_HitChance);
			int swings = 10;
			for (int i = 0; i < swings; ++i)
			{
				if (UnityEngine.Random.Range(0, 100) < chance)
				{
					++homerun;
					distance = UnityEngine.Mathf.Max(distance, UnityEngine.Random.Range(100f, 150f));
				}
			}
			return true;
		}
	}
}
