/*
 * Runs the mail tab: it keeps a local copy of loaded mail, requests pages from the server, and
 * mirrors each server reply in the mail UI and tab titles. Enter resets the copy and requests the
 * first page; RecvMailList appends each page, while ReceiveMail and RecvDeleteMail lower the total
 * and drop entries by mail id. The UI triggers list, claim and delete requests through the three
 * methods handed to it in Enter.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Unit;


public class MailGroupScene : MailBoxSubScene
{
    /// <summary>
    /// Holds the server's total mail count and the mails loaded so far, keeping at most one entry
    /// per nMailUID.
    /// </summary>
    public class RecvMailDatas
    {
        public int totalCount { get; private set; }
        public List<MailData> lstMail { get; private set; }
        public int lstCount { get { return lstMail != null ? lstMail.Count : 0; } }

        public RecvMailDatas() { }

        /// <summary>
        /// Keeps the list object and only empties it, so one instance serves every Enter.
        /// </summary>
        public void Reset()
        {
            totalCount = 0;
            if (lstMail != null)
                lstMail.Clear();
        }

        public void SetTotalCount(int count)
        {
            totalCount = count;
        }

        public void AddData(List<MailData> lstData)
        {
            if (lstData != null && 0 < lstData.Count)
            {
                foreach (var data in lstData)
                {
                    AddData(data);
                }
            }
        }

        /// <summary>
        /// The list is created on first add, and a mail whose id is already present is skipped, so
        /// overlapping pages do not duplicate rows.
        /// </summary>
        public void AddData(MailData data)
        {
            if (lstMail == null)
                lstMail = new List<MailData>();

            if (lstMail != null && !IsEqurlsData(data))
            {
                lstMail.Add(data);
            }
        }

        public void RemoveData(int uID)
        {
            foreach (var mail in lstMail)
            {
                if (uID == mail.nMailUID)
                {
                    // Leaving the loop right after Remove avoids continuing a foreach over a list
                    // that just changed; only the first match is removed.
                    lstMail.Remove(mail);
                    break;
                }
            }
        }

        public void RemoveData(List<int> removeUIDs)
        {
            if (removeUIDs != null && 0 < removeUIDs.Count)
            {
                foreach (var id in removeUIDs)
                {
                    RemoveData(id);
                }
            }
        }

        private bool IsEqurlsData(MailData data)
        {
            if (data != null && lstMail != null && 0 < lstCount)
            {
                foreach (var mail in lstMail)
                {
                    if (mail.nMailUID == data.nMailUID)
                        return true;
                }
            }
            return false;
        }
    }
    public RecvMailDatas                     recvMailData { get; private set; }
    public int                              totalCount  { get { return (recvMailData != null ? recvMailData.totalCount : 0 ); } }
    public int                              recvCount   { get { return (recvMailData != null ? recvMailData.lstCount : 0 ); } }

    /// <summary>
    /// Page size used both for the page number sent and for choosing between Adjust and Refresh.
    /// </summary>
    public static int                       MAIL_PAGE_COUNT = 50;

    #region Enter/Exit
    private MailGroupUI                      MailSceneUI;

    static System.Comparison<MailData>                           nl;

    public MailGroupScene(MailBoxScene root)
        : base(root, Type.Mail)
    {
    }

    public override void Enter()
    {
        base.Enter();
        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(981000));

        // Open Mail GroupUI
        MailSceneUI  = sceneUI.ActiveMailUI();
        if (null != MailSceneUI)
        {
            MailSceneUI.Apply(SendMailList, SendMailRecv, SendMailDelete);
        }

        Manage.Utility.CheckNoticeMark_Mail(0);

        // Created once and reused on later entries; Reset sets the total to 0, so the call below
        // always sends a request.
        if(recvMailData == null)
            recvMailData = new RecvMailDatas();

        recvMailData.Reset();
        // GroupScene Refresh,
        SendMailList(-1);
    }

    #region Mail Api 
    /// <summary>
    /// The argument is only compared with the total; the page sent comes from loaded mail. On Enter
    /// the total is 0 and -1 is passed, so page 0/50+1 = 1 is requested; with 50 loaded and 120 in
    /// total, page 2.
    /// </summary>
    public void SendMailList(int ncount)
    {
        if(totalCount > ncount)
        {
            ncount = recvCount / MAIL_PAGE_COUNT + 1;
            sceneProtocol.OnSend_R_MAIL_LIST((byte)ncount);
        }
    }

    public void RecvMailList(int totalCnt, List<MailData> lstData)
    {
        if (recvMailData != null)
        {
            recvMailData.SetTotalCount(totalCnt);
            // Only the first page is sorted with CompareByNotice, in place on the caller's list;
            // later pages are appended in received order.
            if (recvMailData.lstCount == 0)
                lstData.Sort(MailData.CompareByNotice);

            recvMailData.AddData(lstData);

            // Up to 50 loaded mails the UI is refreshed; beyond that it is adjusted, as when a
            // second page brings the count to 100.
            if(MAIL_PAGE_COUNT < recvCount)
                MailSceneUI.Adjust(recvMailData);
            else
                MailSceneUI.Refresh(recvMailData);

            sceneUI.SetTapTitle(MailBoxSceneUI.TapCategory.Mail, recvMailData.totalCount);
        }
    }

    public void SendMailRecv(List<MailData> maillist)
    {
        sceneProtocol.OnSend_MAIL_RECV(maillist);
    }

    public void ReceiveMail(List<int> openMailUIDs, out List<MailData> openMailInfo)
    {
        // The total drops by the number of claimed ids; the UI returns details of the opened mail
        // through the out list, and the inventory tab count is redrawn too.
        recvMailData.SetTotalCount(totalCount - openMailUIDs.Count);
        recvMailData.RemoveData(openMailUIDs);

        MailSceneUI.ReceiveMail(openMailUIDs, out openMailInfo);
        sceneUI.SetTapTitle(MailBoxSceneUI.TapCategory.Mail, recvMailData.totalCount);
        sceneUI.SetTapTitle(MailBoxSceneUI.TapCategory.Inven, Item.Utility.GetInvenItemCount());
    }

    public void SendMailDelete(int nMailUID)
    {
        sceneProtocol.OnSend_MAIL_DELETE(nMailUID);
    }

    public void RecvDeleteMail(int nMailUID)
    {
        // One deletion lowers the total by one before the entry is dropped locally and in the UI.
        recvMailData.SetTotalCount(totalCount - 1);
        recvMailData.RemoveData(nMailUID);

        MailSceneUI.DeleteMail(nMailUID);
        sceneUI.SetTapTitle(MailBoxSceneUI.TapCategory.Mail, recvMailData.totalCount);
    }
    #endregion

    public override void Exit()
    {
        sceneUI.InActiveMailUI();
        MailSceneUI                             = null;
        base.Exit();
    }
    #endregion
}
