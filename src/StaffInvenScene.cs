/*
 * Runs the staff inventory screen inside team management. Enter resets the shared StaffItemList
 * and hands it, with five click handlers, to the scene UI; Exit hides that UI. The handlers check
 * the current selection or the table costs, ask for confirmation where needed, and send a request
 * through sceneProtocol. Refresh maps each kind of update to the matching redraw on the scene UI
 * and does nothing before Enter has found that UI.
 */
using UnityEngine;
using System.Collections.Generic;
using Staff;

public class StaffInvenScene : TeamManageSubScene
{
  public enum RefreshType
  {
    Restart,
    StaffLock,
    StaffRelease,
    InvenExtend,
  };

  public StaffInvenSceneUI  uiInvenScene   { get; private set; }
  public StaffItemList      staffItems     { get; private set; }

  public StaffInvenScene(TeamManageScene root, bool bRootScene, bool bBackScene)
          : base(root, TeamManageSubScene.Type.StaffInven, bRootScene, bBackScene)
  {
    // Created once per scene and kept across Enter calls; Enter resets it rather than replacing
    // it.
    staffItems = new StaffItemList();
  }

  // ¾À ½ÃÀÛ.
  public override void Enter()
  {
    uiInvenScene = sceneUI.ActiveStaffInvenSceneUI();
    
    if (null != uiInvenScene)
    {
      staffItems.Reset();

      uiInvenScene.Apply(staffItems,
                        OnClickExtendRoster,
                        OnClickExtendInvenCount,
                        OnClickRelease,
                        OnClickLock,
                        OnClickSwitch);
    }

    MainBottomUI.Active(MainBottomUI.Type.Default,
                        TeamManage.Utility.GetCurrSceneName(TeamManageSubScene.Type.StaffInven),
                        null);
  }


  // ¾À Ã³¸®.
  public override void Execute()
  {
  }


  // ¾À Á¾·á.
  public override void Exit()
  {
    sceneUI.InactiveStaffInvenSceneUI();
  }

  // ±×·ìÃ¢ Á¤º¸ ¸®ÇÁ·¹½Ã.
  public void  Refresh(RefreshType type)
  {
    if (null == uiInvenScene)
      return;

    // Restart and StaffRelease re-select the current tab, which reloads its staff. StaffLock
    // re-sorts and clears the selection, and InvenExtend only redraws the count labels.
    switch (type)
    {
      case RefreshType.Restart        : uiInvenScene.Refresh();         break;
      case RefreshType.StaffLock      : uiInvenScene.RefreshInvenList(); break;
      case RefreshType.StaffRelease   : uiInvenScene.Refresh();         break;
      case RefreshType.InvenExtend    : uiInvenScene.RefreshInvenInfo(); break;
    }
  }

  // ÀÎº¥Åä¸® È®Àå.
  public void OnClickExtendInvenCount()
  {
    ManageInventoryTBLData data = ManageInventoryTBL.GetCost(Singleton<StaffManager>.Inst.invenCount, 2);
        
    // A missing table row or an increase of zero stops here, before any dialog opens.
    if (null == data || 0 == data.IncreaseNum)
    {
      MessageUI.Active(929720, 2.0f, true);
      return;
    }

    MessageBoxUI.Open(MsgType.OkCancel,
      (msg) =>
     {
       if (MsgID.Ok != msg)     return;

       // Cash is checked only after the player confirms, against the same cost shown in the
       // dialog.
       if (userBase.GetMoney(E_GAME_MONEY.eGM_CASH) < data.Cost)
       {
         MessageUI.Active(929722, 2.0f, true);
         return;
       }

       sceneProtocol.OnSend_R_STAFF_INVENTORY_EXTEND();
     },
     NotiType.Notification,
     null,
     Manage.Utility.GetStringFormat(929721, data.IncreaseNum),
     null, null, data.Cost);
  }

