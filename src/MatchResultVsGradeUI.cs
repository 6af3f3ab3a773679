/*
 * Shows one grade summary: the point change or promotion text, the current point total and the
 * grade emblems. One Apply overload reads a versus result and looks up the grade by mode and
 * season points. The other reads a TurnVersusManager and looks up the grade by its grade point.
 * Both show every widget first and hide them all again if the lookup returns nothing.
 */
using UnityEngine;

public class MatchResultVsGradeUI : UIBase
{
    [SerializeField] private UILabel label_addPoint;
    [SerializeField] private UILabel label_nowPoint;
    [SerializeField] private UISprite sprite_grade;
    [SerializeField] private UISprite sprite_grade_s;

    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(VersusInfo vsInfo)
    {
        SetActiveUIs(true);

        // The grade row is chosen by the season's current point, while the total shown below comes
        // from nowRankPoint.
        VersusUserGroupPointData gradePointData = VersusUserGroupPointTBL.GetData(vsInfo.modeType, vsInfo.rateInfo.currSeasonCurrPoint);

        if (gradePointData != null)
        {
            Versus.eBalanceType prevBalanceType = vsInfo.GetBalance(false);
            Versus.eBalanceType currBalanceType = vsInfo.GetBalance(true);
            // True when the balance type didn't change across the match; it picks the middle text
            // in each branch below.
            bool isRematchGame = currBalanceType == prevBalanceType ? true : false;
            bool isChangeClass = vsInfo.IsChangeClass();

            // Demotion and Challenger show a text at font size 20 instead of a number; only Rank
            // shows the point change. Other balance types leave label_addPoint untouched.
            switch (prevBalanceType)
            {
                case Versus.eBalanceType.Demotion: //강등 경기
                    label_addPoint.fontSize = 20;
                    if(isChangeClass)
                        UIUtil.SetLabel(label_addPoint, 912069, CustomColor.Color_15);
                    else if(isRematchGame)
                        UIUtil.SetLabel(label_addPoint, 912123, CustomColor.Color_20);
                    else
                        UIUtil.SetLabel(label_addPoint, 912068, CustomColor.Color_17);
                    break;
                case Versus.eBalanceType.Challenger: //승격 경기
                    label_addPoint.fontSize = 20;
                    if (isChangeClass)
                        UIUtil.SetLabel(label_addPoint, 912066, CustomColor.Color_17);
                    else if (isRematchGame)
                        UIUtil.SetLabel(label_addPoint, 912122, CustomColor.Color_20);
                    else
                        UIUtil.SetLabel(label_addPoint, 912067, CustomColor.Color_15);
                    break;
                case Versus.eBalanceType.Rank: //유지 경기
                    // Signed difference, e.g. 1000 to 1030 shows +30, 1000 to 980 shows -20, and
                    // no change shows +0.
                    int gapPoint = vsInfo.rateInfo.currSeasonCurrPoint - vsInfo.rateInfo.currSeasonPrevPoint;
                    UIUtil.SetLabel(label_addPoint, 0 <= gapPoint ? "+" + gapPoint.ToString() : gapPoint.ToString(), CustomColor.Color_01);
                    break;
            }

            SetLabelCurrPoint(vsInfo.nowRankPoint);
            SetGrade(gradePointData);
        }
        else
        {
            SetActiveUIs(false);
        }
    }

    public void Apply(TurnVersusManager turnVsMgr)
    {
        SetActiveUIs(true);

        // Turn versus mode uses its own grade table, keyed by gradePoint.
        TurnVersusActivePointGrade gradePointData = TurnVersusActivePointGradeTBL.GetDataByPoint(turnVsMgr.gradePoint);

        if( gradePointData != null )
        {
            SetLabelAddPoint(turnVsMgr.curInningPoint);
            SetLabelCurrPoint(turnVsMgr.gradePoint);
            SetGrade(gradePointData);
        }
        else
        {
            SetActiveUIs(false);
        }
    }

    void SetLabelAddPoint(int addPoint)
    {
        // Non-negative values get an explicit plus sign, so 0 shows +0 and -5 shows -5.
        UIUtil.SetLabel(label_addPoint, 0 <= addPoint ? "+" + addPoint.ToString() : addPoint.ToString(), CustomColor.Color_01);
    }

    void SetLabelCurrPoint(int currPoint)
    {
        UIUtil.SetLabel(label_nowPoint, currPoint.ToString(), null);
    }

    void SetGrade(VersusUserGroupPointData data)
    {
        SetSpriteGrade(data.classIcon, data.classMark_S);
    }

    void SetGrade(TurnVersusActivePointGrade data)
    {
        SetSpriteGrade(data.MainGradeIcon, data.SubGradeIcon);
    }

    void SetSpriteGrade(string stringID, string stringID_S)
    {
        // A failed atlas lookup hides only the main emblem; the small one is still set from
        // stringID_S.
        if (!Manage.Utility.SetGradeEmblemAtlas(sprite_grade, stringID, UnitEnum.IconSize.IconSize_64))
        {
            UIUtil.SetActive(sprite_grade, false);
        }

        UIUtil.SetSprite(sprite_grade_s, stringID_S, false);
    }

    void SetActiveUIs(bool isActive)
    {
        UIUtil.SetActive(label_nowPoint, isActive);
        UIUtil.SetActive(label_addPoint, isActive);
        UIUtil.SetActive(sprite_grade, isActive);
        UIUtil.SetActive(sprite_grade_s, isActive);
    }
}
