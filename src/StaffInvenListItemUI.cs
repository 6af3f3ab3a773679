/*
 * Draws one staff row in an inventory list and passes taps back to its owner. Apply stores the
 * StaffItem and two callbacks, writes the parts that come from the staff record (portrait,
 * position, ability and skill text), then calls Refresh. Refresh can be called again later to
 * redraw the selection marks, exp, lock, the visible info panel and the training icon. The static
 * sceneTapType is shared by every row and chooses both the TypeA sub-panel and the roster the
 * applied counts come from. After Clear, Refresh does nothing and taps only play a sound.
 */
using System;
using Staff;
using UnityEngine;

public class StaffInvenListItemUI : UIBase
{
    /// <summary>
    /// Shared by all rows. With the default Max, SetDisplay shows the SubR panel and both applied
    /// counts stay 0.
    /// </summary>
    public static StaffInvenSceneUI.Tap sceneTapType = StaffInvenSceneUI.Tap.Max;

    /// <summary>
    /// TypeA shows objt_InfoA and one of its sub-panels; any other value shows objt_InfoB.
    /// </summary>
    public enum InfoGroup
    {
        TypeA = 1,
        TypeB,
    }

    [SerializeField]
    UISprite sprite_BgSelect;
    [SerializeField]
    UISprite sprite_BarCheck;

    [SerializeField]
    Unit.StaffBaseUI unit_Staff;

    [SerializeField]
    UILabel label_Type;
    [SerializeField]
    UILabel label_Exp;

    [SerializeField]
    UILabel label_Ability;
    [SerializeField]
    UILabel label_Ability2;
    [SerializeField]
    UILabel label_Applied;

    [SerializeField]
    UILabel label_Point;

    [SerializeField]
    UILabel label_Skill;

    [SerializeField]
    GameObject objt_InfoA;

    [SerializeField]
    GameObject objt_InfoA_SubR;

    [SerializeField]
    GameObject objt_InfoA_SubN;

    [SerializeField]
    GameObject objt_InfoB;


    [SerializeField]
    UISprite sprite_Lock;

    [SerializeField]
    UISprite sprite_Training;

    StaffItem item = null;

    System.Action<int> onStaffCheck = null;
    System.Action<int> onStaffDetail = null;

    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();

