/*
 * Builds the staff inventory screen from three tabs (roster A, roster B, staff outside rosters), a
 * sort panel, a pooled list and an info panel, all reading one shared StaffItemList. Apply stores
 * the list and the scene's callbacks, then force-selects the remembered tab. SelInvenTap loads
 * that tab's staff from StaffManager into the list and pushes it to the three panels. Later clicks
 * change the list by sorting, selecting or toggling, then refresh only the panels they affect.
 * Inventory extension, roster extension, release, lock and switch requests go back to the owning
 * scene through the stored callbacks.
 */
using System.Collections.Generic;
using UnityEngine;

public class StaffInvenSceneUI : UIBase
{
  public enum Tap
  {
    RosterA  = 0,
    RosterB  = 1,
    RosterNone,
    Max,
  }

  /// <summary>
  /// Pairs a tab's toggle with its button label. Set only touches the toggle, so the label is set
  /// once, in Init.
  /// </summary>
  [System.Serializable]
  public class StaffInvenTapUI
  {
    [SerializeField] private UIToggleGx toggle = null;
    [SerializeField] private UIButton   button = null;

    // ¼³Á¤.
    public void Set(bool state)
    {
      if (null != toggle)
        toggle.Set(state);
    }

    // ÃÊ±âÈ­.
    public void Init(int stringID)
    {
      UIUtil.SetButton(button, true, stringID);
    }
  }

  [System.Serializable]
  public class StaffInvenInfoUI
  {
    [SerializeField] private Unit.StringUIs  unit_Strings         = null;
    [SerializeField] private UILabel         label_InvenSize      = null;
    [SerializeField] private UILabel         label_RosterStaffCount= null;
    [SerializeField] private UILabel         label_NonRosterStaffCount = null;
    [SerializeField] private UILabel         label_SelectStaffCount = null;
    [SerializeField] private UIButtonGx      btn_Release          = null;
    [SerializeField] private UIButtonGx      btn_UnLock           = null;
    [SerializeField] private UIButtonGx      btn_Lock             = null;


    /// <summary>
    /// These counts are read from StaffManager each time SetInvenInfo runs, so the labels show the
    /// totals at that moment.
    /// </summary>
    private int     invenCount           { get { return Singleton<StaffManager>.Inst.invenCount; } }
    private int     staffCount           { get { return Singleton<StaffManager>.Inst.cardCount; } }
    private int     rosterStaffCount     { get { return Singleton<StaffManager>.Inst.GetRosterStaffCount(); } }
    private int     nonRosterStaffCount  { get { return Singleton<StaffManager>.Inst.GetNonRosterStaffCount(); } }

    // ÃÊ±âÈ­.
    public void Init()
    {
      Unit.StringUIs.SetLabel(unit_Strings, 0, 929701, CustomColor.Color_01);
      Unit.StringUIs.SetLabel(unit_Strings, 1, 929702, CustomColor.Color_10);
      Unit.StringUIs.SetLabel(unit_Strings, 2, 929703, CustomColor.Color_10);
    }

    // ¸®¼Â.
    public void Clear()
    {
    }

    // ±×·ìÃ¢ Á¤º¸ ¸®ÇÁ·¹½Ã.
    public void  Refresh(StaffItemList list)
    {
      // Button states follow the selection. Release is enabled only if no selected staff counts as
      // no-release, Unlock if any selected staff is locked, and Lock if any is unlocked. For
      // example, three selected with one locked enables both Unlock and Lock. With nothing
      // selected, all three buttons are disabled.
      int count = list.getSelectedCount;
      
      UIUtil.SetLabel(label_SelectStaffCount, string.Format(Manage.Utility.GetString(929704), count),
                      0 < count ? CustomColor.Color_12 : CustomColor.Color_10);

      int countNoRelease  = list.GetCount(StaffItemList.IsSelectedAndNoRelease);
      int countUnlock     = list.GetCount(StaffItemList.IsSelectedAndUnlock);
      int countLock       = list.GetCount(StaffItemList.IsSelectedAndLock);

      if (0 < count)
      {
        UIUtil.SetButton(btn_Release, 0 < countNoRelease ? false : true, 929705);
        UIUtil.SetButton(btn_UnLock,  0 < countLock   ? true : false, 929706);
        UIUtil.SetButton(btn_Lock,    0 < countUnlock ? true : false, 929707);
      }
      else
      {
        UIUtil.SetButton(btn_Release, false, 929705);
        UIUtil.SetButton(btn_UnLock,  false, 929706);
        UIUtil.SetButton(btn_Lock,    false, 929707);
      }
    }

