/*
 * Fills the scoreboard shown at the end of a match. It shows a result icon from the user's side
 * and, for each team, the score, home/away label, logo, name and colour bar. Apply picks the icon
 * and works out which side keeps its colour. Set then draws each side by index, 0 for away and 1
 * for home.
 */
using UnityEngine;

public class MatchEndMiddleScoreboardUI : MonoBehaviour {

    [SerializeField]
    private UILabel label;
    [SerializeField]
    private UILabel[] label_teamScore;
    [SerializeField]
    private UILabel[] label_teamName;
    [SerializeField]
    private UISprite[] sprite_teamlogo;
    [SerializeField]
    private UISprite[] sprite_teamColor;
    [SerializeField]
    private UISprite sprite_result;
    [SerializeField]
    private UILabel[] label_Field;

    void Awake()
    {
        UIUtil.SetLabel(label, 915041);
    }

    /// <summary>
    /// The icon reflects the user's team. A tie shows ICON_DRAW; otherwise ICON_WIN appears only
    /// when the higher-scoring side is the user's team. So 2–5 with the user at home shows a win,
    /// and a game where neither team is the user's shows ICON_LOSE.
    /// </summary>
    public void Apply(Match.TeamInfo awayTeam, Match.TeamInfo homeTeam, Match.GameResult gameResult)
    {
        //승 무 패
        if (gameResult.homeScore == gameResult.awayScore)
            sprite_result.spriteName = "ICON_DRAW";
        else if (gameResult.homeScore > gameResult.awayScore)
        {
            if (homeTeam.isUserTeam)
                sprite_result.spriteName = "ICON_WIN";
            else
                sprite_result.spriteName = "ICON_LOSE";
        }
        else {
            if (awayTeam.isUserTeam)
                sprite_result.spriteName = "ICON_WIN";
            else
                sprite_result.spriteName = "ICON_LOSE";
        }

        // Only a home win greys out the away side; a tie leaves both sides shown in their team
        // colours.
        Set(0, gameResult.awayScore, awayTeam.teamNo, gameResult.homeScore > gameResult.awayScore ? false : true, awayTeam.teamName);
        Set(1, gameResult.homeScore, homeTeam.teamNo, gameResult.homeScore >= gameResult.awayScore ? true : false, homeTeam.teamName);
    }

    public void Set(int type, int score, int teamGroupID, bool bWin, string teamName)
    {

        // type indexes every array, 0 for the away side and 1 for home, and picks the field label
        // value.
        UIUtil.SetLabel(label_teamScore[type], score);
        if (type == 0)
            UIUtil.SetLabel(label_Field[type], 900159);
        else
            UIUtil.SetLabel(label_Field[type], 900160);

        // The colour and short name come from the team group found by teamGroupID, and the logo
        // from the team list entry for the same number.
        TeamGroupData teamGroup = TeamGroupTBL.GetData(teamGroupID);
        TeamColorData teamColor = TeamColorTBL.GetData(teamGroup.teamMainColorId);
        TeamListData teamListData = TeamListTBL.GetDataFromTeamNO(teamGroupID);
        UIUtil.SetSprite(Manage.Utility.GetTeamSymbolAtlas(sprite_teamlogo[type]), teamListData.teamSymbol);
        UIUtil.SetColor(sprite_teamColor[type], teamColor.color);  
        UIUtil.SetLabel(label_teamName[type], Manage.Utility.GetString(teamGroup.teamNameShortNo, (int)GameSetting.Language));

        // A losing side's bar is redrawn in a translucent dark grey (66, 66, 66 at alpha 102) over
        // the team colour set just above.
        if (bWin)
        {
            UIUtil.SetColor(sprite_teamColor[type], teamColor.color);	
        }
        else
        {
            UIUtil.SetColor(sprite_teamColor[type],new Color32(66, 66, 66, 102));
        }
    }
}
