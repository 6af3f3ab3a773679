/*
 * Static helpers for season play. They read rows from the season difficulty, spec, post-season and
 * mission tables and turn them into values the match code uses: AI level, enchant, AI deck, reward
 * points and stadium. They also add a played match's team records into the SeasonManager's record
 * ranking, and count or adjust players of the user's team for the current season match. State is
 * reached through the UserBase and SeasonManager singletons, so those and the tables must be ready
 * before any call. A missing difficulty row mostly gives a fallback value (Normal, 0, rate 1.0,
 * default deck ids).
 */
using System.Collections.Generic;
using UnityEngine;
using Match;

namespace Season
{
	/// <summary>
	/// Season helpers over the season tables, the user's cards and the match data of a season
	/// match.
	/// </summary>
	public static class Utility
	{
		/// <summary>
		/// Both properties fetch the singleton on every access, so each call sees whichever
		/// instance is current.
		/// </summary>
		static UserBase userBase { get { return Singleton<UserBase>.Inst; } }
		static SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }

		/// <summary>
		/// The user's own team id; the season team of the data table is mapped to it.
		/// </summary>
		public static int userTeamID { get { return userBase.TeamID; } }

		/// <summary>
		/// Season matches are played over nine innings.
		/// </summary>
		public static int gamePlayInning { get { return 9; } }

		//-----------------------------------------------------------------------------//
		// difficulty table
		public static SeasonSettingDifficult GetSeasonDifficultData(int difficult)
		{
			return SeasonSettingDifficultTBL.GetData(difficult);
		}

		public static bool IsVaildSeason(int seasonLevel, int seasonTeamID)
		{
			// Valid only when the level has a difficulty row and the team id is positive; a team
			// id of 0 or below fails even with a row.
			return GetSeasonDifficultData(seasonLevel) != null && 0 < seasonTeamID;
		}

		public static GameLevel GetSeasonDifficultAISensitive(int seasonLevel)
		{
			SeasonSettingDifficult data = GetSeasonDifficultData(seasonLevel);
			// A missing row falls back to Normal.
			int level = (data != null) ? data.aiSensitive : (int)GameLevel.Normal;
			// The table value is clamped into the VeryEasy..VeryHard range, so a value past
			// VeryHard becomes VeryHard.
			return (GameLevel)Mathf.Clamp(level, (int)GameLevel.VeryEasy, (int)GameLevel.VeryHard);
		}

		public static int GetSeasonDifficultEnchant(int seasonLevel)
		{
			SeasonSettingDifficult data = GetSeasonDifficultData(seasonLevel);
			return (data != null) ? data.enchantValue : 0;
		}

		public static TeamDeck.IDs GetSeasonDifficultAITeamDeck(int level)
		{
			// Without a row the default ids (kindID 0) come back.
			TeamDeck.IDs ids = default(TeamDeck.IDs);
			SeasonSettingDifficult data = GetSeasonDifficultData(level);
			if (data != null) ids.kindID = data.aiTeamDeck;
			return ids;
		}

		public static SeasonSpecData GetSeasonSpecData(int value)
		{
			return SeasonSpecTBL.GetData(value);
		}

		public static int GetTeamRankRewardPoint(bool isEventSeason, int rank)
		{
			SeasonSettingDifficult data = GetSeasonDifficultData(seasonMgr.seasonLevel);
			double rate = (data != null) ? data.rewardRate : 1.0;
			// Rank 1 gives (11-1)*10 = 100, rank 10 gives 10, and rank 11 or lower gives 0 through
			// Max.
			int basePoint = Mathf.Max(0, 11 - rank) * 10;
			// The base is scaled by the reward rate of the current season level and doubled in an
			// event season, then truncated. For example, rank 3 at rate 1.25 in an event season
			// gives 80*1.25*2 = 200.
			return (int)(basePoint * rate * (isEventSeason ? 2 : 1));
		}

		public static SeasonPostSeasonRewardData GetPostSeasonRewardData(SeasonSeries type, bool isWinner, int difficult)
		{
			// Two keys per series, counted from PostSeason_C: loser even, winner odd. The winner
			// of the series one after PostSeason_C gives 1*2+1 = 3, so this depends on the order
			// of the SeasonSeries values.
			int result = ((int)type - (int)SeasonSeries.PostSeason_C) * 2 + (isWinner ? 1 : 0);
			return SeasonPostSeasonRewardTBL.GetData(result, difficult);
		}

		public static PostSeasonMatchData GetPostSeasonMatchData(SeasonSeries type)
		{
			// The list belongs to the season's post-season case; the result is null when the case
			// has no list or no entry has this series type.
			List<PostSeasonMatchData> list = SeasonPostSeasonTBL.GetMatchDataList(seasonMgr.seasonInfo.postSeasonCase);
			if (list == null) return null;
			return list.Find(d => d.seriesType == (int)type);
		}

