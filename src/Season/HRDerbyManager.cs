using System.Collections.Generic;

namespace Season
{
	/// <summary>
	/// The season homerun derby: the derby info of the match engine, its players and its rounds,
	/// and the user's round.
	/// </summary>
	public class HRDerbyManager
	{
		public HRDerbyManager()
		{
			info = new Match.HRDerby();
			players = new HRDerbyPlayers();
			rounds = new Match.HRDerbyRounds();
		}

		public Match.HRDerby info { get; private set; }
		public HRDerbyPlayers players { get; private set; }
		public Match.HRDerbyRounds rounds { get; private set; }
		public HRDerbyStatus status { get; private set; }
		public bool isValid { get { return 0 < players.count; } }

		List<Match.HRDerbyRound> playRounds = new List<Match.HRDerbyRound>();
		Match.HRDerbyRound userRound;

		public int allStarRound { get; private set; }
		public int derbyRound { get; private set; }
		public int rankerCount { get; private set; }
		public int derbyTeamID { get; private set; }

		public bool Build(SeasonManager seasonMgr)
		{
			Clear();
			status = HRDerbyStatus.Ready;
			return true;
		}

		public void Clear()
		{
			players.Clear();
			playRounds.Clear();
			userRound = null;
			status = HRDerbyStatus.None;
		}

		public void ApplyStatus(HRDerbyStatus st) { status = st; }

		public void ApplyInfo(int allStar, int round, int count, int teamID)
		{
			allStarRound = allStar;
			derbyRound = round;
			rankerCount = count;
			derbyTeamID = teamID;
		}

		public void ApplyRanker(PlayerBase player, int round, int realTeamID, bool isUser)
		{
			Match.HRDerbyPlayer p = new Match.HRDerbyPlayer();
			players.Add(p, isUser);
		}

		public void AddRound(Match.HRDerbyRound round, bool isUser)
		{
			playRounds.Add(round);
			if (isUser) userRound = round;
		}

		public Match.HRDerbyRound GetUserPlayRound() { return userRound; }

		public List<Match.HRDerbyRound> GetPlayRounds(bool withUser)
		{
			if (withUser) return new List<Match.HRDerbyRound>(playRounds);
			return playRounds.FindAll(r => r != userRound);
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
