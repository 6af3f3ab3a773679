using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The "hot" page of the auction: the quickest risers, the highest prices and the best sellers.
/// Each list's row has a menu that marks its player favorite, searches for him or opens him in detail.
/// </summary>
public class AuctionHotUI : UIBase
{
    [SerializeField] UILabel label_UpdateTime;
    [SerializeField] Unit.ScrollViewUI uiQuickPriceList;   // quickest risers
    [SerializeField] Unit.ScrollViewUI uiTopPriceList;     // top prices
    [SerializeField] Unit.ScrollViewUI uiBestSellerList;   // best sellers

    public Action<int, bool> onClickFavorite { get; set; }
    public Action<int, int> onClickSearch { get; set; }
    public Action<int, int, byte> onClickDetail { get; set; }
    public Action<int> onClickPlayerType { get; set; }

    public void Apply(Auction.HotPlayerList list)
    {
        if (list == null) return;
        UIUtil.SetLabel(label_UpdateTime, list.updateTime.ToString("MM/dd HH:mm"));
        ApplyList(uiQuickPriceList, list.quickPriceList);
        ApplyList(uiTopPriceList, list.topPriceList);
        ApplyList(uiBestSellerList, list.bestSellerList);
    }

    /// <summary>A row for each player of the list, its menu acting on that player.</summary>
    void ApplyList(Unit.ScrollViewUI view, List<Auction.HotRankListData> lst)
    {
        view.RemoveAll();
        foreach (Auction.HotRankListData data in lst)
        {
            AuctionHotPlayerListItemUI item = view.AddItem<AuctionHotPlayerListItemUI>();
            if (item == null) return;
            if (!item.Apply(data))
            {
                view.RemoveItem(item);
                continue;
            }
            item.onClickFavorite = onClickFavorite;
            item.onClickSearch = onClickSearch;
            item.onClickDetail = onClickDetail;
        }
        view.Reposition();
    }

    public void OnClickPlayerType()
    {
        if (onClickPlayerType != null) onClickPlayerType(0);
    }
}
