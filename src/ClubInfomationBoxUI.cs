/*
 * Shows a club information box with a header for the player's club and three tabbed lists: club
 * level-up rows with their buffs, occupation rank rewards and occupation point rewards. Open
 * activates the box through MainUI and hands a SetInfo to Apply. Apply stores it, fills the header
 * and then selects the start tab. Selecting a tab goes through OnTab, which first shows only that
 * tab's group and then rebuilds the matching scroll view from its table. The list is therefore
 * refilled on every tab switch.
 */
using Manage;
using Teldetec.Framework.Stage;
using System.Collections.Generic;
using Unit;
using UnityEngine;
using Utility = Manage.Utility;

public class ClubInfomationBoxUI : UIBase
{
    #region SerializeField
    [SerializeField] ClubBoxBaseFrameUI frame_BoxUI;
    [SerializeField] StringUIs unit_Strings;
    [SerializeField] GameObject[] go_TabGroups;
    [SerializeField] ScrollViewUI[] unit_ScrollViews;

    [Header("Tab1 Group")]
    [SerializeField] ClubBaseUI unit_ClubBase;
    [SerializeField] UILabel label_ClubMember;

    [Header("Tab2 Group")]

    [Header("Tab3 Group")]
    #endregion SerializeField

    SetInfo setInfo;

    /// <summary>
    /// Returns null without applying anything if MainUI yields no instance.
    /// </summary>
    public static ClubInfomationBoxUI Open(SetInfo setInfo)
    {
        ClubInfomationBoxUI ui = MainUI.ActiveUI<ClubInfomationBoxUI>(UI.ClubInfomationBoxUI, new UIResc("Club/BoxUI/ClubInfomationBoxUI"), true, false);
        if (null != ui) { ui.Apply(setInfo); }
        return ui;
    }

    public static void Close()
    {
        ClubInfomationBoxUI ui = MainUI.GetUI<ClubInfomationBoxUI>(UI.ClubInfomationBoxUI);
        if (null != ui) { ui.OnClose(); }
    }

    public override void Init()
    {
        base.Init();

        this.ApplyStrings();
    }

    /// <summary>
    /// Closing through Shuts only hides the box, then returns true.
    /// </summary>
    public override bool Shuts()
    {
        this.OnClose();
        return true;
    }

    /// <summary>
    /// A null setInfo leaves the previous state untouched. A startTab outside 0 to 2 matches no
    /// case, so no tab group is switched and no list is built.
    /// </summary>
    public void Apply(SetInfo setInfo)
    {
        if (setInfo == null) { return; }

        this.setInfo = setInfo;

        this.ApplyMyClubBase();

        switch (setInfo.startTab)
        {
            case 0: this.OnLevelUpTab(); break;
            case 1: this.OnWarClubRwdTab(); break;
            case 2: this.OnWarPersonRwdTab(); break;
        }
    }

    private void ApplyStrings()
    {
        unit_Strings.SetLabel(0, 970348);
        unit_Strings.SetLabel(1, 970349);
        unit_Strings.SetLabel(2, 970350);
        unit_Strings.SetLabel(3, 970351);
        unit_Strings.SetLabel(4, 970352);
        unit_Strings.SetLabel(5, 970353);
        unit_Strings.SetLabel(6, 970355);
        unit_Strings.SetLabel(7, 970384);
        unit_Strings.SetLabel(8, 970912);
    }

    /// <summary>
    /// Reads setInfo.myClubBase, so it must run after setInfo is stored. The label joins the
    /// formatted level string and the formatted member-count string with one space.
    /// </summary>
    private void ApplyMyClubBase()
    {
        if (unit_ClubBase != null) { unit_ClubBase.Apply(setInfo.myClubBase); }

        if (label_ClubMember != null)
        {
            string text = string.Format("{0} {1}"
                , Utility.GetStringFormat(970249, setInfo.myClubBase.level)
                , Utility.GetStringFormat(970059, setInfo.myClubBase.curMemberCnt));

            label_ClubMember.SetLabel(text);
        }
    }

