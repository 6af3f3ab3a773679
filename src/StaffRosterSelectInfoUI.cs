/*
 * Fills the selected staff's info panel with three sections: growth, transcendence and training.
 * Each section disables its button and shows placeholder values when the staff is null. Apply runs
 * all three, and each is public, so one section can be refreshed alone. The transcend and training
 * texts are chosen first from the staff kind's definition and then from the staff's own state, and
 * each branch picks its own text ID and grade colour.
 */
using UnityEngine;

public class StaffRosterSelectInfoUI : UIBase
{
    [SerializeField]
    UIButton button_Exp;
    [SerializeField]
    UILabel  label_GrowthTitle;
    [SerializeField]
    UILabel  label_EXP;
    [SerializeField]
    UILabel  label_EXPValue;
    [SerializeField]
    UILabel  label_GrowthGuide;
    [SerializeField]
    UISlider uiGrowthProgressBar;

    [SerializeField]
    UIButton button_Transcent;
    [SerializeField]
    UILabel  label_TranscentTitle;
    [SerializeField]
    UILabel  label_TranscentValue;

    [SerializeField]
    UIButton button_Training;
    [SerializeField]
    UILabel  label_TrainingTitle;
    [SerializeField]
    UILabel  label_TrainingValue;

    public void Apply(StaffBase staff)
    {
        SetGrowth(staff);
        SetTranscent(staff);
        SetTraining(staff);
    }

    public void SetGrowth(StaffBase staff)
    {
        UIUtil.SetButtonEnable(button_Exp               , staff != null ? true : false);

        UIUtil.SetLabel(label_GrowthTitle, 925280 , null);
        UIUtil.SetLabel(label_EXP        , 925283 , null);
        UIUtil.SetLabel(label_GrowthGuide, 925299 , null);
        // The label shows expPercent with up to two decimals, so 45.5 reads "45.5%" and 100 reads
        // "100%". The slider takes expAmount as it is. A null staff gives 0 for both.
        UIUtil.SetLabel(label_EXPValue   , string.Format("{0:0.##}%", (staff != null ? staff.expPercent : 0f)) , null);
        uiGrowthProgressBar.value = staff != null ? staff.expAmount : 0f;
    }

    public void SetTranscent(StaffBase staff)
    {
        UIUtil.SetButtonEnable(button_Transcent         , staff != null ? true : false);

        UIUtil.SetLabel(label_TranscentTitle , 925281 , null);
        if (null == staff)
        {
            UIUtil.SetLabel(label_TranscentValue, "-", ContentsColorTBL.GetColor(ContentsColorEnum.GradeTextC));
        }
        else
        {
            // There are three outcomes. A kind that cannot transcend is shown in grade D. A kind
            // that can transcend shows grade C when the staff passes IsValidTranscentTarget, and
            // grade D otherwise.
            StaffKindDefineData data = StaffKindDefineTBL.GetData(staff.position, staff.kind);
            if ( !data.isTranscent )
            {
                UIUtil.SetLabel(label_TranscentValue, 925307 , ContentsColorTBL.GetColor(ContentsColorEnum.GradeTextD));
            }
            else if (Staff.Utility.IsValidTranscentTarget(staff) )
            {
                UIUtil.SetLabel(label_TranscentValue, 925305 , ContentsColorTBL.GetColor(ContentsColorEnum.GradeTextC));
            }
            else
            {
                UIUtil.SetLabel(label_TranscentValue, 925306 , ContentsColorTBL.GetColor(ContentsColorEnum.GradeTextD));
            }
        } 
    }

    public void SetTraining(StaffBase staff)
    {
        UIUtil.SetButtonEnable(button_Training          , staff != null ? true : false);

        UIUtil.SetLabel(label_TrainingTitle , 925282, null );
        if (null == staff)
        {
            UIUtil.SetLabel(label_TrainingValue, "-", ContentsColorTBL.GetColor(ContentsColorEnum.GradeTextC));
        }
        else
        {
            // Training has the same shape, except that both cases for a kind that can train use
            // grade C and differ only in text, chosen by the staff's own isTraining flag.
            StaffKindDefineData data = StaffKindDefineTBL.GetData(staff.position, staff.kind);
            if ( !data.isTraining)
            {
                UIUtil.SetLabel(label_TrainingValue, 925310 , ContentsColorTBL.GetColor(ContentsColorEnum.GradeTextD));
            }
            else if ( !staff.isTraining)
            {
                UIUtil.SetLabel(label_TrainingValue, 925308 , ContentsColorTBL.GetColor(ContentsColorEnum.GradeTextC));
            }
            else
            {
                UIUtil.SetLabel(label_TrainingValue, 925309 , ContentsColorTBL.GetColor(ContentsColorEnum.GradeTextC));
            }
        } 
    }
}
