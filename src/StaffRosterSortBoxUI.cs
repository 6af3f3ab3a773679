/*
 * Manages the sort choice popup. Init collects its StaffSortItem children and routes their clicks
 * to OnSort, which forwards the type with false and then closes the box. Apply opens the box and
 * marks every item with the current sort type.
 */
using System.Collections.Generic;

public class StaffRosterSortBoxUI : UIBase
{
    public System.Action<Staff.SortType, bool>  onClickSort;
    public System.Action                        onCloseEvent;
    
    List<StaffSortItem>       listSortItem;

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

    public void Apply(Staff.SortType sortType)
    {
        OpenSortUI();

        if (0 < listSortItem.Count)
        {
            foreach (StaffSortItem item in listSortItem)
            {
                item.Apply(sortType);
            }
        }
    }

    void FindSortItem()
    {
        if (null == listSortItem)
        {
            listSortItem = new List<StaffSortItem>();
        }

        GameObjectUtil.FindChildInComponents<StaffSortItem>(transform, listSortItem);

        if (0 < listSortItem.Count)
        {
            foreach (StaffSortItem item in listSortItem)
            {
                item.Init();
                item.onClickSort = OnSort;
            }
        }
    }

    void OpenSortUI()
    {
        SetActive(true);
    }

    /// <summary>
    /// The box is hidden only when it is active and a close listener is set. The listener runs
    /// before hiding, so it sees the box still active.
    /// </summary>
    public void CloseSortUI()
    {
        if (null != onCloseEvent && isActive)
        {
            onCloseEvent();
            SetActive(false);
        }
    }

    void OnSort(Staff.SortType sortType)
    {
        if (null != onClickSort)
        {
            onClickSort(sortType, false);
        }
        CloseSortUI();
    }

}
