/*
 * A staff detail box with a front page (staff card, effect text, pitcher and batter counts, stat
 * line) and a back page (skill points and two skill slots) that can be flipped by tapping. Apply
 * fills both pages for a staff and roster, decides whether flipping is allowed, and always returns
 * to the front page. PageDeco's two markers show which page is current. OnClickBox toggles the
 * page only when the last Apply allowed flipping.
 */
using System;
using UnityEngine;

public class StaffInfoBoxUI : UIBase
{
    [Serializable]
    public class PageDeco
    {
        [SerializeField] private GameObject root = null;
        [SerializeField] private UISprite page_1 = null;
        [SerializeField] private UISprite page_2 = null;

        public void SetActive(bool active)
        {
            UIUtil.SetActive(root, active);
        }

        /// <summary>
        /// Exactly one marker gets the semi-white color: page_1 when the front is shown, page_2
        /// when the back is shown.
        /// </summary>
        public void Apply(bool isBackPage)
        {
            UIUtil.SetColor(page_1, GetColor(!isBackPage));
            UIUtil.SetColor(page_2, GetColor(isBackPage));
        }

        public Color GetColor(bool active)
        {
            return ContentsColorTBL.GetColor((active) ? ContentsColor.SemiWhite : ContentsColor.Normal);
        }
    }

    [Serializable]
    public class FrontPage
    {
        [SerializeField] private GameObject root = null;
        [SerializeField] private Unit.StaffBaseUI uiStaffBase = null;
        [SerializeField] private UILabel label_Empty = null;
        [SerializeField] private GameObject staffEffectGroup = null;
        [SerializeField] private UILabel label_Effect = null;
        [SerializeField] private UILabel label_EffectValue = null;
        [SerializeField] private UILabel label_PitcherCount = null;
        [SerializeField] private UILabel label_BatterCount = null;

        /// <summary>
        /// A null staff shows only the empty label and returns before uiStaffBase or the effect
        /// labels are touched.
        /// </summary>
        public void Apply(StaffBase staff, int rosterNum)
        {
            if (staff == null)
            {
                UIUtil.SetActive(staffEffectGroup, false);
                UIUtil.SetActive(label_Empty, true);
                UIUtil.SetLabel(label_Empty, 925298);
                return;
            }

            uiStaffBase.Apply(staff);

            UIUtil.SetActive(staffEffectGroup, true);
            UIUtil.SetActive(label_Empty, false);


            // Head staff show their enchant-deck effect range; every other position shows year and
            // team.
            if (staff.enum_position != StaffPosition.Head)
            {
                SetStaffEffect(label_Effect, staff);
            }
            else
            {
                SetStaffEnchantDeck(label_Effect, staff);
            }


            // Both counts start at zero and are filled through ref parameters for this roster.
            int batterApplyCount = 0;
            int pitcherApplyCount = 0;
            Staff.Utility.GetEffectApplyCount(staff, rosterNum, ref batterApplyCount, ref pitcherApplyCount);
            UIUtil.SetLabel(label_PitcherCount, string.Format(Manage.Utility.GetString(925294), pitcherApplyCount));
            UIUtil.SetLabel(label_BatterCount, string.Format(Manage.Utility.GetString(925295), batterApplyCount));


            // The stat line follows the same split: head staff format enchantDeck.value and others
            // format totalStat.
            if (staff.enum_position != StaffPosition.Head)
            {
                UIUtil.SetLabel(label_EffectValue, string.Format(Manage.Utility.GetString(925290), staff.totalStat), ContentsColorTBL.GetColor(ContentsColor.StaffBaseColor));
            }
            else
            {
                UIUtil.SetLabel(label_EffectValue, string.Format(Manage.Utility.GetString(925293), staff.enchantDeck.value), ContentsColorTBL.GetColor(ContentsColor.StaffBaseColor));
            }
        }

        private bool SetStaffEffect(UILabel label_value, StaffBase staff)
        {
            if (staff == null)
            {
                return false;
            }

            string playerYear = Manage.Utility.GetPlayerSubYear(staff.data.year);
            // The team number is cast to byte for the lookup, and the short name is requested.
            string teamName = Manage.Utility.GetTeamName((byte)staff.teamNO, UnitEnum.Language.Korean, UnitEnum.Length.Short);

            string history = string.Format("{0} {1}", playerYear, teamName);

            UIUtil.SetLabel(label_value, history);

            return true;
        }

        private bool SetStaffEnchantDeck(UILabel label_value, StaffBase staff)
        {
            if (staff == null)
            {
                return false;
            }

            // minEffectRange is format argument 0 and maxEffectRange is argument 1.
            UIUtil.SetLabel(label_value, string.Format(Manage.Utility.GetString(925291), staff.enchantDeck.minEffectRange, staff.enchantDeck.maxEffectRange));

            return true;
        }

