/*
 * Fills the pennant race summary for the user's team from a SeasonManager: rank, win and loss
 * record, series title, difficulty name and round progress. Init and Clear only call the base
 * class, and all the work happens in Apply. Apply reads the manager's userTeam, seriesType and
 * seasonInfo, and needs userTeam and its rankInfo to be set.
 */
using Manage;
using UnityEngine;


public class SeasonPennantRaceInfoUI : UIBase
{
    [SerializeField] private UILabel    label_SeasonTitle;
    [SerializeField] private UILabel    label_RankInfo;
    [SerializeField] private UILabel    label_MatchRecordInfo;
    [SerializeField] private UILabel    label_LevelInfo;
    [SerializeField] private UILabel    label_Series;
    [SerializeField] private UISprite   sprite_RankInfo;
    [SerializeField] private GameObject go_TopRank;

    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(SeasonManager seasonMgr)
    {
        Season.Team userTeam = seasonMgr.userTeam;
        // Rank decides the label color, the sprite and the top-rank marker. The record line
        // depends on the config.
        SetRankInfo(userTeam.ranking);
        SetRecordInfo(userTeam.rankInfo.winCount, userTeam.rankInfo.loseCount, userTeam.rankInfo.drawCount);
        SetSeriesName(seasonMgr.seriesType);
        SetProgressInfo(seasonMgr.seasonInfo);
    }

    private void SetSeriesName(SeasonSeries series)
    {
        UIUtil.SetLabel(label_SeasonTitle, Season.App.Utility.GetSeasonSeriesName(series));
    }

    /// <summary>
    /// Ranks 1 to 3 each have their own string, color and sprite. Every other value, including 0 or
    /// negatives, uses the fourth set. The top-rank marker shows only for rank 1.
    /// </summary>
    private void SetRankInfo(int rank)
    {
        switch (rank)
        {
            case 1:
                {
                    UIUtil.SetLabel(label_RankInfo, Manage.Utility.GetStringFormat(911248, rank), ContentsColorTBL.GetColor(13));
                    UIUtil.SetSprite(sprite_RankInfo, "S_RANK_001", true);
                }
                break;
            case 2:
                {
                    UIUtil.SetLabel(label_RankInfo, Manage.Utility.GetStringFormat(911249, rank), ContentsColorTBL.GetColor(7));
                    UIUtil.SetSprite(sprite_RankInfo, "S_RANK_002", true);
                }
                break;
            case 3:
                {
                    UIUtil.SetLabel(label_RankInfo, Manage.Utility.GetStringFormat(911250, rank), ContentsColorTBL.GetColor(6));
                    UIUtil.SetSprite(sprite_RankInfo, "S_RANK_003", true);
                }
                break;
            default:
                {
                    UIUtil.SetLabel(label_RankInfo, Manage.Utility.GetStringFormat(911251, rank), ContentsColorTBL.GetColor(5));
                    UIUtil.SetSprite(sprite_RankInfo, "S_RANK_004", true);
                }
                break;
        }
        UIUtil.SetActive(go_TopRank, rank == 1);
    }

    private void SetRecordInfo(int winCount, int loseCount, int drawCount)
    {
        // The CYVERA config shows wins and losses only, while other configs also show draws.
        if (Config.isCYVERA)
        {
            UIUtil.SetLabel(label_MatchRecordInfo, Manage.Utility.GetStringFormat(911015, winCount, loseCount));
            return;
        }
        UIUtil.SetLabel(label_MatchRecordInfo, Manage.Utility.GetStringFormat(911220, winCount, loseCount, drawCount));
    }

    private void SetProgressInfo(SeasonInfo seasonInfo)
    {
        // The difficulty row is looked up by seasonLevel. It supplies both the name string and the
        // total game count.
        var difficultData = Season.Utility.GetSeasonDifficultData(seasonInfo.seasonLevel);
        UIUtil.SetLabel(label_LevelInfo, difficultData.nameStringID);

        // Once the pennant race result is in, the full game count is shown as the round. Before
        // that, the current round is shown. Example: with gameCount 30 and roundNumber 12, this
        // gives 12 before the result and 30 after it.
        int sizeSeriesRound = seasonInfo.isPennantRaceResult ? difficultData.gameCount : seasonInfo.roundNumber;

        // The round value is passed twice, and the format string decides how each copy is used.
        UIUtil.SetLabel(label_Series, 
                        Manage.Utility.GetStringFormat(911221, 
                                                    Season.App.Utility.GetSeasonSeriesName(seasonInfo.seriesType), 
                                                    sizeSeriesRound, 
                                                    sizeSeriesRound, 
                                                    difficultData.gameCount));
    }
}
