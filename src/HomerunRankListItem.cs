/*
 * One row of the ranking list. Apply stores the entry, then sets the background colour for its
 * rank, the rank number, the team emblem and name, the player card and the formatted score. Every
 * step reads the stored entry.
 */
using Unit;
using UnityEngine;

public class HomerunRankListItem : UIBase
{
    [SerializeField] private UISprite sprite_RankBG = null;

    [SerializeField] private UILabel label_Rank = null;
    [SerializeField] private UILabel label_Value = null;

    // 팀 정보
    [SerializeField] private UISprite sprite_TeamIcon = null;
    [SerializeField] private UILabel label_TeamName = null;

    // 플레이어 정보  
    [SerializeField] private PlayerBaseUI uiPlayerBase = null;

    private Homerun.UserRankInfo rankInfo = null;
    
    public void Apply(Homerun.UserRankInfo info, int index)
    {
        // Must be assigned before the Set methods run, because each of them reads it.
        rankInfo = info;

        SetBackground();
        SetRank();
        SetTeamInfo();
        SetPlayerInfo();
        SetScore();
    }

    private void SetBackground()
    {
        UIUtil.SetColor(sprite_RankBG, Manage.Utility.GetColorByRankBG(rankInfo.recordInfo.rank));
    }

    private void SetRank()
    {
        UIUtil.SetLabel(label_Rank, rankInfo.recordInfo.rank);
    }
    
    private void SetTeamInfo()
    {
        // The team UID is converted to a team ID before the table lookup.
        SetTeamSymbol(sprite_TeamIcon, Manage.Utility.GetTeamIDFromTeamNO(rankInfo.teamUID));
        UIUtil.SetLabel(label_TeamName, rankInfo.teamName);
    }

    private UISprite SetTeamSymbol(UISprite ui, int teamID)
    {
        if (ui != null)
        {
            string strEmblem = null;

            TeamListData teamData = Manage.Utility.GetTeamListData(teamID);
            if (teamData != null)
            {
                strEmblem = teamData.teamLogo_Temp01;
            }
            else
            {
                // Without a table entry, the sprite name becomes "-".
                strEmblem = "-";
            }

            if (!string.IsNullOrEmpty(strEmblem))
            {
                ui.atlas = Manage.Utility.GetTeamSymbolAtlas_64();
                ui.spriteName = strEmblem;
                ui.MarkAsChanged();
            }

            ui.spriteName = strEmblem;
        }

        return ui;
    }

    private void SetPlayerInfo()
    {
        // Builds a card from the player ID, enchant and break value. When the factory returns
        // null, the player view keeps its previous contents.
        PlayerBase player = PlayerFactory.BuildNewCard(rankInfo.playerID, rankInfo.playerEnchant, rankInfo.breakValue, 0);
        if (player == null)
            return;

        uiPlayerBase.Apply(player);
    }

    private void SetScore()
    {
        // "n0" adds group separators and no decimals, so 1234567 shows as "1,234,567" under an
        // English culture.
        UIUtil.SetLabel(label_Value, string.Format("{0:n0}", rankInfo.recordInfo.value));
    }
}
