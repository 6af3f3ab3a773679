/*
 * Shows a modal box for one exchange entry where the player picks how many times to exchange, then
 * passes that count back through a callback. Open applies the data, which reads owned material
 * stacks, derives the largest affordable count and picks a starting count. Every later change goes
 * through CalcExchangeItemInfo, which clamps the count, redraws material labels and cost, then
 * updates the Max and Min buttons. Held Plus and Minus buttons repeat through Update. The box also
 * writes each material's inventory id into the shared ItemExchangeData, which the exchange request
 * later sends.
 */
using System;

using UnityEngine;

using Unit;

public class ItemExchangeBoxUI : UIBase
{
    #region Value
    /// <summary>
    /// Called with the entry and the selected count when the exchange button is pressed; Open sets
    /// it after Apply.
    /// </summary>
    public Action<ItemExchangeData, int> onExchangeAction;
    #endregion

    #region UI
    [SerializeField]
    private StringUIs stringUIs;

    [SerializeField]
    private ItemUnitUI[] uiSrcItem;
    [SerializeField]
    private UILabel[] label_SrcItemCount;
    [SerializeField]
    private UIProgressBar[] progress_SrcItemCount;
    [SerializeField]
    private UIGrid uiSrcGrid;

    [SerializeField]
    private ItemUnitUI uiDstItem;
    [SerializeField]
    private UIButton button_Max;
    [SerializeField]
    private UIButton button_Plus;
    [SerializeField]
    private UIButton button_Minus;
    [SerializeField]
    private UIButton button_Min;
    [SerializeField]
    private UIInput input_ExchangeItemCount;
    [SerializeField]
    private UILabel label_ExchangeCost;
    [SerializeField]
    private UILabel label_RemainExchange;
    [SerializeField]
    private UISprite sprite_CostType;
    #endregion

    #region Data
    private ItemExchangeData itemExchangeData;
    /// <summary>
    /// Owned stack count per material slot, filled by SetItemInfo and reused whenever the selected
    /// count changes; three slots to match the material arrays.
    /// </summary>
    private int[]            ownItemCount = new int[3];
    /// <summary>
    /// Smallest owned-to-required ratio across shown materials, further capped by the remaining
    /// exchanges; stays 0 when no material is shown.
    /// </summary>
    private int              maxExchangeCount = 0;
    private int              selectItemExchangeCount = 0;
    /// <summary>
    /// Step applied while Plus (+1) or Minus (-1) is held; 0 when neither is held.
    /// </summary>
    private int              plusValue = 0;
    /// <summary>
    /// Seconds the current button has been held; 0 marks a fresh press, so the first step happens
    /// at once.
    /// </summary>
    private float deltaTime = 0.0f;
    #endregion

    #region Open/Close
    /// <summary>
    /// Apply runs before the callback is assigned and the box is shown, so the first drawn state
    /// already reflects the data.
    /// </summary>
    public static ItemExchangeBoxUI Open(ItemExchangeData data, Action<ItemExchangeData, int> onExchange)
    {
        ItemExchangeBoxUI instance = MainUI
            .ActiveUI<ItemExchangeBoxUI>(UI.ItemExchangeBoxUI, new UIResc("MailBox/ItemExchangeBoxUI"));
        // When ActiveUI returns null, nothing is applied or shown and null is returned.
        if (instance != null)
        {
            instance.Apply(data);
            instance.onExchangeAction = onExchange;
            instance.SetActive(true);
        }

        return instance;
    }

    public static void Close()
    {
        MainUI
            .InactiveUI<ItemExchangeBoxUI>(UI.ItemExchangeBoxUI);
    }

    public override void Init()
    {
        base.Init();
        SetDefaultUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool  Shuts()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        OnClose();
        return true;
    }

    public void OnClose()
    {
        SetActive(false);
    }
    #endregion

