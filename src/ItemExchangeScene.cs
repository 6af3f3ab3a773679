/*
 * Runs the exchange tab of the mailbox: on Enter it shows the list UI, wires its filter, exchange
 * and refresh callbacks, and asks the server for exchange info. Apply fills the list from the
 * manager using the current filter. An exchange first checks money through a message box, then
 * sends the entry id, count and material inventory ids.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Unit;

public class ItemExchangeScene : MailBoxSubScene
{
    #region Properties
    public ItemExchangeManager                  exchangeMgr                 { get { return Singleton<ItemExchangeManager>.Inst; } }
    #endregion

    public ItemExchangeScene(MailBoxScene root) : base(root, Type.Exchange)
    {
    }

    #region Value
    private ItemExchangeUI                      uiItemExchange;
    ItemExchangeData.Type                       itemfilter;
    #endregion

    #region Enter/Exit
    public override void    Enter()
    {
        base.Enter();

        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(981052));

        uiItemExchange                          = sceneUI.ActiveExchangeUI();
        uiItemExchange.onExchangeAction         = OnExchangeAction;
        uiItemExchange.onFilterAction           = OnFilterAction;
        // The list calls this when an event row expires, so it is rebuilt from the manager.
        uiItemExchange.onRefresh                = Apply;

        sceneProtocol.OnSend_R_ITEM_EXCHANGE_INFO();

        RefreshUI.Register("ExchangeItem",  RefreshType.Shop_Close, Refresh);
    }

    public override void    Exit()
    {
        uiItemExchange                          = null;
        sceneUI.InActiveExchangeUI();
        RefreshUI.Remove("ExchangeItem");
        base.Exit();
    }
    #endregion

    #region Value
    public void  Apply()
    {
        uiItemExchange.Apply(exchangeMgr.Get(itemfilter), exchangeMgr.ItemMenus());
    }

    public void  Refresh()
    {
        exchangeMgr.Refresh();
        uiItemExchange.Refresh();
    }
    #endregion

    #region Event
    private void OnFilterAction(ItemExchangeData.Type type)
    {
        // Picking the current filter again does nothing.
        if (itemfilter == type)
            return;

        itemfilter                              = type;
        Apply();
    }

    private void OnExchangeAction(ItemExchangeData data, int count)
    {
        // Price is computed in long, as in the box; a false result from the message box stops the
        // request. InvenID was filled in by the box's SetItemInfo.
        long baseprice                          = (long)data.Money * count;

        if (Manage.App.Utility.OpenMoveShopMessageBox((E_GAME_MONEY)data.MoneyType, baseprice) == false)
            return;

        sceneProtocol.OnSend_R_ITEM_EXCHANGE(data.ExchangeUID, count, data.InvenID);
    }
    #endregion
}
