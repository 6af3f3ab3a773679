/*
 * Acts as the staff roster screen's root view. It builds three step panels (wait, select, change)
 * that start hidden, initialises the lineup, inventory, sort and filter child groups, and forwards
 * button clicks to public delegates that an outside controller assigns. Each click handler except
 * back plays a UI sound first, then raises its delegate only when one is set, so a click with no
 * delegate assigned does nothing beyond the sound. The sort and filter icons share one highlight
 * scheme: opening one lights it and dims the other, and the close callback wired in Init resets
 * both.
 */
using UnityEngine;

public class StaffRosterSceneUI : UIManager
{
    public dgOnIsEvent            onBackScene;
    public dgOnChangeLineupType onChangeLineupType;

    public dgOnUIEvent onPreview;
    public dgOnUIEvent onAutoLineup;
    public dgOnUIEvent onClickSort;
    public dgOnUIEvent onClickFilter;

    public System.Action onClickDescCancel;
    public System.Action onClickSrcCancel;
    public System.Action onClickDescInfoDetail;
    public System.Action onClickSrcInfoDetail;
    public System.Action onClickShop;

    public StaffLineupGroupUI       uiLineupGroup;
    public StaffRosterInvenGroupUI  uiInvenGroup;

    public StaffRosterFilterBoxUI   uiFilterBox;
    public StaffRosterSortBoxUI     uiSortBox;

    public UISprite sprite_SortIcon;
    public UISprite sprite_SortSelectBG;
    public UISprite sprite_FilterIcon;
    public UISprite sprite_FilterSelectBG;

    public StaffRosterWaitStepUI    uiWaitStep;
    public StaffRosterSelectStepUI  uiSelectStep;
    public StaffRosterChangeStepUI  uiChangeStep;

    public UnityEngine.GameObject goPitcherToolTip;