        item = null;
        onStaffCheck = null;
        onStaffDetail = null;
    }

    /// <summary>
    /// Every setter below reads item.staff without a check of its own. item must be stored before
    /// SetStatAbility runs, because its applied-count branch reads item.staff rather than its
    /// parameter.
    /// </summary>
    public void Apply(StaffItem item, System.Action<int> onStaffCheck, System.Action<int> onStaffDetail, InfoGroup group = InfoGroup.TypeA)
    {
        App.Utility.Assert(item != null && null != item.staff);

        this.item = item;

        this.onStaffCheck = onStaffCheck;
        this.onStaffDetail = onStaffDetail;

        SetStaff(item.staff);
        SetStatAbility(item.staff);
        SetSkillAbility(item.staff);

        Refresh(group);
    }

    /// <summary>
    /// Redraws only the state that can change while the row keeps its item; the position, ability
    /// and skill text stay as Apply wrote them.
    /// </summary>
    public void Refresh(InfoGroup group)
    {
        if (item == null)
        {
            return;
        }

        SetCheck(item.isSelect);

        SetExp(item.staff);
        SetLock(item.staff.isLock);

        SetDisplay(group);
        SetTraining(item.staff);
    }

    void SetCheck(bool isActive)
    {
        UIUtil.SetActive(sprite_BgSelect, isActive);
        UIUtil.SetActive(sprite_BarCheck, isActive);
    }

    void SetStaff(StaffBase staff)
    {
        if (null == unit_Staff)
        {
            return;
        }

        unit_Staff.Apply(staff);

        if (null != label_Type)
        {
            int nameID = 0;

            // A position outside these four leaves nameID at 0, and that 0 is still passed to
            // SetLabel.
            switch (staff.enum_position)
            {
                case StaffPosition.Manager:
                    nameID = 929727;
                    break;
                case StaffPosition.Pitcher:
                    nameID = 929728;
                    break;
                case StaffPosition.Batter:
                    nameID = 929729;
                    break;
                case StaffPosition.Head:
                    nameID = 929730;
                    break;
            }

            UIUtil.SetLabel(label_Type, nameID);
        }
    }

    void SetStatAbility(StaffBase staff)
    {
        // One value feeds both ability labels, so this block runs if either label exists.
        if (null != label_Ability || null != label_Ability2)
        {
            string value = null;

            /// 인챈트 카드가 있는 경우 : (최소[랜덤]-최대[랜덤]) +인챈트능력치값
            /// 인챈트 카드가 없는 경우 : 현재능력치
            if (0 < staff.enchantDeck.UID)
            {
                value = string.Format(Manage.Utility.GetString(929743), staff.enchantDeck.minEffectRange, staff.enchantDeck.maxEffectRange, staff.enchantDeck.value);
            }
            else
            {
                value = string.Format(Manage.Utility.GetString(929744), staff.totalStat);
            }

            UIUtil.SetLabel(label_Ability, value);
            UIUtil.SetLabel(label_Ability2, value);
        }


        // RosterA counts against Roster.defRosterNo and RosterB against the next roster number;
        // any other tab leaves both counts at 0.
        if (null != label_Applied)
        {
            string value = null;
            int enchantCnt = 0;
            int rosterCnt = 0;

            switch (sceneTapType)
            {
                case StaffInvenSceneUI.Tap.RosterA:
                    Staff.Utility.GetEffectApplyCount(item.staff, Roster.defRosterNo, ref rosterCnt, ref enchantCnt);
                    break;
                case StaffInvenSceneUI.Tap.RosterB:
                    Staff.Utility.GetEffectApplyCount(item.staff, Roster.defRosterNo + 1, ref rosterCnt, ref enchantCnt);
                    break;
            }

            string sStarCntText = Manage.Utility.GetString(929746);
            string sHyphenText = Manage.Utility.GetString(929747);

            // The enchant count fills the first slot and the roster count the second, and a zero
            // count shows the hyphen text. For example, enchantCnt 0 and rosterCnt 2 give the
            // hyphen text, then the 929746 format applied to 2.
            value = string.Format(Manage.Utility.GetString(929745),
                (enchantCnt == 0 ? sHyphenText : string.Format(sStarCntText, enchantCnt)),
                  (rosterCnt == 0 ? sHyphenText : string.Format(sStarCntText, rosterCnt)));

            UIUtil.SetLabel(label_Applied, value);
        }
    }

    void SetSkillAbility(StaffBase staff)
    {
        if (null != label_Point)
        {
            // Without a skill, both labels get fixed text in Color_09; with a skill they use
            // Color_01.
            if (true != staff.isSkill)
            {
                UIUtil.SetLabel(label_Point, 929748, CustomColor.Color_09);
            }
            else
            {
                UIUtil.SetLabel(label_Point, staff.skillPoint.ToString(), CustomColor.Color_01);
            }
        }

        if (null != label_Skill)
        {
            if (true != staff.isSkill)
            {
                UIUtil.SetLabel(label_Skill, 929742, CustomColor.Color_09);
            }
            else
            {
                string value = null;

                // The names from slot 0 and slot 1 are joined with a line break. One name alone is
                // used as is, and with neither name value stays null.
                StaffSkillUnit slot1 = staff.skill.FindToSlot(0);
                if (null != slot1 && null != slot1.tblData)
                {
                    value = Manage.Utility.GetString(slot1.tblData.nameID);
                }

                StaffSkillUnit slot2 = staff.skill.FindToSlot(1);
                if (null != slot2 && null != slot2.tblData)
                {
                    // Tests the text rather than slot1, so an empty slot 0 name gives no leading
                    // blank line.
                    if (string.IsNullOrEmpty(value))
                    {
                        value = Manage.Utility.GetString(slot2.tblData.nameID);
                    }
                    else
                    {
                        value = string.Format("{0}\n{1}", value, Manage.Utility.GetString(slot2.tblData.nameID));
                    }
                }

                UIUtil.SetLabel(label_Skill, value, CustomColor.Color_01);
            }
        }
    }

    void SetExp(StaffBase staff)
    {
        // The 0.## pattern drops trailing zeros: 12.5 prints as 12.5% and 100 prints as 100%.
        UIUtil.SetLabel(label_Exp, string.Format("{0:0.##}%", staff.exp.expPercent));
    }

    void SetLock(bool isLock)
    {
        UIUtil.SetSprite(sprite_Lock, isLock ? "ICON_008" : "ICON_011", false);
        UIUtil.SetColor(sprite_Lock, isLock ? CustomColor.Color_07 : CustomColor.Color_01);
    }

    void SetDisplay(InfoGroup group)
    {
        if (group == InfoGroup.TypeA)
        {
            UIUtil.SetActive(objt_InfoA, true);
            UIUtil.SetActive(objt_InfoB, false);

            // Only RosterNone shows SubN; every other tab value, including the default Max, shows
            // SubR.
            if (sceneTapType == StaffInvenSceneUI.Tap.RosterNone)
            {
                UIUtil.SetActive(objt_InfoA_SubR, false);
                UIUtil.SetActive(objt_InfoA_SubN, true);
            }
            else
            {
                UIUtil.SetActive(objt_InfoA_SubR, true);
                UIUtil.SetActive(objt_InfoA_SubN, false);
            }
        }
        else
        {
            UIUtil.SetActive(objt_InfoA, false);
            UIUtil.SetActive(objt_InfoB, true);
        }
    }

    void SetTraining(StaffBase staff)
    {
        if (true == staff.isTraining)
        {
            UIUtil.SetSprite(sprite_Training, "CARD_ICON_006", true);
        }
        else
        {
            UIUtil.SetSprite(sprite_Training, "CARD_ICON_008", true);
        }
    }


    /// <summary>
    /// The sound plays even on a cleared row; only the callback call is guarded. Both tap handlers
    /// report the staff uniqueID.
    /// </summary>
    public void OnClickCard()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (null != item && null != onStaffCheck)
        {
            onStaffCheck(item.staff.uniqueID);
        }
    }

    public void OnClickDetail()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != item && null != onStaffDetail)
        {
            onStaffDetail(item.staff.uniqueID);
        }
    }
}
