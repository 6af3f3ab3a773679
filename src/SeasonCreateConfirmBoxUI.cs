/*
 * Shows a confirmation popup before a season is created. Open loads or reuses the box, fills in
 * the difficulty name, game count and reward panel from the chosen create info, and stores a
 * one-shot callback. The two buttons, OnBreak and a parent's once-per-second tick drive it from
 * there. A button press hides the box and hands Ok or Cancel to the callback; for event seasons
 * the callback first waits on a currency check that uses the pay type and amount. Closing through
 * Shuts hides the box without reporting any message.
 */
using UnityEngine;
using Manage;

public class SeasonCreateConfirmBoxUI : UIBase
{
    [SerializeField] UILabel label_Title = null;
    [SerializeField] UILabel label_LevelTitle = null;
    [SerializeField] UILabel label_LevelName = null;
    [SerializeField] UILabel label_GameCountTitle = null;
    [SerializeField] UILabel label_GameCountValue = null;
    [SerializeField] UILabel label_Desc = null;
    [SerializeField] GameObject go_1stBtn = null;
    [SerializeField] GameObject go_2ndBtn = null;
    [SerializeField] SeasonRewardInfoUI uiRewardInfo = null;


    //create
    Season.CreateBaseInfo createInfo = null;

    /// <summary>
    /// Apply fills the box before the callback is stored. Each Open replaces the callback, so only
    /// the caller of the latest Open is told the result.
    /// </summary>
    public static SeasonCreateConfirmBoxUI Open(Season.CreateBaseInfo info, dgMsgInvoke onMsg)
    {
        SeasonCreateConfirmBoxUI ui = MainUI.ActiveUI<SeasonCreateConfirmBoxUI>(UI.SeasonCreateConfirmBoxUI, new UIResc("Season/SeasonCreateConfirmBoxUI"));
        if (ui != null)
        {
            ui.Apply(info);
            ui.onMessage = onMsg;
        }
        ui.SetActive(true);
        return ui;
    }

    public static void Close()
    {
        MainUI.InactiveUI<SeasonCreateConfirmBoxUI>(UI.SeasonCreateConfirmBoxUI);
    }

    dgMsgInvoke onMessage { get; set; }

    #region Basic Function
    public override void Init()
    {
        base.Init();
        onMessage = null;
        if(uiRewardInfo != null)
        {
            uiRewardInfo.Init();
        }

        SetDefaultUI();
        SetButtonText();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Closing this way plays the cancel sound and hides the box without going through OnMessage,
    /// so the stored callback receives no message.
    /// </summary>
    public override bool Shuts()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel); 
        OnClose();
        return true;
    }

    public void OnClose()
    {
        SetActive(false);
    }

    public void OnClick1stBtn()
    {
        AppSound.PlayUISound(UIEffectSound.Ok); 
        OnMessage(MsgID.Ok);
    }

    public void OnClick2ndBtn()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel); 
        OnMessage(MsgID.Cancel);
    }

    /// <summary>
    /// Called each second by the scene UI while this box is registered there, so the reward panel's
    /// event countdown keeps refreshing while the box is open.
    /// </summary>
    public void UpdateOneSecond()
    {
        if(uiRewardInfo != null)
        {
            uiRewardInfo.SetDateGroup();
        }
    }

    /// <summary>
    /// Sends Ok if the first button is visible and Cancel if the second is. OnMessage clears the
    /// callback before invoking it, so at most one of these messages reaches the caller.
    /// </summary>
    public void OnBreak()
    {
        if (go_1stBtn != null)
        {
            if (go_1stBtn.activeSelf == true)
            {
                OnMessage(MsgID.Ok);
            }
        }

        if (go_2ndBtn != null)
        {
            if (go_2ndBtn.activeSelf == true)
            {
                OnMessage(MsgID.Cancel);
            }
        }
    }

    /// <summary>
    /// The box is hidden first, so it closes even when the currency check fails. For event seasons,
    /// the create info is cast to CreateEventInfo and OpenMoveShopMessageBox decides from its pay
    /// type and amount; when that returns false, the callback is kept and not called. The callback
    /// is copied and cleared before Invoke, so it runs at most once, and a callback that reopens
    /// the box can install a new one without it being wiped.
    /// </summary>
    void OnMessage(MsgID msgID)
    {
        SetActive(false);

        if (createInfo.isEventSeason == true)
        {
            Season.CreateEventInfo info = createInfo as Season.CreateEventInfo;

            if (!Manage.App.Utility.OpenMoveShopMessageBox((E_GAME_MONEY)info.payType, info.payAmount))
            {
                return;
            }
        }

        if (onMessage != null)
        {
            dgMsgInvoke onceOnMessage = onMessage;
            onMessage = null;
            onceOnMessage.Invoke(msgID);
        }
    }

    #endregion


    void SetDefaultUI()
    {
        UIUtil.SetLabel(label_Title, 911007);
        UIUtil.SetLabel(label_LevelTitle, 911008);
        UIUtil.SetLabel(label_GameCountTitle, 911009);
        UIUtil.SetLabel(label_Desc, 911004);
    }

    /// <summary>
    /// Empty arguments fall back to the default string IDs, and a button that is hidden at call
    /// time keeps its current label. The first button's label is found as any child UILabel; the
    /// second's is found only as a child named Label.
    /// </summary>
    void SetButtonText(string btn1Text = "", string btn2Text = "")
    {
        // 1st button
        if (go_1stBtn != null && go_1stBtn.activeSelf)
        {
            UILabel lbl = go_1stBtn.transform.FindChildInComponent<UILabel>();

            if (string.IsNullOrEmpty(btn1Text))
                btn1Text = Utility.GetString(900081);

            if (lbl != null && !string.IsNullOrEmpty(btn1Text))
            {
                lbl.text = btn1Text;
            }
        }

        // 2nd button
        if (go_2ndBtn != null && go_2ndBtn.activeSelf)
        {
            UILabel lbl = go_2ndBtn.transform.FindChildComponentByName<UILabel>("Label");

            if (string.IsNullOrEmpty(btn2Text))
                btn2Text = Utility.GetString(900082);

            if (lbl != null && !string.IsNullOrEmpty(btn2Text))
            {
                lbl.text = btn2Text;
            }            
        }        
    }

    /// <summary>
    /// createInfo is replaced only when a difficulty row exists for i.difficult; otherwise both
    /// labels are set to empty strings. The reward panel is filled from i in either case.
    /// </summary>
    void Apply(Season.CreateBaseInfo i)
    {
        string name = string.Empty;
        string count = string.Empty;

        SeasonSettingDifficult tblData = Season.Utility.GetSeasonDifficultData(i.difficult);
        if (tblData != null)
        {
            createInfo = i;
            name = Utility.GetString(tblData.nameStringID);            
            count = Utility.GetString(tblData.gameCountStringID);
        }

        UIUtil.SetLabel(label_LevelName, name);
        UIUtil.SetLabel(label_GameCountValue, count);

        if (uiRewardInfo != null)
            uiRewardInfo.Apply(i);
    }
}
