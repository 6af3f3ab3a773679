/*
 * Shows a pop-up of card-pack sort choices. Init collects the child sort items, points each item's
 * click at OnClickSort and starts the box hidden. Apply opens the box and has every item mark
 * itself against the current sort. A click passes the chosen sort to onSortType and then closes
 * the box, which also raises onCloseEvent.
 */
using Staff.Expup;
using System;
using System.Collections.Generic;

using UnityEngine;

public class StaffCardPackInvenSortBoxUI : UIBase
{
    public Action<SortTypeByCardPack> onSortType;
    public Action onCloseEvent;

    List<StaffCardPackInvenSortItemUI> lstItems;


    public override void Init()
    {
        base.Init();

        FindFilterItem();
        CloseBoxUI();
    }

    public void Apply(SortTypeByCardPack type)
    {
        OpenBoxUI();

        if (0 < lstItems.Count)
        { 
            foreach (var item in lstItems)
            {
                item.Apply(type);
            }
        }
    }

    void FindFilterItem()
    {
        if (null == lstItems) lstItems = new List<StaffCardPackInvenSortItemUI>();
        GameObjectUtil.FindChildInComponents(transform, lstItems);

        if (0 < lstItems.Count)
        {
            foreach (var item in lstItems)
            {
                item.Init();
                item.onSortType = OnClickSort;
            }
        }
    }

    void OpenBoxUI()
    {
        SetActive(true);
    }

    public void CloseBoxUI()
    {
        if (null != onCloseEvent)
            onCloseEvent();
        SetActive(false);
    }

    /// <summary>
    /// The listener hears the new sort before the box closes and before onCloseEvent runs.
    /// </summary>
    void OnClickSort(SortTypeByCardPack sortType)
    {
        if (null != onSortType)
            onSortType(sortType);

        CloseBoxUI();
    }
}
