/*
 * Shows one team's card on the match-start screen, such as its field side, names, lineup overall
 * ratings, logo, colour, nation icon and starting pitcher. Awake builds the pitcher card once, and
 * Apply then fills every widget from a single Match.TeamInfo, so Apply can be called again for
 * another team. The logo and colour come from table lookups keyed by the team's ID and number.
 */
using Manage;
using UnityEngine;
public class MatchStartTeamInfo : MonoBehaviour
{
    #region Inspector
    
    [SerializeField]
    private UILabel label_FieldType;
    [SerializeField]
    private UILabel label_TeamName;
    [SerializeField]
    private UILabel label_PlayerName;

    [SerializeField]
    private UILabel label_PitcherOverall;

    [SerializeField]
    private UILabel label_BatterOverall;
    
    [SerializeField]
    private UILabel label_TeamOverall;

    [SerializeField]
    private UISprite sprite_Nation;
    [SerializeField]
    private UISprite sprite_TeamColor;
    [SerializeField]
    private UISprite sprite_TeamLogo;
    
    [SerializeField]
    private GameObject RootFrontCard;

    private PlayerCardUI uiCardItem;
    
    #endregion
    
    /// <summary>
    /// Creates the front-card prefab under RootFrontCard only when that root is assigned. If it is
    /// not, uiCardItem stays null and Apply skips the starting pitcher card.
    /// </summary>
    void Awake()
    {
        if(null != RootFrontCard)
            uiCardItem = UIUtil.GetPrefab<PlayerCardUI>(RootFrontCard, Resources.Load<GameObject>("PlayerCard/FrontCard"));
    }

    /// <summary>
    /// The pitcher overall gets GetLineupTotalOverall(true), the batter overall gets false, and the
    /// team overall gets the overload with no argument. Only the field-type, team-name, logo,
    /// colour and card widgets are null-checked here.
    /// </summary>
    public void Apply(Match.TeamInfo teamInfo)
    {
        if(null != uiCardItem)
        {
            uiCardItem.Apply(teamInfo.startPitcher);
        }

        if(label_FieldType != null) UIUtil.SetLabel(label_FieldType, GetFieldType(teamInfo.fieldType));
        // The (byte) cast keeps only the low 8 bits of teamNo, so a team number above 255 wraps
        // before the name lookup.
        if(label_TeamName != null)    UIUtil.SetLabel(label_TeamName, Utility.GetTeamName((byte)teamInfo.teamNo, UnitEnum.Language.Korean, UnitEnum.Length.Short));
        
        UIUtil.SetLabel(label_PlayerName, teamInfo.teamName);
        UIUtil.SetLabel(label_PitcherOverall, teamInfo.GetLineupTotalOverall(true).ToString());
        UIUtil.SetLabel(label_BatterOverall, teamInfo.GetLineupTotalOverall(false).ToString());
        UIUtil.SetLabel(label_TeamOverall, teamInfo.GetLineupTotalOverall().ToString());

        // teamListData is read without a null check whenever sprite_TeamLogo is assigned, so
        // teamID must be present in the team list table.
        TeamListData teamListData = Utility.GetTeamListData(teamInfo.teamID);
        if(null != sprite_TeamLogo)
        {
            UIUtil.SetSprite(Utility.GetTeamSymbolAtlas(sprite_TeamLogo), teamListData.teamSymbol, false);
        }

        // The colour is found in two steps: teamNo gives the group row, and that row's
        // teamMainColorId gives the colour row. Both rows must exist, because this runs even when
        // sprite_TeamColor is unassigned.
        TeamGroupData teamData = TeamGroupTBL.GetData(teamInfo.teamNo);
        TeamColorData teamColor = TeamColorTBL.GetData(teamData.teamMainColorId);
        if(null != sprite_TeamColor)
        {
            sprite_TeamColor.color = teamColor.color;
        }

        // The nation icon is shown only in CYVERA config. In any other config sprite_Nation must be
        // assigned, because it is hidden without a null check.
        if (Config.isCYVERA)
        {
            Utility.SetNationIcon(sprite_Nation, teamInfo.countryCode);
        }
        else
        {
            sprite_Nation.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Maps only Away and Home to localized strings. Any other FieldType value shows "-".
    /// </summary>
    private string GetFieldType(FieldType eField)
    {
        switch (eField)
        {
            case FieldType.Away: return Utility.GetString(900412); //away
            case FieldType.Home: return Utility.GetString(900413); //home
        }

        return "-";
    }
}
