/*
 * Compares the two teams' strength. For each side it shows the team name, the pitcher, batter and
 * total lineup overall, and a nation icon. Awake fills four header labels, then Apply draws away
 * at index 0 and home at index 1.
 */
using UnityEngine;



public class MatchTeamOverallUI : MonoBehaviour {

    [SerializeField]
    private UILabel[] label;
    [SerializeField]
    private UILabel[] label_PlayerName;
    [SerializeField]
    private UILabel[] label_PitcherOverall;
    [SerializeField]
    private UILabel[] label_BatterOverall;
    [SerializeField]
    private UILabel[] label_TeamOverall;
    [SerializeField]
    private UISprite[] sprite_Nation;
    
    public void Awake()
    {
        UIUtil.SetLabel(label[0], 912037);
        UIUtil.SetLabel(label[1], 915026);
        UIUtil.SetLabel(label[2], 915027);
        UIUtil.SetLabel(label[3], 915028);
    }

    public void Apply(Match.TeamInfo AwayteamInfo, Match.TeamInfo HometeamInfo)
    {
        Apply(0, AwayteamInfo);
        Apply(1, HometeamInfo);
    }

    private void Apply(int index, Match.TeamInfo teamInfo)
    {
        // The user's team name is drawn in Color_12 and the opponent's in Color_11.
        UIUtil.SetLabel(label_PlayerName[index], teamInfo.teamName, teamInfo.isUserTeam ? CustomColor.Color_12 : CustomColor.Color_11);
        // GetLineupTotalOverall(true) gives the pitcher figure, false gives the batter figure, and
        // the call with no argument gives the team total.
        UIUtil.SetLabel(label_PitcherOverall[index], teamInfo.GetLineupTotalOverall(true).ToString());
        UIUtil.SetLabel(label_BatterOverall[index], teamInfo.GetLineupTotalOverall(false).ToString());
        UIUtil.SetLabel(label_TeamOverall[index], teamInfo.GetLineupTotalOverall().ToString());
        // Only when Config.isCYVERA is set is the nation icon filled from countryCode; otherwise
        // its object is hidden.
        if (Config.isCYVERA)
        {
            Manage.Utility.SetNationIcon(sprite_Nation[index], teamInfo.countryCode);
        }
        else
        {
            sprite_Nation[index].gameObject.SetActive(false);
        }
    }
}