    // ÀÎº¥Åä¸® ±×·ìÃ¢ Á¤º¸ ¸®ÇÁ·¹½Ã.
    public void  SetInvenInfo()
    {
      // Each label shows a count over the inventory size, for example 18/30.
      UIUtil.SetLabel(label_InvenSize, string.Format("{0}/{1}", staffCount, invenCount), CustomColor.Color_08);
      UIUtil.SetLabel(label_RosterStaffCount, string.Format("{0}/{1}", rosterStaffCount, invenCount), CustomColor.Color_10);
      UIUtil.SetLabel(label_NonRosterStaffCount, string.Format("{0}/{1}", nonRosterStaffCount, invenCount), CustomColor.Color_10);
    }
  }


  /// <summary>
  /// Indexed by the Tap value; Init sets labels for the first three entries.
  /// </summary>
  [SerializeField] private StaffInvenTapUI[]   uiInvenTaps     = new StaffInvenTapUI[(int)StaffInvenSceneUI.Tap.Max];
  [SerializeField] private StaffInvenSortUI    uiInvenSort     = null;
  [SerializeField] private StaffInvenListUI    uiInvenList     = null;
  [SerializeField] private StaffInvenInfoUI    uiInvenInfo     = null;

  private StaffItemList                        staffItems      = null;
  private System.Action                        onExtendRoster  = null;
  private System.Action                        onExtendInven   = null;
  private System.Action                        onRelease       = null;
  private System.Action<bool>                  onLock          = null;
  private System.Action<int>                   onSwitch        = null;
  
  /// <summary>
  /// Clear does not reset this, so a later Apply reopens the last chosen tab.
  /// </summary>
  private StaffInvenSceneUI.Tap                selTapType      = StaffInvenSceneUI.Tap.RosterA;

  /// <summary>
  /// Both flags are read from the sort panel and fall back to false when it is absent.
  /// </summary>
  private bool                                 isAllSelect     { get { return (null == uiInvenSort ? false : uiInvenSort.isAllSelect); } }
  private bool                                 isSecondInfo    { get { return (null == uiInvenSort ? false : uiInvenSort.isSecondInfo); } }

  // ÃÊ±âÈ­.
  public override void Init()
  {
    base.Init();
    
    App.Utility.Assert(null != uiInvenSort);
    App.Utility.Assert(null != uiInvenList);
    App.Utility.Assert(null != uiInvenInfo);

    // These indexes match Tap.RosterA, RosterB and RosterNone.
    uiInvenTaps[0].Init(925801);
    uiInvenTaps[1].Init(925802);
    uiInvenTaps[2].Init(925803);

    if (null != uiInvenSort)
      uiInvenSort.Init();

    if (null != uiInvenList)
      uiInvenList.Init();

    if (null != uiInvenInfo)
      uiInvenInfo.Init();
  }

  // ¸®¼Â.
  public override void Clear()
  {
    base.Clear();

    // Once these are null, the button handlers that invoke them skip the call, and the handlers
    // that check staffItems return early.
    uiInvenList.Clear();
    uiInvenInfo.Clear();

    staffItems      = null;
    onExtendRoster  = null;
    onExtendInven   = null;
    onRelease       = null;
    onLock          = null;
    onSwitch        = null;
  }

  public void Apply(StaffItemList list,
                    System.Action onExtendRoster,
                    System.Action onExtendInven,
                    System.Action onRelease,
                    System.Action<bool> onLock,
                    System.Action<int>  onSwitch)
  {
    this.staffItems     = list;

    this.onExtendRoster = onExtendRoster;
    this.onExtendInven  = onExtendInven;
    this.onRelease      = onRelease;
    this.onLock         = onLock;
    this.onSwitch       = onSwitch;

    // Sets the sort type to None and not reversed before the tab loads; the sort panel later shows
    // staffItems.sortType.
    if (null != staffItems)
      staffItems.Sort(StaffSortType.None, false);

    SetInvenTap(selTapType);
    // forced makes SelInvenTap reload even though selTapType already equals this tab.
    SelInvenTap(selTapType, forced: true);
  }

  // ±×·ìÃ¢ Á¤º¸ ¸®ÇÁ·¹½Ã.
  public void Refresh()
  {
    SelInvenTap(selTapType, forced: true);
  }