        public void SetActive(bool active)
        {
            if (null == root)
                return;

            root.SetActive(active);
        }
    }

    [Serializable]
    public class BackPage
    {
        public Action<int> onClickSkillInfo;

        [SerializeField] private GameObject root = null;
        [SerializeField] private UILabel label_StaffPointTitle = null;
        [SerializeField] private UILabel label_StaffPointSubTitle = null;
        [SerializeField] private UILabel label_StaffPointValue = null;
        [SerializeField] private StaffSkillUI skillSlot_1 = null;
        [SerializeField] private StaffSkillUI skillSlot_2 = null;

        /// <summary>
        /// A null staff returns without changing the labels or slots. The back page cannot be
        /// reached in that case, because StaffInfoBoxUI turns off flipping for a null staff.
        /// </summary>
        public void Apply(StaffBase staff, int rosterNum)
        {
            if (staff == null)
            {
                return;
            }

            UIUtil.SetLabel(label_StaffPointTitle, 929401, null);
            UIUtil.SetLabel(label_StaffPointSubTitle, 929626, null);

            if (null != label_StaffPointValue)
            {
                UIUtil.SetLabel(label_StaffPointValue, staff.skillPoint.ToString());
            }

            if (null != skillSlot_1)
            {
                // The callback is assigned before each slot's Apply. Slot indices 0 and 1 pick the
                // staff's skill and decide whether it is active for this roster.
                skillSlot_1.onClickEvent = onClickSkillInfo;
                skillSlot_1.Apply(staff.skill.FindToSlot(0),
                    Staff.Utility.IsActiveHeaderStaffSkill(0, staff, rosterNum),
                    false);
            }

            if (null != skillSlot_2)
            {
                skillSlot_2.onClickEvent = onClickSkillInfo;
                skillSlot_2.Apply(staff.skill.FindToSlot(1),
                    Staff.Utility.IsActiveHeaderStaffSkill(1, staff, rosterNum),
                    false);
            }
        }

        public void SetActive(bool active)
        {
            if (null == root)
                return;

            root.SetActive(active);
        }
    }


    [SerializeField] private FrontPage frontPage = new FrontPage();
    [SerializeField] private BackPage backPage = new BackPage();
    [SerializeField] private PageDeco pageDeco = new PageDeco();
    [SerializeField] private GameObject detailInfoBox = null;
    [SerializeField] private BoxCollider boxCollider = null;

    public Action<int> onClickSkillInfo;

    /// <summary>
    /// isBackPage tracks the page on show. enableBackPage gates OnClickBox and is forced false for
    /// a null staff.
    /// </summary>
    private bool isBackPage = false;
    private bool enableBackPage = false;

    public void Apply(StaffBase staff, int rosterNum, bool enableBackPage = false)
    {
        frontPage.Apply(staff, rosterNum);

        // The outer callback is copied into the back page on each Apply, so a listener set later
        // only takes effect after the next Apply.
        backPage.onClickSkillInfo = this.onClickSkillInfo;
        backPage.Apply(staff, rosterNum);

        UIUtil.SetActive(detailInfoBox, (staff != null) ? true : false);

        // Flipping needs both the caller's flag and a staff.
        this.enableBackPage = (staff != null) ? enableBackPage : false;

        if (null != boxCollider)
        {
            if (staff != null)
            {
                // The collider is on only when flipping is allowed and the staff has a skill; for
                // example, enableBackPage true with isSkill false leaves it off.
                boxCollider.enabled = (this.enableBackPage && staff.isSkill) ? true : false;
            }
            else
            {
                boxCollider.enabled = false;
            }
        }

        StaffCard.Utility.AllSetStaffCardIconAtlas(gameObject);

        // The assignment inside the argument resets the field to the front page and passes false.
        ChangePage(isBackPage = false);

        if (this.enableBackPage)
        {
            pageDeco.SetActive(true);
            pageDeco.Apply(isBackPage);
        }
        else
        {
            pageDeco.SetActive(false);
        }
    }

    /// <summary>
    /// The page comes from the parameter, not the field, so callers keep isBackPage in step
    /// themselves.
    /// </summary>
    public void ChangePage(bool isBackPage)
    {
        if (isBackPage)
        {
            backPage.SetActive(true);
            frontPage.SetActive(false);
        }
        else
        {
            backPage.SetActive(false);
            frontPage.SetActive(true);
        }
    }

    #region 버튼 이벤트
    public void OnClickBox()
    {
        if (enableBackPage)
        {
            // The field is toggled first, and the new value then drives both the page swap and the
            // markers.
            ChangePage(isBackPage = !isBackPage);
            pageDeco.Apply(isBackPage);
        }
    }
    #endregion
}
