/*
 * Popup for choosing the player sort order. It follows the same open, pick and close flow as the
 * position filter box. Init collects the child RosterPlayerSortItem components and points their
 * clicks at OnSort. Apply opens the box and marks the current sort type. A pick is reported
 * through onClickSort before the box closes.
 */
using UnityEngine;
using System.Collections.Generic;

public class RosterInvenSortBoxUI : UIBase
{
    public TeamManage.Roster.dgOnClickPlayerSort onClickSort;
    public dgOnUIEvent onCloseEvent;

    private List<RosterPlayerSortItem> listSortItem;

    public override void Init()
    {
        base.Init();
        FindSortItem();
        CloseSortUI();
    }
    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Reads listSortItem, which only exists after Init has run. Every item receives the current
    /// sortType so it can show its own state.
    /// </summary>
    public void Apply(TeamManage.Roster.PlayerSortType sortType)
    {
        OpenSortUI();
        if (0 < listSortItem.Count)
        {
            foreach (var item in listSortItem)
            {
                item.Apply(sortType);
            }
        }
    }

    private void FindSortItem()
    {
        if (listSortItem == null)
        {
            listSortItem = new List<RosterPlayerSortItem>();
        }
        GameObjectUtil.FindChildInComponents<RosterPlayerSortItem>(this.transform, listSortItem);
        if (0 < listSortItem.Count)
        {
            foreach (var item in listSortItem)
            {
                item.Init();
                item.onClickSort = OnSort;
            }
        }
    }
    void OpenSortUI()
    {
        this.SetActive(true);
    }
    /// <summary>
    /// onCloseEvent fires on every call, including the one made during Init. The box is hidden only
    /// while it is active.
    /// </summary>
    public void CloseSortUI()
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
    /// Reports the chosen sort first, then closes, so onCloseEvent fires after onClickSort.
    /// </summary>
    void OnSort(TeamManage.Roster.PlayerSortType sortType)
    {
        if (onClickSort != null)
        {
            onClickSort(sortType);
        }
        CloseSortUI();
    }
}