		//-----------------------------------------------------------------------------//
		// match
		public static PlayModuleType GetModuleType(PlayType type)
		{
			// Play maps to Single, Simul to SingleAI, and every other play type to SingleView.
			switch (type)
			{
				case PlayType.Play: return PlayModuleType.Single;
				case PlayType.Simul: return PlayModuleType.SingleAI;
				default: return PlayModuleType.SingleView;
			}
		}

		/// <summary>
		/// A season match is played in the home team's stadium; the homerun derby uses the stadium
		/// of the difficulty table when no team is given.
		/// </summary>
		public static int GetSeasonMatchStadiumID(int homeTeamID, object option)
		{
			// A home team id of 0 or below takes the homerun stadium from the current season
			// level's difficulty row, or 0 without a row.
			if (homeTeamID <= 0)
			{
				SeasonSettingDifficult data = GetSeasonDifficultData(seasonMgr.seasonLevel);
				return (data != null) ? data.homerunStadiumID : 0;
			}
			return Manage.Utility.GetStadiumIDFromTeamID(homeTeamID);
		}

		public static int GetSeasonTeamIDFromPlayerID(int seasonLevel, int playerID)
		{
			// The team comes from a newly built card of the player id; 0 when no card is built.
			PlayerBase card = PlayerFactory.BuildNewCard(playerID, 1, 0);
			return (card != null) ? card.teamID : 0;
		}

		//-----------------------------------------------------------------------------//
		// records
		public static IRecord GetPlayerRecord(int teamID, int uniqueID)
		{
			Integration.Record.ModeRecordInfo records = seasonMgr.playerRecRanking.records;
			if (records == null) return null;
			// Lookup is by uniqueID in the ranking records, batter first, so a player with both
			// records returns the batter one.
			IRecord rec = records.FindBatterRecord(uniqueID);
			if (rec == null) rec = records.FindPitcherRecord(uniqueID);
			return rec;
		}

		public static PlayerBase GetPlayerBase(IRecord record)
		{
			if (record == null) return null;
			PlayerBase card = Manage.Utility.FindPlayerCard(record.uID);
			// The user's owned card (by uID) is preferred; otherwise a new card is built from the
			// record's subID.
			if (card == null) card = PlayerFactory.BuildNewCard(record.subID, 1, 0);
			return card;
		}

		/// <summary>
		/// Adds the records a team made in the match just played to the season records; a match
		/// only starting (where the game calls it) has none yet.
		/// </summary>
		public static bool BuildSeasonPlayerRecords(DataManager dataMgr, FieldType field)
		{
			TeamInfo team = dataMgr.teamMgr.GetTeam(field);
			Integration.Record.ModeRecordInfo records = seasonMgr.playerRecRanking.records;
			// rec is null while there is no game result, and then nothing is applied. True still
			// comes back as long as the team and the records exist.
			TeamRecord rec = (dataMgr.gameResult == null) ? null : (field == FieldType.Home) ? dataMgr.gameResult.homeTeamRecord : dataMgr.gameResult.awayTeamRecord;
			if (team == null || records == null) return false;
			// The second argument tells ApplyGameRecord whether this side is the user's team.
			if (rec != null) records.ApplyGameRecord(rec, seasonMgr.IsUserTeam(team.teamID));
			return true;
		}

		/// <summary>
		/// Refreshes the season ranking once the records of a side are in.
		/// </summary>
		public static bool BuildPlayerRecRankInfo(DataManager dataMgr, FieldType field, int userTeamID)
		{
			if (dataMgr.teamMgr.GetTeam(field) == null) return false;
			// Only the side's presence is checked; the refresh uses the userTeamID parameter,
			// which hides the class property of the same name.
			seasonMgr.playerRecRanking.RefreshPlayerRecRanking(userTeamID, true);
			return true;
		}

		public static bool BuildUserStreakRecords(DataManager data)
		{
			// True when data is given and its team manager holds the season user's team.
			return data != null && data.teamMgr.GetTeam(seasonMgr.userTeamID) != null;
		}

		public static UnitEnum.PlayerRecord TranslateBatterAwardRecordType(SeasonBatterAwardType type)
		{
			switch (type)
			{
				case SeasonBatterAwardType.B_AVG: return UnitEnum.PlayerRecord.B_AVG;
				case SeasonBatterAwardType.B_HIT: return UnitEnum.PlayerRecord.B_HIT;
				case SeasonBatterAwardType.B_Homerun: return UnitEnum.PlayerRecord.B_Homerun;
				case SeasonBatterAwardType.B_StealSuccess: return UnitEnum.PlayerRecord.B_StealSuccess;
				case SeasonBatterAwardType.B_RBI: return UnitEnum.PlayerRecord.B_RBI;
				case SeasonBatterAwardType.B_Runs: return UnitEnum.PlayerRecord.B_Runs;
				case SeasonBatterAwardType.B_SLG: return UnitEnum.PlayerRecord.B_SLG;
				// Any batter award type not listed, including unknown values, maps to B_OBP.
				default: return UnitEnum.PlayerRecord.B_OBP;
			}
		}

