/*
 * Scene view for roster editing. It builds the three step panels, the lineup and inventory groups,
 * the top lineup-type and DH toggles, and the sort and filter boxes. Button presses become calls
 * on public delegates that a controller assigns. It holds no roster state of its own: Apply and
 * Adjust take a TeamManage.SetInfo and player lists and pass them to the groups. The top toggles
 * are redrawn from the lineup type and DH flag that SetInfo reads from saved preferences. Most
 * click handlers play a UI sound, then call their delegate only when one is set.
 */
using System;
using UnityEngine;
using TeamManage;

public class TeamManageRosterSceneUI : UIManager
{
    /// <summary>
    /// The owning controller fills these delegates. Each handler checks for null before calling, so
    /// an unset delegate just does nothing.
    /// </summary>
    public delegate bool dgOnIsEvent();
    public delegate void dgOnChangeDH(bool isDHo, bool forced = false );
    public delegate void dgOnChangeLineupType(TeamManage.Roster.LineupType type, bool forced = false);

    public dgOnIsEvent onBackScene;

    public dgOnChangeDH onChangeDH;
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

    public RosterWaitStepGraphUI uiGraph;
    public UIButton button_GraphOpen;

    /// <summary>
    /// Serializable, so Unity stores its private SerializeField toggles as part of this component
    /// through the public uiTopButtonGroup field.
    /// </summary>
    [Serializable]
    public class TopToggleGroupUI
    {
        [SerializeField]
        private UIToggleGx toggle_Pitcher = null;
        [SerializeField]
        private UIToggleGx toggle_Batter = null;
        [SerializeField]
        private UIToggleGx toggle_Staff = null;
        [SerializeField]
        private UIToggleGx toggle_DHo = null;
        [SerializeField]
        private UIToggleGx toggle_DHx = null;

        /// <summary>
        /// Each trans_ property gives null when its toggle is unset; SetStaticUI passes the result
        /// on as is.
        /// </summary>
        private Transform trans_Pitcher
        {
            get { return null != toggle_Pitcher ? toggle_Pitcher.transform : null; }
        }

        private Transform trans_Batter
        {
            get { return null != toggle_Batter ? toggle_Batter.transform : null; }
        }
        private Transform trans_Staff
        {
            get { return null != toggle_Staff ? toggle_Staff.transform : null; }
        }

        private Transform trans_DHo
        {
            get { return null != toggle_DHo ? toggle_DHo.transform : null; }
        }

        private Transform trans_DHx
        {
            get { return null != toggle_DHx ? toggle_DHx.transform : null; }
        }

        /// <summary>
        /// Only the toggle matching setInfo.lineupType is turned on, and the other two are turned
        /// off. Both DH toggles are shown only for the Batter lineup and only when
        /// Config.isWithoutDH is set, but their values are set from isDH in every case.
        /// </summary>
        public void Apply(TeamManage.SetInfo setInfo)
        {
            toggle_Pitcher.value = setInfo.lineupType == TeamManage.Roster.LineupType.Pitcher;
            toggle_Batter.value = setInfo.lineupType == TeamManage.Roster.LineupType.Batter;
            toggle_Staff.value = setInfo.lineupType == TeamManage.Roster.LineupType.Staff;
            UIUtil.SetActive(toggle_DHo, setInfo.lineupType == TeamManage.Roster.LineupType.Batter && Config.isWithoutDH);
            UIUtil.SetActive(toggle_DHx, setInfo.lineupType == TeamManage.Roster.LineupType.Batter && Config.isWithoutDH);

            SetToggleDH(setInfo.isDH);
        }

        public void SetStaticUI()
        {
            UIUtil.SetLabel(trans_Pitcher, "Label_Name", 925201, null);
            UIUtil.SetLabel(trans_Batter, "Label_Name", 925202, null);
            UIUtil.SetLabel(trans_Staff, "Label_Name", 925270, null);
            UIUtil.SetLabel(trans_DHo, "Label_Name", 925203, null);
            UIUtil.SetLabel(trans_DHx, "Label_Name", 925204, null);
        }

        /// <summary>
        /// The group is set to 0 around each assignment and then back to 12, so the value is
        /// assigned while the toggle is outside its group. DHo takes the flag and DHx its opposite,
        /// so isDH false turns DHx on.
        /// </summary>
        private void SetToggleDH(bool bDH)
        {
            if ( null != toggle_DHo )
            {
                toggle_DHo.group = 0;
                toggle_DHo.value = bDH;
                toggle_DHo.group = 12;
            }
            if( null != toggle_DHx )
            {
                toggle_DHx.group = 0;
                toggle_DHx.value = !bDH;
                toggle_DHx.group = 12;
            }
        }
    }

    /// <summary>
    /// NewBases(3) runs before base.Init. The three Active calls then fill indices 0 to 2 with the
    /// wait, select and change step panels, and SetActiveAll(false) hides them all until a step is
    /// activated.
    /// </summary>
    public override void Init()
    {
        NewBases(3);

        base.Init();

        Active<RosterWaitStepUI>(0, new UIResc(uiWaitStep));
        Active<RosterSelectStepUI>(1, new UIResc(uiSelectStep));
        Active<RosterChangeStepUI>(2, new UIResc(uiChangeStep));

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
            // Both boxes share one close handler, which resets the highlight on both icons.
            uiPosFilterBox.onCloseEvent = OnSortFilterCloseEvent;
        }

        if (null != uiSortBox)
        {
            uiSortBox.Init();
            uiSortBox.onCloseEvent = OnSortFilterCloseEvent;
        }

        if (null != uiGraph)
        {
            uiGraph.Init();
        }

        // Called once here so the sort and filter icons start in their closed look before any box
        // opens.
        OnSortFilterCloseEvent();

        SetStaticUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override void SetActive(bool value)
    {
        base.SetActive(value);
    }

    /// <summary>
    /// The pitcher tooltip follows the lineup type, and the lineup group is filled before the
    /// inventory group.
    /// </summary>
    public void Apply(TeamManage.SetInfo setInfo, System.Collections.Generic.List<PlayerBase> lineupList, System.Collections.Generic.List<PlayerBase> invenList)
    {
        SetTopGroupUI(setInfo);

        SetActivePitcherToolTip(setInfo.isPitcherType);

        uiLineupGroup.Apply(setInfo, lineupList);
        uiInvenGroup.Apply(setInfo, invenList);
    }

    /// <summary>
    /// Passes new lists to the two groups without redrawing the top toggles or the tooltip, unlike
    /// Apply.
    /// </summary>
    public void Adjust(TeamManage.SetInfo setInfo, System.Collections.Generic.List<PlayerBase> lineupList, System.Collections.Generic.List<PlayerBase> invenList)
    {
        uiLineupGroup.Adjust(setInfo, lineupList);
        uiInvenGroup.Adjust(setInfo, invenList);
    }

    public void Refresh()
    {
    }
    /// <summary>
    /// Closes the box only when it is currently open, so a call while it is closed does nothing.
    /// </summary>
    public void CloseSortBox()
    {
        if ( null != uiSortBox && uiSortBox.isActive )
        {
            uiSortBox.CloseSortUI();
        }
    }

    public void CloseFilterBox()
    {
        if ( null != uiPosFilterBox && uiPosFilterBox.isActive )
        {
            uiPosFilterBox.CloseFiterUI();
        }
    }

    public void SetTopGroupUI(TeamManage.SetInfo setInfo)
    {
        if ( null != uiTopButtonGroup)
            uiTopButtonGroup.Apply(setInfo);
    }

    void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "Label_PreviewName", 925205, null);
        UIUtil.SetLabel(transform, "Label_AutoLineupName", 925206, null);
        uiTopButtonGroup.SetStaticUI();
    }

    /// <summary>
    /// The tooltip is shown before the delegate runs, so it appears even when no handler is set;
    /// Batter and Staff hide it the same way. The delegate gets the default forced value of false.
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
    /// DHo passes true and DHx passes false. The toggles themselves are redrawn only when Apply or
    /// SetTopGroupUI runs again.
    /// </summary>
    public void OnClick_DHo()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if ( null != onChangeDH )
        {
            onChangeDH(true);
        }
    }

    public void OnClick_DHx()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (null != onChangeDH)
        {
            onChangeDH( false );
        }
    }

    public void OnClickSort()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if ( null != onClickSort )
        {
            onClickSort();
        }
    }

    public void OnClickFilter()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if( null != onClickFilter )
        {
            onClickFilter();
        }
    }

    void OnFilterByInven()
    {
    }

    public void OnSelectSortType()
    {
        OnSortFilterOpenEvent(TeamManage.Roster.SortFilterOpenType.SortType);
    }

    public void OnSelectFilterType()
    {
        OnSortFilterOpenEvent(TeamManage.Roster.SortFilterOpenType.FilterType);
    }

    /// <summary>
    /// The opened type gets the colour from table entry 8 and its selection background. The other
    /// type gets entry 7 with its background hidden.
    /// </summary>
    void OnSortFilterOpenEvent(TeamManage.Roster.SortFilterOpenType type)
    {
        UIUtil.SetColor(sprite_SortIcon, type == TeamManage.Roster.SortFilterOpenType.SortType ? ContentsColorTBL.GetColor(8) : ContentsColorTBL.GetColor(7));
        UIUtil.SetColor(sprite_FilterIcon, type == TeamManage.Roster.SortFilterOpenType.FilterType ? ContentsColorTBL.GetColor(8) : ContentsColorTBL.GetColor(7));

        UIUtil.SetActive(sprite_SortSelectBG, TeamManage.Roster.SortFilterOpenType.SortType == type);
        UIUtil.SetActive(sprite_FilterSelectBG, TeamManage.Roster.SortFilterOpenType.FilterType == type);
    }

    /// <summary>
    /// Same look as the open event with neither type chosen: both icons take entry 7 and both
    /// backgrounds are hidden.
    /// </summary>
    void OnSortFilterCloseEvent()
    {
        UIUtil.SetColor(sprite_SortIcon, ContentsColorTBL.GetColor(7));
        UIUtil.SetColor(sprite_FilterIcon, ContentsColorTBL.GetColor(7));

        UIUtil.SetActive(sprite_SortSelectBG, false);
        UIUtil.SetActive(sprite_FilterSelectBG, false);
    }

    public void OnClickPreview()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if(null != onPreview)
            onPreview();
    }

    public void OnClickAutoLineup()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (null != onAutoLineup)
            onAutoLineup();
    }

    /// <summary>
    /// Unlike the other buttons, this plays no sound, and the bool that onBackScene returns is not
    /// used.
    /// </summary>
    public void OnClick_Back()
    {
        if(null != onBackScene)
            onBackScene();
    }

    public void OnClick_OpenGraph()
    {
        if (null != onClickOpenGragh)
            onClickOpenGragh();
    }
    public void OnClick_CloseGraph()
    {
        if (null != onClickCloseGragh)
            onClickCloseGragh();
    }

    /// <summary>
    /// isEnabled is set on the button only when the reference exists.
    /// </summary>
    public void SetEnableGraphOpenBtn(bool isEnable)
    {
        if( null != button_GraphOpen )
            button_GraphOpen.isEnabled = isEnable;
    }

    private void SetActivePitcherToolTip( bool bActive )
    {
        UIUtil.SetActive( goPitcherToolTip, bActive );
    }
}
