/*
 * Shows mail in six pooled MailListItem rows on an NGUI UIWrapContent that scrolls through
 * non-positive real indices, so realIndex -n shows maildatalist[n]. Refresh replaces the local
 * list, and Adjust appends incoming mail whose nMailUID is not yet held. When scrolling reaches
 * the last loaded row, listAction is invoked with the current count so that more mail can be
 * requested. Receiving goes through ReceiveAction, either one mail from a row's OnReceive or up to
 * five from OnRecive5. ReceiveMail and DeleteMail remove entries locally and redraw. Init must run
 * before Apply, which wires the callbacks into the six rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class MailGroupUI : UIBase
{
    public int totalMailCount { get; private set; }

    [SerializeField] private UILabel[] label;
    [SerializeField] private UILabel label_Empty;
    [SerializeField] private UIButton btn_AllRecive;

    [SerializeField] private GameObjectPool pool;

    [SerializeField] private UIWrapContent wrapcontent;
    [SerializeField] private UIScrollView scroll;

    private System.Action<int> listAction;
    private System.Action<List<MailData>> ReceiveAction;

    /// <summary>
    /// The six rows that are recycled by the wrap content, in the order Init created them.
    /// </summary>
    private List<MailListItem> maillistItem = new List<MailListItem>();


    /// <summary>
    /// Mail currently loaded on the client, kept free of duplicate nMailUID values by IsEqurlsData.
    /// </summary>
    private List<MailData> maildatalist = new List<MailData>();

    public override void Init()
    {
        base.Init();

        // Six rows are instantiated from the pool under the wrap content and start hidden until
        // Refresh has data for them.
        for (int i = 0; i < 6; i++)
        {
            maillistItem.Add(pool.AddChild(wrapcontent.gameObject).GetComponent<MailListItem>());
            maillistItem[i].gameObject.SetActive(false);
        }
    }

    public override bool Shuts()
    {
        return base.Shuts();
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void Start()
    {
        UIUtil.SetLabel(label[0], 981002, null);
        UIUtil.SetLabel(label[1], 981003, null);
        UIUtil.SetLabel(label_Empty, 981001, null);
    }

    public void Apply(System.Action<int> MailListAction, System.Action<List<MailData>> MailRecvAction,
        System.Action<int> MailDeleteAction)
    {
        listAction = MailListAction;
        ReceiveAction = MailRecvAction;

        // Each pooled row gets the same receive and delete callbacks, so a row's OnReceive and
        // OnDelete reach the caller directly.
        for (int i = 0; i < 6; i++)
        {
            maillistItem[i].RecvAction = MailRecvAction;
            maillistItem[i].DeleteAction = MailDeleteAction;
        }

        wrapcontent.onInitializeItem = InitailizeItem;
        wrapcontent.minIndex = 0;
    }

    public void Adjust(MailGroupScene.RecvMailDatas recvDatas)
    {
        totalMailCount = recvDatas.totalCount;
        // Only mail whose nMailUID is not already loaded is appended. Adjust does not redraw; the
        // rows pick up the new entries when the wrap content calls InitailizeItem.
        for (int i = 0; i < recvDatas.lstMail.Count; i++)
        {
            if (IsEqurlsData(recvDatas.lstMail[i]) == false)
            {
                maildatalist.Add(recvDatas.lstMail[i]);
            }
        }

        // Sets the scroll range to cover every loaded mail. For example, 10 mails give minIndex
        // -9, so real indices 0 to -9 map to entries 0 to 9.
        wrapcontent.minIndex = -(maildatalist.Count - 1);
    }

    private bool IsEqurlsData(MailData data)
    {
        if (data != null && maildatalist != null && 0 < maildatalist.Count)
        {
            foreach (MailData temp in maildatalist)
            {
                if (temp.nMailUID == data.nMailUID)
                    return true;
            }
        }

        return false;
    }

    public void Refresh(MailGroupScene.RecvMailDatas recvDatas)
    {
        // The list is emptied first, so the duplicate check only removes repeats within the
        // incoming batch.
        maildatalist.Clear();

        if (recvDatas != null && recvDatas.lstMail != null)
        {
            totalMailCount = recvDatas.totalCount;
            for (int i = 0; i < recvDatas.lstMail.Count; i++)
            {
                if (IsEqurlsData(recvDatas.lstMail[i]) == false)
                {
                    maildatalist.Add(recvDatas.lstMail[i]);
                }
            }

            Refresh();
        }
    }

    bool isEnabledAllRecv
    {
        get
        {
            // The receive-all button is enabled when at least one loaded mail has bNotice equal to
            // 0.
            for (int i = 0; i < maildatalist.Count; i++)
            {
                if (maildatalist[i].bNotice == 0)
                    return true;
            }

            return false;
        }
    }

    public void Refresh()
    {
        btn_AllRecive.isEnabled = isEnabledAllRecv;

        wrapcontent.minIndex = -(maildatalist.Count - 1);
        // Rows past the end of the list are hidden, and row i otherwise shows maildatalist[i].
        for (int i = 0; i < 6; i++)
        {
            if (maildatalist.Count <= i)
            {
                maillistItem[i].gameObject.SetActive(false);
            }
            else
            {
                maillistItem[i].gameObject.SetActive(true);
                if (maildatalist.Count > i)
                    maillistItem[i].Apply(maildatalist[i]);
            }
        }


        // Lays out the grid, returns the scroll view to its start, and then lets the wrap content
        // reassign its rows for that position.
        wrapcontent.GetComponent<UIGrid>().Reposition();
        scroll.ResetPosition();
        wrapcontent.SortBasedOnScrollMovement();

        label_Empty.gameObject.SetActive(maildatalist.Count == 0 ? true : false);
    }

    public void ReceiveMail(List<int> openMailUIDs, out List<MailData> openMailInfo)
    {
        openMailInfo = new List<MailData>();
        // For each requested UID, the first matching mail is moved into openMailInfo. UIDs that
        // are not loaded are skipped, and the output follows the order of openMailUIDs. The break
        // stops the inner loop right after the list has been modified.
        for (int i = 0; i < openMailUIDs.Count; i++)
        {
            for (int j = 0; j < maildatalist.Count; j++)
            {
                if (openMailUIDs[i] == maildatalist[j].nMailUID)
                {
                    openMailInfo.Add(maildatalist[j]);
                    maildatalist.Remove(maildatalist[j]);
                    break;
                }
            }
        }

        Refresh();
    }

    public void DeleteMail(int mailUID)
    {
        for (int i = 0; i < maildatalist.Count; i++)
        {
            if (mailUID == maildatalist[i].nMailUID)
            {
                // Before the entry is dropped, an Ok-only notice dialog shows what was attached.
                // Player and staff packs pass nItemCount as the player or staff id, together with
                // their condition values; every other item passes its UID and count. When there is
                // no item data, the mail is removed without a dialog.
                ItemTBLData data = Manage.Utility.GetItemData(maildatalist[i].nItemUID);
                if (data != null)
                {
                    switch ((ITEM_EFFECT_CATEGORY) data.itemEffectCategory)
                    {
                        case ITEM_EFFECT_CATEGORY.UserPack:
                        case ITEM_EFFECT_CATEGORY.UserPack2:
                            MessageItemBoxExUI.OpenDialog(MessageItemBoxExUI.TYPE.Player, maildatalist[i].nItemCount,
                                maildatalist[i].btConditionValue, maildatalist[i].btBreakValue, MsgType.Ok, null,
                                NotiType.Question,
                                string.Format("{0} {1}", Manage.Utility.GetString(981016),
                                    Manage.Utility.GetString(981017)), Manage.Utility.GetString(981019));
                            break;
                        case ITEM_EFFECT_CATEGORY.UserStaffPack:
                            MessageItemBoxExUI.OpenDialog(MessageItemBoxExUI.TYPE.Staff, maildatalist[i].nItemCount,
                                maildatalist[i].btConditionValue, MsgType.Ok, null, NotiType.Question,
                                string.Format("{0} {1}", Manage.Utility.GetString(981016),
                                    Manage.Utility.GetString(981017)), Manage.Utility.GetString(981019));
                            break;
                        default:
                            MessageItemBoxExUI.OpenDialog(MessageItemBoxExUI.TYPE.Item, maildatalist[i].nItemUID,
                                maildatalist[i].nItemCount, MsgType.Ok, null, NotiType.Question,
                                string.Format("{0} {1}", Manage.Utility.GetString(981016),
                                    Manage.Utility.GetString(981017)), Manage.Utility.GetString(981019));

                            break;
                    }
                }

                maildatalist.Remove(maildatalist[i]);

                Refresh();
                // The loop stops here because the list was just modified and the mail was found.
                break;
            }
        }
    }

    /// <summary>
    /// wrapIndex selects the pooled row to fill, and realIndex, which is zero or negative, selects
    /// the mail.
    /// </summary>
    public void InitailizeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (IsRefreshMailList(realIndex) == true)
        {
            // This can fire each time the last row is initialized, and it also fires at realIndex
            // 0 when the list is empty.
            listAction.Invoke(maildatalist.Count);
        }

        if (IsVilidMail(realIndex) == true)
        {
            maillistItem[wrapIndex].Apply(maildatalist[-realIndex]);
        }
    }

    private bool IsRefreshMailList(int realIndex)
    {
        int current = -realIndex;

        // True at or beyond the last loaded mail. For example, with 10 mails, realIndex -9 gives
        // current 9, and 9 + 1 >= 10.
        if (current + 1 >= maildatalist.Count)
            return true;

        return false;
    }

    private bool IsVilidMail(int realIndex)
    {
        int current = -realIndex;

        // Rejects positive real indices and indices past the loaded list, so
        // maildatalist[-realIndex] stays in range.
        if (current >= 0 && current < maildatalist.Count)
            return true;
        return false;
    }

    public void OnRecive5()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // With nothing loaded, a notification is shown and no request is made.
        if (maildatalist.Count == 0)
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(981023));
            return;
        }

        List<MailData> lstMaildatas = new List<MailData>();

        // Collects up to five mails, skipping any whose item is missing from ItemTBL or whose item
        // is in the Notice category. ReceiveAction is invoked even if nothing qualifies.
        for (int i = 0; i < maildatalist.Count; i++)
        {
            var itemData = ItemTBL.GetData(maildatalist[i].nItemUID);
            if (itemData != null && itemData.effectCategory != ITEM_EFFECT_CATEGORY.Notice)
            {
                lstMaildatas.Add(maildatalist[i]);
                if (lstMaildatas.Count >= 5)
                    break;
            }
        }

        ReceiveAction.Invoke(lstMaildatas);
    }
}



public class MailListItem : UIDragScrollView
{
    [SerializeField] private Unit.ItemUnitUI itemUI;
    [SerializeField] private UILabel[] label;
    [SerializeField] private UITexture texture_Player;

    [SerializeField] private GameObject go_Time;
    [SerializeField] private GameObject go_Delete;
    
    /// <summary>
    /// Set by Apply and used later by OnReceive and OnDelete to identify this row's mail.
    /// </summary>
    MailData maildata;
    public System.Action<List<MailData>> RecvAction;
    public System.Action<int> DeleteAction;

    public void Awake()
    {
        UIUtil.SetLabel(label[3], 981008, null);
    }

    public bool Apply(MailData _maildata)
    {
        // maildata is stored before the item lookup, so OnReceive and OnDelete act on this mail
        // even when Apply returns false.
        maildata = _maildata;
        var data = ItemTBL.GetData(_maildata.nItemUID);
        if (data == null)
        {
            Debug.LogError("Find Error mailItem : " + _maildata.nItemUID);
            return false;
        }

        // Rows are reused, so the time and delete objects and label[3] are reset here after the
        // Notice branch may have hidden or changed them.
        UIUtil.SetActive(go_Time, true);
        UIUtil.SetActive(go_Delete, true);
        UIUtil.SetLabel(label[3], 981008, null);

        UIUtil.SetLabel(label[0], CommonMailTypeTBL.GetMailTypeName(maildata.nMailType), CustomColor.Color_12);
        switch ((ITEM_EFFECT_CATEGORY) data.itemEffectCategory)
        {
            case ITEM_EFFECT_CATEGORY.UserPack2:
            case ITEM_EFFECT_CATEGORY.UserPack:
                // For player packs, nItemCount holds the PlayerTBL id, not a quantity; the staff
                // branch uses it the same way with StaffTBL.
                var tempPlayerData = PlayerTBL.GetData(maildata.nItemCount);
                if (tempPlayerData == null)
                {
                    Debug.LogError("Find Error PlayerUID : " + maildata.nItemCount);
                    return false;
                }

                UIUtil.SetLabel(label[1],
                    MessageItemBoxUI.GetPlayerDisplayInfo(tempPlayerData, maildata.btConditionValue,
                        maildata.btBreakValue), CustomColor.Color_04);
                break;
            case ITEM_EFFECT_CATEGORY.UserStaffPack:
                var tempStaffData = StaffTBL.GetData(maildata.nItemCount);
                if (tempStaffData == null)
                {
                    Debug.LogError("Find Error StaffUID : " + maildata.nItemCount);
                    return false;
                }

                UIUtil.SetLabel(label[1],
                    MessageItemBoxUI.GetStaffDisplayInfo(tempStaffData, maildata.btConditionValue),
                    CustomColor.Color_04);
                break;
            case ITEM_EFFECT_CATEGORY.Notice:
                {
                    // Notice mail replaces the mail-type title set above with the item's name and
                    // description, and hides the time and delete controls.
                    UIUtil.SetLabel(label[0], data.itemName, CustomColor.Color_07);
                    UIUtil.SetLabel(label[1], data.itemDesc, CustomColor.Color_11);
                    UIUtil.SetLabel(label[3], 991060, null);

                    UIUtil.SetActive(go_Time, false);
                    UIUtil.SetActive(go_Delete, false);
                }
                break;
            default:
                // Items with itemProperty above 1 show the count through format 900427; the others
                // append "x" and the count to the name, as in "<name>x3".
                if (data.itemProperty > 1)
                {
                    UIUtil.SetLabel(label[1],
                        Manage.Utility.GetString(data.itemName) + " " +
                        Manage.Utility.GetStringFormat(900427, maildata.nItemCount),
                        CustomColor.Color_04);
                }
                else
                    UIUtil.SetLabel(label[1],
                        Manage.Utility.GetString(data.itemName) + "x" + maildata.nItemCount.ToString(),
                        CustomColor.Color_04);

                break;
        }

        // Below zero uses string 981006. From 24 hours up, days and remaining hours go into
        // 912006; for example, 50 becomes 2 and 2. From 13 to 23 hours uses fixed string 981005,
        // and 0 to 12 passes the hours through 912007 into 981004.
        if (maildata.wRemainHour < 0)
            UIUtil.SetLabel(label[2], 981006, null);
        else if (maildata.wRemainHour >= 24)
            UIUtil.SetLabel(label[2],
                Manage.Utility.GetStringFormat(912006,
                    (int) (maildata.wRemainHour / 24f),
                    maildata.wRemainHour % 24), null);
        else if (maildata.wRemainHour > 12 &&
                 maildata.wRemainHour < 24)
            UIUtil.SetLabel(label[2], 981005, null);
        else
            UIUtil.SetLabel(label[2],
                Manage.Utility.GetStringFormat(981004,
                    Manage.Utility.GetStringFormat(912007, maildata.wRemainHour)), null);

        Apply_Icon(data);

        return true;
    }

    void Apply_Icon(ItemTBLData data)
    {
        // Player and staff packs show a category default image on texture_Player in place of the
        // item icon.
        if (data.itemEffectCategory == (int) ITEM_EFFECT_CATEGORY.UserPack)
        {
            UIUtil.SetActive(itemUI, false);
            UIUtil.SetActive(texture_Player, true);
            UIUtil.SetTexture(texture_Player,
                Manage.Utility.GetItemIcon(
                    MessageItemBoxUI.GetDefaultIconImage(ITEM_EFFECT_CATEGORY.UserPack)), false);
        }
        else if (data.itemEffectCategory == (int) ITEM_EFFECT_CATEGORY.UserStaffPack)
        {
            UIUtil.SetActive(itemUI, false);
            UIUtil.SetActive(texture_Player, true);
            UIUtil.SetTexture(texture_Player,
                Manage.Utility.GetItemIcon(
                    MessageItemBoxUI.GetDefaultIconImage(ITEM_EFFECT_CATEGORY.UserStaffPack)), false);
        }
        else if (data.itemEffectCategory == 113)
        {
            // Category 113 shows the item icon without the tooltip that the last branch adds.
            UIUtil.SetActive(itemUI, true);
            UIUtil.SetActive(texture_Player, false);
            itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64));
            itemUI.Apply(new ItemUnit(data.uID), false);
        }
        else if (null != itemUI)
        {
            UIUtil.SetActive(itemUI, true);
            UIUtil.SetActive(texture_Player, false);
            itemUI.SetToolTip(Singleton<ItemToolTip>.Inst, false);
            itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64));
            itemUI.Apply(new ItemUnit(data.uID), false);
        }
    }

    public void OnReceive()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        // A single mail is wrapped in a list so it uses the same callback as receiving in bulk.
        List<MailData> lstMaildatas = new List<MailData>();
        lstMaildatas.Add(maildata);

        RecvAction.Invoke(lstMaildatas);
    }

    public void OnDelete()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        var Itemdata = Manage.Utility.GetItemData(maildata.nItemUID);
        // Without item data no confirmation is shown, so the mail cannot be deleted from this row.
        if (Itemdata == null)
            return;
        string itemname = string.Format("{0} {1}", Manage.Utility.GetString(981016), Manage.Utility.GetString(981017));
        switch ((ITEM_EFFECT_CATEGORY) Itemdata.itemEffectCategory)
        {
            case ITEM_EFFECT_CATEGORY.UserPack:
            case ITEM_EFFECT_CATEGORY.UserPack2:
                // The arguments depend on the category the same way as in MailGroupUI.DeleteMail,
                // but this dialog is OkCancel and routes the answer to OnClick_MailDeleteOk.
                MessageItemBoxExUI.OpenDialog(MessageItemBoxExUI.TYPE.Player, maildata.nItemCount,
                    maildata.btConditionValue, maildata.btBreakValue, MsgType.OkCancel, OnClick_MailDeleteOk,
                    NotiType.Question, itemname, Manage.Utility.GetString(981021));
                break;
            case ITEM_EFFECT_CATEGORY.UserStaffPack:
                MessageItemBoxExUI.OpenDialog(MessageItemBoxExUI.TYPE.Staff, maildata.nItemCount,
                    maildata.btConditionValue, MsgType.OkCancel, OnClick_MailDeleteOk, NotiType.Question, itemname,
                    Manage.Utility.GetString(981021));
                break;
            default:
                MessageItemBoxExUI.OpenDialog(MessageItemBoxExUI.TYPE.Item, maildata.nItemUID, maildata.nItemCount,
                    MsgType.OkCancel, OnClick_MailDeleteOk, NotiType.Question, itemname,
                    Manage.Utility.GetString(981021));
                break;
        }
    }

    public void OnClick_MailDeleteOk(MsgID id)
    {
        switch (id)
        {
            case MsgID.Ok:
                // Only Ok passes the mail UID on to DeleteAction; Cancel and any other id do
                // nothing.
                DeleteAction.Invoke(maildata.nMailUID);
                break;
            case MsgID.Cancel:
                break;
        }
    }
}
