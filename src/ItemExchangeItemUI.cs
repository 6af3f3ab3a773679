/*
 * Draws one row of the exchange list: the reward icon with its exchange progress, up to three
 * material slots with owned versus required counts, the button state, and a countdown for event
 * entries. The list calls Apply when building rows, Refresh when data changes and UpdateOneSec
 * each second. Pressing the button opens ItemExchangeBoxUI with this row's entry and the callback
 * the list assigned.
 */
using System;

using UnityEngine;

using Unit;

public class ItemExchangeItemUI : UIDragScrollView
{
    #region Value
    public Action<ItemExchangeData, int> onExchangeAction;
    #endregion

    #region UI
    [SerializeField]
    private ItemUnitUI[] uiSrcItem;
    [SerializeField]
    private UILabel[] label_SrcItemCount;
    [SerializeField]
    private UILabel[] label_SrcEmpty;
    [SerializeField]
    private UIGrid uiSrcGrid;

    [SerializeField]
    private ItemUnitUI uiDstItem;
    [SerializeField]
    private UILabel label_DstItemCount;
    [SerializeField]
    private UIProgressBar progress_DestRatio;
    [SerializeField]
    private UILabel label_Date;
    [SerializeField]
    private UIButton btn_Exchange;

    [SerializeField]
    private GameObject goEvent;
    #endregion

    #region Value
    private ItemExchangeData    	data = null;
    #endregion

    #region Action
    void Start()
    {
        // Three placeholder labels, one per material slot.
        UIUtil.SetLabel(label_SrcEmpty[0], 981088);
        UIUtil.SetLabel(label_SrcEmpty[1], 981088);
        UIUtil.SetLabel(label_SrcEmpty[2], 981088);
    }

    /// <summary>
    /// The field is assigned before the null check, so null clears the row's data but leaves its
    /// widgets as they were. The toggle is reset to off without transition before drawing.
    /// </summary>
    public void Apply(ItemExchangeData _data)
    {
        data                                    		= _data;

        if (data == null)
            return;

        UIToggleGx gx                           = GetComponent<UIToggleGx>();
        gx.Set(/*Default*/false, /*Immediate*/true);

        Refresh();
    }

    public void Refresh()
    {
        // The date label and event marker show only for event entries.
        UIUtil.SetActive(label_Date, data.type == ItemExchangeData.Type.Evnet);
        UIUtil.SetActive(goEvent,    data.type == ItemExchangeData.Type.Evnet);

        if (data.type == ItemExchangeData.Type.Evnet)
            UIUtil.SetLabel(label_Date, Manage.Utility.GetStringFormat( 981089, Manage.Utility.ToExpireTimerStringStyle2(ref data.RemainTime)));

        // Any state other than the three listed leaves the button as it was.
        switch (data.state)
        {
        case ItemExchangeData.State.Complete:
            UIUtil.SetButton(btn_Exchange, false, 981035);
            break;

        case ItemExchangeData.State.Disable:
            UIUtil.SetButton(btn_Exchange, false, 981036);
            break;

        case ItemExchangeData.State.Enable:
            UIUtil.SetButton(btn_Exchange, true,  981034);
            break;
        }

        SetDestItemInfo();
        SetSrcItemInfo();
    }

    /// <summary>
    /// Non-event rows never report expiry. For events the date label is redrawn and the expiry flag
    /// read after formatting; true makes the list ask its owner for a rebuild.
    /// </summary>
    public bool UpdateOneSec()
    {
        if (data.type == ItemExchangeData.Type.Evnet)
        {
            UIUtil.SetLabel(label_Date, Manage.Utility.GetStringFormat( 981089, Manage.Utility.ToExpireTimerStringStyle2(ref data.RemainTime)));
            return data.RemainTime.isExpire;
        }

        return false;
    }

    private void SetDestItemInfo()
    {
        var itable                              = ItemTBL.GetData(data.RewardItem);

        if (itable == null)
            return;

        uiDstItem.SetToolTip(null);
        uiDstItem.SetViewer(new ItemUnitUI.Viewer(false, true));
        uiDstItem.SetItemIconPrefab(new UIResc(AppResc.uiItemIconCMK128));
        uiDstItem.Apply(new ItemUnit(data.RewardItem, 0), true);

        string                                  strCount    = string.Empty;

        // ExchangeMax 0 means no limit: a fixed string and a full bar. Otherwise the bar is
        // CurrentCount over ExchangeMax, 3 of 10 giving 0.3, and reaching the limit shows a full
        // bar with a different format id.
        if (data.ExchangeMax == 0)
        {
            strCount                            = Manage.Utility.GetString(981090);
            progress_DestRatio.value            = 1.0f;
        }
        else
        {
            float   myCount                     = 1.0f;

            if (data.CurrentCount >= data.ExchangeMax)
            {
                strCount                        = Manage.Utility.GetStringFormat(981091, data.CurrentCount, data.ExchangeMax);
            }
            else
            {
                strCount                        = Manage.Utility.GetStringFormat(981092, data.CurrentCount, data.ExchangeMax);
                myCount                         = (float)(data.CurrentCount) / (float)(data.ExchangeMax);
            }

            progress_DestRatio.value            = myCount;
        }

        UIUtil.SetLabel(label_DstItemCount, strCount);
    }

    private void  SetSrcItemInfo()
    {
        for (int i = 0; i < uiSrcItem.Length; ++i)
        {
            // A slot counts as empty when either value is not positive or the id is missing from
            // the item table, and its placeholder label is shown instead.
            bool active                         = data.MaterialUID[i] > 0 && data.MaterailCount[i] > 0;
            uiSrcItem[i].SetActive(active);

            if (data.MaterialUID[i] > 0 && data.MaterailCount[i] > 0)
            {
                ItemTBLData  itable = ItemTBL.GetData(data.MaterialUID[i]);
                active = active == true && itable != null;
                uiSrcItem[i].SetActive(active);

                if (itable != null)
                {
                    uiSrcItem[i].SetToolTip(null);
                    uiSrcItem[i].SetViewer(new ItemUnitUI.Viewer(false, true));
                    uiSrcItem[i].SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64));
                    uiSrcItem[i].Apply(new ItemUnit(data.MaterialUID[i], data.MaterailCount[i]));

                    // The owned count is compared against a single exchange's requirement; unlike
                    // the box, this row does not write InvenID.
                    int     ownCount            = 0;
                    ItemData itemData           = Singleton<ItemManager>.Inst.GetItemByItemID(data.MaterialUID[i]);
                    if (itemData != null)
                    {
                        ownCount                = itemData.nStackCount;
                    }

                    string strCount             = string.Empty;

                    if (ownCount >= data.MaterailCount[i])
                    {
                        strCount                = Manage.Utility.GetStringFormat(981092, ownCount, data.MaterailCount[i]);
                    }
                    else
                    {
                        strCount                = Manage.Utility.GetStringFormat(981093, ownCount, data.MaterailCount[i]);
                    }

                    UIUtil.SetLabel(label_SrcItemCount[i], strCount);
                }
            }

            UIUtil.SetActive(label_SrcEmpty[i], !active);
        }

        // Repositioned at once, whereas the box only sets repositionNow.
        uiSrcGrid.Reposition();
    }
    #endregion

    #region Event
    /// <summary>
    /// The callback is forwarded unchanged, so the box's choice reaches the list and then the
    /// scene.
    /// </summary>
    public void   OnClickExchangeBtn()         { ItemExchangeBoxUI.Open(data, onExchangeAction); }
    #endregion
}
