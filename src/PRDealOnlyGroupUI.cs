/*
 * Wraps the finished-deal panel alone, with no card, for the receive-all summary. Init hides the
 * panel; SetDealInfo shows it and passes the whole list to the list overload, which totals only
 * sold entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class PRDealOnlyGroupUI : UIBase
{
    #region property references
    [SerializeField] PRCardComboGroupUI.DealFinishGroupUI unit_DealFinish;
    #endregion

    #region system & instance methods
    public override void Init()
    {
        base.Init();
        this.unit_DealFinish.SetActive(false);
    }
    public override void Clear()
    {
        base.Clear();
    }
    public override bool Shuts()
    {
        return true;
    }
    #endregion

    #region method functions
    public void SetDealInfo(List<Auction.TradeRecordInfo> list)
    {
        this.unit_DealFinish.SetActive(true);
        this.unit_DealFinish.Apply(list);
    }
    #endregion
}