    private void ApplyScrollView(int idx)
    {
        // The index must also fall within unit_ScrollViews, otherwise nothing is rebuilt, although
        // ActiveTab has already switched the groups.
        if (unit_ScrollViews == null || unit_ScrollViews.Length <= idx) { return; }

        switch (idx)
        {
            case 0: this.ApplyLevelUpSV(ref unit_ScrollViews[0]); break;
            case 1: this.ApplyOccupyRwdSV(ref unit_ScrollViews[1]); break;
            case 2: this.ApplyPointRwdSV(ref unit_ScrollViews[2]); break;
        }
    }

    private void ApplyLevelUpSV(ref ScrollViewUI sv)
    {
        if (sv == null) { return; }

        // Rows from an earlier visit to this tab are removed first, so a list is never appended
        // twice.
        sv.RemoveAll();

        // Levels are 1-based: with maxLevel 5 the loop asks for levels 1 to 5. A missing level
        // row, buff list or item ends the fill there and also skips the Reposition and
        // ResetPosition below.
        for (int i = 0; i < Singleton<ClubLevelUpTBL>.Inst.maxLevel; i++)
        {
            ClubLevelUpData levelUpData = ClubLevelUpTBL.GetData(i + 1);
            if (levelUpData == null) { return; }

            List<ClubBuffData> buffData = ClubBuffTBL.GetLevelBuff(levelUpData.level);
            if (buffData == null) { return; }

            ClubInfoItemUI ui = sv.AddItem<ClubInfoItemUI>();
            if (ui == null) { return; }

            ui.Apply(levelUpData, buffData);
        }

        sv.Reposition();
        sv.ResetPosition();
    }

    private void ApplyOccupyRwdSV(ref ScrollViewUI sv)
    {
        if (sv == null) { return; }

        sv.RemoveAll();

        List<ClubOccupyRankRewardData> list = ClubOccupyRankRewardTBL.GetList();

        // Rows follow table order, and list is indexed by the table's length.
        for (int i = 0; i < Singleton<ClubOccupyRankRewardTBL>.Inst.length; i++)
        {
            ClubInfoItemUI ui = sv.AddItem<ClubInfoItemUI>();
            if (ui == null) { return; }

            ui.Apply(list[i]);
        }

        sv.Reposition();
        sv.ResetPosition();
    }

    private void ApplyPointRwdSV(ref ScrollViewUI sv)
    {
        if (sv == null) { return; }

        sv.RemoveAll();

        List<ClubOccupyPointRewardData> list = ClubOccupyPointRewardTBL.GetList();

        // Walks the table from its last entry to its first, so the final point reward is listed at
        // the top. With length 4, items are added for indices 3, 2, 1, 0.
        for (int i = Singleton<ClubOccupyPointRewardTBL>.Inst.length-1; i >= 0; i--)
        {
            ClubInfoItemUI ui = sv.AddItem<ClubInfoItemUI>();
            if (ui == null) { return; }

            ui.Apply(list[i]);
        }

        sv.Reposition();
        sv.ResetPosition();
    }

    private void ActiveTab(int idx)
    {
        if (frame_BoxUI != null) { frame_BoxUI.OnSelectTab(idx); }

        if (go_TabGroups != null)
        {
            // Only the group whose index equals idx stays active. An idx past the array leaves
            // every group hidden.
            for (int i = 0; i < go_TabGroups.Length; i++)
            {
                UIUtil.SetActive(go_TabGroups[i], i == idx);
            }
        }
    }

    public void OnClose()
    {
        this.SetActive(false);
    }

    public void OnLevelUpTab() { OnTab(0); }
    public void OnWarClubRwdTab() { OnTab(1); }
    public void OnWarPersonRwdTab() { OnTab(2); }

    private void OnTab(int idx)
    {
        this.ActiveTab(idx);
        this.ApplyScrollView(idx);
    }

    #region SetInfo
    public class SetInfo
    {
        /// <summary>
        /// Feeds both the club base widget and the level and member-count label.
        /// </summary>
        public Club.ClubBase myClubBase;
        /// <summary>
        /// 0 opens the level-up tab, 1 the club reward tab, 2 the personal reward tab.
        /// </summary>
        public int startTab;
    }
    #endregion SetInfo
}
