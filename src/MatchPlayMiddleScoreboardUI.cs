/*
 * Fills the scoreboard shown in the middle of a match: each team's score, home/away label, short
 * name, logo and colour, plus the current inning and a header. Set draws one side by index, 0 away
 * and 1 home. Apply calls Set for both sides, then formats the inning as top or bottom and chooses
 * the header from the team of the current half.
 */
using UnityEngine;


public class MatchPlayMiddleScoreboardUI : MonoBehaviour {

    [SerializeField]
    private UILabel label;
    [SerializeField]
    private UILabel label_inning;
    [SerializeField]
    private UILabel[] label_teamScore;
    [SerializeField]
    private UILabel[] label_teamName;
    [SerializeField]
    private UILabel[] label_Field;
    [SerializeField]
    private UISprite[] sprite_teamlogo;
    [SerializeField]
    private UISprite[] sprite_teamColor;

    void Awake()
    {
        // Awake sets the same header Apply uses for the non-user case; Apply replaces it on every
        // call.
        UIUtil.SetLabel(label, 915086);
    }
    
    public void Apply(Match.TeamInfo awayTeam, Match.TeamInfo homeTeam, Match.GameResult gameResult)
    {
        Set(0, gameResult.awayScore, awayTeam.teamNo, awayTeam.teamName);
        Set(1, gameResult.homeScore, homeTeam.teamNo, homeTeam.teamName);
        // The inning number is inserted into format 915021 for the top half and 915022 for the
        // bottom. For example, inning 7 in the bottom half uses 915022 with "7".
        if(gameResult.gameScore.inningType == Match.InningType.Top)
            UIUtil.SetLabel(label_inning, Manage.Utility.GetStringFormat(915021, new object[] { gameResult.gameScore.inning.ToString() }));
        else
            UIUtil.SetLabel(label_inning, Manage.Utility.GetStringFormat(915022, new object[] { gameResult.gameScore.inning.ToString() }));


        // The top of an inning is checked against the away team and the bottom against the home
        // team. The header uses 915085 when that team is the user's, otherwise 915086.
        if (gameResult.gameScore.inningType == Match.InningType.Top) //원정
        {
            if (awayTeam.isUserTeam)
                UIUtil.SetLabel(label, 915085);
            else
                UIUtil.SetLabel(label, 915086);
                
        }
        else//홈
        {
            if (homeTeam.isUserTeam)
                UIUtil.SetLabel(label, 915085);
            else
                UIUtil.SetLabel(label, 915086);
        }
    }

    public void Set(int type, int score, int teamGroupID, string teamName)
    {

        UIUtil.SetLabel(label_teamScore[type], score);
        if (type == 0)
            UIUtil.SetLabel(label_Field[type], 900159);
        else
            UIUtil.SetLabel(label_Field[type], 900160);

        // The short name and colour come from the team group for teamGroupID, and the logo from
        // the team list entry with that number.
        TeamGroupData teamGroup = TeamGroupTBL.GetData(teamGroupID);
        TeamColorData teamColor = TeamColorTBL.GetData(teamGroup.teamMainColorId);
        TeamListData teamListData = TeamListTBL.GetDataFromTeamNO(teamGroupID);
        UIUtil.SetLabel(label_teamName[type], Manage.Utility.GetString(teamGroup.teamNameShortNo, (int)GameSetting.Language));
        UIUtil.SetSprite(Manage.Utility.GetTeamSymbolAtlas(sprite_teamlogo[type]), teamListData.teamSymbol);
        UIUtil.SetColor(sprite_teamColor[type], teamColor.color);
    }
}
