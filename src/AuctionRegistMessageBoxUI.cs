/*
 * Runs a two-button confirmation popup tied to a trade number. Open activates it, sets the message
 * and both button labels from string IDs, and stores tradeNo and the two callbacks. Ok and Cancel
 * each close the popup and then pass tradeNo to their own callback. The close button and Shuts
 * only close, so neither callback runs.
 */
using UnityEngine;

using System;

public class AuctionRegistMessageBoxUI : UIBase
{
    [SerializeField]
    private UILabel label_Message;
    [SerializeField]
    private UILabel label_Ok;
    [SerializeField]
    private UILabel label_Cancel;

    #region Property
    public Action<MsgID> onClickSelect { get; set; }
    /// <summary>
    /// Set only by Open, after Apply.
    /// </summary>
    public long tradeNo { get; private set; }
    #endregion

    #region Event
    public Action<long> onClickOK;
    public Action<long> onClickCancel;
    #endregion

    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        Close();
        return true;
    }

    public void Apply(int messageID, int okID, int cancelID)
    {
        SetMessage(messageID);
        SetButtonDesc(okID, cancelID);
    }

    void SetMessage(int stringID)
    {
        UIUtil.SetLabel(label_Message, stringID);
    }

    void SetButtonDesc(int stringID_1, int stringID_2)
    {
        UIUtil.SetLabel(label_Ok, stringID_1);
        UIUtil.SetLabel(label_Cancel, stringID_2);
    }

    public void OnClickOk()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        // Closes first, so the popup is already inactive when the callback runs.
        Close();

        if (onClickOK != null)
        {
            onClickOK(tradeNo);
        }
    }

    public void OnClickCancel()
    {
        // Cancel plays the Ok sound, because it is a chosen answer rather than a dismissal.
        AppSound.PlayUISound(UIEffectSound.Ok);
        Close();

        if (onClickCancel != null)
        {
            onClickCancel(tradeNo);
        }
    }

    public void OnClickClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        Close();
    }

    public static AuctionRegistMessageBoxUI Open(int messageID, int okID, int cancelID, long tradeNo, Action<long> onClickOK, Action<long> onClickCancel)
    {
        AuctionRegistMessageBoxUI ui = MainUI.ActiveUI<AuctionRegistMessageBoxUI>(UI.AuctionRegistMessageBoxUI, new UIResc("PlayerRecruit/AuctionRegistMessageBoxUI"));

        if (null != ui)
        {
            ui.Apply(messageID, okID, cancelID);

            ui.tradeNo = tradeNo;
            ui.onClickOK = onClickOK;
            ui.onClickCancel = onClickCancel;
        }

        return ui;
    }

    public static void Close()
    {
        // Static, so the popup can be closed without an instance.
        MainUI.InactiveUI<AuctionRegistMessageBoxUI>(UI.AuctionRegistMessageBoxUI);
    }
}