    public override void Init()
    {
        // NewBases gets 3 before base.Init, matching the three step panels registered below at
        // indices 0, 1 and 2; all three are hidden before any step is entered.
        NewBases(3);
        base.Init();

        Active<StaffRosterWaitStepUI>(0, new UIResc(uiWaitStep));
        Active<StaffRosterSelectStepUI>(1, new UIResc(uiSelectStep));
        Active<StaffRosterChangeStepUI>(2, new UIResc(uiChangeStep));

        SetActiveAll(false);

        // Each child group is optional and is initialised only when it is assigned.
        if (null != uiLineupGroup)
        {
            uiLineupGroup.Init();
        }

        if (null != uiInvenGroup)
        {
            uiInvenGroup.Init();
        }

        if (null != uiFilterBox)
        {
            uiFilterBox.Init();
            uiFilterBox.onCloseEvent = OnSortFilterCloseEvent;
        }

        if (null != uiSortBox)
        {
            uiSortBox.Init();
            uiSortBox.onCloseEvent = OnSortFilterCloseEvent;
        }

        // Dims both icons and hides both highlight backgrounds. The direct call is needed because
        // the sort box's Init ran before its onCloseEvent was assigned here.
        OnSortFilterCloseEvent();

        SetStaticUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Apply hands the inventory group the full staffs list, which setInfo rebuilds from the
    /// selected slot type on each access. Adjust refreshes the lineup the same way but lets the
    /// inventory group update without being given a new list.
    /// </summary>
    public void Apply(StaffRosterSetInfo setInfo)
    {
        uiLineupGroup.Apply(setInfo);
        uiInvenGroup.Apply(setInfo, setInfo.staffs);
    }

    public void Adjust(StaffRosterSetInfo setInfo)
    {
        uiLineupGroup.Apply(setInfo);
        uiInvenGroup.Adjust(setInfo);
    }

    public void Refresh()
    {
        
    }

    /// <summary>
    /// The box's own close method runs only while the box is active, so calling this with the box
    /// already hidden does nothing.
    /// </summary>
    public void CloseSortBox()
    {
        if (null != uiSortBox && uiSortBox.isActive)
        {
            uiSortBox.CloseSortUI();
        }
    }

    public void CloseFilterBox()
    {
        if (null != uiFilterBox && uiFilterBox.isActive)
        {
            uiFilterBox.CloseFiterUI();
        }
    }


    void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "Label_PreviewName"      , 925205, null);
        UIUtil.SetLabel(transform, "Label_AutoLineupName"   , 925206, null);
        UIUtil.SetLabel(transform, "Label_ManagerxHead"     , 925278, null);
    }

    public void OnClickSort()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (null != onClickSort)
        {
            onClickSort();
        }
    }

    public void OnClickFilter()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (null != onClickFilter)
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
    /// For SortType, the sort icon turns primary-text colour and its background shows, while the
    /// filter icon stays grade B with its background hidden. FilterType is the mirror case.
    /// </summary>
    void OnSortFilterOpenEvent(TeamManage.Roster.SortFilterOpenType type)
    {
        UIUtil.SetColor(sprite_SortIcon     , TeamManage.Roster.SortFilterOpenType.SortType   == type ? ContentsColorTBL.GetColor(ContentsColorEnum.PrimaryText) : ContentsColorTBL.GetColor(ContentsColorEnum.GradeTextB));
        UIUtil.SetColor(sprite_FilterIcon   , TeamManage.Roster.SortFilterOpenType.FilterType == type ? ContentsColorTBL.GetColor(ContentsColorEnum.PrimaryText) : ContentsColorTBL.GetColor(ContentsColorEnum.GradeTextB));
        UIUtil.SetActive(sprite_SortSelectBG  , TeamManage.Roster.SortFilterOpenType.SortType   == type);
        UIUtil.SetActive(sprite_FilterSelectBG, TeamManage.Roster.SortFilterOpenType.FilterType == type);
    }

    void OnSortFilterCloseEvent()
    {
        UIUtil.SetColor(sprite_SortIcon     , ContentsColorTBL.GetColor(ContentsColorEnum.GradeTextB));
        UIUtil.SetColor(sprite_FilterIcon   , ContentsColorTBL.GetColor(ContentsColorEnum.GradeTextB));
        UIUtil.SetActive(sprite_SortSelectBG  , false);
        UIUtil.SetActive(sprite_FilterSelectBG, false);
    }

    public void OnClickPreview()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (null != onPreview)
        {
            onPreview();
        }
    }

    public void OnClickAutoLineup()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (null != onAutoLineup)
        {
            onAutoLineup();
        }
    }
    
    /// <summary>
    /// Unlike the other handlers, back plays no sound, and the bool that the delegate returns is
    /// not used here.
    /// </summary>
    public void OnClick_Back()
    {
        if (null != onBackScene)
        {
            onBackScene();
        }
    }

    /// <summary>
    /// Cancel buttons play the cancel sound; detail and shop buttons play the Ok sound.
    /// </summary>
    public void OnClick_DescInfoCancel()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        if (null != onClickDescCancel)
        {
            onClickDescCancel();
        }
    }

    public void OnClick_SrcInfoCancel()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        if (null != onClickSrcCancel)
        {
            onClickSrcCancel();
        }
    }

    public void OnClick_DescInfoDetail()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onClickDescInfoDetail)
        {
            onClickDescInfoDetail();
        }
    }

    public void OnClick_SrcInfoDetail()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onClickSrcInfoDetail)
        {
            onClickSrcInfoDetail();
        }
    }

    public void OnClick_Shop()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onClickShop)
        {
            onClickShop();
        }
    }
    
    public void OnClick_DestSkillDetailInfo_1()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (onClickDescCancel != null)
        {
            onClickDescCancel();
        }
    }

    public void OnClick_DestSkillDetailInfo_2()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (onClickSrcCancel != null)
        {
            onClickSrcCancel();
        }
    }

    void SetActivePitcherToolTip(bool bActive)   
    {
        UIUtil.SetActive(goPitcherToolTip, bActive);
    }

    /// <summary>
    /// forced defaults to false, so a listener can be invoked with the type alone.
    /// </summary>
    public delegate void dgOnChangeLineupType(TeamManage.Roster.LineupType type
                                            , bool forced = false);
    public delegate bool dgOnIsEvent();
}
