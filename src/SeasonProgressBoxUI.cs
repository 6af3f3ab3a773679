using System.Collections.Generic;
using UnityEngine;
using Season;

/// <summary>
/// Box of the season's progress (the schedule and the ranking); it can end the season. The rounds
/// come from the pennant race schedule (the server's round answer fills it, with the results
/// played), the ranking from the team records the season keeps, one rank row a team. In the
/// post-season it shows the series of the bracket with their wins and their games instead.
/// </summary>
public class SeasonProgressBoxUI : UIBase
{
	public dgOnUIEvent onSeasonExit;

	[SerializeField] UILabel label_Round;
	[SerializeField] UIGrid grid_Schedule;
	[SerializeField] UIGrid grid_Rank;
	[SerializeField] SeasonPostSeasonProgressInfoUI uiPostSeason;

	public static SeasonProgressBoxUI Open()
	{
		SeasonProgressBoxUI box = MainUI.ActiveUI<SeasonProgressBoxUI>(UI.SeasonProgressBoxUI, new UIResc("Season/SeasonProgressBoxUI"));
		if (box != null) box.Apply(Singleton<SeasonManager>.Inst);
		return box;
	}

	public void Apply(SeasonManager seasonMgr)
	{
		bool isPostSeason = !seasonMgr.isPennantRace && seasonMgr.postSeason.isValid;
		UIUtil.SetLabel(label_Round, isPostSeason ? Season.App.Utility.GetSeasonSeriesName(seasonMgr.seriesType) : Season.App.Utility.GetSeasonRoundName(seasonMgr.roundNumber));
		UIUtil.SetActive(uiPostSeason, isPostSeason);
		if (isPostSeason && uiPostSeason != null) uiPostSeason.Apply(seasonMgr);
		SetSchedule(seasonMgr, isPostSeason);
		SetRanking(seasonMgr);
	}

	/// <summary>One line a match of each round (of each series in the post-season, those of a series
	/// over only as far as it was played): the teams and, once played, the score.</summary>
	void SetSchedule(SeasonManager seasonMgr, bool isPostSeason)
	{
		if (grid_Schedule == null) return;
		grid_Schedule.transform.DestroyChildren();
		UnitEnum.Language language = Config.isCYVERA ? UnitEnum.Language.English : UnitEnum.Language.Korean;
		if (isPostSeason)
		{
			foreach (PostSeasonSchedule series in seasonMgr.postSeason.schedules)
			{
				string name = Manage.Utility.GetString(Season.App.Utility.GetPostSeasonSeriseTypeNameID(series.seriesType, true));
				bool isEnding = series.isSeriesEnding;
				foreach (MatchInfo match in series.matches)
					if (match.isMatchEnd || !isEnding) AddMatch(string.Format("{0} {1}", name, match.roundNumber), match, language);
			}
		}
		else
		{
			MatchSchedule schedule = seasonMgr.pennantRace != null ? seasonMgr.pennantRace.matchSchedule : null;
			for (int r = 1; schedule != null && r <= schedule.roundCount; ++r)
			{
				foreach (MatchInfo match in schedule.GetRound(r)) AddMatch(Season.App.Utility.GetSeasonRoundName(r), match, language);
			}
		}
		grid_Schedule.Reposition();
	}

	void AddMatch(string title, MatchInfo match, UnitEnum.Language language)
	{
		UILabel label = NGUITools.AddChild<UILabel>(grid_Schedule.gameObject);
		string score = match.isMatchEnd ? string.Format("{0} : {1}", match.awayTeamScore, match.homeTeamScore) : "-";
		label.text = string.Format("{0}  {1} {2} {3}", title,
			Manage.Utility.GetTeamNameFromID(match.awayTeamID, language, UnitEnum.Length.Full), score,
			Manage.Utility.GetTeamNameFromID(match.homeTeamID, language, UnitEnum.Length.Full));
	}

	void SetRanking(SeasonManager seasonMgr)
	{
		if (grid_Rank == null || seasonMgr.teamRanking == null) return;
		grid_Rank.transform.DestroyChildren();
		List<TeamRankInfo> ranks = new List<TeamRankInfo>(seasonMgr.teamRanking.teamRanks);
		ranks.Sort(TeamRankInfo.CompareByTeamRanking);
		foreach (TeamRankInfo info in ranks)
		{
			GameObject go = NGUITools.AddChild(grid_Rank.gameObject, AppResc.prefab_PennantRaceRank != null ? AppResc.prefab_PennantRaceRank.gameObject : null);
			SeasonPennantRaceProgressRankUI row = go != null ? go.GetComponent<SeasonPennantRaceProgressRankUI>() : null;
			if (row != null) row.Apply(info, info.teamID == seasonMgr.userTeamID);
		}
		grid_Rank.Reposition();
	}

	public void OnClickSeasonExit()
	{
		if (onSeasonExit != null) onSeasonExit();
	}

	public void OnClickClose()
	{
		MainUI.InactiveUI<SeasonProgressBoxUI>(UI.SeasonProgressBoxUI);
	}
}
