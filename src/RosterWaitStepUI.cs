/*
 * Shows a summary of one roster in this step: team deck name, summed lineup price, uniform,
 * synergy count, overall progress bar and three staff boxes. Init prepares the graph and the parts
 * that do not depend on the roster, such as the emblem and the titles. Apply must then be called
 * with a roster's SetInfo and its lineup to fill the rest. As an IState, Enter shows the panel and
 * raises onEnterEvent, and Exit hides it. Clicks are not handled here; they go out through the
 * public delegates, and nothing happens when a delegate is unassigned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RosterWaitStepUI : UIBase, IState
{
    [SerializeField] private UILabel label_TeamEquip = null;
    [SerializeField] private UILabel label_TeamDeck = null;
    [SerializeField] private UILabel label_ManagerTitle = null;
    [SerializeField] private UILabel label_ManagerValue1 = null;
    [SerializeField] private UILabel label_ManagerValue2 = null;
    [SerializeField] private StaffRosterSceneDetailInfoBoxUI button_Manager = null;
    [SerializeField] private UILabel label_PositionStaffTitle = null;
    [SerializeField] private UILabel label_PositionStaffValue1 = null;
    [SerializeField] private UILabel label_PositionStaffValue2 = null;
    [SerializeField] private StaffRosterSceneDetailInfoBoxUI button_Pitcher = null;
    [SerializeField] private StaffRosterSceneDetailInfoBoxUI button_Batter = null;
    [SerializeField] private UILabel label_HeadTitle = null;
    [SerializeField] private UILabel label_HeadValue1 = null;
    [SerializeField] private UILabel label_HeadValue2 = null;
    [SerializeField] private StaffRosterSceneDetailInfoBoxUI button_Head = null;
    [SerializeField] private UILabel label_LineuPriceDesc = null;
    [SerializeField] private UILabel label_LineupPrice = null;
    [SerializeField] private UILabel label_UniformDesc = null;
    [SerializeField] private UILabel label_UniformValue = null;
    [SerializeField] private UILabel label_SynergyDesc = null;
    [SerializeField] private UILabel label_SynergyValue = null;
    [SerializeField] private UITexture texture_TeamEmblem = null;
    [SerializeField] private RosterWaitStepGraphUI uiGraph = null;
    [SerializeField] private OverallRoundProgressBarUI uiOvrProgressBar = null;

    /// <summary>
    /// Roster number from the last Apply, stored by SetStaffInfo.
    /// </summary>
    private int selectRoster;

    // event
    public dgOnUIEvent onEnterEvent;
    public dgOnUIEvent onTeamEquipEvent;
    public dgOnUIEvent onTeamDeckEvent;
    public dgOnUIEvent onTeamPriceEvent;
    /// <summary>
    /// Receives the staff position of the clicked staff box; the four OnClick*Staff handlers differ
    /// only in the position they pass.
    /// </summary>
    public Action<StaffPosition> onClickStaffDetailInfoBox = null;
    public Action<int> onClickSwitch;

    /// <summary>
    /// The graph is optional in the prefab, so a null reference is skipped before the fixed labels
    /// are set.
    /// </summary>
    public override void Init()
    {
        base.Init();

        if (null != uiGraph)
        {
            uiGraph.Init();
        }

        SetStaticUI();
    }

    public void SetStaticUI()
    {
        // The emblem depends only on the user's team, not on the roster, so it is set once here;
        // if the team ID is not in the table, the texture is left as it was.
        TeamListData teamListData = TeamListTBL.GetData(Singleton<UserBase>.Inst.TeamID);
        if (teamListData != null)
        {
            UIUtil.SetTexture(texture_TeamEmblem, Manage.Utility.GetTeamEmblemTexture(teamListData.teamLogo_Temp02));
        }

        UIUtil.SetLabel(label_ManagerTitle, 925272, null);
        UIUtil.SetLabel(label_HeadTitle, 925275, null);
        UIUtil.SetLabel(label_UniformDesc, 929001, null);
        UIUtil.SetLabel(label_SynergyDesc, 925413, null);
    }

    /// <summary>
    /// Every part reads setInfo.rosterNo; SetStaffInfo also needs setInfo.staffMgr to hold that
    /// roster, and SetLineupPrice needs a non-null lineupList.
    /// </summary>
    public void Apply(TeamManage.SetInfo setInfo, List<PlayerBase> lineupList)
    {
        SetTeamdeck(setInfo.rosterNo);
        SetLineupPrice(setInfo.lineupType, lineupList);
        SetUniform(setInfo);
        SetSynergy(Synergy.Utility.GetEnableSynergyCount(setInfo.rosterNo));
        SetOverallProgressBar(setInfo.rosterNo);
        SetStaffInfo(setInfo);
    }

    #region 팀편성
    private void SetTeamdeck(int rosterNo)
    {
        string stratgyName = Manage.Utility.GetTeamDeckName(rosterNo);
        // A null or empty deck name falls back to a fixed string-table label, so the field never
        // shows blank.
        if (string.IsNullOrEmpty(stratgyName))
        {
            UIUtil.SetLabel(label_TeamDeck, 921163, null);
        }
        else
        {
            UIUtil.SetLabel(label_TeamDeck, stratgyName, null);
        }

    }

    private void SetLineupPrice(TeamManage.Roster.LineupType type, List<PlayerBase> lineupList)
    {
        // Pitcher lineups get one prefix string and every other lineup type gets the other.
        string typeName = (type == TeamManage.Roster.LineupType.Pitcher) ?
            Manage.Utility.GetString(925201) : Manage.Utility.GetString(925202);

        string desc = Manage.Utility.GetString(925238);

        UIUtil.SetLabel(label_LineuPriceDesc, string.Format("{0} {1}", typeName, desc));

        // The prices add up in a long; for example, prices of 500, 700 and 800 give 2000, which
        // GetMoneyText formats. An empty lineup shows zero.
        long playerPriceSum = 0;
        foreach (PlayerBase player in lineupList)
        {
            playerPriceSum += player.price;
        }

        UIUtil.SetLabel(label_LineupPrice, Manage.Utility.GetMoneyText(playerPriceSum));
    }

    private void SetUniform(TeamManage.SetInfo setInfo)
    {
        int itemID = Singleton<ItemManager>.Inst.GetUnifomItemIDByRosterNo(setInfo.rosterNo);
        // An ID of zero or below means no uniform, so the table lookup is skipped; that case and
        // an ID missing from ItemTBL both show the fallback label.
        ItemTBLData itemData = (0 < itemID) ? ItemTBL.GetData(itemID) : null;
        if (itemData != null)
        {
            UIUtil.SetLabel(label_UniformValue, itemData.itemName);
        }
        else
        {
            UIUtil.SetLabel(label_UniformValue, 929054);
        }
    }

    private void SetSynergy(int enableSynergyCount)
    {
        // The string-table text is a format pattern, and the count fills its {0}.
        UIUtil.SetLabel(label_SynergyValue, string.Format(Manage.Utility.GetString(925271), enableSynergyCount));
    }

    #endregion

    #region 스태프 편성
    private void SetStaffInfo(TeamManage.SetInfo setInfo)
    {
        // The roster is indexed right away below, so FindRoster must return one for this roster
        // number.
        StaffRoster roster = setInfo.staffMgr.FindRoster(setInfo.rosterNo);

        selectRoster = setInfo.rosterNo;


        // Slot 1 feeds the manager labels and button; the box receives true when nothing is
        // equipped in slot 1.
        SetStaffEffect(label_ManagerValue1, label_ManagerValue2, roster[1], setInfo.rosterNo);
        button_Manager.Apply(!roster.IsEquip2SlotType(1));


        string positionName = (setInfo.lineupType == TeamManage.Roster.LineupType.Pitcher) ?
            Manage.Utility.GetString(925274) : Manage.Utility.GetString(925273);
        UIUtil.SetLabel(label_PositionStaffTitle, positionName);


        // The StaffPosition value cast to int is used as the roster slot index, so the enum's
        // numbers must match the roster's slot layout.
        StaffPosition type = (setInfo.lineupType == TeamManage.Roster.LineupType.Pitcher) ?
            StaffPosition.Pitcher : StaffPosition.Batter;

        StaffBase positionStaff = roster[(int)type];

        SetStaffEffect(label_PositionStaffValue1, label_PositionStaffValue2, positionStaff, setInfo.rosterNo);
        // Only one of the pitcher and batter boxes is visible; any lineup type other than Pitcher
        // shows the batter box.
        UIUtil.SetActive(button_Pitcher, (setInfo.lineupType == TeamManage.Roster.LineupType.Pitcher));
        UIUtil.SetActive(button_Batter, (setInfo.lineupType != TeamManage.Roster.LineupType.Pitcher));

        if (setInfo.lineupType == TeamManage.Roster.LineupType.Pitcher)
        {
            button_Pitcher.Apply(!roster.IsEquip2SlotType((int)type));
        }
        else
        {
            button_Batter.Apply(!roster.IsEquip2SlotType((int)type));
        }



        // Slot 4 feeds the head labels, whose second line shows the enchant-deck value instead of
        // the total stat.
        StaffBase headStaff = roster[4];

        SetStaffEnchantDeck(label_HeadValue1, label_HeadValue2, headStaff, setInfo.rosterNo);
        button_Head.Apply(!roster.IsEquip2SlotType(4));

    }

    /// <summary>
    /// With no staff, it shows two fixed strings: semi-white, and gray with an outline. Otherwise
    /// it shows the short effect text and the total stat formatted into a pattern in bold. Returns
    /// whether a staff was present; the caller here ignores the result.
    /// </summary>
    private bool SetStaffEffect(UILabel label_value1, UILabel label_value2, StaffBase staff, int rosterNum)
    {
        if (staff == null)
        {
            UIUtil.SetLabel(label_value1, 925276, ContentsColorTBL.GetColor(ContentsColor.SemiWhite));

            UIUtil.SetLabel(label_value2, 925277, ContentsColorTBL.GetColor(ContentsColor.Gray));
            UIUtil.SetLabelOption(label_value2, UIOption.OutLine);

            return false;
        }

        string effectText = Staff.App.Utility.GetShortEffectText(staff, rosterNum);

        UIUtil.SetLabel(label_value1, effectText, ContentsColorTBL.GetColor(ContentsColor.StaffEffectColor));

        UIUtil.SetLabel(label_value2, string.Format(Manage.Utility.GetString(925290), staff.totalStat), ContentsColorTBL.GetColor(ContentsColor.SemiWhite));
        UIUtil.SetLabelOption(label_value2, UIOption.Bold);

        return true;
    }

    /// <summary>
    /// The empty case matches SetStaffEffect. Only the second label differs: it formats
    /// staff.enchantDeck.value, so enchantDeck must exist for any staff passed in.
    /// </summary>
    private bool SetStaffEnchantDeck(UILabel label_value1, UILabel label_value2, StaffBase staff, int rosterNum)
    {
        if (staff == null)
        {
            UIUtil.SetLabel(label_value1, 925276, ContentsColorTBL.GetColor(ContentsColor.SemiWhite));

            UIUtil.SetLabel(label_value2, 925277, ContentsColorTBL.GetColor(ContentsColor.Gray));
            UIUtil.SetLabelOption(label_value2, UIOption.OutLine);

            return false;
        }

        string effectText = Staff.App.Utility.GetShortEffectText(staff, rosterNum);

        UIUtil.SetLabel(label_value1, effectText, ContentsColorTBL.GetColor(ContentsColor.StaffEffectColor));


        UIUtil.SetLabel(label_value2, string.Format(Manage.Utility.GetString(925293), staff.enchantDeck.value), ContentsColorTBL.GetColor(ContentsColor.SemiWhite));
        UIUtil.SetLabelOption(label_value2, UIOption.Bold);

        return true;
    }

    #endregion

    /// <summary>
    /// The progress bar is optional; when it is assigned, it receives the roster number.
    /// </summary>
    private void SetOverallProgressBar(int rosterNum)
    {
        if (null != uiOvrProgressBar)
        {
            uiOvrProgressBar.Apply(rosterNum);
        }
    }

    #region 버튼 이벤트
    /// <summary>
    /// The team buttons play the select sound even when no listener is attached.
    /// </summary>
    public void OnClickTeamEquip()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (onTeamEquipEvent != null)
        {
            onTeamEquipEvent();
        }
    }

    public void OnClickTeamDeck()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (onTeamDeckEvent != null)
        {
            onTeamDeckEvent();
        }
    }

    public void OnClickTeamPrice()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (onTeamPriceEvent != null)
        {
            onTeamPriceEvent();
        }
    }

    /// <summary>
    /// The staff boxes play no sound here, unlike the team buttons.
    /// </summary>
    public void OnClickManagerStaff()
    {
        if (onClickStaffDetailInfoBox != null)
        {
            onClickStaffDetailInfoBox(StaffPosition.Manager);
        }
    }

    public void OnClickPitcherStaff()
    {
        if (onClickStaffDetailInfoBox != null)
        {
            onClickStaffDetailInfoBox(StaffPosition.Pitcher);
        }
    }

    public void OnClickBatterStaff()
    {
        if (onClickStaffDetailInfoBox != null)
        {
            onClickStaffDetailInfoBox(StaffPosition.Batter);
        }
    }

    public void OnClickHeadStaff()
    {
        if (onClickStaffDetailInfoBox != null)
        {
            onClickStaffDetailInfoBox(StaffPosition.Head);
        }
    }
    #endregion

    // IState
    public void Enter()
    {
        // The panel is made visible before listeners on onEnterEvent run.
        SetActive(true);
        if (onEnterEvent != null)
        {
            onEnterEvent();
        }
    }

    /// <summary>
    /// Nothing happens per frame; the panel changes only through Apply and the button handlers.
    /// </summary>
    public void Execute()
    {

    }

    public void Exit()
    {
        SetActive(false);
    }
}
