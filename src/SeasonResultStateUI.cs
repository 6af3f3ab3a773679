/*
 * Shows the season result state: Init sets the button and round labels once, and Apply sets a
 * title, a description and the logo of a team chosen by series type. Because it is a
 * SeasonStateInfoUI.IAction, its Apply runs each time the state manager activates this panel;
 * Refresh does nothing.
 */
using Manage;
using UnityEngine;

public class SeasonResultStateUI : UIBase, SeasonStateInfoUI.IAction
{   
    [SerializeField]
    private UILabel label_SeasonTitle;
    [SerializeField]
    private UILabel label_ButtonName;
    [SerializeField]
    private UILabel label_RoundNumber;
    [SerializeField]
    private UILabel label_Desc;
    [SerializeField]
    private UITexture texture_TeamLogo;

    /// <summary>
    /// Reads the singleton on every access instead of caching it.
    /// </summary>
    private SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }

    public override void Init()
    {
        base.Init();

        UIUtil.SetLabel(label_ButtonName, 911180);        
        UIUtil.SetLabel(label_RoundNumber, 911044);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply()
    {
        SetInfo(seasonMgr.seriesType);
        SetTeamLogo(seasonMgr);
    }

    public void Refresh()
    {
    }

    private void SetInfo(SeasonSeries series)
    {
        string seasonDesc = string.Empty;
        if (series == SeasonSeries.PennantResult)
        {
            seasonDesc = Manage.Utility.GetString(900422);
        }
        else
        {
            seasonDesc = Manage.Utility.GetString(900422);
        }
        UIUtil.SetLabel(label_SeasonTitle, seasonDesc);
        UIUtil.SetLabel(label_Desc, Manage.Utility.GetStringFormat(911045, seasonDesc));
    }
    
    private void SetTeamLogo(SeasonManager seasonMgr)
    {
        int teamID = 0;
        // A pennant result shows the user's team; any other series asks the post-season for a team
        // by result for PostSeason_S.
        if (seasonMgr.seriesType == SeasonSeries.PennantResult)
        {
            teamID = seasonMgr.userTeamID;
        }
        else
        {
            teamID = seasonMgr.postSeason.GetTeamIDByResult(SeasonSeries.PostSeason_S, 1, true);
        }

        string emblemName = null;
        TeamListData teamData = Manage.Utility.GetTeamListData(teamID);
        // When no team data is found, emblemName stays null and is still passed to
        // GetTeamEmblemTexture.
        if (teamData != null)
        {
            emblemName = teamData.teamLogo_Temp02;
        }

        UIUtil.SetTexture(texture_TeamLogo, Manage.Utility.GetTeamEmblemTexture(emblemName));
    }
}
