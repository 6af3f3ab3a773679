/*
 * Plays the staff card upgrade effect: a front card, the grades before and after the upgrade, and
 * a stat panel whose rows for the upgraded stats are recoloured. Open activates the UI through
 * MainUI and, for a non-null card, runs Init and then Apply. Init sets the fixed labels and builds
 * the front card once. Apply plays the upgrade sound and fills the card, the grades and the stats
 * in that order. A null card closes the UI instead and Open returns null. Closing, from Shuts or
 * OnClose, removes the UI through MainUI.
 */
using UnityEngine;
using Unit;
using UnitEnum;
using System.Collections.Generic;


public class EffectStaffCardUpgrade : UIBase
{
    [SerializeField]
    private StringUIs stringUIs;

    [SerializeField]
    private GameObject goRoot_Front;

    [SerializeField]
    private StaffFrontCardUI prefab_Front;

    [SerializeField]
    private StaffBaseUI unit_CurrGrade;

    [SerializeField]
    private StaffBaseUI unit_PrevGrade;

    [SerializeField]
    private UILabel label_CurrGrade;

    [SerializeField]
    private UILabel label_PrevGrade;

    [SerializeField]
    private StaffStatUI uiManagerStats;

    [SerializeField]
    private StaffStatUI uiPitAndBatStats;

    [SerializeField]
    private Animation anim_Upgrade;

    //==========================================================================
    private StaffFrontCardUI uiFront;


    //==========================================================================
    #region MainMethods
    //==========================================================================
    public override void Init()
    {
     
        base.Init();

        StaticUIs();

        // Created only when missing, so reopening reuses the same front card instance.
        if (null == uiFront)
        {
            uiFront = MakeUI<StaffFrontCardUI>(goRoot_Front, new UIResc("StaffCard/StaffFrontCardUI", prefab_Front), true, false);
 }
        
    }

    public override void Clear()
    {
        base.Clear();

    }

    public override bool Shuts()
    {
        // Closes at once and returns true unconditionally.
        OnClose();
        return true;
    }

    //==========================================================================
    private void StaticUIs()
    {
        // Fixed text for the first three label slots, set again on every Init.
        StringUIs.SetLabel(stringUIs, 0, 929659);
        StringUIs.SetLabel(stringUIs, 1, 929660);
        StringUIs.SetLabel(stringUIs, 2, 929661);
    }

    #endregion MainMethods
    //==========================================================================
    #region Apply
    //==========================================================================
    public void Apply(StaffBase sBase, List<PlayerAddStat> lst)
    {
        AppSound.PlayUISound(UIEffectSound.Staff_Upgrade);

        SetCard(sBase);
        SetCurrGrade(sBase);

        SetStats(sBase, lst);
    }

    //==========================================================================
    private void SetCard(StaffBase sBase)
    {
        if (null != uiFront)
        {
            uiFront.Apply(sBase);

            if (null != uiFront.unit_StaffBase)
            {
                // The card's own grade display is switched off because the grade is shown
                // separately by the before and after units.
                uiFront.unit_StaffBase.SetActiveGrade(false);
            }
        }
    }

    private void SetCurrGrade(StaffBase sBase)
    {
        // The previous grade is one below the current one. A card at grade 1 gives 0, which the
        // label below clamps to grade 1, while BuildCard still gets 0.
        int prevGrade = sBase.grade - 1;

        StaffBase prevBase = StaffBase.BuildCard(0, sBase.staffID, prevGrade);

        // Example: grade 3 shows 2 and 3; grade 1 shows 1 on both labels.
        UIUtil.SetLabel(label_PrevGrade, prevGrade > 0 ? StaffCard.Utility.GetGrade(prevGrade) : StaffCard.Utility.GetGrade(1));
        UIUtil.SetLabel(label_CurrGrade, StaffCard.Utility.GetGrade(sBase.grade));

        // Both unit views are filled only when both cards exist; otherwise the labels change but
        // the units keep their earlier content.
        if (null != sBase && null != prevBase)
        {
            SetEffectGrade(unit_CurrGrade, sBase);
            SetEffectGrade(unit_PrevGrade, prevBase);
        }
    }
    private void SetEffectGrade(StaffBaseUI uiStaffBase, StaffBase sBase)
    {

        if (null != uiStaffBase)
        {
            uiStaffBase.Apply(sBase);
        }
    }


    //==========================================================================
    private void SetStats(StaffBase sBase, List<PlayerAddStat> lst)
    {
        // Managers use their own stat panel and every other position uses the shared pitcher and
        // batter panel; exactly one of the two is visible.
        SetActiveStats(StaffPosition.Manager == sBase.enum_position);
        SetStatsByPosition(sBase, lst);
    }

    private void SetActiveStats(bool isManager)
    {
        UIUtil.SetActive(uiManagerStats, isManager);
        UIUtil.SetActive(uiPitAndBatStats, !isManager);
    }