    #region Value
    private void SetDefaultUI()
    {
        StringUIs.SetLabel(stringUIs, 0, 981058);
        StringUIs.SetLabel(stringUIs, 1, 981059);
        StringUIs.SetLabel(stringUIs, 2, 981060);
        StringUIs.SetLabel(stringUIs, 3, 981061);
        StringUIs.SetLabel(stringUIs, 4, 981062);
        StringUIs.SetLabel(stringUIs, 5, 981063);
        StringUIs.SetLabel(stringUIs, 6, 900415);
        StringUIs.SetLabel(stringUIs, 7, 900081);
        StringUIs.SetLabel(stringUIs, 8, 900082);
    }

    /// <summary>
    /// Null data is ignored and leaves the previous entry on screen. Owned counts and the max are
    /// zeroed first so a slot this entry does not use cannot keep a value from the last one.
    /// </summary>
    public void Apply(ItemExchangeData data)
    {
        if (data == null)
            return;

        itemExchangeData        = data;
        maxExchangeCount        = 0;
        ownItemCount[0]         = ownItemCount[1] = ownItemCount[2] = 0;

        InitExchangeInfoSetting();
    }

    /// <summary>
    /// Entries flagged isMax start at the full affordable count, others at 1; the passed count is
    /// ignored in both modes, so a count left from an earlier entry is always replaced.
    /// </summary>
    private void  InitExchangeInfoSetting()
    {
        SetItemInfo();

        if (itemExchangeData.isMax == true)
        {
            // 최대 갯수로 표현
            CalcExchangeItemInfo(selectItemExchangeCount, true);
        }
        else
        {
            // Default
            CalcExchangeItemInfo(selectItemExchangeCount, false, true);
        }
    }

    /// <summary>
    /// A slot is shown only when its id and required count are positive and the item table knows
    /// the id. Counts drawn here are for a single exchange; SetExchangeItemCount rewrites them for
    /// the chosen count.
    /// </summary>
    private void  SetItemInfo()
    {
        bool isMaxSet = false;
        for (int i = 0; i < uiSrcItem.Length; ++i)
        {
            bool active = itemExchangeData.MaterialUID[i] > 0 && itemExchangeData.MaterailCount[i] > 0;
            uiSrcItem[i].SetActive(active);
            var itable = ItemTBL.GetData(itemExchangeData.MaterialUID[i]);
            uiSrcItem[i].SetActive(active == true && itable != null);

            if (itable != null)
            {
                uiSrcItem[i].SetToolTip(null);
                uiSrcItem[i].SetViewer(new ItemUnitUI.Viewer(false, true));
                uiSrcItem[i].SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128));
                uiSrcItem[i].Apply(new ItemUnit(itemExchangeData.MaterialUID[i], itemExchangeData.MaterailCount[i]));

                ownItemCount[i]         =  0;
                // A found stack gives the owned count, and its unique id goes into the entry's
                // InvenID, which the scene sends with the exchange request; with no stack the
                // count stays 0.
                ItemData itemData       = Singleton<ItemManager>.Inst.GetItemByItemID(itemExchangeData.MaterialUID[i]);
                if (itemData != null)
                {
                    ownItemCount[i]     =  itemData.nStackCount;
                    itemExchangeData.InvenID[i] = itemData.nUniqueID;
                }

                string                  strCount    = string.Empty;

                if (ownItemCount[i] >= itemExchangeData.MaterailCount[i])
                {
                    strCount                        = Manage.Utility.GetStringFormat(981092, ownItemCount[i], itemExchangeData.MaterailCount[i]);
                }
                else
                {
                    strCount                        = Manage.Utility.GetStringFormat(981093, ownItemCount[i], itemExchangeData.MaterailCount[i]);
                }

                UIUtil.SetLabel(label_SrcItemCount[i], strCount);

                // Fill is owned over required, clamped to 1: owning 3 of 4 gives 0.75, owning 9 of
                // 4 gives 1.0.
                float                   itemCount   = 0.0f;

                if (ownItemCount[i] >= itemExchangeData.MaterailCount[i])
                {
                    itemCount                       = 1.0f;
                }
                else
                {
                    itemCount                       = (float)(ownItemCount[i]) / itemExchangeData.MaterailCount[i];
                }

                progress_SrcItemCount[i].value      = itemCount;

                // The first shown material sets the count; later materials can only lower it.
                if (isMaxSet == false)
                {
                    // Integer division counts whole exchanges: owning 7 where 3 are needed allows
                    // 2.
                    maxExchangeCount                = ownItemCount[i] / itemExchangeData.MaterailCount[i];
                    isMaxSet                        = true;
                }
                else
                {
                    if (maxExchangeCount > (ownItemCount[i] / itemExchangeData.MaterailCount[i]))
                    {
                        maxExchangeCount            = ownItemCount[i] / itemExchangeData.MaterailCount[i];
                    }
                }
            }

