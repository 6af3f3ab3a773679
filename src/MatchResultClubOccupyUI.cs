/*
 * Shows the result of a club occupation match: fixed captions, gold earned, points gained with a
 * result word, accumulated points, and the team's rank and points. Apply reads all of this from
 * one Club.OccupyMatchResult plus an int result code, where 2 means win, 1 means draw and anything
 * else means loss.
 */
using UnityEngine;

public class MatchResultClubOccupyUI : UIBase
{
    #region UI 노출

    [SerializeField] private Unit.StringUIs stringUIs;
    [SerializeField] private UILabel label_Stadium;
    [SerializeField] private UITexture texture_Stadium;
    [SerializeField] private UILabel label_Field;
    [SerializeField] private UILabel label_Gold;
    [SerializeField] private UILabel label_GetPoint;
    [SerializeField] private UILabel label_AccPoint;
    [SerializeField] private UILabel label_TeamRank;
    [SerializeField] private UILabel label_TeamPoint;

    #endregion

    #region 데이터 설정 및 UI 갱신

    public void Apply(Club.OccupyMatchResult info, int result)
    {
        // Captions are written into the first four entries of stringUIs by index before the
        // values.
        SetStaticUIs();
        SetGold(info);
        // The points gained come from rewardPoint and the accumulated figure from remainPoint. The
        // team line uses rank and remainPartyPoint.
        SetPoint(info.rewardPoint, info.remainPoint, result);
        SetTeam(info.rank, info.remainPartyPoint);
    }

    private void SetStaticUIs()
    {
        Unit.StringUIs.SetLabel(stringUIs, 0, 970672);
        Unit.StringUIs.SetLabel(stringUIs, 1, 970673);
        Unit.StringUIs.SetLabel(stringUIs, 2, 970693);
        Unit.StringUIs.SetLabel(stringUIs, 3, 970775);

    }

    private void SetGold(Club.OccupyMatchResult info)
    {
        UIUtil.SetLabel(label_Gold, Manage.Utility.GetStringFormat(970776, Manage.Utility.GetMoneyText(info.rewardGold, false)));
    }

    private void SetStadium(int stadiumID, int fieldIdx)
    {
        UIUtil.SetLabel(label_Field, Club.Utility.GetFieldName(stadiumID, fieldIdx));
        UIUtil.SetLabel(label_Stadium, Club.Utility.GetStadiumName(stadiumID));
        UIUtil.SetTexture(texture_Stadium, Club.Utility.GetStadiumTexture(stadiumID));
    }

    private void SetPoint(int getPoint, long accPoint, int result)
    {
        UIUtil.SetLabel(label_GetPoint, GetResult(getPoint, result), GetResultColor(result));
        // Accumulated points go through GetMoneyText before format 970608, the same format used
        // for gained and team points.
        UIUtil.SetLabel(label_AccPoint, Manage.Utility.GetStringFormat(970608, Manage.Utility.GetMoneyText(accPoint, false)));
    }

    private string GetResult(int getPoint, int result)
    {
        // The result word and the formatted points are joined with a space. For example, result 2
        // and 300 points yield the win string followed by the 970608 format of 300.
        return string.Format("{0} {1}", GetResultDesc(result), Manage.Utility.GetStringFormat(970608, Manage.Utility.GetMoneyText(getPoint, false)));
    }

    private string GetResultDesc(int result)
    {
        if(result == 2)
        {
            return Manage.Utility.GetString(970688); //승리
        }
        else if(result == 1)
        {
            return Manage.Utility.GetString(970689); //무
        }
        else
        {
            return Manage.Utility.GetString(970690); //패
        }
    }

    private UIColor GetResultColor(int result)
    {
        // Only a win (2) uses colour 20; draw and loss share colour 8.
        if(result == 2)
        {
            return ContentsColorTBL.GetUIColor(20);
        }

        // 무, 패 구분 없이 붉은색
        return ContentsColorTBL.GetUIColor(8);
    }

    private void SetTeam(int rank, long accTeamPoint)
    {
        // A rank above zero is shown through format 970610 in colour 15. A rank of zero or below
        // shows string 970694 in colour 9 instead.
        UIUtil.SetLabel(label_TeamRank, (0 < rank) ? Manage.Utility.GetStringFormat(970610, rank) : Manage.Utility.GetString(970694), (0 < rank) ? ContentsColorTBL.GetUIColor(15) : ContentsColorTBL.GetUIColor(9));
        UIUtil.SetLabel(label_TeamPoint, Manage.Utility.GetStringFormat(970608, Manage.Utility.GetMoneyText(accTeamPoint, false)));
    }

    #endregion
}
