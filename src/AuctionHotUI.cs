using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The "hot" page of the auction: the quickest risers, the highest prices and the best sellers.
/// A player of it can be marked favorite, searched for, or opened in detail.
/// </summary>
public class AuctionHotUI : UIBase
{
    [SerializeField] UILabel label_UpdateTime;

    public Action<int, bool> onClickFavorite { get; set; }
    public Action<int, int> onClickSearch { get; set; }
    public Action<int, int, byte> onClickDetail { get; set; }
    public Action<int> onClickPlayerType { get; set; }

    public Auction.HotPlayerList hotList { get; private set; }

    /// <summary>The player the page points at: the first quick riser, else the first top price, else the first best seller.</summary>
    public Auction.HotRankListData selected
    {
        get
        {
            if (hotList == null) return null;
            foreach (List<Auction.HotRankListData> lst in new[] { hotList.quickPriceList, hotList.topPriceList, hotList.bestSellerList })
                if (lst != null && 0 < lst.Count) return lst[0];
            return null;
        }
    }

    public void Apply(Auction.HotPlayerList list)
    {
        hotList = list;
        if (list != null) UIUtil.SetLabel(label_UpdateTime, list.updateTime.ToString("MM/dd HH:mm"));
    }

    public void OnClickFavorite()
    {
        Auction.HotRankListData data = selected;
        if (data != null && onClickFavorite != null) onClickFavorite(data.playerID, !Singleton<AuctionManager>.Inst.IsFavorite(data.playerID));
    }

    public void OnClickSearch()
    {
        Auction.HotRankListData data = selected;
        if (data != null && onClickSearch != null) onClickSearch(data.playerID, data.rankType);
    }

    public void OnClickDetail()
    {
        Auction.HotRankListData data = selected;
        if (data != null && onClickDetail != null) onClickDetail(data.playerID, data.enchant, (byte)data.breakValue);
    }

    public void OnClickPlayerType()
    {
        if (onClickPlayerType != null) onClickPlayerType(0);
    }
}