            // A positive ExchangeMax limits total exchanges: with ExchangeMax 5 and CurrentCount 4
            // the max drops to 1 however much is owned. The check runs on every slot pass, which
            // gives the same result as checking once.
            if (itemExchangeData.ExchangeMax > 0)
            {
                if (maxExchangeCount > (itemExchangeData.ExchangeMax - itemExchangeData.CurrentCount))
                {
                    maxExchangeCount            = itemExchangeData.ExchangeMax - itemExchangeData.CurrentCount;
                }
            }
        }

        uiSrcGrid.repositionNow                 = true;

        // When the reward id is not in the item table the method stops here and the reward icon
        // keeps its previous content.
        if (null != uiDstItem)
        {
            var itable                          = ItemTBL.GetData(itemExchangeData.RewardItem);
            if (itable == null)
                return;

            uiDstItem.SetToolTip(null);
            uiDstItem.SetViewer(new ItemUnitUI.Viewer(false, true));
            uiDstItem.SetItemIconPrefab(new UIResc(AppResc.uiItemIconCMK128));
            uiDstItem.Apply(new ItemUnit(itemExchangeData.RewardItem, 0), true);
        }
    }

    /// <summary>
    /// Order matters: cost and button states read selectItemExchangeCount, which
    /// SetExchangeItemCount sets first.
    /// </summary>
    private void  CalcExchangeItemInfo(int value, bool isMax = false, bool isMin = false)
    {
        SetExchangeItemCount(value, isMax, isMin);
        CalcExchangeCost();
        SetAdjustBtnState();
    }

    private void  SetExchangeItemCount(int value, bool isMax, bool isMin)
    {
        // Both flags at once are rejected: the error is logged, Debug.Break pauses the editor, and
        // nothing is updated.
        if (isMin == true && isMax == true)
        {
            Debug.LogError("CalcExchangeItemCount() - Min & Max Setting Error...!!!");
            Debug.Break();
            return;
        }

        // Free mode keeps the previous selection for out-of-range requests: with max 2 and
        // selection 2, Plus asks for 3 and stays at 2; with selection 1, Minus asks for 0 and
        // stays at 1.
        if (isMax != true && isMin != true)
        {
            if (maxExchangeCount < value)
            {
                value                           = selectItemExchangeCount;
            }
            else if (value <= 0)
            {
                value                           = selectItemExchangeCount;
            }

            selectItemExchangeCount     = value;
        }
        else
        {
            // Max mode takes maxExchangeCount even when it is 0; Min mode always takes 1, even if
            // the max is lower.
            if (isMax == true)
            {
                value                       = maxExchangeCount;
            }

            if (isMin == true)
            {
                value                       = 1;
            }

            selectItemExchangeCount         = value;
        }

        input_ExchangeItemCount.value       = value.ToString();

        // Only shown slots are relabelled, with the requirement scaled by the count: needing 3 per
        // exchange at count 4 compares owned against 12, and the format id switches when owned
        // falls short.
        for (int i = 0; i < uiSrcItem.Length; ++i)
        {
            if (uiSrcItem[i].isActive == true)
            {
                string strCount             = string.Empty;

                if (ownItemCount[i] >= (itemExchangeData.MaterailCount[i] * value))
                {
                    strCount                = Manage.Utility.GetStringFormat(981092, ownItemCount[i], (itemExchangeData.MaterailCount[i] * value));
                }
                else
                {
                    strCount                = Manage.Utility.GetStringFormat(981093, ownItemCount[i], (itemExchangeData.MaterailCount[i] * value));
                }

                UIUtil.SetLabel(label_SrcItemCount[i], strCount);
            }
        }
    }

    private void  CalcExchangeCost()
    {
        // Both factors are widened to long so a large unit price times a large count cannot
        // overflow int. The label takes one color index when current money covers the cost and
        // another when it does not.
        long exchangeCost                       = (long)itemExchangeData.Money * (long)selectItemExchangeCount;
        long currMoney                          = Singleton<UserBase>.Inst.GetMoney((E_GAME_MONEY)itemExchangeData.MoneyType);
        UIUtil                                   .SetLabel(label_ExchangeCost, Manage.Utility.GetMoneyText(exchangeCost), ContentsColorTBL.GetColor(exchangeCost <= currMoney ? 19 : 15));

        if (itemExchangeData.ExchangeMax > 0)
        { UIUtil                                   .SetLabel(label_RemainExchange, Manage.Utility.GetStringFormat(981086, Manage.Utility.GetMoneyText(itemExchangeData.ExchangeMax - itemExchangeData.CurrentCount))); }
        else
        { UIUtil                                   .SetLabel(label_RemainExchange, 981087); }

        // Only the two listed money types set a sprite; any other type leaves the previous one.
        switch((E_GAME_MONEY)itemExchangeData.MoneyType)
        {
        case E_GAME_MONEY.eGM_POINT:
            UIUtil                               .SetSprite(sprite_CostType, "CASH_GOLD_001");
            break;

        case E_GAME_MONEY.eGM_CASH:
            UIUtil                               .SetSprite(sprite_CostType, "CASH_GOLD_002");
            break;
        }
    }

    /// <summary>
    /// Max is disabled once the selection equals the max and Min once it is 1; Plus and Minus stay
    /// enabled and rely on the clamp instead.
    /// </summary>
    private void  SetAdjustBtnState()
    {
        UIUtil.SetButton(button_Max,    selectItemExchangeCount == maxExchangeCount ? false : true);
        UIUtil.SetButton(button_Min,    selectItemExchangeCount == 1                ? false : true);
    }

    public void OnClickMax()                    { CalcExchangeItemInfo(selectItemExchangeCount, true, false); }
    public void OnPressPlus()                   { plusValue = 1; }
    public void OnReleasePlus()                 { plusValue = 0; deltaTime = 0.0f; }
    public void OnPressMinus()                  { plusValue = -1; }
    public void OnReleaseMinus()                { plusValue = 0; deltaTime = 0.0f; }

    /// <summary>
    /// A hold steps once on its first frame, then, after more than half a second, steps every frame
    /// until release resets the timer. Every step passes the clamp, so holding past the max stops
    /// there.
    /// </summary>
    private void Update()
    {
        if (plusValue != 0)
        {
            if (deltaTime == 0.0f)
                CalcExchangeItemInfo(selectItemExchangeCount + plusValue);

            deltaTime += Time.deltaTime;

            if (deltaTime > 0.5f)
            {
                CalcExchangeItemInfo(selectItemExchangeCount + plusValue);
            }
        }
    }

    public void OnClickPlus()                  { CalcExchangeItemInfo(selectItemExchangeCount + 1); }
    public void OnClickMinus()                 { CalcExchangeItemInfo(selectItemExchangeCount - 1); }
    public void OnClickMin()                   { CalcExchangeItemInfo(selectItemExchangeCount, false, true); }

    /// <summary>
    /// Empty input is treated as 0, which the free-mode clamp rejects, so the previous count is
    /// kept and written back to the field.
    /// </summary>
    public void OnSubmit()
    {
        if (input_ExchangeItemCount.value.Length <= 0)
        {
            input_ExchangeItemCount.value       = "0";
        }

        CalcExchangeItemInfo(int.Parse(input_ExchangeItemCount.value));
    }

    /// <summary>
    /// The callback gets the current selection, which can be 0 when max mode found nothing
    /// affordable; the box closes whether or not a callback is set.
    /// </summary>
    public void OnClickExchange()
    {
        if (null != onExchangeAction)
        {
            onExchangeAction.Invoke(itemExchangeData, selectItemExchangeCount);
        }

        OnClose();
    }
    #endregion
}
