/*
 * Filter popup for the inventory list. Init collects the StaffFilterItem children, routes their
 * clicks to OnFilter, and closes the box. Apply opens the box and marks the current filter type on
 * each item. A filter click reports the type with forced set to false, then closes the box.
 */
using UnityEngine;
using System.Collections.Generic;

public class StaffRosterFilterBoxUI : UIBase
{
    public System.Action<Staff.FilterType, bool> onClickFilter;
    public System.Action onCloseEvent;

    [SerializeField] GameObject goFilterContents;

    List<StaffFilterItem> listFilterItem = null;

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

    void FindFilterItem()
    {
        if (listFilterItem == null)
        {
            listFilterItem = new List<StaffFilterItem>();
        }

        // Filter items are found once, under this transform, and each one's position click is sent
        // to OnFilter.
        GameObjectUtil.FindChildInComponents<StaffFilterItem>(transform, listFilterItem);

        if (0 < listFilterItem.Count)
        {
            foreach (StaffFilterItem item in listFilterItem)
            {
                item.Init();
                item.onClickPosition = OnFilter;
            }
        }
    }

    void OpenFilterUI()
    {
        SetActive(true);
    }

    public void CloseFiterUI()
    {
        // The box is hidden only when a close handler is set and the box is active; the handler
        // runs before the hide.
        if (null != onCloseEvent && isActive)
        {
            onCloseEvent();
            SetActive(false);
        }
    }

    public void Apply(StaffRosterSetInfo setInfo)
    {
        OpenFilterUI();
        UIUtil.SetActive(goFilterContents, true);

        // listFilterItem is built in Init, so Apply depends on Init having run first.
        if (0 < listFilterItem.Count)
        {
            foreach (StaffFilterItem item in listFilterItem)
                item.Apply(setInfo.filterType);
        }
    }

    void OnFilter(Staff.FilterType filterType)
    {
        if (null != onClickFilter)
            onClickFilter(filterType, false);

        CloseFiterUI();
    }
}
