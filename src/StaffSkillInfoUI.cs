/*
 * Fills the head staff's skill summary. The skill point text shows 0 when roster slot 4 is empty.
 * The two skill slots take skills 0 and 1 of the head staff, or null when there is no head.
 */
using UnityEngine;

public class StaffSkillInfoUI : UIBase
{
    [SerializeField]
    UILabel label_SkillPointTitle;
    [SerializeField]
    UILabel label_SkillPointValue;
    [SerializeField]
    StaffSkillUI slot_1;
    [SerializeField]
    StaffSkillUI slot_2;

    public System.Action<int> onClickSkillInfo;

    public void Apply(StaffRosterSetInfo setInfo)
    {
        UIUtil.SetLabel(label_SkillPointTitle   , 925279  , null );
        UIUtil.SetLabel(label_SkillPointValue   , (setInfo.roster[4] != null) ? setInfo.roster[4].skillPoint.ToString() : 0.ToString(), null);

        var staff       = setInfo.roster[(int)StaffPosition.Head];
        // Each slot gets the click handler before its Apply.
        slot_1.onClickEvent = onClickSkillInfo;
        slot_1.Apply(staff != null ? staff.skill.FindToSlot(0) : null, Staff.Utility.IsActiveHeaderStaffSkill(0, staff, setInfo.rosterNo), false);
        slot_2.onClickEvent = onClickSkillInfo;
        slot_2.Apply(staff != null ? staff.skill.FindToSlot(1) : null, Staff.Utility.IsActiveHeaderStaffSkill(1, staff, setInfo.rosterNo), false);
    }
}
