/*
 * Fills one row of the other-match record list from a SeasonMatchOtherRecordBoxUI.Result.
 * SetAwayTeam and SetHomeTeam run the same steps on their own widgets: pick a pitcher, switch
 * between the active and none objects, then set the pitcher's name and year badge, the team
 * symbol, the score and the background colour. Apply then sets the league label and the fixed "-"
 * placeholders. Apply is the only public entry point.
 */
using UnityEngine;

public class SeasonMatchOtherRecordListItemUI : UIBase
{
    [SerializeField] UILabel label_YearAway;
    [SerializeField] UILabel label_NameAway;
    [SerializeField] UILabel label_ScoreAway;

    [SerializeField] UISprite sprite_YearAway;
    [SerializeField] UISprite sprite_TeamSymbolAway;
    [SerializeField] UISprite sprite_BgAway;

    [SerializeField] GameObject goAwayActive;
    [SerializeField] GameObject goAwayNone;

    [SerializeField] UILabel label_YearHome;
    [SerializeField] UILabel label_NameHome;
    [SerializeField] UILabel label_ScoreHome;

    [SerializeField] UISprite sprite_YearHome;
    [SerializeField] UISprite sprite_TeamSymbolHome;
    [SerializeField] UISprite sprite_BgHome;

    [SerializeField] GameObject goHomeActive;
    [SerializeField] GameObject goHomeNone;


    [SerializeField] UILabel label_League;

    public void Apply(SeasonMatchOtherRecordBoxUI.Result result)
    {
        SetAwayTeam(result);
        SetHomeTeam(result);
        UIUtil.SetLabel(label_League, result.leagueName);

        SetStaticUI();
    }

    private void SetAwayTeam(SeasonMatchOtherRecordBoxUI.Result result)
    {
        // When isWinAway is false the losing pitcher is looked up. If isWinAway and isWinHome are
        // both false, both rows look up losePitcherID.
        var pData = result.isWinAway ? PlayerTBL.GetData(result.winPitcherID) : PlayerTBL.GetData(result.losePitcherID);
        var isActive = (pData != null) ? true : false;
        // A null lookup shows goAwayNone instead of goAwayActive. SetPlayerInfo then leaves the
        // name and year widgets untouched, so they keep whatever they showed before.
        SetActiveNone(goAwayActive, goAwayNone, isActive);

        SetPlayerInfo(pData, label_NameAway, label_YearAway, sprite_YearAway);
        SetTeamSymbolByNo(sprite_TeamSymbolAway, result.awayTeamNo);
        UIUtil.SetLabel(label_ScoreAway, result.awayScore.ToString());

        // The draw colour takes precedence over isWinAwaySpriteColor regardless of the win flag.
        if (result.isDraw)
        {
            UIUtil.SetColor(sprite_BgAway, result.isDrawSpriteColor);
        }
        else
        {
            UIUtil.SetColor(sprite_BgAway, result.isWinAwaySpriteColor);
        }
    }


    private void SetHomeTeam(SeasonMatchOtherRecordBoxUI.Result result)
    {
        // Mirrors the away side but is keyed on isWinHome.
        var pData = result.isWinHome ? PlayerTBL.GetData(result.winPitcherID) : PlayerTBL.GetData(result.losePitcherID);
        var isActive = (pData != null) ? true : false;
        SetActiveNone(goHomeActive, goHomeNone, isActive);

        SetPlayerInfo(pData, label_NameHome, label_YearHome, sprite_YearHome);
        SetTeamSymbolByNo(sprite_TeamSymbolHome, result.homeTeamNo);
        UIUtil.SetLabel(label_ScoreHome, result.homeScore.ToString());

        // As on the away side, isDraw overrides the win colour.
        if (result.isDraw)
        {
            UIUtil.SetColor(sprite_BgHome, result.isDrawSpriteColor);
        }
        else
        {
            UIUtil.SetColor(sprite_BgHome, result.isWinHomeSpriteColor);
        }
    }


    /// <summary>
    /// With a null pData nothing is written. SetYear relies on this guard, because it dereferences
    /// pData.
    /// </summary>
    private void SetPlayerInfo(PlayerData pData , UILabel name , UILabel year, UISprite yearBg)
    {
        if (pData != null)
        {
            SetYear(pData, year, yearBg);
            UIUtil.SetLabel(name, pData.name);
        }
    }


    /// <summary>
    /// The year text and the Large year icon both come from Card.Utility and are derived from the
    /// same player data.
    /// </summary>
    private void SetYear(PlayerData pData , UILabel year, UISprite yearBg)
    {
        UIUtil.SetLabel(year, Card.Utility.GetYearText(pData));

        var icon = Card.Utility.GetYearIcon(pData, UnitEnum.Size.Large);
        Card.Utility.SetCardIcon(yearBg, icon, true);
    }


    /// <summary>
    /// A null sprite is ignored. For an unknown team number, TeamListTBL returns null and the
    /// sprite name becomes "-". Because that name is non-empty, the team-symbol atlas is assigned
    /// for both found and unknown teams.
    /// </summary>
    private void SetTeamSymbolByNo(UISprite ui , int teamNo)
    {
        if (ui != null)
        {

            string spriteName = null;

            var tData = TeamListTBL.GetDataFromTeamNO(teamNo);
            if (tData != null)
            {
                spriteName = tData.teamSymbol;
            }
            else
            {
                spriteName = "-";
            }

            if (!string.IsNullOrEmpty(spriteName))
            {
                ui.atlas = Manage.Utility.GetTeamSymbolAtlas();
                ui.spriteName = spriteName;
                ui.MarkAsChanged();
            }

            ui.spriteName = spriteName;
        }



    }


    private void SetActiveNone(GameObject goActive , GameObject goNone , bool bActive)
    {
        UIUtil.SetActive(goActive, bActive);
        UIUtil.SetActive(goNone, !bActive);
    }


    /// <summary>
    /// Looks up the child labels named Label_None_Away and Label_None_Home under this transform and
    /// writes "-" to them. These are the labels shown when no pitcher was found.
    /// </summary>
    private void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "Label_None_Away", "-");
        UIUtil.SetLabel(transform, "Label_None_Home", "-");
    }

}