  // ±×·ìÃ¢ Á¤º¸ ¸®ÇÁ·¹½Ã.
  public void RefreshInvenInfo()
  {
    if (null != uiInvenInfo)
      uiInvenInfo.SetInvenInfo();
  }

  // ±×·ìÃ¢ Á¤º¸ ¸®ÇÁ·¹½Ã.
  public void RefreshInvenList()
  {
    if (null == staffItems)
      return;

    // Used after a lock change: it resets the sort to None, deselects all staff, then redraws the
    // three panels without rebuilding the rows.
    staffItems.Sort(StaffSortType.None, false);
    staffItems.SelectAll(false);

    // Á¤·Ä Ç¥½Ã.
    if (null != uiInvenSort)
      uiInvenSort.Refresh(staffItems.sortType,
                          staffItems.isReversSort,
                          staffItems.isAllSelected,
                          isSecondInfo);

    // ±×·ìÃ¢ Ç¥½Ã.
    if (null != uiInvenList)
      uiInvenList.Refresh(isSecondInfo, false);

    // Á¤º¸ Ç¥½Ã.
    if (null != uiInvenInfo)
      uiInvenInfo.Refresh(staffItems);
  }

  // ÀÎº¥ Å¥ Á¤º¸ ¼³Á¤.
  private void  SetInvenTap(StaffInvenSceneUI.Tap type)
  {
    uiInvenTaps[(int)type].Set(true);
  }

  // ÀÎº¥Åä¸® ÅÇ ¼±ÅÃ
  private void  SelInvenTap(StaffInvenSceneUI.Tap type, bool forced = false)
  {
    // Choosing the current tab again is ignored unless forced, so repeat clicks keep the current
    // selection and order.
    if (type == selTapType && !forced)
      return;

    selTapType = type;
    // This field is static, so every row item sees which tab is open.
    StaffInvenListItemUI.sceneTapType = type;

    List<StaffBase> stafflist  = null;
    switch (type)
    {
      case StaffInvenSceneUI.Tap.RosterA :
        stafflist = Singleton<StaffManager>.Inst.GetRosterList(Roster.defRosterNo);
        break;

      case StaffInvenSceneUI.Tap.RosterB :
        stafflist = Singleton<StaffManager>.Inst.GetRosterList(Roster.defRosterNo + 1);
        break;

      case StaffInvenSceneUI.Tap.RosterNone :
        stafflist = Singleton<StaffManager>.Inst.GetNonRosterStaffs();
        break;
    }
    
    // Tap.Max matches no case and leaves stafflist null; the assert reports it and the block below
    // is skipped.
    App.Utility.Assert(null != stafflist);

    // The list is filled first, so the sort panel, the rows and the counts all read the new tab's
    // staff.
    if (null != staffItems && null != stafflist)
    {
      // Á¤º¸ ¼³Á¤.
      staffItems.Apply(stafflist, false);

      // Á¤·Ä Ç¥½Ã.
      if (null != uiInvenSort)
        uiInvenSort.Apply(staffItems.sortType,
                          staffItems.isReversSort,
                          OnClickSortType,
                          staffItems.isAllSelected,
                          OnClickAllSelect,
                          isSecondInfo,
                          OnClickInfoGroup);

      // ±×·ìÃ¢ Ç¥½Ã.
      if (null != uiInvenList)
         uiInvenList.Apply(staffItems, isSecondInfo, OnClickStaff, OnClickStaffInfo);

      // Á¤º¸ Ç¥½Ã.
      if (null != uiInvenInfo)
      {
        // Inventory totals come from StaffManager, while the selection labels and buttons come
        // from staffItems.
        uiInvenInfo.SetInvenInfo();
        uiInvenInfo.Refresh(staffItems);
      }
    }
  }

  // ÀÌº¥Æ® : ¸¶³×¶óÀÌ¹ö ÅÇ.
  public void OnClickRosterA()
  {
    AppSound.PlayUISound(UIEffectSound.MenuSelect);

    SelInvenTap(StaffInvenSceneUI.Tap.RosterA);
  }

