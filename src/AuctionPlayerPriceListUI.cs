/*
 * Fills a pooled scroll list with one price row per DefaultInfo and forwards row clicks outward.
 * Init builds the pool before Apply can add rows. Apply clears the list first, so each call
 * replaces all earlier rows. Each row gets both click handlers, which relay to
 * onClickPriceListItem or onClickRecruitDetail when those are set.
 */
using System.Collections.Generic;
using UnityEngine;

using Unit;
using Auction;

public class AuctionPlayerPriceListUI : UIBase
{
    [SerializeField]
    private ScrollViewUI uiPlayerEnchantList;

    public ScrollViewUI uiEnchantList { get { return uiPlayerEnchantList; } }
    
    public dgAuctionRecruitPlayer onClickPriceListItem { get; set; }
    public dgOnUIEventArg4 onClickRecruitDetail { get; set; }
    
    
    public override void Init()
    {
        base.Init();
        // The row pool has to exist before any AddItem call in SetPlayerPriceList.
        uiPlayerEnchantList.MakeGameObjectPool(30,5);
    }

    public override void Clear()
    {
        base.Clear();
        uiPlayerEnchantList.RemoveAll();
    }

    public void Apply(List<DefaultInfo> lstInfo)
    {
        SetPlayerPriceList(lstInfo);
    }

    private void SetPlayerPriceList(List<DefaultInfo> lstInfo)
    {
        if (null == uiPlayerEnchantList)
            return;
        
        uiPlayerEnchantList.RemoveAll();
        int removedCount = 0;

        for (int i = 0; i < lstInfo.Count; i++)
        {
            AuctionListItemUI item = uiPlayerEnchantList.AddItem<AuctionListItemUI>();
            // A null row here, or a null info below, ends the whole fill at once and skips
            // ResetPosition, so rows added so far stay in the list.
            if (null == item)
                return;
            
            item.onClickPriceItem = OnClickPriceListItem;
            //구매 신청.
            item.onClickRecruitDetail = OnClickRecruitDetail;
            

            DefaultInfo info = lstInfo[i];
            if (null == info)
                return;

            // A row that rejects its info is removed again; e.g. if row 1 of three fails, then at
            // i = 2 the new row sits at index 2 - 1 = 1.
            if (!item.ApplyRecruitPriceListItem(info, i))
            {
                // The item's position is the loop index less the rows already removed.
                uiPlayerEnchantList.RemoveItem(i - removedCount);
                removedCount++;
            }

            // Layout is redone once per row, after any removal, so kept rows close up over the
            // gap.
            uiPlayerEnchantList.Reposition();
            
        }
        uiPlayerEnchantList.ResetPosition();
    }

    

    private void OnClickPriceListItem(DefaultInfo info)
    {
        if( null != onClickPriceListItem)
            onClickPriceListItem(info);
    }
    private void OnClickRecruitDetail(int playerID, int enchant, byte breakValue)
    {
        if (null != onClickRecruitDetail)
            onClickRecruitDetail(playerID, enchant, breakValue);
    }


}
