/*
 * Popup for choosing a player position filter. Init collects the child PositionFilterItem
 * components, points each one's click at OnFilter, and closes the box. Each Apply overload opens
 * the box, shows only the content panel whose index equals groupType, and passes the current
 * filter to every item. Picking a filter, through an item or an OnClick_ button, first reports it
 * through onClickFilter and then closes the box. Closing always fires onCloseEvent.
 */
using UnityEngine;
using System.Collections.Generic;

public class PositionFilterBoxUI : UIBase
{
    public TeamManage.Roster.dgOnClickPlayerFilter onClickFilter;
    public dgOnUIEvent onCloseEvent;
    [SerializeField]
    private GameObject[] goFilterContents;

    /// <summary>
    /// Filled by FindFilterItem during Init. The Apply overloads read its Count, so Init must run
    /// before either of them.
    /// </summary>
    private List<PositionFilterItem> listFilterItem;

    public override void Init()
    {
        base.Init();
        FindFilterItem();
        CloseFiterUI();
    }
    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// An existing list is reused rather than replaced. Every item found is started and its
    /// onClickPosition is pointed at OnFilter.
    /// </summary>
    private void FindFilterItem()
    {
        if (listFilterItem == null)
        {
            listFilterItem = new List<PositionFilterItem>();
        }
        GameObjectUtil.FindChildInComponents<PositionFilterItem>(this.transform, listFilterItem);
        if (0 < listFilterItem.Count)
        {
            foreach (var item in listFilterItem)
            {
                item.Init();
                item.onClickPosition = OnFilter;
            }
        }
    }
    void OpenFilterUI()
    {
        this.SetActive(true);
    }
    /// <summary>
    /// onCloseEvent fires on every call, even when the box is already hidden, as happens during
    /// Init. SetActive(false) runs only while the box is active.
    /// </summary>
    public void CloseFiterUI()
    {
        if (onCloseEvent != null)
        {
            onCloseEvent();
        }
        if (this.isActive)
        {
            this.SetActive(false);
        }
    }

    /// <summary>
    /// The groupType enum is cast to an int and compared with the array index. For example, a
    /// groupType whose value is 1 shows goFilterContents[1] and hides every other panel. The items
    /// are marked from setInfo.filterType.
    /// </summary>
    public void Apply(TeamManage.SetInfo setInfo, TeamManage.Roster.FilterContents groupType)
    {
        OpenFilterUI();
        if (null != goFilterContents)
        {
            for (int n = 0; n < goFilterContents.Length; n++)
            {
                goFilterContents[n].SetActive(((int)groupType == n));
            }
        }
        if (0 < listFilterItem.Count)
        {
            foreach (var item in listFilterItem)
            {
                item.Apply(setInfo.filterType);
            }
        }
    }
    /// <summary>
    /// Same steps as the SetInfo overload, but the items are marked from the filter type passed in.
    /// </summary>
    public void Apply(TeamManage.Roster.PositionFilterType type, TeamManage.Roster.FilterContents groupType)
    {
        OpenFilterUI();
        if (null != goFilterContents)
        {
            for (int n = 0; n < goFilterContents.Length; n++)
            {
                goFilterContents[n].SetActive(((int)groupType == n));
            }
        }
        if (0 < listFilterItem.Count)
        {
            foreach (var item in listFilterItem)
            {
                item.Apply(type);
            }
        }
    }
    

    /// <summary>
    /// The caller is notified before the box closes, so the close callback runs after the new
    /// filter has been reported.
    /// </summary>
    void OnFilter(TeamManage.Roster.PositionFilterType filterType)
    {
        if (onClickFilter != null)
        {
            onClickFilter(filterType);
        }
        CloseFiterUI();
    }
    #region OnClick_Events
    /// <summary>
    /// Each button handler maps to one PositionFilterType and takes the same path as an item click.
    /// </summary>
    public void OnClick_PosC()
    {
        OnFilter(TeamManage.Roster.PositionFilterType.PosC);
    }
    public void OnClick_Pos1B()
    {
        OnFilter(TeamManage.Roster.PositionFilterType.Pos1B);
    }
    public void OnClick_Pos2B()
    {
        OnFilter(TeamManage.Roster.PositionFilterType.Pos2B);
    }
    public void OnClick_Pos3B()
    {
        OnFilter(TeamManage.Roster.PositionFilterType.Pos3B);
    }
    public void OnClick_PosCF()
    {
        OnFilter(TeamManage.Roster.PositionFilterType.PosCF);
    }
    public void OnClick_PosLF()
    {
        OnFilter(TeamManage.Roster.PositionFilterType.PosLF);
    }
    public void OnClick_PosRF()
    {
        OnFilter(TeamManage.Roster.PositionFilterType.PosRF);
    }
    public void OnClick_PosDH()
    {
        OnFilter(TeamManage.Roster.PositionFilterType.PosDH);
    }
    public void OnClick_PosSS()
    {
        OnFilter(TeamManage.Roster.PositionFilterType.PosSS);
    }

    public void OnClick_PosSP()
    {
        OnFilter(TeamManage.Roster.PositionFilterType.PosSP);
    }
    public void OnClick_PosRP()
    {
        OnFilter(TeamManage.Roster.PositionFilterType.PosRP);
    }
    public void OnClick_PosCP()
    {
        OnFilter(TeamManage.Roster.PositionFilterType.PosCP);
    }
    /// <summary>
    /// Usable, PosPitcher and PosBatter are group filters rather than single positions.
    /// </summary>
    public void OnClick_PosUse()
    {
        OnFilter(TeamManage.Roster.PositionFilterType.Usable);
    }
    public void OnClick_PosPitcherAll()
    {
        OnFilter(TeamManage.Roster.PositionFilterType.PosPitcher);
    }
    public void OnClick_PosBatterAll()
    {
        OnFilter(TeamManage.Roster.PositionFilterType.PosBatter);
    }

    #endregion
}
