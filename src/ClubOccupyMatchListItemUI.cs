/*
 * Fills one row of the occupy match list from a single match record. Apply runs the club, user and
 * result setters in turn. The club and member widgets are skipped when they are not assigned, and
 * the result step sets the result label with its score, a signed point label and a result-tinted
 * sprite.
 */
using UnityEngine;
using Unit;

public class ClubOccupyMatchListItemUI : UIBase
{
    [SerializeField]
    private ClubBaseUI uiClubBase;
    [SerializeField]
    private ClubMemberUI uiMember;
    [SerializeField]
    private UILabel label_Result;
    [SerializeField]
    private UILabel label_Point;
    [SerializeField]
    private UISprite sprite_Result;

    public void Apply(Club.OccupyMatchRecord record)
    {
        SetClub(record);
        SetUser(record);
        SetResult(record);
    }

    private void SetClub(Club.OccupyMatchRecord record)
    {
        if (uiClubBase != null)
            uiClubBase.Apply(record.clubBase);
    }
    private void SetUser(Club.OccupyMatchRecord record)
    {
        if (uiMember != null)
            uiMember.Apply(record.user);
    }
    private void SetResult(Club.OccupyMatchRecord record)
    {
        UIUtil.SetLabel(label_Result, GetResult(record));
        UIUtil.SetLabel(label_Point, GetPoint(record));
        UIUtil.SetColor(sprite_Result, GetResultColor(record));
    }

    private string GetResult(Club.OccupyMatchRecord record)
    {
        string name = string.Empty;
        // The away score comes first, so awayScore 3 and homeScore 5 give "3 : 5".
        string scoreString = $"{record.awayScore} : {record.homeScore}";

        // Any other result leaves the name empty, so the label starts with a bare newline before
        // the score.
        switch (record.result)
        {
            case BallGame.ResultType.Lose:
                name = Manage.Utility.GetString(970750);
                break;
            case BallGame.ResultType.Win:
                name = Manage.Utility.GetString(970748);
                break;
            case BallGame.ResultType.Draw:
                name = Manage.Utility.GetString(970749);
                break;
        }

        return $"{name}\n{scoreString}";
    }
    private string GetPoint(Club.OccupyMatchRecord record)
    {
        // The sign is added by hand around the absolute value's money text: -1500 becomes "-" plus
        // the text for 1500, and zero counts as non-negative and gets "+".
        string moneyText = Manage.Utility.GetMoneyText(System.Math.Abs(record.resultPoint));
        string pointString = 0L <= record.resultPoint ? $"+{moneyText}" : $"-{moneyText}";

        return Manage.Utility.GetStringFormat(970608, pointString);
    }
    private Color GetResultColor(Club.OccupyMatchRecord record)
    {
        switch (record.result)
        {
            case BallGame.ResultType.Lose:
                return new UIColor(214, 84, 84);
            case BallGame.ResultType.Win:
                return new UIColor(80, 140, 180);
            case BallGame.ResultType.Draw:
                return ContentsColorTBL.GetColor(9);
        }

        // Results outside the three handled cases fall back to white.
        return new UIColor(255, 255, 255);
    }    
}
