/*
 * Draws post-season bracket progress with one GameObject per series level, indexed C, B, A, S.
 * Each slot has a state sprite, a triangle sprite, a name label and a result label, all found by
 * child name. SetProgressInfo first resets every slot to a neutral color, a position-based name
 * and "-". It then writes each schedule into the slot for its series type and finally writes the
 * user's schedules again. A slot's color depends on whether its series has ended, is the current
 * one, or is neither; ended and current series show a score.
 */
using UnityEngine;
using Season;

public class SeasonPostSeasonProgressInfoUI : UIBase
{
    /// <summary>
    /// Values are indexes into go_PostSeasonInfo.
    /// </summary>
    private enum PostSeasonIndexType
    {
        PostSeason_C = 0,
        PostSeason_B = 1,
        PostSeason_A = 2,
        PostSeason_S = 3,
    }
    
    [SerializeField]
    private GameObject[] go_PostSeasonInfo;

    private SeasonInfo seasonInfo;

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
        SetProgressInfo(seasonMgr.seasonInfo.seriesType, seasonMgr.postSeason);
    }

    private void SetProgressInfo(SeasonSeries currSeriseType, PostSeason psInfo)
    {
        ResetPostSeasonMatchInfo();

        int count = psInfo.schedules.Count;
        for (int i = 0; i < count; ++i)
        {
            // Several schedules can map to one slot, and the last write wins.
            SetPostSeasonMatchInfo(currSeriseType, go_PostSeasonInfo[ChangePostSeasonIndexType(psInfo.schedules[i].seriesType)], psInfo.schedules[i]);
        }
        // This second pass writes user-match schedules last, so their slot ends up showing the
        // user's series.
        for (int i = 0; i < count; ++i)
        {
            if (psInfo.schedules[i].isUserMatch)
            {
                SetPostSeasonMatchInfo(currSeriseType, go_PostSeasonInfo[ChangePostSeasonIndexType(psInfo.schedules[i].seriesType)], psInfo.schedules[i]);
            }
        }
    }

    private void ResetPostSeasonMatchInfo()
    {
        int totalMatchCount = go_PostSeasonInfo.Length;
        for (int i = 0; i < totalMatchCount; ++i)
        {
            if (go_PostSeasonInfo[i] == null)
                continue;

            UISprite spriteState = GameObjectUtil.FindChildComponentByName<UISprite>(go_PostSeasonInfo[i].transform, "Sprite_State");
            UISprite spriteTriangle = GameObjectUtil.FindChildComponentByName<UISprite>(go_PostSeasonInfo[i].transform, "Sprite_Triangle");
            UILabel labelName = GameObjectUtil.FindChildComponentByName<UILabel>(go_PostSeasonInfo[i].transform, "Label_SeriseName");
            UILabel labelResult = GameObjectUtil.FindChildComponentByName<UILabel>(go_PostSeasonInfo[i].transform, "Label_SeriseResult");
            // A slot missing any child stops the reset here, leaving the later slots as they were.
            if (spriteState == null || spriteTriangle == null || labelName == null || labelResult == null)
            {   
                return;
            }

            UIColor color = CustomColor.Color_09;
            // The name comes from the slot's position, not from a schedule.
            UIUtil.SetLabel(labelName, GetPostSeasonSeriesNameByIndex(i, totalMatchCount), color);
            UIUtil.SetLabel(labelResult, "-", color);
            spriteState.color = color;
            spriteTriangle.color = color;
        }
    }

    private void SetPostSeasonMatchInfo(SeasonSeries currSeriseType, GameObject go_Series, PostSeasonSchedule schedule)
    {
        if (go_Series == null)
        {   
            return;
        }

        UISprite spriteState = GameObjectUtil.FindChildComponentByName<UISprite>(go_Series.transform, "Sprite_State");
        UISprite spriteTriangle = GameObjectUtil.FindChildComponentByName<UISprite>(go_Series.transform, "Sprite_Triangle");
        UILabel labelName = GameObjectUtil.FindChildComponentByName<UILabel>(go_Series.transform, "Label_SeriseName");
        UILabel labelResult = GameObjectUtil.FindChildComponentByName<UILabel>(go_Series.transform, "Label_SeriseResult");
        if (spriteState == null || spriteTriangle == null || labelName == null || labelResult == null)
        {           
            return;
        }

        bool flg = false;
        UIColor color = new UIColor();
        // Ended takes precedence over current: an ended series gets Color_17 even when it is the
        // current type.
        if (schedule.isSeriesEnding)
        {
            color = CustomColor.Color_17;
        }
        else if (currSeriseType == schedule.seriesType)
        {
            color = CustomColor.Color_20;
        }
        else
        {
            color = CustomColor.Color_09;
            // A series that is neither ended nor current shows "-" instead of a score.
            flg = true;
        }

        UIUtil.SetLabel(labelName, Season.App.Utility.GetPostSeasonSeriseTypeNameID(schedule.seriesType, true), color);
        if (flg)
        {
            UIUtil.SetLabel(labelResult, "-", color);
        }
        else if (schedule.secondTeam.isUserTeam)
        {
            // The user's wins come first when the user is the second team; otherwise the first
            // team's wins lead, as in "2-1".
            UIUtil.SetLabel(labelResult, string.Format("{0}-{1}", schedule.secondTeam.winCount, schedule.firstTeam.winCount), color);
        }
        else
        {
            UIUtil.SetLabel(labelResult, string.Format("{0}-{1}", schedule.firstTeam.winCount, schedule.secondTeam.winCount), color);
        }
        spriteState.color = color;
        spriteTriangle.color = color;
    }

    private string GetPostSeasonSeriesNameByIndex(int index, int maxCount)
    {
        // Counts back from the last slot: with 4 slots, index 0 gives step 4 and PostSeason_C,
        // while index 3 gives step 1 and PostSeason_S. With 3 slots, index 0 gives PostSeason_B.
        // Steps outside 1 to 4 keep None.
        int step = maxCount - index;
        SeasonSeries type = SeasonSeries.None;
        switch (step)
        {
            case 1: type = SeasonSeries.PostSeason_S; break;
            case 2: type = SeasonSeries.PostSeason_A; break;
            case 3: type = SeasonSeries.PostSeason_B; break;
            case 4: type = SeasonSeries.PostSeason_C; break;
        }

        int stringID = Season.App.Utility.GetPostSeasonSeriseTypeNameID(type, true);
        return Manage.Utility.GetString(stringID);
    }

    private int ChangePostSeasonIndexType(SeasonSeries type)
    {
        switch (type)
        {
            // Any other series type maps to the C slot at index 0.
            default:
            case SeasonSeries.PostSeason_C: return (int)PostSeasonIndexType.PostSeason_C;
            case SeasonSeries.PostSeason_B: return (int)PostSeasonIndexType.PostSeason_B;
            case SeasonSeries.PostSeason_A: return (int)PostSeasonIndexType.PostSeason_A;
            case SeasonSeries.PostSeason_S: return (int)PostSeasonIndexType.PostSeason_S;
        }
    }
}