  // ½ºÅÇ¹æ»ý ¹öÆ°.
  public void OnClickRelease()
  {
    string money = null;
    GameMoney costs = new GameMoney();

    List<int>  uIDs         = staffItems.getSelectedStaffUIDs;

    if (0 == uIDs.Count)
    {
      MessageUI.Active(929723, isAlert: true);
      return;
    }

    // ¹æ»ý°¡´É ½ºÅÇÅ×½ºÆ®¿ë.
    StaffBase staff = null;

    foreach (int uID in uIDs)
    {
      StaffBase sb = Singleton<StaffManager>.Inst.FindCard(uID);

      // One staff in training cancels the whole release, even if others in the selection could be
      // released.
      if (null != sb && sb.isTraining)
      {
        MessageUI.Active(929724, isAlert: true);
        return;
      }

      if (null != sb)
      {
        if (null == staff)  staff = sb;
        
        StaffReleaseData data = StaffReleaseTBL.GetData(sb.position, sb.kind, sb.grade);
        if (null != data)   costs.AddValue(data.moneyType, data.moneyValue);
      }
    }
    // !½ºÅÇ¹æ»ý °¡´É ½ºÅÇÅ×½ºÆ®¿ë.
    money = Manage.Utility.GetStringFormat(929725);

    // With 3 selected, the plural text gets the first found staff's name and 2 for the others;
    // with one selected, the single text is used. If no uID is found, the generic text stays.
    if (null != staff)
      money = Manage.Utility.GetStringFormat(1 < uIDs.Count ?
                                       929749 : 929750,
                                       Staff.App.Utility.GetStaffNameYearType(staff), uIDs.Count - 1);

    // Costs are summed per money type, and a total of zero is passed to the dialog as -1.
    long cash = costs.GetValue(E_GAME_MONEY.eGM_CASH);
    long point = costs.GetValue(E_GAME_MONEY.eGM_POINT);
    long mileage = costs.GetValue(E_GAME_MONEY.eGM_MILEAGE);
    MessageBoxUI.Open(MsgType.OkCancel, (msg) =>
    {
      if (MsgID.Ok != msg)     return;

      sceneProtocol.OnSend_R_STAFF_RELEASE(uIDs);
    },
    NotiType.Notification, null,
    money, null, null,
              0 < cash ? cash : -1,
              0 < point ? point : -1,
              0 < mileage ? mileage : -1);
  }

  // Àá±Ý.
  public void  OnClickLock(bool isLock)
  {
    // Locking takes only selected staff that are unlocked, and unlocking only selected staff that
    // are locked, so staff already in the wanted state are not sent.
    List<int>  uIDs         = isLock ? staffItems.GetUIDs(StaffItemList.IsSelectedAndUnlock) : staffItems.GetUIDs(StaffItemList.IsSelectedAndLock);
    
    if (0 == uIDs.Count)
    {
      MessageUI.Active(929726, isAlert: true);
      return;
    }

    sceneProtocol.OnSend_R_STAFF_LOCK(uIDs, (byte)(isLock ? 1 : 0));
  }

  // ·Î½ºÅÍ È®Àå.
  public void OnClickExtendRoster()
  {
    // When no roster can be added, an alert is shown and no cost is looked up.
    if (!Roster.IsAddable())
    {
      MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 921170);
      return;
    }

    ManageRosterAddData data = ManageRosterAddTBL.GetData(2);
    if (null == data)       return;

    MessageBoxUI.Open(MsgType.OkCancel,
      (msg) =>
      {
        if (MsgID.Ok != msg)     return;

        // Point is checked before cash; if either fails, the request is not sent.
        if (!Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_POINT, data.rosterAddMoney))     return;
        if (!Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_CASH, data.rosterAddCash))       return;

        // Requests the next roster number, one past the current count.
        sceneProtocol.OnSend_R_ROSTER_PURCHASE(rosterMgr.rosterCount + 1);
      },
      NotiType.Notification, 925001, 925237,
      0, 0,
      data.rosterAddCash == 0 ? -1 : data.rosterAddCash,
      data.rosterAddMoney == 0 ? -1 : data.rosterAddMoney,
      -1,
      -1);
  }

  // ½ºÀ§Ä¡ (ÀÎº¥Åä¸® <-> ·Î½ºÅÍA/B).
  private void OnClickSwitch(int nUniqueID)
  {
    sceneProtocol.OnSend_R_STAFF_CARD_SWITCH(nUniqueID);
  }
}
