/*
 * Holds the season progress panel, made of a common info group plus either the pennant race group
 * or the post-season group. Init finds the three children by name, initializes them and hides the
 * two alternatives. Apply fills the common group and shows one of the other two based on the
 * series type. Refresh updates only the common group.
 */
using UnityEngine;
using Season;

public class SeasonProgressInfoUI : UIBase
{
    private SeasonCommonInfoUI      uiCommonInfo;
    private SeasonPennantRaceInfoUI uiPennantRaceInfo;
    private SeasonPostSeasonInfoUI  uiPostSeasonInfo;
   
    public override void Init()
    {
        base.Init();

        uiCommonInfo = GameObjectUtil.FindChildComponentByName<SeasonCommonInfoUI>(this.transform, "SeasonCommonInfoGroup");
        if (uiCommonInfo != null)
        {
            uiCommonInfo.Init();
        }

        uiPennantRaceInfo = GameObjectUtil.FindChildComponentByName<SeasonPennantRaceInfoUI>(this.transform, "PennantRaceInfoGroup");
        if (uiPennantRaceInfo != null)
        {
            uiPennantRaceInfo.Init();
            uiPennantRaceInfo.SetActive(false);
        }

        uiPostSeasonInfo = GameObjectUtil.FindChildComponentByName<SeasonPostSeasonInfoUI>(this.transform, "PostSeasonInfoGroup");
        if (uiPostSeasonInfo != null)
        {
            uiPostSeasonInfo.Init();
            uiPostSeasonInfo.SetActive(false);
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(SeasonManager sMgr)
    {
        if (uiCommonInfo != null)
        {
            uiCommonInfo.Apply();
        }

        // Relies on PostSeason_C through PostSeason_S forming a contiguous range in SeasonSeries;
        // any series outside that range gets the pennant race panel.
        if (sMgr.seriesType >= SeasonSeries.PostSeason_C && sMgr.seriesType <= SeasonSeries.PostSeason_S)
        {
            if (uiPennantRaceInfo != null)
            {
                uiPennantRaceInfo.SetActive(false);
            }

            if (uiPostSeasonInfo != null)
            {
                uiPostSeasonInfo.SetActive(true);
                uiPostSeasonInfo.Apply(sMgr);
            }
        }
        else
        {
            if (uiPostSeasonInfo != null)
            {
                uiPostSeasonInfo.SetActive(false);
            }

            if (uiPennantRaceInfo != null)
            {
                uiPennantRaceInfo.SetActive(true);
                uiPennantRaceInfo.Apply(sMgr);
            }
        }
    }

    public void Refresh(SeasonManager sMgr)
    {
        if (uiCommonInfo != null)
        {
            uiCommonInfo.Refresh();
        }
    }
}
