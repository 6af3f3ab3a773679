/*
 * Shows a popup that lists the player's auction records, either the registration history with a
 * receive button or the recruit history. The static openers fetch or create the popup through
 * MainUI.ActiveUI. Open stores the message and per-record callbacks, Refresh rebuilds the
 * registration view from AuctionManager.registRecord, and RefreshRecruit rebuilds the recruit view
 * from recruitRecord. Both rebuilds set the title, top bar, description and event-sell area for
 * their mode, return the pooled rows, and add one AuctionRecruitRegistListItem per non-null
 * record. They then reset scrolling and the receive button. Pressing receive hides the popup and
 * reports MsgID.Ok to the stored message callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class AuctionRecruitRegistPopupUI : UIBase {

    public dgOnClickRegistRecordBtn onClickSuccess;
    public dgOnClickRegistRecordBtn onClickFail;
    public dgOnClickRegistRecordBtn onClickReregist;
    public dgOnClickRegistRecordBtn onClickEventSell;

    [SerializeField]
    private GameObject go_EventSell;

    [SerializeField]
    private UILabel label_EventDesc; 


    /// <summary>
    /// Column header row; the popup holds one instance for the registration layout and one for the
    /// recruit layout, and shows only one at a time.
    /// </summary>
    [Serializable]
    public class TopBarUI
    {
        [SerializeField]
        private UILabel label_No;

        [SerializeField]
        private UILabel label_Team;

        [SerializeField]
        private UILabel label_Year;

        [SerializeField]
        private UILabel label_PlayerName;

        [SerializeField]
        private UILabel label_Position;

        [SerializeField]
        private UILabel label_Enchant;

        [SerializeField]
        private UILabel label_Overall;

        [SerializeField]
        private UILabel label_Price;

        [SerializeField]
        private UILabel label_ExpireTime;

        [SerializeField]
        private UILabel label_Result;

        [SerializeField]
        private UILabel label_EventSell;

        /// <summary>
        /// Fills every header label from the localized string table; it runs each time a layout is
        /// applied, not just once.
        /// </summary>
        public void InitUI()
        {
            UIUtil.SetLabel(label_No, Manage.Utility.GetString(933040));
            UIUtil.SetLabel(label_Team, Manage.Utility.GetString(933041));
            UIUtil.SetLabel(label_Year, Manage.Utility.GetString(933042));
            UIUtil.SetLabel(label_PlayerName, Manage.Utility.GetString(933043));
            UIUtil.SetLabel(label_Position, Manage.Utility.GetString(933044));
            UIUtil.SetLabel(label_Enchant, Manage.Utility.GetString(933045));
            UIUtil.SetLabel(label_Overall, Manage.Utility.GetString(933046));
            UIUtil.SetLabel(label_Price, Manage.Utility.GetString(933047));
            UIUtil.SetLabel(label_ExpireTime, Manage.Utility.GetString(933048));
            UIUtil.SetLabel(label_Result, Manage.Utility.GetString(933138));
            UIUtil.SetLabel(label_EventSell, Manage.Utility.GetString(933139));
        }

        public void SetActive(bool isActive)
        {
            UIUtil.SetActive(label_No, isActive);
            UIUtil.SetActive(label_Team, isActive);
            UIUtil.SetActive(label_Year, isActive);
            UIUtil.SetActive(label_PlayerName, isActive);
            UIUtil.SetActive(label_Position, isActive);
            UIUtil.SetActive(label_Enchant, isActive);
            UIUtil.SetActive(label_Overall, isActive);
            UIUtil.SetActive(label_Price, isActive);
            UIUtil.SetActive(label_ExpireTime, isActive);
            UIUtil.SetActive(label_Result, isActive);
            // The event-sell column stays hidden whenever Config.isCPBL is set, whatever isActive
            // is.
            UIUtil.SetActive(label_EventSell, Config.isCPBL ? false : isActive);
        }
    }

    [SerializeField]
    private TopBarUI uiTopBar;

    [SerializeField]
    private TopBarUI uiRecruitTopBar;


    [SerializeField]
    private UIButton button_Cancel;

    [SerializeField]
    private UIButton button_Recv;

    [SerializeField]
    private UIScrollView uiScrollView;

    [SerializeField]
    private UIGrid uiGrid;

    [SerializeField]
    private UIBase prefab_ListItem;

    [SerializeField]
    private UILabel label_Desc;

    [SerializeField]
    private GameObject go_EventSellTip;

    /// <summary>
    /// Row pool, built in Init only when it does not exist yet, so repeated Init calls keep the
    /// same pool; ClearListItem returns its rows under the grid before each rebuild.
    /// </summary>
    private GameObjectPool pool_ListItem;

    private AuctionManager auctionMgr { get { return Singleton<AuctionManager>.Inst; } }

    /// <summary>
    /// Sets the callbacks only when a popup instance is obtained, and the result may be null; the
    /// caller still needs Refresh or RefreshRecruit to fill the list.
    /// </summary>
    public static AuctionRecruitRegistPopupUI Open(dgMsgInvoke onMsg, dgOnClickRegistRecordBtn onClickSuccess, dgOnClickRegistRecordBtn onClickFail, dgOnClickRegistRecordBtn onClickReregist, dgOnClickRegistRecordBtn onClickEventSell)
    {
        AuctionRecruitRegistPopupUI ui = MainUI.ActiveUI<AuctionRecruitRegistPopupUI>(UI.AuctionRecruitRegistPopupUI, new UIResc("PlayerRecruit/AuctionRecruitRegistPopup"));
        if (null != ui)
        {
            ui.onMessage = onMsg;
            ui.onClickSuccess = onClickSuccess;
            ui.onClickFail = onClickFail;
            ui.onClickReregist = onClickReregist;
            ui.onClickEventSell = onClickEventSell;
        }
        return ui;
    }

    public static AuctionRecruitRegistPopupUI Refresh()
    {
        AuctionRecruitRegistPopupUI ui = MainUI.ActiveUI<AuctionRecruitRegistPopupUI>(UI.AuctionRecruitRegistPopupUI, new UIResc("PlayerRecruit/AuctionRecruitRegistPopup"));
        if (null != ui)
            ui.Apply();
        return ui;
    }

    /// <summary>
    /// Clears onMessage, so pressing receive in this mode only hides the popup and notifies no one.
    /// </summary>
    public static AuctionRecruitRegistPopupUI OpenRecruit()
    {
        AuctionRecruitRegistPopupUI ui = MainUI.ActiveUI<AuctionRecruitRegistPopupUI>(UI.AuctionRecruitRegistPopupUI, new UIResc("PlayerRecruit/AuctionRecruitRegistPopup"));
        
        if(null != ui)
            ui.onMessage = null;

        return ui;
    }

    public static AuctionRecruitRegistPopupUI RefreshRecruit()
    {
        AuctionRecruitRegistPopupUI ui = MainUI.ActiveUI<AuctionRecruitRegistPopupUI>(UI.AuctionRecruitRegistPopupUI, new UIResc("PlayerRecruit/AuctionRecruitRegistPopup"));
        if (null != ui)
            ui.ApplyRecruit();
        return ui;
    }

    /// <summary>
    /// Target of OnMessage; Init, Clear and OpenRecruit all reset it to null.
    /// </summary>
    private dgMsgInvoke onMessage { get; set; }

    public override void Init()
    {
        base.Init();

        // reset callback delegate
        onClickSuccess = null;
        onClickFail = null;
        onClickReregist = null;
        onMessage = null;

        // create gameobject pool
        if (null == pool_ListItem)
            pool_ListItem = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(prefab_ListItem)), 10, 10);

        UIUtil.SetLabel(this.label_EventDesc, 933137);
    }

    public override void Clear()
    {
        // reset callback delegate
        onClickSuccess = null;
        onClickFail = null;
        onClickReregist = null;
        onMessage = null;

        base.Clear();
    }

    /// <summary>
    /// Always closes through OnClose and reports true.
    /// </summary>
    public override bool Shuts()
    {
        OnClose();
        return true;
    }

    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        SetActive(false);
    }

    public void OnClickReceiveBtn()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        OnMessage(MsgID.Ok);
    }

    public void OnClickCloseBtn()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        SetActive(false);
    }

    private void OnMessage(MsgID msgID)
    {
        // The popup is hidden first and the callback runs afterwards, so the callback sees the
        // popup already inactive.
        SetActive(false);

        if (null != onMessage)
            onMessage(msgID);
    }

    private void SetBoxTitle(bool isRecruit)
    {
        BoxBaseFrameUI box = GetComponent<BoxBaseFrameUI>();
        if(null != box)
            box.SetTitleString(isRecruit ? 933056 : 933033);
    }

    private void SetTopBarUI(bool isRecruit)
    {
        if (isRecruit)
        {
            SetActiveTopBar(true);
            uiRecruitTopBar.InitUI();
            UIUtil.SetActive(go_EventSellTip, false);
        }
        else
        {
            SetActiveTopBar(false);
            uiTopBar.InitUI();
            UIUtil.SetActive(go_EventSellTip, true);
        }
    }

    private void SetActiveTopBar(bool isRecruit)
    {
        uiTopBar.SetActive(!isRecruit);
        uiRecruitTopBar.SetActive(isRecruit);
    }

    private void SetDefaultUI(bool isRecruit)
    {
        if (isRecruit)
        {
            // The recruit description is formatted with the fixed number 100; both modes give the
            // cancel button the same label.
            UIUtil.SetLabel(label_Desc, Manage.Utility.GetStringFormat(933098, 100));
            UIUtil.SetButton(button_Cancel, true, Manage.Utility.GetString(900082));
        }
        else
        {
            UIUtil.SetLabel(label_Desc, Manage.Utility.GetString(933038));
            UIUtil.SetButton(button_Cancel, true, Manage.Utility.GetString(900082));
        }
    }

    private void SetEventSell(bool isEventSell)
    {
        UIUtil.SetActive(go_EventSell, isEventSell);
    }

    private void Apply()
    {
        SetBoxTitle(false);
        SetTopBarUI(false);
        SetDefaultUI(false);
        SetEventSell(auctionMgr.registInfo.isEventSell);

        int successItemCount = 0;

        ClearListItem();

        if (null == auctionMgr.registRecord)
            return;

        // Upper bound on how many sold records the receive button counts, read from the common
        // game table.
        int tryCount = GameCommonTBL.GetData(GameCommonData.Auction_RecvMaxCount);

        foreach (Auction.TradeRecordInfo info in auctionMgr.registRecord.lstRecordInfo)
        {
            if (null != info)
            {
                AddItem(info);

                // Sold records are counted only up to tryCount, but every record is still added as
                // a row. For example, with tryCount 3 and five SaleOk records, five rows appear
                // and the button shows 3. The continue also skips the grid reposition for sold
                // records past the cap.
                if (info.stat == Auction.AuctionRegistState.SaleOk)
                {
                    if (tryCount <= successItemCount)
                        continue;

                    ++successItemCount;
                }
            }

            uiGrid.Reposition();
        }

        RefreshScrollUI();
        RefreshRecvBtnText(successItemCount);
    }

    private void AddItem(Auction.TradeRecordInfo info)
    {
        GameObject childObject = pool_ListItem.AddChild(uiGrid.gameObject);
        if (null != childObject)
        {
            AuctionRecruitRegistListItem listItem = childObject.GetComponent<AuctionRecruitRegistListItem>();
            if (null != listItem)
            {
                // The row is filled before its callbacks are assigned; each row forwards its
                // clicks to this popup's OnClickSuccess, OnClickFail, OnClickReregist and
                // OnClickEventSell handlers.
                listItem.Apply(info);
                listItem.onClickSuccess = OnClickSuccess;
                listItem.onClickFail = OnClickFail;
                listItem.onClickReregist = OnClickReregist;
                listItem.onClickEventSell = OnClickEventSell;
            }
        }
    }

    private void ClearListItem()
    {
        // Repositions only when the pool reports that it removed rows from the grid.
        if (pool_ListItem.Remove(uiGrid.gameObject))
            uiGrid.Reposition();
    }

    private void RefreshScrollUI()
    {
        if (null != uiScrollView)
            uiScrollView.ResetPosition();

        if (null != uiGrid)
            uiGrid.repositionNow = true;

        // Scrolling is turned on only when the grid holds more than five children: six rows enable
        // it and five do not.
        uiScrollView.enabled = uiGrid.transform.childCount > 5 ? true : false;
    }

    private void RefreshRecvBtnText(int successItemCount)
    {
        bool isActivebtn = false;
        // The button is enabled only when at least one sold record was counted, and its label is
        // formatted with that count even when the count is zero.
        if (0 < successItemCount)
            isActivebtn = true;

        UIUtil.SetButton(button_Recv, isActivebtn, Manage.Utility.GetStringFormat(933039, successItemCount));
    }

    /// <summary>
    /// Lays out the grid and resets the scroll position again each time the popup becomes active.
    /// </summary>
    private void OnEnable()
    {
        uiGrid.Reposition();
        uiScrollView.ResetPosition();
    }

    public void OnClickSuccess(long tradeNo)
    {
    }

    public void OnClickFail(long tradeNo)
    {
    }

    public void OnClickReregist(long tradeNo)
    {

    }

    public void OnClickEventSell(long tradeNo)
    {
    }

    /// <summary>
    /// Invokes onClickSuccess only for an Ok message and ignores every other id.
    /// </summary>
    private void OnMsgClickSuccess(MsgID id)
    {
        if ((MsgID.Ok == id) && (null != onClickSuccess))
            onClickSuccess();
    }

    private void OnMsgClickFail(MsgID id)
    {
        // Ok triggers the re-register callback, and any other message id triggers the fail
        // callback.
        if (MsgID.Ok == id)
        {
            if (null != onClickReregist)
                onClickReregist();
        }
        else
        {
            if (null != onClickFail)
                onClickFail();
        }
    }

    /// <summary>
    /// Recruit mode shows the recruit top bar, hides the event-sell area and its tip, and enables
    /// the receive button with a fixed label through RefreshButton.
    /// </summary>
    private void ApplyRecruit()
    {
        SetBoxTitle(true);
        SetTopBarUI(true);
        SetDefaultUI(true);
        SetEventSell(false);

        ClearListItem();

        if (null == auctionMgr.recruitRecord)
            return;

        // Each non-null record takes one pooled row under the grid.
        foreach (Auction.DefaultInfo info in auctionMgr.recruitRecord.lstRecordInfo)
        {
            if (null != info)
                AddItem(info);

            uiGrid.Reposition();
        }

        RefreshScrollUI();
        RefreshButton();
    }

    private void AddItem(Auction.DefaultInfo info)
    {
        GameObject childObject = pool_ListItem.AddChild(uiGrid.gameObject);
        if (null != childObject)
        {
            AuctionRecruitRegistListItem listItem = childObject.GetComponent<AuctionRecruitRegistListItem>();
            if (null != listItem)
            {
            }
        }
    }

    /// <summary>
    /// Unlike the registration view, the receive button here is enabled regardless of what the list
    /// contains.
    /// </summary>
    private void RefreshButton()
    {
        UIUtil.SetButton(button_Recv, true, 900081);
    }
}
