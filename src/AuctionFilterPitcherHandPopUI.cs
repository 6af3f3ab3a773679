/*
 * Popup for the pitcher-hand filter. Init initialises each item and forwards its clicks as
 * PlayerPitcherHand values through OnClickType to onClickType. Apply shows the popup and gives
 * every item the selected hand list. A null PlayerFilterTerms is ignored, and the popup stays as
 * it was.
 */
using Manage;
using Unit;
using System;
using UnityEngine;

public class AuctionFilterPitcherHandPopUI : UIBase
{
    public Action<PlayerPitcherHand>    onClickType;
    [SerializeField] FilterPitcherHandItemUI[] hands;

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
            Apply(terms.pitcherHandTerms);
    }

    public void Apply(PlayerFilterTerms.PitcherHandTerms terms)
    {
        SetActive(true);

        SetPitcherHand(terms);
    }

    private void SetPitcherHand(PlayerFilterTerms.PitcherHandTerms terms)
    {
        if (hands != null && 0 < hands.Length) {
            foreach(var item in hands) {
                item.Apply(terms.lstTypes);
            }
        } 
    }
    #endregion

    #region OnClick

    public void OnClickType(PlayerPitcherHand type)
    {
        if (onClickType != null)
            onClickType(type);
    }

    #endregion

    private void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "LabelGx_Title", E_StringTBL.Market_Filter_PitcherHand);
        UIUtil.SetLabel(transform, "LabelGx_DetailDesc", E_StringTBL.Market_FilterNote_PitcherHand);
        // The description label is looked up under the child name "LabelGx_BatterHandDesc", so the
        // prefab needs a child with that name.
        UIUtil.SetLabel(transform, "LabelGx_BatterHandDesc", E_StringTBL.Market_FilterPitcherHand);
    }

}
