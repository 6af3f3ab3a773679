/*
 * Dialog of per-category push switches, edited on pushFlag, a working bit set loaded from
 * GameSetting.IsPushGame. Apply fills eight rows in a fixed order with ALL first and subscribes to
 * their clicks. Each click sets that type's bit, then either spreads ALL to every row or
 * recomputes ALL from the other rows. OK copies the bits into OptionCommonUI.gamePushFlag and
 * calls onClickOK before closing, and closing by any route clears pushFlag. Open activates the UI,
 * stores the callback and calls Apply.
 */
using System.Collections.Generic;
using UnityEngine;

using Manage;

public class OptionPushBoxUI : UIBase
{
    public System.Action onClickOK;

    /// <summary>
    /// Bit indices are PushType values. Apply reloads this from GameSetting.IsPushGame, so edits
    /// not confirmed with OK are gone on the next open.
    /// </summary>
    public Bit32Flag pushFlag = new Bit32Flag(GameSetting.IsPushGame);
    /// <summary>
    /// Apply and RefreshPushState use fixed positions: index 0 must be the ALL row, and at least
    /// eight rows are needed.
    /// </summary>
    public List<OptionPushBoxItemUI> lstOptionItem = new List<OptionPushBoxItemUI>();

    [SerializeField]
    UILabel lable_OK;
    [SerializeField]
    SmallBoxBaseFrameUI baseFrameUI;

    #region Property
    /// <summary>
    /// Each of these properties reads one bit of pushFlag for its PushType.
    /// </summary>
    bool isAllKey
    {
        get
        {
            return pushFlag.IsActive((int)PushType.ALL);
        }
    }

    bool isShopKey
    {
        get
        {
            return pushFlag.IsActive((int)PushType.SHOP);
        }
    }

    bool isTrainingKey
    {
        get
        {
            return pushFlag.IsActive((int)PushType.TRAINING);
        }
    }

    bool isAuctionKey
    {
        get
        {
            return pushFlag.IsActive((int)PushType.AUCTION);
        }
    }

    bool isTurnVersusKey
    {
        get
        {
            return pushFlag.IsActive((int)PushType.TURNVERSUS);
        }
    }

    bool isLuckyBallKey
    {
        get
        {
            return pushFlag.IsActive((int)PushType.LUCKYBALL);
        }
    }

    bool isOccupy
    {
        get
        {
            return pushFlag.IsActive((int)PushType.OCCUPY);
        }
    }

    bool isDraft
    {
        get
        {
            return pushFlag.IsActive((int)PushType.DRAFT);
        }
    }
    #endregion

    #region Function
    public override void Init()
    {
        base.Init();
    }

    /// <summary>
    /// Closing through the frame also goes through OnClose, which plays the cancel sound and clears
    /// the working flag.
    /// </summary>
    public override bool Shuts()
    {
        base.Shuts();

        OnClose();

        return true;
    }

    public void Apply()
    {
        pushFlag = new Bit32Flag(GameSetting.IsPushGame);

        if(null == lstOptionItem)
        {
            return;
        }

        baseFrameUI.SetTitleString(991079);
        UIUtil.SetLabel(lable_OK, 900081);

        lstOptionItem[0].Apply(PushType.ALL, isAllKey, 992012, 992017); 
        lstOptionItem[1].Apply(PushType.SHOP, isShopKey, 992013, 992018);
        lstOptionItem[2].Apply(PushType.TRAINING, isTrainingKey, 992014, 992019);
        lstOptionItem[3].Apply(PushType.AUCTION, isAuctionKey, 992015, 992020);
        lstOptionItem[4].Apply(PushType.TURNVERSUS, isTurnVersusKey, 992016, 992021);
        lstOptionItem[5].Apply(PushType.LUCKYBALL, isLuckyBallKey, 992023, 992024);
        lstOptionItem[6].Apply(PushType.OCCUPY, isOccupy, 992025, 992026);
        lstOptionItem[7].Apply(PushType.DRAFT, isDraft, 992027, 992028);

        // A stored ALL bit sets every row's bit and shows every row on, even types whose own bit
        // was off.
        if(isAllKey)
        {
            RefreshAllPushState(true);
        }

        // A null row ends Apply, so it and any later rows get no click handler.
        foreach(OptionPushBoxItemUI uiItem in lstOptionItem)
        {
            if(null == uiItem)
            {
                return;
            }

            uiItem.onClickToggle = OnClickToggle;
        }
    }
    #endregion

    #region EventHandler
    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        pushFlag.Clear();
        SetActive(false);
    }

    /// <summary>
    /// The bits are copied out before OnClose clears pushFlag; this is the only path that passes
    /// the edits on.
    /// </summary>
    public void OnClickOK()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        OptionCommonUI.gamePushFlag.value = pushFlag.value;

        if (null != onClickOK)
        {
            onClickOK();
        }

        OnClose();
    }

    /// <summary>
    /// The bit is changed before Refresh, so the reconciliation sees the new state.
    /// </summary>
    public void OnClickToggle(int type, bool isActive)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        SetPushOption((PushType)type, isActive);
        Refresh((PushType)type);
    }

    void SetPushOption(PushType type, bool isActive)
    {
        if (isActive)
        {
            pushFlag.Active((int)type);
        }
        else
        {
            pushFlag.Remove((int)type);
        }
    }

    /// <summary>
    /// Toggling ALL sets or clears every row; toggling any other row recomputes ALL from the rows.
    /// </summary>
    void Refresh(PushType type)
    {
        if (type == PushType.ALL)
        {
            RefreshAllPushState(isAllKey);
        }
        else
        {
            RefreshPushState();
        }
    }

    /// <summary>
    /// Sets or clears the bit for each row's type, ALL included, and updates each row's toggle. A
    /// null row stops the pass.
    /// </summary>
    void RefreshAllPushState(bool isActive)
    {
        foreach (OptionPushBoxItemUI uiItem in lstOptionItem)
        {
            if (null == uiItem)
            {
                return;
            }

            if (isActive)
            {
                pushFlag.Active((int)uiItem.pushType);
            }
            else
            {
                pushFlag.Remove((int)uiItem.pushType);
            }

            uiItem.Refresh(isActive);
        }
    }

    /// <summary>
    /// Reads the rows' toggle states, not pushFlag. ALL turns off at the first non-ALL row found
    /// off and turns on only if none is off. For example, turning SHOP off clears ALL and unchecks
    /// row 0.
    /// </summary>
    void RefreshPushState()
    {
        foreach (OptionPushBoxItemUI uiItem in lstOptionItem)
        {
            if (null == uiItem)
            {
                return;
            }

            if ((int)uiItem.pushType != (int)PushType.ALL && uiItem.isStateActive == false)
            {
                pushFlag.Remove((int)PushType.ALL);
                lstOptionItem[0].Refresh(false);
                return;
            }
        }

        pushFlag.Active((int)PushType.ALL);
        lstOptionItem[0].Refresh(true);
    }
    #endregion

    #region static Method
    /// <summary>
    /// If activation returns null, no callback is stored and null is returned.
    /// </summary>
    public static OptionPushBoxUI Open(System.Action onClickOK)
    {
        OptionPushBoxUI ui = MainUI.ActiveUI<OptionPushBoxUI>(UI.OptionPushBoxUI, new UIResc("Option/OptionPushBoxUI"));
        if (null != ui)
        {
            ui.onClickOK = onClickOK;
            ui.Apply();
        }

        return ui;
    }
    #endregion
}
