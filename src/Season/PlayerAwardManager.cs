using System.Collections.Generic;

namespace Season
{
	/// <summary>
	/// Players awarded at the end of a season: the leader of each batter and pitcher record, and
	/// the MVP of the final series.
	/// </summary>
	public class PlayerAwardManager
	{
		List<PlayerAwardInfo> awards = new List<PlayerAwardInfo>();
		public PlayerAwardInfo finalSeriesMVP { get; private set; }

		static readonly PlayerAwardType[] batterAwards = { PlayerAwardType.Batter_AVG, PlayerAwardType.Batter_Hits, PlayerAwardType.Batter_Homerun, PlayerAwardType.Batter_Steal, PlayerAwardType.Batter_RBI, PlayerAwardType.Batter_Runs, PlayerAwardType.Batter_SLG, PlayerAwardType.Batter_OBP };
		static readonly PlayerAwardType[] pitcherAwards = { PlayerAwardType.Pitcher_Win, PlayerAwardType.Pitcher_ERA, PlayerAwardType.Pitcher_SO, PlayerAwardType.Pitcher_Innings, PlayerAwardType.Pitcher_Hold, PlayerAwardType.Pitcher_Save, PlayerAwardType.Pitcher_WHIP };

		/// <summary>
		/// Takes the first ranker of each award record from the season ranking.
		/// </summary>
		public bool GatherAwardPlayers(SeasonManager seasonMgr, bool isFinal)
		{
			awards.Clear();
			PlayerRecRanking ranking = seasonMgr.playerRecRanking;
			ranking.RefreshPlayerRecRanking(seasonMgr.userTeamID, true);
			for (int i = 0; i < batterAwards.Length; ++i)
				Add(batterAwards[i], ranking.GetTopPlayer(Utility.TranslateBatterAwardRecordType((SeasonBatterAwardType)i), true));
			for (int i = 0; i < pitcherAwards.Length; ++i)
				Add(pitcherAwards[i], ranking.GetTopPlayer(Utility.TranslatePitcherAwardRecordType((SeasonPitcherAwardType)i), false));
			if (isFinal && finalSeriesMVP != null) awards.Add(finalSeriesMVP);
			return 0 < awards.Count;
		}

		public bool GatherAwardPlayers(out List<PlayerAwardInfo> list)
		{
			if (awards.Count == 0) GatherAwardPlayers(Singleton<SeasonManager>.Inst, false);
			list = new List<PlayerAwardInfo>(awards);
			return 0 < list.Count;
		}

		void Add(PlayerAwardType type, TopRankerInfo ranker)
		{
			if (ranker == null || ranker.record == null) return;
			awards.Add(new PlayerAwardInfo((int)type, ranker.ranking, ranker.record.subID, ranker.record.teamID));
		}

		/// <summary>
		/// The best batter of the champion team by runs batted in is the final series MVP.
		/// </summary>
		public bool ApplyFinalSerisMVP(Team champion)
		{
			finalSeriesMVP = null;
			if (champion == null) return false;
			List<BatterRecord> batters = Singleton<SeasonManager>.Inst.playerRecRanking.GetBatterRecordRanking(UnitEnum.PlayerRecord.B_RBI, false, true);
			if (batters == null) return false;
			BatterRecord best = batters.Find(b => b.teamID == champion.teamID);
			if (best == null) return false;
			finalSeriesMVP = new PlayerAwardInfo((int)PlayerAwardType.None, 1, best.subID, best.teamID);
			return true;
		}
	}
}
