/// <summary>
/// The season part of a match data manager's game mode info: the level and whether the match is
/// one of the regular season.
/// </summary>
public class SeasonModeInfo : Match.GameModeInfo
{
	public int seasonLevel { get; private set; }
	public SeasonSeriesType seasonSeries { get; private set; }
	public SeasonSeries seriesType { get; private set; }

	public override Match.GameMode GetGameMode()
	{
		return Match.GameMode.Season;
	}

	public override string GetModeString()
	{
		SeasonSettingDifficult data = Season.Utility.GetSeasonDifficultData(seasonLevel);
		return (data != null) ? Manage.Utility.GetString(data.nameStringID) : string.Empty;
	}

	/// <summary>
	/// Shows each side's win-draw-lose record of the season.
	/// </summary>
	public override string GetValueString(bool isAway)
	{
		return isAway ? awayRecord : homeRecord;
	}

	string awayRecord = string.Empty;
	string homeRecord = string.Empty;

	public static SeasonModeInfo MakeModeInfo(SeasonManager seasonMgr, int awayTeamID, int homeTeamID)
	{
		SeasonModeInfo info = new SeasonModeInfo();
		info.seasonLevel = seasonMgr.seasonLevel;
		info.seriesType = seasonMgr.seriesType;
		info.seasonSeries = seasonMgr.isPennantRace ? SeasonSeriesType.REGULAR_SEASON : SeasonSeriesType.POST_SEASON;
		info.awayRecord = RecordString(seasonMgr.teamMgr.FindTeam(awayTeamID));
		info.homeRecord = RecordString(seasonMgr.teamMgr.FindTeam(homeTeamID));
		return info;
	}

	static string RecordString(Season.Team team)
	{
		if (team == null || team.rankInfo == null) return string.Empty;
		return string.Format("{0}-{1}-{2}", team.rankInfo.winCount, team.rankInfo.drawCount, team.rankInfo.loseCount);
	}
}