  // ÀÌº¥Æ® : ¿ùµå½ºÅÄ½ºÅ» ÅÇ.
  public void OnClickRosterB()
  {
    AppSound.PlayUISound(UIEffectSound.MenuSelect);

    // The roster number is one past the default, the same one SelInvenTap loads for RosterB.
    bool isValid = Singleton<RosterManager>.Inst.IsValidRoster(Roster.defRosterNo + 1);

    // If roster B is not available, the extend-roster flow opens instead and the current tab's
    // toggle is set back on; the tab does not switch.
    if (!isValid)
    {
      if (null != onExtendRoster)
        onExtendRoster.Invoke();
      
      SetInvenTap(selTapType);
      
      return;
    }

    SelInvenTap(StaffInvenSceneUI.Tap.RosterB);
  }

  // ÀÌº¥Æ® : ¾îÄÆÅÄ½ºÅ» ÅÇ.
  public void OnClickNonRoster()
  {
    AppSound.PlayUISound(UIEffectSound.MenuSelect);

    SelInvenTap(StaffInvenSceneUI.Tap.RosterNone);
  }

  // ÀÌº¥Æ® : Á¤·Ä ÅÇ.
  public void OnClickSortType(StaffSortType type, bool revers)
  {
    if (null == staffItems)
      return;

    // A new order means rows must be rebound, so the list is rebuilt (isApply is true).
    staffItems.Sort(type, revers);

    if (null != uiInvenList)
      uiInvenList.Refresh(isSecondInfo, true);
  }

  // ÀÌº¥Æ® : ÀüÃ¼¼±ÅÃ ÅÇ.
  public void OnClickAllSelect(bool state)
  {
    if (null == staffItems)
      return;

    // Changing the selection keeps the row order, so rows are only refreshed, and the info panel
    // recounts the selection.
    staffItems.SelectAll(state);

    if (null != uiInvenList)
      uiInvenList.Refresh(isSecondInfo, false);

    if (null != uiInvenInfo)
      uiInvenInfo.Refresh(staffItems);
  }

  // ÀÌº¥Æ® : ±×·ìÃ¢ ÅÇ.
  public void OnClickInfoGroup(bool second)
  {
    if (null == staffItems)
      return;

    // Uses the sort panel's isSecondInfo rather than the second argument.
    if (null != uiInvenList)
      uiInvenList.Refresh(isSecondInfo, false);
  }

  // ÀÌº¥Æ® : ½ºÅÇ ¼±ÅÃ.
  public void OnClickStaff(int uID)
  {
    if (null == staffItems)
      return;

    // Panels redraw only when Toggle returns true; the sort panel is refreshed too, since its
    // all-selected state can change with a single toggle.
    if (staffItems.Toggle(uID))
    {
      if (null != uiInvenList)
        uiInvenList.Refresh(isSecondInfo, false);

      if (null != uiInvenInfo)
        uiInvenInfo.Refresh(staffItems);

      if (null != uiInvenSort)
        uiInvenSort.Refresh(staffItems.sortType,
                            staffItems.isReversSort,
                            staffItems.isAllSelected,
                            isSecondInfo);
    }
  }

  // ÀÌº¥Æ® : ½ºÅÇ Á¤º¸.
  public void OnClickStaffInfo(int uID)
  {
    StaffBase staff = Singleton<StaffManager>.Inst.FindCard(uID);
    if (null != staff)
    {
      // The mode follows the tab: RosterA gives 1, RosterB 2 and RosterNone 3.
      int mode = 1 + (int)selTapType;
      StaffDetailBoxUI.Open(staff, mode, onSwitch);
    }
  }

  // ÀÌº¥Æ® : ÀÎº¥Åä¸® È®Àå.
  public void OnClickInvenExtend()
  {
    AppSound.PlayUISound(UIEffectSound.Ok);

    if (null != onExtendInven)
      onExtendInven.Invoke();
  }

  // ÀÌº¥Æ® : ¹æ»ý.
  public void OnClickRelease()
  {
    AppSound.PlayUISound(UIEffectSound.Ok);

    if (null != onRelease)
      onRelease.Invoke();
  }

  // ÀÌº¥Æ® : Àá±Ý.
  public void OnClickLock()
  {
    AppSound.PlayUISound(UIEffectSound.Ok);

    // Lock and Unlock share onLock; true asks the scene to lock and false to unlock.
    if (null != onLock)
      onLock.Invoke(true);
  }

  // ÀÌº¥Æ® : Àá±Ý.
  public void OnClickUnlock()
  {
    AppSound.PlayUISound(UIEffectSound.Ok);

    if (null != onLock)
      onLock.Invoke(false);
  }
}
