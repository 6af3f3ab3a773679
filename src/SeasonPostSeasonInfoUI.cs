/*
 * Shows the post-season summary panel. It holds the difficulty name, the series name with a round
 * number, the series emblem on two sprites, and the user's win-loss-draw record in the current
 * series. Apply pulls all of this from the SeasonManager in that order. The emblem and record
 * parts leave their widgets unchanged when their data is missing.
 */
using System;
using UnityEngine;
using Season;

public class SeasonPostSeasonInfoUI : UIBase
{
    [SerializeField]
    private UILabel label_LevelInfo;
    [SerializeField]
    private UILabel label_Series;
    [SerializeField]
    private UISprite sprite_PostSeasonEmblem;
    [SerializeField]
    private UISprite sprite_PostSeasonEmblem2;
    [SerializeField]
    private UILabel label_MatchRecord;

    private SeasonInfo seasonInfo;

    public override void Init()
    {
        base.Init();

        SetDefaultUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void SetDefaultUI()
    {
    }

    public void Apply(SeasonManager seasonMgr)
    {
        SetLevelInfo(seasonMgr.seasonInfo);
        SetSeriesEmblem(seasonMgr.seriesType);
        SetRecordInfo(seasonMgr);
    }

    private void SetLevelInfo(SeasonInfo seasonInfo)
    {
        SeasonSettingDifficult seasonDiff = Season.Utility.GetSeasonDifficultData(seasonInfo.seasonLevel);
        UIUtil.SetLabel(label_LevelInfo, Manage.Utility.GetString(seasonDiff.nameStringID));

        // Once the pennant race result is in, the difficulty's total game count is shown instead
        // of the current round number.
        int roundNumber = (seasonInfo.isPennantRaceResult) ? seasonDiff.gameCount : seasonInfo.roundNumber;
        UIUtil.SetLabel(label_Series, Manage.Utility.GetStringFormat(911226, Season.App.Utility.GetSeasonSeriesName(seasonInfo.seriesType), roundNumber));
    }

    private void SetSeriesEmblem(SeasonSeries type)
    {        
        PostSeasonMatchData postSeasonMatchData = Season.Utility.GetPostSeasonMatchData(type);
        // When no match data exists for the series, both emblem sprites keep their previous state.
        if (postSeasonMatchData == null)
        {
            Debug.LogErrorFormat("PostSeasonMatchData is NULL...!!! Season Series Type : {0}", type);
            return;
        }       
                
        UIUtil.SetSprite(sprite_PostSeasonEmblem, postSeasonMatchData.emblemName);
        UIUtil.SetActive(sprite_PostSeasonEmblem, true);

        UIUtil.SetSprite(sprite_PostSeasonEmblem2, postSeasonMatchData.emblemName);
        UIUtil.SetActive(sprite_PostSeasonEmblem2, true);
    }

    private void SetRecordInfo(SeasonManager seasonMgr)
    {   
        PostSeasonSchedule schedule = seasonMgr.postSeason.FindScheduleByUserMatch(seasonMgr.seriesType);
        if (schedule == null)
        {
            return;
        }

        int winCount  = 0;
        int loseCount = 0;
        int drawCount = 0;
        // Counts are taken from the user's side: losses are the opponent's wins and draws come
        // from the user's team. For example, the user as second team with 3 wins against the first
        // team's 1 shows 3, 1 and the user's draws.
        if (schedule.secondTeam.isUserTeam)
        {
            winCount  = schedule.secondTeam.winCount;
            loseCount = schedule.firstTeam.winCount;
            drawCount = schedule.secondTeam.drawCount;
        }
        else
        {
            winCount  = schedule.firstTeam.winCount;
            loseCount = schedule.secondTeam.winCount;
            drawCount = schedule.firstTeam.drawCount;
        }

        UIUtil.SetLabel(label_MatchRecord, Manage.Utility.GetStringFormat(911220, winCount, loseCount, drawCount));
    }
}
