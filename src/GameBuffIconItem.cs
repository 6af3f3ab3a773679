/*
 * Shows one staff skill as an icon marked as buff or debuff. It forwards press and release events
 * to callbacks set by the caller, and a press passes the skill ID stored by the last Apply call.
 */
using UnityEngine;

public class GameBuffIconItem : UIBase
{
    [SerializeField] UISprite sprite_Icon;
    [SerializeField] GameObject go_BuffGroup;
    [SerializeField] GameObject go_DebuffGroup;

    int skillID;

    public System.Action<int> onPressIcon;
    public System.Action onReleaseIcon;

    public void Apply(int skillID, bool isBuff)
    {
        this.skillID = skillID;

        StaffSkillListData skillData = StaffSkillListTBL.GetData(skillID);

        // A skill ID with no table row still gets an icon call, using the "-" name instead of a
        // skill icon name.
        StaffCard.Utility.SetSkillIcon(sprite_Icon, skillData != null ? skillData.skillIconName : "-", true);
        UIUtil.SetActive(go_BuffGroup, isBuff);
        UIUtil.SetActive(go_DebuffGroup, !isBuff);
    }

    public void OnPressIcon()
    {
        if (onPressIcon != null)
            onPressIcon(skillID);
    }

    public void OnReleaseIcon()
    {
        if (onReleaseIcon != null)
            onReleaseIcon();
    }
}