    private void SetStatsByPosition(StaffBase sBase, List<PlayerAddStat> lst)
    {
        // The shared panel's six slots are retyped for pitchers or batters before Apply, so its
        // rows match the position. Positions other than these three toggle the panels but fill
        // neither.
        switch (sBase.enum_position)
        {
            case StaffPosition.Manager:
                uiManagerStats.Apply(sBase);
                OnChangeColor(uiManagerStats, lst);

            break;
            case StaffPosition.Pitcher:
                if (null != uiPitAndBatStats)
                {
                    uiPitAndBatStats.SetType(0, PlayerStat.P_Power);
                    uiPitAndBatStats.SetType(1, PlayerStat.P_Control);
                    uiPitAndBatStats.SetType(2, PlayerStat.P_Movement);
                    uiPitAndBatStats.SetType(3, PlayerStat.P_Speed);
                    uiPitAndBatStats.SetType(4, PlayerStat.P_Spirits);
                    uiPitAndBatStats.SetType(5, PlayerStat.P_Recovery);
                    uiPitAndBatStats.Apply(sBase);
                    OnChangeColor(uiPitAndBatStats, lst);
                }

            break;
            case StaffPosition.Batter:
                if (null != uiPitAndBatStats)
                {
                    uiPitAndBatStats.SetType(0, PlayerStat.B_Power);
                    uiPitAndBatStats.SetType(1, PlayerStat.B_Eye);
                    uiPitAndBatStats.SetType(2, PlayerStat.B_Speed);
                    uiPitAndBatStats.SetType(3, PlayerStat.B_Defense);
                    uiPitAndBatStats.SetType(4, PlayerStat.B_Throw);
                    uiPitAndBatStats.SetType(5, PlayerStat.B_Contact);
                    uiPitAndBatStats.Apply(sBase);
                    OnChangeColor(uiPitAndBatStats, lst);
                }
            break;
        }
    }

    //==========================================================================
    private void OnChangeColor(StaffStatUI ui, List<PlayerAddStat> lst)
    {
        // For each added stat, every row of the panel is compared with its converted type, and
        // matching rows take colour entry 22; rows without a match are not recoloured here.
        // Example: a pitcher whose list holds P_Power and B_Eye recolours only the P_Power row. An
        // empty list recolours nothing.
        for (int i = 0; i < lst.Count; i++)
        {
            for (int j = 0; j < ui.stats.Length; j++)
            {
                PlayerStat type = ConverStatType(lst[i]);

                if (ui.stats[j].statType == type)
                {
                    UIUtil.SetColor(ui.stats[j].label_StatValue, ContentsColorTBL.GetColor(22));
                }
            }
        }
    }


    private PlayerStat ConverStatType(PlayerAddStat stat)
    {
        // Maps an added-stat value onto the stat type used by panel rows. Both left and right
        // contact map to B_Contact. Any unlisted value maps to None, which matches only rows whose
        // type is None.
        switch (stat)
        {
            case PlayerAddStat.P_Recovery:
                return PlayerStat.P_Recovery;
            case PlayerAddStat.P_Spirits:
                return PlayerStat.P_Spirits;
            case PlayerAddStat.P_Control:
                return PlayerStat.P_Control;
            case PlayerAddStat.P_Speed:
                return PlayerStat.P_Speed;
            case PlayerAddStat.P_Movement:
                return PlayerStat.P_Movement;
            case PlayerAddStat.P_Power:
                return PlayerStat.P_Power;

            case PlayerAddStat.B_LContact:
                return PlayerStat.B_Contact;
            case PlayerAddStat.B_RContact:
                return PlayerStat.B_Contact;
            case PlayerAddStat.B_Power:
                return PlayerStat.B_Power;
            case PlayerAddStat.B_Throw:
                return PlayerStat.B_Throw;
            case PlayerAddStat.B_Speed:
                return PlayerStat.B_Speed;
            case PlayerAddStat.B_Defense:
                return PlayerStat.B_Defense;
            case PlayerAddStat.B_Eye:
                return PlayerStat.B_Eye;

            default:
                return PlayerStat.None;
        }

    }

    #endregion Apply
    //==========================================================================
    #region DelegatesUpdate
    public void OnClose()
    {
        // Calls the static Close, which removes this UI from MainUI by its UI id.
        Close(); 
    }

    #endregion DelegatesUpdate
    //==========================================================================
    #region Static

    //==========================================================================
    public static EffectStaffCardUpgrade Open(StaffBase sBase, List<PlayerAddStat> lst)
    {
        var ui = MainUI.ActiveUI<EffectStaffCardUpgrade>(
                                   UI.StaffCardUpgrade,
                                   new UIResc("EffectUI/EffectStaffCardUpgrade"),
                                   true, false);

        if (null != ui)
        {
            // A null card closes the just-activated UI before Init runs and returns null to the
            // caller instead of the UI.
            if(sBase == null)
            {
                ui.OnClose();
                return null;
            }

            ui.Init();
            ui.Apply(sBase, lst);
        }

        return ui;
    }

    public static void Close()
    {
        MainUI.RemoveUI(UI.StaffCardUpgrade);
    }
    #endregion Static
    //==========================================================================
}
