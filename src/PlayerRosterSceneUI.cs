/*
 * Top-level view for the roster scene. Init places the wait, select and change step panels in
 * slots indexed by StepType and hides them all. It then starts the lineup, inventory,
 * position-filter, sort and graph subviews and sets the fixed labels. Apply passes a SetInfo and
 * the lineup and inventory lists to the top toggles, the pitcher tooltip and both player groups;
 * Adjust refreshes only the two groups. Button handlers play a UI sound where shown and forward
 * the click to delegate fields that a controller assigns. When the sort or filter box closes, it
 * calls back here so the sort and filter icons return to their unselected look.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerRosterSceneUI : UIManager
{
    /// <summary>
    /// Serializable holder for the Pitcher, Batter and Staff tab toggles and the DH on/off pair,
    /// filled from the Inspector.
    /// </summary>
    [System.Serializable]
    public class TopToggleGroupUI
    {
        [SerializeField]
        private UIToggleGx toggle_Pitcher;
        [SerializeField]
        private UIToggleGx toggle_Batter;
        [SerializeField]
        private UIToggleGx toggle_Staff;
        [SerializeField]
        private UIToggleGx toggle_DHo;
        [SerializeField]
        private UIToggleGx toggle_DHx;

        /// <summary>
        /// These properties return null when a toggle is unassigned, so SetStaticUI can pass them
        /// to label lookups without checking each toggle first.
        /// </summary>
        private Transform trans_Pitcher
        {
            get {  return (null != toggle_Pitcher) ? toggle_Pitcher.transform : null; }
        }
        private Transform trans_Batter
        {
            get { return (null != toggle_Batter) ? toggle_Batter.transform : null; }
        }
        private Transform trans_Staff
        {
            get { return (null != toggle_Staff) ? toggle_Staff.transform : null; }
        }
        private Transform trans_DHo
        {
            get { return (null != toggle_DHo) ? toggle_DHo.transform : null; }
        }
        private Transform trans_DHx
        {
            get { return (null != toggle_DHx) ? toggle_DHx.transform : null; }
        }

        /// <summary>
        /// Sets the one tab toggle whose lineup type matches to true and the other two to false.
        /// The DH pair is shown only on the Batter tab while Config.isWithoutDH is true. For
        /// example, lineupType Batter with isWithoutDH true shows both DH toggles; Pitcher hides
        /// them whatever the config says.
        /// </summary>
        public void Apply(TeamManage.SetInfo setInfo)
        {
            toggle_Pitcher.value = (setInfo.lineupType == TeamManage.Roster.LineupType.Pitcher);
            toggle_Batter.value = (setInfo.lineupType == TeamManage.Roster.LineupType.Batter);
            toggle_Staff.value = (setInfo.lineupType == TeamManage.Roster.LineupType.Staff);
            UIUtil.SetActive(toggle_DHo, (setInfo.lineupType == TeamManage.Roster.LineupType.Batter) && Config.isWithoutDH);
            UIUtil.SetActive(toggle_DHx, (setInfo.lineupType == TeamManage.Roster.LineupType.Batter) && Config.isWithoutDH);
            SetToggleDH(setInfo.isDH);
        }
        public void SetStaticUI()
        {
            UIUtil.SetLabel(trans_Pitcher, "Label_Name", 925201);
            UIUtil.SetLabel(trans_Batter, "Label_Name", 925202);
            UIUtil.SetLabel(trans_Staff, "Label_Name", 925270);
            UIUtil.SetLabel(trans_DHo, "Label_Name", 925203);
            UIUtil.SetLabel(trans_DHx, "Label_Name", 925204);
        }

        /// <summary>
        /// Each DH toggle's group is set to 0 while its value is written, then restored to
        /// TeamManageDH. This gives the pair fixed opposite values: DHo = bDH and DHx = !bDH.
        /// </summary>
        private void SetToggleDH(bool bDH)
        {
            if (null != toggle_DHo)
            {
                toggle_DHo.group = 0;
                toggle_DHo.value = bDH;
                toggle_DHo.group = (int)UIToggleGroup.TeamManageDH;
            }
            if (null != toggle_DHx)
            {
                toggle_DHx.group = 0;
                toggle_DHx.value = !bDH;
                toggle_DHx.group = (int)UIToggleGroup.TeamManageDH;
            }
        }
    }

    /// <summary>
    /// OnClick_Back invokes this but ignores the bool it returns.
    /// </summary>
    public delegate bool dgOnIsEvent();
    public dgOnIsEvent onBackScene;

    /// <summary>
    /// The DH buttons call this with only the flag, so forced keeps its default of false from this
    /// class.
    /// </summary>
    public delegate void dgOnChangeDH(bool isDHo, bool forced = false);
    public dgOnChangeDH onChangeDH;

    /// <summary>
    /// Tab buttons pass only the type, so forced stays false here as well.
    /// </summary>
    public delegate void dgOnChangeLineupType(TeamManage.Roster.LineupType type, bool forced = false);
    public dgOnChangeLineupType onChangeLineupType;

    public dgOnUIEvent onPreview;

    public dgOnUIEvent onAutoLineup;

    public dgOnUIEvent onClickSort;

    public dgOnUIEvent onClickFilter;

    public dgOnUIEvent onClickOpenGragh;
    public dgOnUIEvent onClickCloseGragh;

    public GameObject uiPlayerGroup;

    public TeamManageLineupGroupUI uiLineupGroup;

    public TeamManageInvenGroupUI uiInvenGroup;

    public TopToggleGroupUI uiTopButtonGroup;

    public PositionFilterBoxUI uiPosFilterBox;

    public RosterInvenSortBoxUI uiSortBox;

    public UISprite sprite_SortIcon;
    public UISprite sprite_SortSelectBG;

    public UISprite sprite_FilterIcon;
    public UISprite sprite_FilterSelectBG;

    public RosterWaitStepUI uiWaitStep;

    public RosterSelectStepUI uiSelectStep;

    public RosterChangeStepUI uiChangeStep;

    public GameObject goPitcherToolTip;

    // 그래프
    public RosterWaitStepGraphUI uiGraph;

    #region UIManager
    /// <summary>
    /// NewBases must size the slot table to StepType.Max before base.Init and before the Active
    /// calls. Each Active call stores a step panel at its own StepType index. SetActiveAll(false)
    /// then hides every step. The explicit OnSortFilterCloseEvent call puts both icons in the
    /// unselected state before any box has opened. The static labels are set last because they need
    /// uiTopButtonGroup.
    /// </summary>
    public override void Init()
    {
        NewBases((int)TeamManage.Roster.StepType.Max);
        base.Init();
        Active<RosterWaitStepUI>((int)TeamManage.Roster.StepType.Wait, new UIResc(uiWaitStep), null, true);
        Active<RosterSelectStepUI>((int)TeamManage.Roster.StepType.Select, new UIResc(uiSelectStep), null, true);
        Active<RosterChangeStepUI>((int)TeamManage.Roster.StepType.Change, new UIResc(uiChangeStep), null, true);
        SetActiveAll(false);

        if (null != uiLineupGroup)
        {
            uiLineupGroup.Init();
        }
        if (null != uiInvenGroup)
        {
            uiInvenGroup.Init();
        }
        if (null != uiPosFilterBox)
        {
            uiPosFilterBox.Init();
            uiPosFilterBox.onCloseEvent = OnSortFilterCloseEvent;
        }

        if (null != uiSortBox)
        {
            uiSortBox.Init();
            uiSortBox.onCloseEvent = OnSortFilterCloseEvent;
        }

        // 그래프
        if (null != uiGraph)
        {
            uiGraph.Init();
        }
        
        OnSortFilterCloseEvent();

        SetStaticUI();
    }
    public override void Clear()
    {
        base.Clear();
    }
    /// <summary>
    /// Overridden to show or hide only uiPlayerGroup, not the GameObject this component sits on.
    /// </summary>
    public override void SetActive(bool value)
    {
        uiPlayerGroup.SetActive(value);
    }
    #endregion

    /// <summary>
    /// Order: top toggles first, then the pitcher tooltip (driven by setInfo.isPitcherType), then
    /// the lineup group, then the inventory group.
    /// </summary>
    public void Apply(TeamManage.SetInfo setInfo, List<PlayerBase> lineupList, List<PlayerBase> invenList)
    {
        SetTopGroupUI(setInfo);
        SetActivePitcherToolTip(setInfo.isPitcherType);
        uiLineupGroup.Apply(setInfo, lineupList);
        uiInvenGroup.Apply(setInfo, invenList);
    }
    /// <summary>
    /// A lighter refresh than Apply: it leaves the tab toggles and the tooltip unchanged.
    /// </summary>
    public void Adjust(TeamManage.SetInfo setInfo, List<PlayerBase> lineupList, List<PlayerBase> invenList)
    {
        uiLineupGroup.Adjust(setInfo, lineupList);
        uiInvenGroup.Adjust(setInfo, invenList);
    }
    public void Refresh()
    {
    }

    /// <summary>
    /// Closes only when the box is present and active. CloseSortUI also fires the box's
    /// onCloseEvent, which resets the icons through OnSortFilterCloseEvent.
    /// </summary>
    public void CloseSortBox()
    {
        if (null != uiSortBox &&
            uiSortBox.isActive)
        {
            uiSortBox.CloseSortUI();
        }
    }
    public void CloseFilterBox()
    {
        if (null != uiPosFilterBox &&
            uiPosFilterBox.isActive)
        {
            uiPosFilterBox.CloseFiterUI();
        }
    }
    public void SetTopGroupUI(TeamManage.SetInfo setInfo)
    {
        if (null != uiTopButtonGroup)
        {
            uiTopButtonGroup.Apply(setInfo);
        }
    }
    /// <summary>
    /// Label ids are passed straight to UIUtil.SetLabel. Init calls this after the subviews are
    /// started.
    /// </summary>
    void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "Label_PreviewName", 925205);
        UIUtil.SetLabel(transform, "Label_AutoLineupName", 925206);
        uiTopButtonGroup.SetStaticUI();
    }
    #region Buttons
    /// <summary>
    /// The Pitcher tab shows the tooltip; Batter and Staff hide it. The tooltip changes before the
    /// controller is told about the tab switch.
    /// </summary>
    public void OnClickPitcher()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        SetActivePitcherToolTip(true);
        if (null != onChangeLineupType)
        {
            onChangeLineupType(TeamManage.Roster.LineupType.Pitcher);
        }
    }
    public void OnClickBatter()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        SetActivePitcherToolTip(false);
        if (null != onChangeLineupType)
        {
            onChangeLineupType(TeamManage.Roster.LineupType.Batter);
        }
    }
    public void OnClickStaff()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        SetActivePitcherToolTip(false);
        if (null != onChangeLineupType)
        {
            onChangeLineupType(TeamManage.Roster.LineupType.Staff);
        }
    }

    /// <summary>
    /// DHo reports true and DHx reports false through onChangeDH.
    /// </summary>
    public void OnClick_DHo()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (onChangeDH != null)
        {
            onChangeDH(true);
        }
    }
    public void OnClick_DHx()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (onChangeDH != null)
        {
            onChangeDH(false);
        }
    }
    public void OnClickSort()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (onClickSort != null)
        {
            onClickSort();
        }
    }
    public void OnClickFilter()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (onClickFilter != null)
        {
            onClickFilter();
        }
    }

    void OnFilterByInven()
    {
    }

    /// <summary>
    /// These mark which box is open. The box itself is opened elsewhere through its Apply.
    /// </summary>
    public void OnSelectSortType()
    {
        OnSortFilterOpenEvent(TeamManage.Roster.SortFilterOpenType.SortType);
    }
    public void OnSelectFilterType()
    {
        OnSortFilterOpenEvent(TeamManage.Roster.SortFilterOpenType.FilterType);
    }

    /// <summary>
    /// The chosen icon gets the WindowText colour and the other gets ControlText, and only the
    /// chosen icon's selection background is shown. For example, FilterType gives the sort icon
    /// ControlText and the filter icon WindowText, and only sprite_FilterSelectBG is visible.
    /// </summary>
    void OnSortFilterOpenEvent(TeamManage.Roster.SortFilterOpenType type)
    {
        UIUtil.SetColor(sprite_SortIcon, (type == TeamManage.Roster.SortFilterOpenType.SortType) ?
            ContentsColorTBL.GetColor(ContentsColor.WindowText) : ContentsColorTBL.GetColor(ContentsColor.ControlText));
        UIUtil.SetColor(sprite_FilterIcon, (type == TeamManage.Roster.SortFilterOpenType.FilterType) ?
            ContentsColorTBL.GetColor(ContentsColor.WindowText) : ContentsColorTBL.GetColor(ContentsColor.ControlText));

        UIUtil.SetActive(sprite_SortSelectBG, (TeamManage.Roster.SortFilterOpenType.SortType == type));
        UIUtil.SetActive(sprite_FilterSelectBG, (TeamManage.Roster.SortFilterOpenType.FilterType == type));
    }
    /// <summary>
    /// Both icons go back to ControlText and both selection backgrounds are hidden, whichever box
    /// was open.
    /// </summary>
    void OnSortFilterCloseEvent()
    {
        UIUtil.SetColor(sprite_SortIcon, ContentsColorTBL.GetColor(ContentsColor.ControlText));
        UIUtil.SetColor(sprite_FilterIcon, ContentsColorTBL.GetColor(ContentsColor.ControlText));

        UIUtil.SetActive(sprite_SortSelectBG, false);
        UIUtil.SetActive(sprite_FilterSelectBG, false);
    }

    public void OnClickPreview()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (onPreview != null)
        {
            onPreview();
        }
    }
    public void OnClickAutoLineup()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (onAutoLineup != null)
        {
            onAutoLineup();
        }
    }

    /// <summary>
    /// The back and graph buttons play no UI sound, unlike the other buttons.
    /// </summary>
    public void OnClick_Back()
    {
        if (onBackScene != null)
        {
            onBackScene();
        }
    }

    public void OnClick_OpenGraph()
    {
        if ( onClickOpenGragh != null)
        {
            onClickOpenGragh();
        }
    }

    public void OnClick_CloseGraph()
    {
        if ( onClickCloseGragh != null)
        {
            onClickCloseGragh();
        }
    }

    /// <summary>
    /// The pitcher tooltip is shown on the Pitcher tab and hidden on the others.
    /// </summary>
    void SetActivePitcherToolTip(bool bActive)
    {
        UIUtil.SetActive(goPitcherToolTip, bActive);
    }
    #endregion
}
