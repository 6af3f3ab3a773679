/*
 * Shows the head staff's skill points and skill slots. If there is no head staff, or it has no
 * skill, a placeholder value is shown and every slot is cleared. Otherwise each non-null slot gets
 * the skill found for its index and whether it is active given the manager.
 */
using UnityEngine;

public class LineupStaffSkillInfoUI : UIBase
{
	[SerializeField] private UILabel			label_Title;
	[SerializeField] private UILabel			label_PointName;
	[SerializeField] private UILabel			label_PointValue;
	[SerializeField] private StaffSkillUI[]		unit_StaffSkill = new StaffSkillUI[2];

	public override void Init()
	{
		base.Init();

		UIUtil.SetLabel(label_Title, 900817, CustomColor.Color_08);
		UIUtil.SetLabel(label_PointName, 900818, CustomColor.Color_10);
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Apply(StaffBase header, StaffBase manager)
	{
		if(null == header || !header.isSkill) {
			UIUtil.SetLabel(label_PointValue, 900819, CustomColor.Color_11);
			foreach(var slot in unit_StaffSkill) {
				if(null != slot) {
					slot.Apply(null, true, true);
				}
			}
		}
		else {
			UIUtil.SetLabel(label_PointValue, Manage.Utility.GetStringFormat(900820, header.skillPoint), CustomColor.Color_19);
			// initSlot advances only for non-null slots, so a null entry shifts later skills up
			// one index.
			int initSlot = 0;
			foreach(var slot in unit_StaffSkill) {
				if(null != slot) {
					slot.Apply(header.skill.FindToSlot(initSlot), Staff.Utility.IsActiveHeaderStaffSkill(initSlot, header, manager), true);
					++initSlot;
				}
			}
		}
	}
}
