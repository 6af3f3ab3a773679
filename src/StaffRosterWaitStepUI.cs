/*
 * Shows the wait step summary for one roster: a progress bar, and for each of the manager,
 * pitcher, batter and head slots a pair of value labels, a detail box and a click action. The
 * detail box switches to its empty look when the slot is unequipped, and the click action opens
 * the detail popup for that slot. Apply rebuilds all of this from a StaffRosterSetInfo and
 * remembers the roster number, so the click actions open whatever staff that roster holds at the
 * moment of the click. Info buttons play a sound and report their slot's position through
 * onClickStaffDetailBox.
 */
using UnityEngine;

public class StaffRosterWaitStepUI : UIBase, IState
{
    [SerializeField]
    OverallRoundProgressBarUI   uiOvrProgressBar;

    [SerializeField]
    UILabel label_ManagerTitle;
    [SerializeField]
    UILabel label_ManagerValue1;
    [SerializeField]
    UILabel label_ManagerValue2;
    
    [SerializeField]
    StaffRosterSceneDetailInfoBoxUI button_ManagerDetailBox;

    [SerializeField]
    UILabel label_PitcherStaffTitle;
    [SerializeField]
    UILabel label_PitcherStaffValue1;
    [SerializeField]
    UILabel label_PitcherStaffValue2;

    [SerializeField]
    StaffRosterSceneDetailInfoBoxUI button_PitcherDetailBox;

    [SerializeField]
    UILabel label_BatterStaffTitle;
    [SerializeField]
    UILabel label_BatterStaffValue1;
    [SerializeField]
    UILabel label_BatterStaffValue2;

    [SerializeField]
    StaffRosterSceneDetailInfoBoxUI button_batterDetailBox;

    [SerializeField]
    UILabel label_HeadTitle;
    [SerializeField]
    UILabel label_HeadValue1;
    [SerializeField]
    UILabel label_HeadValue2;

    [SerializeField]
    StaffRosterSceneDetailInfoBoxUI button_HeadDetailBox;

    [SerializeField]
    StaffSkillInfoUI staffSkillInfoUI;

    /// <summary>
    /// Holds the roster number from the last Apply. The slot click actions read it when they run,
    /// not when they are created.
    /// </summary>
    int     selectRoster = 0;

    public dgOnUIEvent              onEnterEvent;
    
    public dgOnUIEvent              onManagerStaffEvent;
    public dgOnUIEvent              onPitcherStaffEvent;
    public dgOnUIEvent              onBatterStaffEvent;
    public dgOnUIEvent              onHeadStaffEvent;
    public System.Action<StaffPosition> onClickStaffDetailBox;
    public System.Action<int>            onClickSkillInfo;
    public System.Action<int>            onClickSwitch;

    public override void Init()
    {
        base.Init();
        // Slot titles are set once here; the value labels are refilled on every Apply.
        UIUtil.SetLabel(label_ManagerTitle      , 925272 , null );
        UIUtil.SetLabel(label_BatterStaffTitle  , 925273 , null );
        UIUtil.SetLabel(label_PitcherStaffTitle , 925274 , null );
        UIUtil.SetLabel(label_HeadTitle         , 925275 , null );
    }

    public void Apply(StaffRosterSetInfo setInfo)
    {
        selectRoster = setInfo.rosterNo;
        SetOverallProgressBar(setInfo.rosterNo);
        SetStaffInfo(setInfo);
    }

    // 진행상황 프로그래스바
    void SetOverallProgressBar(int rosterNum)
    {
        if (null != uiOvrProgressBar)
        {
            uiOvrProgressBar.Apply(rosterNum);
        }
    }

    // 매니저 감독/ 투수 코치/ 타격 코치/ 두뇌
    void SetStaffInfo(StaffRosterSetInfo setInfo)
    {
        // The roster is indexed by casting StaffPosition to int, so each slot's staff sits at its
        // position's value.
        var roster      = setInfo.staffMgr.FindRoster(setInfo.rosterNo);
        selectRoster    = setInfo.rosterNo;
        // Manager
        bool bManager   = SetStaffEffect(label_ManagerValue1
            , label_ManagerValue2, roster[(int)StaffPosition.Manager], setInfo.rosterNo);         
        // The action looks the staff up again through the StaffManager singleton at click time, so
        // it opens the slot's current occupant; onClickSwitch is also read at click time.
        onManagerStaffEvent = () =>
        {
            StaffDetailBoxUI.Open(Singleton<StaffManager>.Inst.GetStaffBaseInRoster(selectRoster, (int)StaffPosition.Manager)  , selectRoster, onClickSwitch);
        };
        // The detail box takes isEmpty, so it shows the shop sprite when the slot is not equipped.
        button_ManagerDetailBox.Apply(!setInfo.roster.IsEquip2SlotType((int)StaffPosition.Manager));

        // Pitcher
        bool bPitcher   = SetStaffEffect(label_PitcherStaffValue1
            , label_PitcherStaffValue2, roster[(int)StaffPosition.Pitcher], setInfo.rosterNo);
        onPitcherStaffEvent = () =>
        {
            StaffDetailBoxUI.Open(Singleton<StaffManager>.Inst.GetStaffBaseInRoster(selectRoster, (int)StaffPosition.Pitcher), selectRoster, onClickSwitch);
        };
        button_PitcherDetailBox.Apply(!setInfo.roster.IsEquip2SlotType((int)StaffPosition.Pitcher));

        // Batter
        bool bBatter    = SetStaffEffect(label_BatterStaffValue1
            , label_BatterStaffValue2, roster[(int)StaffPosition.Batter], setInfo.rosterNo);
        onBatterStaffEvent = () =>
        {
            StaffDetailBoxUI.Open(Singleton<StaffManager>.Inst.GetStaffBaseInRoster(selectRoster, (int)StaffPosition.Batter), selectRoster, onClickSwitch);
        };
        button_batterDetailBox.Apply(!setInfo.roster.IsEquip2SlotType((int)StaffPosition.Batter));

        // Head
        bool bHead      = SetStaffEnchantDeck(label_HeadValue1
            , label_HeadValue2, roster[(int)StaffPosition.Head], setInfo.rosterNo);
        onHeadStaffEvent = () =>
        {
            StaffDetailBoxUI.Open(Singleton<StaffManager>.Inst.GetStaffBaseInRoster(selectRoster, (int)StaffPosition.Head), selectRoster, onClickSwitch);
        };
        button_HeadDetailBox.Apply(!setInfo.roster.IsEquip2SlotType((int)StaffPosition.Head));
        // The skill click handler is passed on before Apply so that both skill slots are wired.
        staffSkillInfoUI.onClickSkillInfo = onClickSkillInfo;
        staffSkillInfoUI.Apply(setInfo);
    }

