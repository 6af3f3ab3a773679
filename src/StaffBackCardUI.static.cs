/*
 * Nested inspector-configured helpers for the card back, driven by StaffBackCardUI. StatGroupUI
 * labels and colours a fixed set of twelve stats and dims those a card does not have; SkillGroupUI
 * fills one SkillInfoUI per skill slot and shows the card's skill points; SkillInfoUI colours and
 * fills one skill row. The stat group shows only for cards without skills and the skill group only
 * for cards with them, so applying both leaves one visible.
 */
using UnityEngine;

using Match;
using Manage;

using StaffCard;

[RequireComponent(typeof(Unit.StaffBaseUI))]
public partial class StaffBackCardUI : StaffCardUI
{
    #region ClassVariable
    [System.Serializable]
    public class StatGroupUI
    {
        [SerializeField] private GameObject root;
        [SerializeField] private UIWidget[] widgets;
        [SerializeField] private Unit.StaffStatUI uiStaffStats;

        public void Init()
        {
            // Sets the child label named Label_StatDesc to string 929400.
            UIUtil.SetLabel(root, "Label_StatDesc", 929400);

            SetStatType();

            if (null != uiStaffStats && null != uiStaffStats.stats)
            {
                foreach (Unit.StaffStat stat in uiStaffStats.stats)
                {
                    UIUtil.SetColor(stat.label_StatName, ContentsColorTBL.GetColor(4));
                    UIUtil.SetColor(stat.label_StatValue, ContentsColorTBL.GetColor(13));
                }
            }
        }

        public void Apply(StaffBase stBase)
        {
            // The group is hidden for null or skill cards, but the stat values and widgets are
            // still updated.
            SetActive(null != stBase && false == stBase.isSkill);
            SetStaffStatsUI(stBase);
            SetWidget(stBase);
        }

        public void SetActive(bool bActive)
        {
            UIUtil.SetActive(root, bActive);
        }

        private void SetStaffStatsUI(StaffBase stBase)
        {
            if (null != uiStaffStats)
            {
                uiStaffStats.Apply(stBase);
            }
        }

        /// <summary>
        /// Widget i is paired with stat i in the order SetStatType assigns, at full alpha when the
        /// card's value is positive and 0.3 otherwise, e.g. a value of 0 gives 0.3; widgets past
        /// the stat count are left unchanged.
        /// </summary>
        private void SetWidget(StaffBase stBase)
        {
            if (null != widgets && 0 < widgets.Length)
            {
                int index = 0;
                foreach(UIWidget widget in widgets)
                {
                    if(null != uiStaffStats && index < uiStaffStats.stats.Length)
                    {
                        int statValue = uiStaffStats.stats[index].GetStatValue(stBase);
                        UIUtil.SetColor(widget, 0 < statValue ? 1.0f : 0.3f);
                    }

                    index++;
                }
            }
        }

        private void SetStatType()
        {
            if(null != uiStaffStats)
            {
                int index = 0;
                // Slots alternate pitching and batting stats: even indexes are pitcher stats and
                // odd ones batter stats, e.g. slot 0 is P_Control and slot 1 is B_Contact.
                uiStaffStats.SetType(index++, UnitEnum.PlayerStat.P_Control);
                uiStaffStats.SetType(index++, UnitEnum.PlayerStat.B_Contact);
                uiStaffStats.SetType(index++, UnitEnum.PlayerStat.P_Movement);
                uiStaffStats.SetType(index++, UnitEnum.PlayerStat.B_Power);
                uiStaffStats.SetType(index++, UnitEnum.PlayerStat.P_Power);
                uiStaffStats.SetType(index++, UnitEnum.PlayerStat.B_Eye);
                uiStaffStats.SetType(index++, UnitEnum.PlayerStat.P_Speed);
                uiStaffStats.SetType(index++, UnitEnum.PlayerStat.B_Speed);
                uiStaffStats.SetType(index++, UnitEnum.PlayerStat.P_Spirits);
                uiStaffStats.SetType(index++, UnitEnum.PlayerStat.B_Defense);
                uiStaffStats.SetType(index++, UnitEnum.PlayerStat.P_Recovery);
                uiStaffStats.SetType(index++, UnitEnum.PlayerStat.B_Throw);
            }
        }
    }

    [System.Serializable]
    public class SkillInfoUI
    {
        public Unit.StaffSkillUI unit_StaffSkill;

        public void Init()
        {
            UIUtil.SetColor(unit_StaffSkill.label_SkillName, ContentsColorTBL.GetColor(6));
            UIUtil.SetColor(unit_StaffSkill.label_SkillLevel, ContentsColorTBL.GetColor(4));
            UIUtil.SetColor(unit_StaffSkill.label_UseSkillPoint, ContentsColorTBL.GetColor(12));
        }

        public void Apply(StaffSkillUnit skillUnit)
        {
            // A null unit is passed on as null skill data.
            Apply(skillUnit != null ? skillUnit.tblData : null);
        }

        public void Apply(StaffSkillListData skillData)
        {
            unit_StaffSkill.Apply(skillData);
        }
    }

    [System.Serializable]
    public class SkillGroupUI
    {
        [SerializeField] private GameObject root;
        [SerializeField] private SkillInfoUI[] uiSkillInfos;
        [SerializeField] private UILabel label_CurrPoint;

        public void Init()
        {
            foreach (SkillInfoUI info in uiSkillInfos)
            {
                info.Init();
            }

            // Sets the child label named Label_StaffSkillDesc to string 929401.
            UIUtil.SetLabel(root, "Label_StaffSkillDesc", 929401);
            UIUtil.SetColor(label_CurrPoint, ContentsColorTBL.GetColor(6));
        }

        public void Apply(StaffBase stBase)
        {
            bool bActive = null != stBase && stBase.isSkill;

            SetActive(bActive);
            SetStaffSkill(stBase);
            SetCurrPoint(stBase);
        }

        private void SetStaffSkill(StaffBase stBase)
        {
            if (null != stBase)
            {
                int index = 0;

                // Row i shows skill slot i; FindToSlot's result, possibly null for an empty slot,
                // goes to the row as is. A null card leaves every row as it was.
                foreach (SkillInfoUI ui in uiSkillInfos)
                {
                    StaffSkillUnit skillUnit = stBase.skill.FindToSlot(index);
                    ui.Apply(skillUnit);
                    index++;
                }
            }
        }

        private void SetCurrPoint(StaffBase stBase)
        {
            if(null != stBase)
            {
                // Fills string 929402 with the card's remaining skill points.
                UIUtil.SetLabel(label_CurrPoint, Manage.Utility.GetStringFormat(929402, stBase.skillPoint));
            }
        }

        public void SetActive(bool bActive)
        {
            UIUtil.SetActive(root, bActive);
        }
    }
    #endregion ClassVariable
}
