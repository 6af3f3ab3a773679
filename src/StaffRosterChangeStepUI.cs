/*
 * Shows the Change step panel: a stat comparison between the source and destination staff, plus
 * one info box for each of them. As an IState, Enter shows the panel and raises onEnterEvent,
 * which the scene uses to call Apply with the current selection; Exit hides it. For Manager and
 * Head destinations, clicking the stat box switches the comparison between pitcher and non-pitcher
 * stats.
 */
using UnityEngine;

public class StaffRosterChangeStepUI : UIBase, IState
{
    public dgOnUIEvent onEnterEvent;
    public System.Action<int> onClickSkillInfo;

    [SerializeField] StaffStatCompareUI compareUI;

    bool isAllStat = false;
    bool isPitcher = false;
    bool isHead = false;

    [SerializeField] StaffInfoBoxUI destInfoBox;
    [SerializeField] StaffInfoBoxUI srcInfoBox;
    StaffRosterSetInfo setInfo;

    public void Enter()
    {
        SetActive(true);

        this.isAllStat = false;
        this.isPitcher = false;

        if (onEnterEvent != null)
            onEnterEvent();
    }

    public void Execute()
    {
    }

    public void Exit()
    {
        SetActive(false);
    }

    public void Apply(StaffRosterSetInfo setInfo)
    {
        this.setInfo = setInfo;

        // For example, a Head destination sets isAllStat and isHead and leaves isPitcher false,
        // while a Pitcher destination sets only isPitcher.
        isAllStat = (setInfo.destType == StaffPosition.Manager || setInfo.destType == StaffPosition.Head) ? true : false;
        isPitcher = (setInfo.destType == StaffPosition.Pitcher) ? true : false;
        isHead = (StaffPosition.Head == setInfo.destType) ? true : false;

        compareUI.Apply(setInfo, isPitcher);
        destInfoBox.onClickSkillInfo = onClickSkillInfo;
        // Both boxes take the same skill-info handler, roster number and isHead flag, so they
        // render in the same mode.
        destInfoBox.Apply(this.setInfo.destStaff.staff, setInfo.rosterNo, isHead);
        srcInfoBox.onClickSkillInfo = onClickSkillInfo;
        srcInfoBox.Apply(this.setInfo.srcStaff.staff, setInfo.rosterNo, isHead);
    }

    public void OnClickStatBox()
    {
        if (!isAllStat) return;

        // The assignment inside the call flips isPitcher first and passes the new value, so false
        // becomes true on the first click.
        compareUI.Apply(setInfo, this.isPitcher = !isPitcher);
    }
}
