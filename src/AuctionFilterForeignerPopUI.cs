/*
 * Popup for the foreigner filter. Init initialises each item and routes its clicks through
 * OnClickType to onClickType. Apply shows the popup and passes the selected CheckType list to
 * every item. A null PlayerFilterTerms does nothing, not even showing the popup.
 */
using Manage;
using Unit;
using System;
using UnityEngine;

public class AuctionFilterForeignerPopUI : UIBase
{
    public Action<PlayerFilter.CheckType>   onClickType;
    [SerializeField] FilterForeignerItemUI[] items;

    #region Life Cycle

    public override void Init()
    {
        base.Init();

        if (items != null && 0 < items.Length)
        {
            foreach (var item in items)
            {
                item.Init();
                item.onClickType = OnClickType;
            }
        }

        SetStaticUI();
    }
    #endregion

    #region Apply

    public void Apply(PlayerFilterTerms terms)
    {
        if (terms != null)
            Apply(terms.foreignerTerms);
    }

    /// <summary>
    /// terms must not be null when items exist, since lstTypes is read for each item; an empty
    /// items array never reads it.
    /// </summary>
    public void Apply(PlayerFilterTerms.ForeignerTerms terms)
    {
        SetActive(true);

        if (items != null && 0 < items.Length)
        {
            foreach (var item in items)
            {
                item.Apply(terms.lstTypes);
            }
        }
    }
    #endregion

    #region OnClick

    public void OnClickType(PlayerFilter.CheckType type)
    {
        if (onClickType != null)
            onClickType(type);
    }

    #endregion

    private void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "LabelGx_Title",         E_StringTBL.Market_Filter_ForeignerState);
        UIUtil.SetLabel(transform, "LabelGx_DetailDesc",    E_StringTBL.Market_FilterNote_Foreigner);
        UIUtil.SetLabel(transform, "LabelGx_ForeignerDesc", E_StringTBL.Market_FilterForeigner);
    }

}