    /// <summary>
    /// A null staff gets two fixed texts, in grade D and secondary colour, with label option 0, and
    /// the method returns false. Otherwise the first label gets the short effect text in grade C,
    /// the second gets the total stat formatted into the fetched pattern in grade D with option 1,
    /// and the method returns true.
    /// </summary>
    bool SetStaffEffect(UILabel label_value1, UILabel label_value2, StaffBase staff, int rosterNum)
    {
        if (null == staff)
        {
            UIUtil.SetLabel(label_value1, 925276 , ContentsColorTBL.GetColor(ContentsColorEnum.GradeTextD));
            UIUtil.SetLabel(label_value2, 925277 , ContentsColorTBL.GetColor(ContentsColorEnum.SecondaryText));
            UIUtil.SetLabelOption(label_value2, 0);
            return false;
        }

        UIUtil.SetLabel(label_value1, Staff.App.Utility.GetShortEffectText(staff, rosterNum), ContentsColorTBL.GetColor(ContentsColorEnum.GradeTextC));
        UIUtil.SetLabel(label_value2, string.Format(Manage.Utility.GetString(925290), staff.totalStat), ContentsColorTBL.GetColor(ContentsColorEnum.GradeTextD));
        UIUtil.SetLabelOption(label_value2, 1);
        return true;
    }

    /// <summary>
    /// Used for the head slot. It works like SetStaffEffect, except that the second label shows the
    /// enchant deck value instead of the total stat.
    /// </summary>
    bool SetStaffEnchantDeck(UILabel label_value1, UILabel label_value2, StaffBase staff, int rosterNum)
    {
        if (null == staff)
        {
            UIUtil.SetLabel(label_value1, 925276 , ContentsColorTBL.GetColor(ContentsColorEnum.GradeTextD));
            UIUtil.SetLabel(label_value2, 925277 , ContentsColorTBL.GetColor(ContentsColorEnum.SecondaryText));
            UIUtil.SetLabelOption(label_value2, 0);
            return false;
        }

        UIUtil.SetLabel(label_value1, Staff.App.Utility.GetShortEffectText(staff, rosterNum), ContentsColorTBL.GetColor(ContentsColorEnum.GradeTextC));
        UIUtil.SetLabel(label_value2, string.Format(Manage.Utility.GetString(925293), staff.enchantDeck.value), ContentsColorTBL.GetColor(ContentsColorEnum.GradeTextD));
        UIUtil.SetLabelOption(label_value2, 1);
        return true;
    }

    /// <summary>
    /// Unlike the select step, Enter resets no state before raising onEnterEvent.
    /// </summary>
    public void Enter()
    {
        SetActive(true);

        if (null != onEnterEvent)
        {
            onEnterEvent();
        }
    }

    public void Execute()
    {
    }

    public void Exit()
    {
        SetActive(false);
    }

    /// <summary>
    /// Each info button plays the Ok sound and reports its slot's position. The slot actions built
    /// in SetStaffInfo are separate delegates.
    /// </summary>
    public void OnClickManageInfoButton()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        
        if (null != onClickStaffDetailBox)
        {
            onClickStaffDetailBox(StaffPosition.Manager);
        }
    }

    public void OnClickPitcherInfoButton()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onClickStaffDetailBox)
        {
            onClickStaffDetailBox(StaffPosition.Pitcher);
        }
    }

    public void OnClickBatterInfoButton()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onClickStaffDetailBox)
        {
            onClickStaffDetailBox(StaffPosition.Batter);
        }
    }

    public void OnClickHeadInfoButton()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onClickStaffDetailBox)
        {
            onClickStaffDetailBox(StaffPosition.Head);
        }
    }

    /// <summary>
    /// Forwards a staff unique ID to onClickSwitch without playing a sound.
    /// </summary>
    public void OnClickSwtich(int nUniqueID)
    {
        if (null != onClickSwitch)
        {
            onClickSwitch(nUniqueID);
        }
    }
}