		public static UnitEnum.PlayerRecord TranslatePitcherAwardRecordType(SeasonPitcherAwardType type)
		{
			switch (type)
			{
				case SeasonPitcherAwardType.P_Win: return UnitEnum.PlayerRecord.P_Win;
				case SeasonPitcherAwardType.P_ERA: return UnitEnum.PlayerRecord.P_ERA;
				case SeasonPitcherAwardType.P_PStrikeOut: return UnitEnum.PlayerRecord.P_PStrikeOut;
				case SeasonPitcherAwardType.P_Inning: return UnitEnum.PlayerRecord.P_Inning;
				case SeasonPitcherAwardType.P_Hold: return UnitEnum.PlayerRecord.P_Hold;
				case SeasonPitcherAwardType.P_Save: return UnitEnum.PlayerRecord.P_Save;
				// Any pitcher award type not listed maps to P_WHIP.
				default: return UnitEnum.PlayerRecord.P_WHIP;
			}
		}

		//-----------------------------------------------------------------------------//
		// team condition
		static TeamInfo userTeamInfo { get { return seasonMgr.matchDataMgr.userTeamInfo; } }

		public static int GetWarningConditionPlayerCount()
		{
			int count = 0;
			TeamInfo team = userTeamInfo;
			if (team == null) return 0;
			foreach (PlayerBase p in team.players)
				if (p != null && p.condition <= ConditionState.Bad) ++count;
			return count;
		}

		public static int GetWarningStaminaPitcherCount()
		{
			int count = 0;
			TeamInfo team = userTeamInfo;
			if (team == null) return 0;
			foreach (PlayerBase p in team.players)
				if (p != null && p.isPitcher && p.staminaRate < 0.5f) ++count;
			return count;
		}

		public static void ApplyFillFullStamina()
		{
			TeamInfo team = userTeamInfo;
			if (team == null) return;
			foreach (PlayerBase p in team.players)
				if (p != null) p.staminaRate = 1f;
		}

		public static void ApplyUserTeamEnchantBuff(TeamInfo teamInfo, int seasonLevel)
		{
			int enchant = GetSeasonDifficultEnchant(seasonLevel);
			// The enchant only raises players to the level's floor and never lowers them. An
			// enchant of 0, or a missing row, leaves the team unchanged.
			if (teamInfo == null || enchant <= 0) return;
			foreach (PlayerBase p in teamInfo.players)
				if (p != null && p.playerEnchant < enchant) p.playerEnchant = enchant;
		}

		public static void ApplyAITeamStat(TeamInfo team, int level)
		{
			if (team == null) return;
			foreach (PlayerBase p in team.players) ApplyAIPlayerStat(p, level);
		}

		public static void ApplyAIPlayerStat(PlayerBase player, int level)
		{
			// The row is looked up per player because ApplyAITeamStat calls this once for each
			// player. The floor here is the row's playerEnchant, not its enchantValue.
			SeasonSettingDifficult data = GetSeasonDifficultData(level);
			if (player == null || data == null) return;
			if (player.playerEnchant < data.playerEnchant) player.playerEnchant = data.playerEnchant;
		}

		//-----------------------------------------------------------------------------//
		// missions
		/// <summary>
		/// The text of the match mission (SeasonGameMissionTBL), with its goal, count and level;
		/// empty without a mission.
		/// </summary>
		public static string GetGameMissionDesc(int uID, int level, int[] goals, int currCount)
		{
			SeasonGameMissionData data = SeasonGameMissionTBL.GetData(uID);
			if (data == null) return string.Empty;
			// Only the first goal is shown; null or empty goals give 0. The format arguments go in
			// the order goal, current count, level.
			int goal = (goals != null && 0 < goals.Length) ? goals[0] : 0;
			return Manage.Utility.GetStringFormat(data.stringID, goal, currCount, level);
		}

		public static int GetFirstSeasonMissionByGroup(int group)
		{
			int first = 0;
			Dictionary<int, SeasonMissionData> dic = SeasonMissionTBL.GetDataList();
			if (dic == null) return 0;
			foreach (KeyValuePair<int, SeasonMissionData> kv in dic)
				if (kv.Value.group == group && (first == 0 || kv.Key < first)) first = kv.Key;
			return first;
		}

		public static MissionInfo GetSeasonMissionInfoByID(int missionID)
		{
			// Goes through the singleton directly, the same instance seasonMgr returns.
			return Singleton<SeasonManager>.Inst.missionMgr.GetMissionInfo(missionID);
		}
	}
}
