/*
 * Shows a team's total overall for a roster. Apply stores the roster, gets the lineup total and
 * passes it to SetOverall. SetOverall fills the bar, writes the number and tints it from the color
 * table when a row exists.
 */
using UnityEngine;
public class OverallRoundProgressBarUI : UIBase
{
    [SerializeField] UILabel overallTitle;
    [SerializeField] UILabel overallValue;
    [SerializeField] UISlider progressBar;

    private int roster;
    private int overall;

    public void Apply( int roster )
    {
        this.roster = roster;
        overall = Manage.Utility.GetLineupTotalOverall( roster );

        SetOverall( overall );
    }

    public void SetOverall( int overall )
    {
        // The fill is a float fraction of 150. For example, an overall of 120 gives 0.8, and
        // anything above 150 gives more than 1.
        UIUtil.SetProgressBar( progressBar, overall / 150f, true ); // 150은 팀 종합 고정 최대치
        UIUtil.SetLabel( overallTitle, 900912 ); // 종합

        // 팀 종합 수치 표시
        UIUtil.SetLabel( overallValue, overall.ToString() );

        // 팀 종합 색상 조절
        TeamOVRShowData ovrShowData = TeamOVRShowTBL.GetData( overall );

        if(ovrShowData != null)
        {
            UIUtil.SetColor( overallValue, ContentsColorTBL.GetColor( ovrShowData.colorID ) );
        }
    }
}
