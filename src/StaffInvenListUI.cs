/*
 * Shows a staff list in a pooled, wrapping scroll view. Apply stores the list, both row callbacks
 * and the info mode, then rebuilds the rows. Only up to seven row objects are created, and the
 * wrap callback rebinds a row to the item at its real index as the view scrolls. Refresh either
 * rebuilds the rows after their order changes or only switches the info group on rows already
 * bound.
 */
using System.Collections.Generic;
using UnityEngine;

public class StaffInvenListUI : UIBase
{
  [SerializeField] private Unit.ScrollViewUI unit_ScrollView = null;

  private List<StaffItem>                    items           = null;
  private bool                               isSecondInfo    = false;
  private System.Action<int>                 onStaffCheck    = null;
  private System.Action<int>                 onStaffDetail   = null;

  /// <summary>
  /// Number of pooled rows. It also caps how many rows ResetScrollView and RefreshScrollView touch,
  /// so with 20 items only 7 are created or refreshed and the rest are bound through
  /// UpdateScrollview.
  /// </summary>
  private int                                showItemCount   { get { return 7; } }

  public override void Init()
  {
    base.Init();

    App.Utility.Assert(null != unit_ScrollView);

    unit_ScrollView.Init();
    unit_ScrollView.MakeGameObjectPool(showItemCount, 5);
    unit_ScrollView.onWrapUpdate = UpdateScrollview;
  }

  public override void Clear()
  {
    base.Clear();

    items = null;
    
    unit_ScrollView.Clear();
  }

  public void  OnEnable()
  {
    if (null != unit_ScrollView)
    {
      unit_ScrollView.Reposition();
      unit_ScrollView.ResetPosition();
    }
  }

  public void  Apply(StaffItemList list,
                     bool          isSecondInfo,
                     System.Action<int> onStaffCheck,
                     System.Action<int> onStaffDetail)
  {
    items               = list.staffs;

    this.isSecondInfo   = isSecondInfo;   
    this.onStaffCheck   = onStaffCheck;
    this.onStaffDetail  = onStaffDetail;

    ResetScrollView();
  }

  public void  Refresh(bool isSecondInfo, bool isApply)
  {
    this.isSecondInfo = isSecondInfo;

    // true rebuilds every row from items, which is needed after a sort changes their order; false
    // only switches the info group on the rows found at indices 0 to 6.
    if (isApply)  ResetScrollView();
    else          RefreshScrollView();
  }

  private void  ResetScrollView()
  {
    if (null == unit_ScrollView)
      return;

    unit_ScrollView.RemoveAll();

    // The view is emptied before this check, so a null or empty list leaves no rows at all.
    if (null == items || 1 > items.Count)
      return;

    unit_ScrollView.wrapContents.hideInactive = false;
    // Gets the full item count while rows are added only up to showItemCount; for example, 3 items
    // give 3 rows and 12 items give 7.
    unit_ScrollView.SetWrapContents(items.Count);

    int maxShowCount  = Mathf.Min(showItemCount, items.Count);

    for (int i = 0; i < maxShowCount; i++)
    {
      if (items.Count <= i)  return;

      StaffInvenListItemUI item = unit_ScrollView.AddItem<StaffInvenListItemUI>();

      if (null != item)
        item.Apply(items[i], onStaffCheck, onStaffDetail, isSecondInfo ? StaffInvenListItemUI.InfoGroup.TypeB : StaffInvenListItemUI.InfoGroup.TypeA);
    }

    unit_ScrollView.Reposition();
    unit_ScrollView.ResetPosition();

    unit_ScrollView.SortBasedOnScrollMovement();
  }

  private void  RefreshScrollView()
  {
    if (null == unit_ScrollView)
      return;

    if (null == items || 1 > items.Count)
      return;

    int maxShowCount  = Mathf.Min(showItemCount, items.Count);

    for (int i = 0; i < maxShowCount; i++)
    {
      if (items.Count <= i)  return;

      StaffInvenListItemUI item = unit_ScrollView.FindItem<StaffInvenListItemUI>(i);

      if (null != item)
        item.Refresh(isSecondInfo ? StaffInvenListItemUI.InfoGroup.TypeB : StaffInvenListItemUI.InfoGroup.TypeA);
    }
  }

  // wrap update.
  void  UpdateScrollview(GameObject go, int wrapIndex, int realIndex)
  {
    if (null == items || 1 > items.Count)
      return;

    // realIndex is the position in items and wrapIndex the pooled row; an index past the end
    // leaves that row as it was.
    if (realIndex < items.Count)
    {
      StaffInvenListItemUI item = unit_ScrollView.FindItem<StaffInvenListItemUI>(wrapIndex);

      if (null != item)
        item.Apply(items[realIndex], onStaffCheck, onStaffDetail, isSecondInfo ? StaffInvenListItemUI.InfoGroup.TypeB : StaffInvenListItemUI.InfoGroup.TypeA);
    }
  }
}
