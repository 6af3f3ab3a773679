/*
 * Handles the network traffic of the mailbox scene. Public OnSend methods pass requests straight
 * to Net.GProtocol, and replies arrive through OnRecvMessage, which Initialize registers as the
 * network manager's receive callback. Each handled reply is parsed by the matching GProtocol
 * reader, then applied to user balances, shown in message boxes, logged and pushed to the
 * sub-scene that the scene's state manager finds by MailBoxSubScene.Type. Reply types this class
 * does not handle fall through to GlobalProtocol.OnRecvMessage, which Destroy also restores as the
 * receive callback. Depending on the reply, success and failure are judged from the Result's isOK
 * flag, its server value or its code.
 */
using Net;
using System.Collections.Generic;
using UnityEngine;

public class MailBoxSceneProtocol : IProtocol
{
    private MailBoxScene scene { get; set; }

    /// <summary>
    /// Both shortcuts read the shared singletons on each access.
    /// </summary>
    private NetworkManager netMgr => Singleton<NetworkManager>.Inst;

    private UserBase userBase => Singleton<UserBase>.Inst;

    /// <summary>
    /// The receive callback is registered only when obj is a MailBoxScene; otherwise an error is
    /// logged and false is returned.
    /// </summary>
    public bool Initialize(IScene obj)
    {
        this.scene = obj as MailBoxScene;
        bool result;
        if (null == this.scene)
        {
            Debug.LogError("[PROTOCOL] MailBox scene object failed!");
            result = false;
        }
        else
        {
            this.netMgr.CallBackRecv(new NetworkCallBack.OnRecvMessage(this.OnRecvMessage));
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Clears the scene and points the receive callback back at GlobalProtocol, the same handler
    /// that OnRecvMessage falls back to for unhandled types.
    /// </summary>
    public void Destroy()
    {
        this.scene = null;
        this.netMgr.CallBackRecv(new NetworkCallBack.OnRecvMessage(GlobalProtocol.OnRecvMessage));
    }

    /// <summary>
    /// Each case returns after its handler, so only unlisted reply types reach the global handler
    /// below.
    /// </summary>
    public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
    {
        switch (pType)
        {
            case PROTOCOL_TYPE.A_MAIL_LIST:
                this.OnRecv_A_MAIL_LIST(reader);
                return;
            case PROTOCOL_TYPE.A_MAIL_DELETE:
                this.OnRecv_A_MAIL_DELETE(reader);
                return;
            case PROTOCOL_TYPE.A_MAIL_RECV:
                this.OnRecv_A_MAIL_RECV(reader);
                return;
            case PROTOCOL_TYPE.A_ITEM_USE:
                this.OnRecv_A_ITEM_USE(reader);
                return;
            case PROTOCOL_TYPE.A_ITEM_DELETE:
                this.OnRecv_A_ITEM_DELETE(reader);
                return;
            case PROTOCOL_TYPE.E_PIECEBOX_OPEN:
                this.OnRecv_E_PIECEBOX_OPEN(reader);
                return;
            case PROTOCOL_TYPE.A_TEAM_CHANGE:
                this.OnRecv_A_TEAM_CHANGE(reader);
                return;
            case PROTOCOL_TYPE.A_ITEM_EXCHANGE_INFO:
                this.OnRecv_A_ITEM_EXCHANGE_INFO(reader);
                return;
            case PROTOCOL_TYPE.A_ITEM_EXCHANGE:
                this.OnRecv_A_ITEM_EXCHANGE(reader);
                return;
        }
        GlobalProtocol.OnRecvMessage(pType, reader);
    }

    /// <summary>
    /// btPage is passed through unchanged, and the reply arrives as A_MAIL_LIST.
    /// </summary>
    public void OnSend_R_MAIL_LIST(byte btPage)
    {
        Net.GProtocol.OnSend_R_MAIL_LIST(btPage);
    }

    /// <summary>
    /// A failed parse, a missing scene or state manager, or no Mail sub-scene drops the reply
    /// without any message.
    /// </summary>
    private void OnRecv_A_MAIL_LIST(PacketRead reader)
    {
        Net.MailRecvInfo mailRecvInfo = null;
        if (Net.GProtocol.OnRecv_A_MAIL_LIST(reader, out mailRecvInfo).isOK)
        {
            if (null == this.scene || this.scene.sceneMgr == null)
            {
                return;
            }
            // The Find result is cast to MailGroupScene, so the Mail slot must hold that type, as
            // the manager registers it.
            MailGroupScene mailGroupScene = (MailGroupScene)this.scene.sceneMgr.Find(MailBoxSubScene.Type.Mail);
            if (mailGroupScene == null)
            {
                return;
            }
            mailGroupScene.RecvMailList(mailRecvInfo.totalCount, mailRecvInfo.lstMail);
        }
    }

    public void OnSend_MAIL_DELETE(int nMailUID)
    {
        Net.GProtocol.OnSend_R_MAIL_DELETE(nMailUID);
    }

    /// <summary>
    /// On success, the Mail sub-scene removes the mail whose UID was read from the reply; failures
    /// are only logged.
    /// </summary>
    public void OnRecv_A_MAIL_DELETE(PacketRead reader)
    {
        int nMailUID = 0;
        // nMailUID starts at 0 and is filled in by the reader.
        Net.Result result = Net.GProtocol.OnRecv_A_MAIL_DELETE(reader, ref nMailUID);
        if (result.isOK)
        {
            MailGroupScene mailGroupScene = (MailGroupScene)this.scene.sceneMgr.Find(MailBoxSubScene.Type.Mail);
            mailGroupScene.RecvDeleteMail(nMailUID);
        }
        else
        {
            Debug.LogErrorFormat("OnRecv_A_MAIL_DELETE Error : {0}", new object[]
            {
                result.ToString()
            });
        }
    }

    /// <summary>
    /// The whole list goes out in one request, and OnRecv_A_MAIL_RECV handles the reply.
    /// </summary>
    public void OnSend_MAIL_RECV(List<MailData> maillist)
    {
        Net.GProtocol.OnSend_R_MAIL_RECV(maillist);
    }

    /// <summary>
    /// Branches on result.server. Value 0 applies the opened mails. Values 1, 2 and 6 offer to
    /// extend the equipment, player or staff inventory through the matching callback. Values 3 and
    /// 5 show a notice with an OK button, 4 shows a transient message, and any other value is
    /// logged.
    /// </summary>
    public void OnRecv_A_MAIL_RECV(PacketRead reader)
    {
        Net.MailOpenInfo mailOpenInfo = null;
        Net.Result result = Net.GProtocol.OnRecv_A_MAIL_RECV(reader, ref mailOpenInfo);
        if (result.server == 0)
        {
            // The dialog lists the items, players and staff obtained from all opened mails.
            MessageItemBoxUI.OpenDialog(mailOpenInfo.ShowobtainItems.items, mailOpenInfo.obtainPlayers, mailOpenInfo.obtainStaffs, MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(981024), null, null);
            MainTopUI.RefreshMyMoney();
            List<MailData> list = null;
            ((MailGroupScene)this.scene.sceneMgr.Find(MailBoxSubScene.Type.Mail)).ReceiveMail(mailOpenInfo.openMailUIDs, out list);
            // The reply's point, cash and mileage totals are taken off the balances here, and the
            // loop adds back each mail's currency amount. With a reply total of 100 points from
            // mails carrying 60 and 40, the point balance ends where it started.
            this.userBase.Point_Add(-mailOpenInfo.obtainPoint);
            this.userBase.Cash_Add(-mailOpenInfo.obtainCash);
            this.userBase.Mileage_Add(-mailOpenInfo.obtainMileage);
            if (list != null)
            {
                // The last mail whose type has a positive popup value decides the review prompt; 0
                // is passed when none has one.
                int reviewPopup = 0;
                for (int i = 0; i < list.Count; i++)
                {
                    int mailLogType = CommonMailTypeTBL.GetMailLogType(list[i].nMailType);
                    int tmpReviewPopup = CommonMailTypeTBL.GetMailPopup(list[i].nMailType);
                    if (tmpReviewPopup > 0)
                    {
                        reviewPopup = tmpReviewPopup;
                    }
                    this.userBase.InitPrevExchange();
                    ITEM_EFFECT_CATEGORY eff_cat = Manage.Utility.GetItemCategoryByID(list[i].nItemUID);
                    // Currency items are credited and then zeroed, so the log call below records
                    // UID 0 and count 0 for them.
                    if (eff_cat == ITEM_EFFECT_CATEGORY.GameMoney)
                    {
                        this.userBase.Point_Add(list[i].nItemCount);
                        list[i].nItemUID = 0;
                        list[i].nItemCount = 0;
                    }
                    if (eff_cat == ITEM_EFFECT_CATEGORY.Cash)
                    {
                        this.userBase.Cash_Add(list[i].nItemCount);
                        list[i].nItemUID = 0;
                        list[i].nItemCount = 0;
                    }
                    if (eff_cat == ITEM_EFFECT_CATEGORY.Mileage)
                    {
                        this.userBase.Mileage_Add(list[i].nItemCount);
                        list[i].nItemUID = 0;
                        list[i].nItemCount = 0;
                    }
                    if (3 >= mailLogType || mailLogType >= 0)
                    {
                        Log.LogSystem.OnSend_ItemGet_MailBox_Log(mailLogType, list[i].nMailType, list[i].nItemUID, list[i].nItemCount, list[i].teamName, list[i].btBreakValue);
                    }
                }

                Singleton<ServiceModule>.Inst.ShowReview(reviewPopup);
            }
        }
        else if (result.server == 1)
        {
            MessageBoxUI.Open(MsgType.OkCancel, Manage.App.CallBackMsg.OnExtendEquipInven, NotiType.Question, null, Manage.Utility.GetString(981064), null, null, -1L, -1L, -1L, -1L);
        }
        else if (result.server == 2)
        {
            MessageBoxUI.Open(MsgType.OkCancel, Manage.App.CallBackMsg.OnExtendPlayerInven, NotiType.Question, null, Manage.Utility.GetString(981025), null, null, -1L, -1L, -1L, -1L);
        }
        else if (result.server == 3)
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(981026), null, null, -1L, -1L, -1L, -1L);
        }
        else if (result.server == 4)
        {
            MessageUI.Active(Manage.Utility.GetString(981027), -1f, true, false, null, true);
        }
        else if (result.server == 5)
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(981028), null, null, -1L, -1L, -1L, -1L);
        }
        else if (result.server == 6)
        {
            MessageBoxUI.Open(MsgType.OkCancel, Manage.App.CallBackMsg.OnExtendStaffInven, NotiType.Question, null, Manage.Utility.GetString(981069), null, null, -1L, -1L, -1L, -1L);
        }
        else
        {
            Debug.LogErrorFormat("OnRecv_A_MAIL_RECV Error : {0}", new object[]
            {
                result.ToString()
            });
        }
    }

    public void OnSend_R_ITEM_USE(int nItemUniqueID, int nUseCount, int opt1, int opt2)
    {
        Net.GProtocol.OnSend_R_ITEM_USE(nItemUniqueID, nUseCount, opt1, opt2);
    }

    private void OnRecv_A_ITEM_USE(PacketRead reader)
    {
        Net.ItemUseInfo itemUseInfo = null;
        Net.Result result = Net.GProtocol.OnRecv_A_ITEM_USE(reader, ref itemUseInfo);
        // Server values 0 and 3 are both handled as success. The inventory is refreshed only when
        // the reply carries valid use info, and the use is logged only when the item is in
        // ItemTBL.
        if (result.server == 0 || result.server == 3)
        {
            if (itemUseInfo != null && itemUseInfo.isValid)
            {
                ItemTBLData data = ItemTBL.GetData(itemUseInfo.useItemID);
                if (data != null)
                {
                    this.userBase.InitPrevExchange();
                    // Logs the use with the count used and the count left, both taken from the
                    // reply.
                    Log.LogSystem.OnSend_ItemUse_Log(data.itemEffectCategory, data.uID.ToString(), itemUseInfo.useCount, itemUseInfo.remainCount);
                }
                // Expects the Inventory sub-scene to be registered, as
                // MailBoxSceneManager.Initialize does.
                InventoryGroupScene inventoryGroupScene = (InventoryGroupScene)this.scene.sceneMgr.Find(MailBoxSubScene.Type.Inventory);
                inventoryGroupScene.RefreshInven();
            }
        }
        else if (result.server == 1)
        {
            // Value 1 shows a notice; 2, 5 and 6 offer to extend the player, equipment or staff
            // inventory; other values are logged.
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(981028), null, null, -1L, -1L, -1L, -1L);
        }
        else if (result.server == 2)
        {
            MessageBoxUI.Open(MsgType.OkCancel, Manage.App.CallBackMsg.OnExtendPlayerInven, NotiType.Question, null, Manage.Utility.GetString(981025), null, null, -1L, -1L, -1L, -1L);
        }
        else if (result.server == 5)
        {
            MessageBoxUI.Open(MsgType.OkCancel, Manage.App.CallBackMsg.OnExtendEquipInven, NotiType.Question, null, Manage.Utility.GetString(981065), null, null, -1L, -1L, -1L, -1L);
        }
        else if (result.server == 6)
        {
            MessageBoxUI.Open(MsgType.OkCancel, Manage.App.CallBackMsg.OnExtendStaffInven, NotiType.Question, null, Manage.Utility.GetString(981070), null, null, -1L, -1L, -1L, -1L);
        }
        else
        {
            Debug.LogErrorFormat("OnRecv_A_ITEM_USE Error : {0}", new object[]
            {
                result.ToString()
            });
        }
    }

    public void OnSend_R_ITEM_DELETE(int nItemUniqueID, int nDeleteCount)
    {
        Net.GProtocol.OnSend_R_ITEM_DELETE(nItemUniqueID, nDeleteCount);
    }

    private void OnRecv_A_ITEM_DELETE(PacketRead reader)
    {
        Net.ItemUseInfo iteminfo = null;
        Net.Result result = Net.GProtocol.OnRecv_A_ITEM_DELETE(reader, ref iteminfo);
        if (result.isOK)
        {
            // InitPrevExchange runs on any successful delete, before the item info is checked.
            this.userBase.InitPrevExchange();
            if (iteminfo != null && iteminfo.isValid)
            {
                // A missing table entry only skips the log; the inventory refresh and the dialog
                // still happen.
                ItemTBLData data = ItemTBL.GetData(iteminfo.useItemID);
                if (data != null)
                {
                    Log.LogSystem.OnSend_ItemDelete_Log((int)data.effectCategory, iteminfo.useItemID.ToString(), iteminfo.useCount);
                }
                InventoryGroupScene inventoryGroupScene = (InventoryGroupScene)this.scene.sceneMgr.Find(MailBoxSubScene.Type.Inventory);
                inventoryGroupScene.RefreshInven();
                // An item missing from ItemTBL is shown without its name.
                MessageItemBoxExUI.OpenDialog(MessageItemBoxExUI.TYPE.Item, iteminfo.useItemID, iteminfo.useCount, MsgType.Ok, null, NotiType.Notification, null, string.Format("{0} {1}", data != null ? Manage.Utility.GetString(data.itemName) : string.Empty, Manage.Utility.GetString(981019)), null, null);
            }
        }
        else
        {
            // Failures show an alert whose body is a formatted string holding the result text.
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(981022), Manage.Utility.GetStringFormat(981029, new object[]
            {
                result.ToString()
            }), null, null, -1L, -1L, -1L, -1L);
        }
    }

    /// <summary>
    /// Only a successful result is handled; a failed open shows and logs nothing.
    /// </summary>
    private void OnRecv_E_PIECEBOX_OPEN(PacketRead reader)
    {
        Net.ItemOpenInfo iteminfo = null;
        Net.Result result = Net.GProtocol.OnRecv_E_PIECEBOX_OPEN(reader, out iteminfo);
        if (result.isOK)
        {
            Log.LogStringUtility logStringUtility = new Log.LogStringUtility();
            // Collects the IDs of valid obtained items other than game money, cash and mileage
            // into a comma-separated log value under the PiecePlayerUID key.
            foreach (ItemUnitEx itemUnitEx in iteminfo.obtainItems.items)
            {
                if (itemUnitEx.isValid)
                {
                    if (itemUnitEx.itemData.effectCategory != ITEM_EFFECT_CATEGORY.GameMoney)
                    {
                        if (itemUnitEx.itemData.effectCategory != ITEM_EFFECT_CATEGORY.Cash)
                        {
                            if (itemUnitEx.itemData.effectCategory != ITEM_EFFECT_CATEGORY.Mileage)
                            {
                                logStringUtility.Add("PiecePlayerUID", itemUnitEx.itemID);
                            }
                        }
                    }
                }
            }
            this.userBase.InitPrevExchange();
            // Each remaining balance is applied through its Change call only when it is above
            // zero; a reported 0 leaves that balance untouched.
            if (0L < iteminfo.remainPoint)
            {
                this.userBase.Point_Change(iteminfo.remainPoint);
            }
            if (0L < iteminfo.remainCash)
            {
                this.userBase.Cash_Change(iteminfo.remainCash);
            }
            if (0L < iteminfo.remainMileage)
            {
                this.userBase.Mileage_Change(iteminfo.remainMileage);
            }
            // The open effect is started before the piece log is sent and the money display is
            // refreshed.
            EffectItemOpen.Open(iteminfo.openItemID, iteminfo.obtainItems);
            Log.LogSystem.OnSend_PlayerPiece_Get_Log(logStringUtility.ToString("PiecePlayerUID", Log.LogStringUtility.StringFormat.Comma), "3");
            MainTopUI.RefreshMyMoney();
        }
    }

    public void OnSend_R_TEAM_CHANGE(byte SelectTeamNo, int iteminvenuid)
    {
        Net.GProtocol.OnSend_R_TEAM_CHANGE(SelectTeamNo, iteminvenuid);
    }

    /// <summary>
    /// On success, the season manager is cleaned up and set to None, a message is shown and the
    /// main menu is loaded. The team number logged is whatever userBase holds when the log line
    /// runs, after the load call.
    /// </summary>
    public void OnRecv_A_TEAM_CHANGE(PacketRead reader)
    {
        int team_name_type = 0;
        Net.Result result = Net.GProtocol.OnRecv_A_TEAM_CHANGE(reader, out team_name_type);
        if (result.isOK)
        {
            Singleton<SeasonManager>.Inst.Cleanup();
            Singleton<SeasonManager>.Inst.OnStatus(SeasonStatus.None);
            MessageUI.Active(920075, 3f, true, false, null, true);
            AppScene.Load(SceneType.MainMenuScene, true);
            Log.LogSystem.OnSend_TeamChange_Log(this.userBase.TeamNo.ToString(), team_name_type);
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(920070), Manage.Utility.GetStringFormat(920074, new object[]
            {
                result.ToString()
            }), null, null, -1L, -1L, -1L, -1L);
        }
    }

    public void OnSend_R_ITEM_EXCHANGE_INFO()
    {
        Net.GProtocol.OnSend_R_ITEM_EXCHANGE_INFO();
    }

    /// <summary>
    /// Only success is handled, by calling Apply on the exchange sub-scene; failures are dropped.
    /// </summary>
    public void OnRecv_A_ITEM_EXCHANGE_INFO(PacketRead reader)
    {
        Result result = GProtocol.OnRecv_A_ITEM_EXCHANGE_INFO(reader);
        if (result.isOK)
        {
            ItemExchangeScene itemExchangeScene = (ItemExchangeScene)this.scene.sceneMgr.Find(MailBoxSubScene.Type.Exchange);
            itemExchangeScene.Apply();
        }
    }

    public void OnSend_R_ITEM_EXCHANGE(int exchangeUID, int count, int[] invenid)
    {
        Net.GProtocol.OnSend_R_ITEM_EXCHANGE(exchangeUID, count, invenid);
    }

    /// <summary>
    /// Failures branch on result.code, not result.server: codes 1 to 4 each show their own message,
    /// and any other code shows a shared one.
    /// </summary>
    public void OnRecv_A_ITEM_EXCHANGE(PacketRead reader)
    {
        ExchangeResultInfo lastresult;
        Result result = Net.GProtocol.OnRecv_A_ITEM_EXCHANGE(reader, out lastresult);
        if (result.isOK)
        {
            MainTopUI.RefreshMyMoney();
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Question, 0, 981047, 0, 0, -1L, -1L, -1L, -1L);

            // The exchange entry is looked up by the UID in the reply. If it is missing, the log
            // and the exchange sub-scene refresh are skipped, though the success message has
            // already opened.
            var data = Singleton<ItemExchangeManager>.Inst.Get(lastresult.nExchangeUID);
            if(data != null)
            {
                var max = data.ExchangeMax;
                // The current count is reported only when ExchangeMax is above zero: max 5 with 2
                // used logs 5 and 2, while max 0 logs 0 and 0.
                var curr = max > 0 ? data.CurrentCount : 0;
                // Reads three material slots, so nMatItemUID and nMatItemCount need at least three
                // entries. The reward is logged as UID-count text, such as 1200-3.
                Log.LogSystem.OnSend_ItemChange_Log(lastresult.nMatItemUID[0], lastresult.nMatItemUID[1], lastresult.nMatItemUID[2], 0, lastresult.nMatItemCount[0], lastresult.nMatItemCount[1], lastresult.nMatItemCount[2], 0, string.Format("{0}-{1}", lastresult.nRewardItemUID, lastresult.nExchangeCount), max, curr);

                ItemExchangeScene itemExchangeScene = (ItemExchangeScene)this.scene.sceneMgr.Find(MailBoxSubScene.Type.Exchange);
                itemExchangeScene.Refresh();
            }
        }
        else if (result.code == 1u)
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Question, 0, 981044, 0, 0, -1L, -1L, -1L, -1L);
        }
        else if (result.code == 2u)
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Question, 0, 981045, 0, 0, -1L, -1L, -1L, -1L);
        }
        else if (result.code == 3u)
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Question, 0, 981084, 0, 0, -1L, -1L, -1L, -1L);
        }
        else if (result.code == 4u)
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Question, 0, 981085, 0, 0, -1L, -1L, -1L, -1L);
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Question, 0, 981048, 0, 0, -1L, -1L, -1L, -1L);
        }
    }
}
