/*
 * Fills the head-staff info panel with the experience bar and percentage, the skill points and two
 * skill slots. A null staff shows zeros, disables the experience button and passes null skills to
 * both slots.
 */
using UnityEngine;

public class StaffRosterHeadSelectInfoUI : UIBase
{
    public System.Action<int> onClickSkillInfo;

    [SerializeField] UIButton button_Exp;

    [SerializeField] UILabel label_ExpTitle;
    [SerializeField] UILabel label_ExpSubTitle;

    [SerializeField] UILabel label_ExpValue;
    [SerializeField] UISlider uiExpProgressBar;

    [SerializeField] UILabel label_skillPointTitle;
    [SerializeField] UILabel label_skillPointValue;

    [SerializeField] StaffSkillUI slot_1;
    [SerializeField] StaffSkillUI slot_2;

    public void Apply(StaffBase staff, StaffRosterSetInfo setInfo)
    {
        // The experience button is only clickable when a staff is shown.
        UIUtil.SetButtonEnable(button_Exp, null != staff ? true : false);

        UIUtil.SetLabel(label_ExpTitle, 925280);
        UIUtil.SetLabel(label_ExpSubTitle, 925283);
        UIUtil.SetLabel(label_skillPointTitle, 925279);

        int skillPoint = null != staff ? staff.skillPoint : 0;
        uiExpProgressBar.value = null != staff ? staff.expAmount : 0;

        UIUtil.SetLabel(label_skillPointValue, skillPoint.ToString());
        // The format keeps up to two decimals and drops trailing zeros, so 37.5 shows as "37.5%"
        // and 40 as "40%".
        UIUtil.SetLabel(label_ExpValue, string.Format("{0:0.##}%", null != staff ? staff.expPercent : 0));

        slot_1.onClickEvent = onClickSkillInfo;
        // Slots 0 and 1 each get the click handler before Apply. Whether a slot is active comes
        // from IsActiveHeaderStaffSkill for that slot index, the staff and the roster number.
        slot_1.Apply(staff != null ? staff.skill.FindToSlot(0) : null, Staff.Utility.IsActiveHeaderStaffSkill(0, staff, setInfo.rosterNo), false);

        slot_2.onClickEvent = onClickSkillInfo;
        slot_2.Apply(staff != null ? staff.skill.FindToSlot(1) : null, Staff.Utility.IsActiveHeaderStaffSkill(1, staff, setInfo.rosterNo), false);
    }
}
