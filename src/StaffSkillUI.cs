/*
 * Draws one skill slot with its level, name, point cost and an active or inactive look, and
 * reports clicks with the skill's unique ID. Apply copies the values from the skill's table row.
 * For a null skill, Apply fills every label with "-" and uses the inactive look. skillUID is the
 * state Apply and OnClickEvent share: a slot left at 0 shows a message instead of raising
 * onClickEvent.
 */
using System;
using UnityEngine;

public class StaffSkillUI : UIBase
{
    [SerializeField]
    private UISprite sprite_Bg_Left;
    [SerializeField]
    private UISprite sprite_Bg_Center;
    [SerializeField]
    private UISprite sprite_Bg_Right;
    [SerializeField]
    private UISprite sprite_ActiveSkill;
    [SerializeField]
    private UISprite sprite_InactiveSkill;
    [SerializeField]
    private UILabel label_Level;
    [SerializeField]
    private UILabel label_Name;
    [SerializeField] 
    private UILabel label_Point;
    private int skillUID;
    public Action<int> onClickEvent;

    public void Apply(StaffSkillUnit skill, bool isActiveSkill = false, bool bkColor = false)
    {
        // Reset first so that a slot reused for a null skill cannot raise clicks with the previous
        // skill's ID.
        skillUID = 0;

        if (skill != null)
        {
            skillUID = skill.tblData.uniqueID;
            SetSkillLevel(skill.tblData.level);
            SetSkillName(skill.tblData.nameID);
            SetPoint(skill.tblData.usePoint);
            SetActiveSkill(isActiveSkill, bkColor);
        }
        else
        {
            NullSetting();
        }
    }

    public void SetActiveSkill(bool isActive, bool bkColor = false)
    {
        // 非アクティブスロットかアクティブスロットかで色を変える
        UIUtil.SetColor(sprite_Bg_Left, (isActive) ? ContentsColorTBL.GetColor(ContentsColorID.LightBlue) : ContentsColorTBL.GetColor(ContentsColorID.DarkBlue));
        // 使用中の時、アクティブスキルの表示オン
        UIUtil.SetActive(sprite_ActiveSkill, isActive);
        UIUtil.SetActive(sprite_InactiveSkill, !isActive);
        // 文字色
        UIUtil.SetColor(label_Level, (isActive) ? ContentsColorTBL.GetColor(ContentsColorID.DarkBlue) : ContentsColorTBL.GetColor(ContentsColorID.DarkGray));
        // Name colour: active with bkColor gives DarkBlue, active without gives LightBlue, and
        // inactive gives LightGray whatever bkColor is.
        UnityEngine.Color skillNameColor = ContentsColorTBL.GetColor((isActive) ? ((bkColor) ? ContentsColorID.DarkBlue : ContentsColorID.LightBlue) : ContentsColorID.LightGray);
        UIUtil.SetColor(label_Name, skillNameColor);
    }

    public void SetSkillLevel(int level)
    {
        // For example, level 3 becomes "Lv.3"; the string overload lets NullSetting put "-" in the
        // same label.
        SetSkillLevel(string.Format("Lv.{0}", level));
    }

    public void SetSkillLevel(string level)
    {
        UIUtil.SetLabel(label_Level, level);
    }

    public void SetSkillName(int stringID)
    {
        SetSkillName(Manage.Utility.GetString(stringID));
    }

    public void SetSkillName(string name)
    {
        UIUtil.SetLabel(label_Name, name);
    }

    public void SetPoint(int point)
    {
        // For example, 15 becomes "15 P".
        SetPoint(string.Format("{0} P", point));
    }

    public void SetPoint(string point)
    {
        UIUtil.SetLabel(label_Point, point);
    }

    private void NullSetting()
    {
        SetActiveSkill(false);
        SetSkillLevel("-");
        SetSkillName("-");
        SetPoint("-");
    }

    public void OnClickEvent()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // Only a positive ID counts as a skill; the 0 left by Apply's reset shows message 929676
        // instead. The OK sound plays in both cases.
        if (0 < skillUID)
        {
            if (null != onClickEvent)
                onClickEvent(skillUID);
        }
        else
        {
            MessageUI.Active(929676);
        }
    }
}
