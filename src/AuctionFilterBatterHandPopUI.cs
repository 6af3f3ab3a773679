/*
 * Popup listing the batter-hand filter items. Init initialises each item and routes its clicks to
 * OnClickType, which forwards the chosen PlayerHand to onClickType when set. Apply shows the popup
 * and gives every item the selected hand list. A null PlayerFilterTerms leaves the popup as it is,
 * without showing it.
 */
using Manage;
using Unit;
using System;
using UnityEngine;

public class AuctionFilterBatterHandPopUI : UIBase
{
    public Action<PlayerHand>       onClickType;
    [SerializeField] FilterBatterHandItemUI[] hands;

    #region Life Cycle

    public override void Init()
    {
        base.Init();

        if (hands != null && 0 < hands.Length) {
            foreach (var hand in hands) {
                hand.Init();
                hand.onClickType = OnClickType;
            }
        }

        SetStaticUI();
    }

    #endregion

    #region Apply

    public void Apply(PlayerFilterTerms terms)
    {
        if (terms != null)
            Apply(terms.batterHandTerms);
    }

    public void Apply(PlayerFilterTerms.BatterHandTerms terms)
    {
        SetActive(true);

        SetBatterHand(terms);
    }

    private void SetBatterHand(PlayerFilterTerms.BatterHandTerms terms)
    {
        if (hands != null && 0 < hands.Length) {
            foreach(var item in hands) {
                // Each item gets the whole selected list, not a single entry.
                item.Apply(terms.lstTypes);
            }
        } 
    }
    #endregion

    #region OnClick

    public void OnClickType(PlayerHand type)
    {
        if (onClickType != null)
            onClickType(type);
    }

    #endregion

    private void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "LabelGx_Title",         E_StringTBL.Market_Filter_BatterHand);
        UIUtil.SetLabel(transform, "LabelGx_DetailDesc",    E_StringTBL.Market_FilterNote_BatterHand);
        UIUtil.SetLabel(transform, "LabelGx_BatterHandDesc",E_StringTBL.Market_FilterBatterHand);
    }
}
