using UnityEngine;

/// <summary>
/// The skills of a head coach card by slot, each marked active when the roster's manager makes it
/// work (Staff.Utility.IsActiveHeaderStaffSkill). The prefab gives the slots (its layout file: two,
/// as StaffSkillInfoUI shows a head coach's slots 0 and 1).
/// </summary>
public class HeadStaffSkillUI : UIBase
{
	public Unit.StaffSkillUI[] uiSkills;
	public GameObject[] goActive;

	public void Apply(StaffBase staff, int rosterNum) { Show(staff, rosterNum); }

	/// <summary>As Apply, for a card compared against the one in the roster slot.</summary>
	public void ApplyByCompare(StaffBase staff, int rosterNum) { Show(staff, rosterNum); }

	private void Show(StaffBase staff, int rosterNum)
	{
		for (int i = 0; i < uiSkills.Length; ++i)
		{
			StaffSkillUnit unit = (null != staff && null != staff.skill) ? staff.skill.FindToSlot(i) : null;
			bool has = null != unit && null != unit.tblData;
			UIUtil.SetActive(uiSkills[i], has);
			if (has) uiSkills[i].Apply(unit.tblData);
			if (i < goActive.Length) UIUtil.SetActive(goActive[i], has && Staff.Utility.IsActiveHeaderStaffSkill(i, staff, rosterNum));
		}
	}
}
