using System;
using UnityEngine;

/// <summary>
/// One row of the auction lists. As a value row it is a player and his rank in the list; as a
/// price row one offer (enchant, price, count); as a regist row an owned card to put on sale.
/// </summary>
public class AuctionListItemUI : UIBase
{
    [SerializeField] UILabel label_Name;
    [SerializeField] UILabel label_Price;
    [SerializeField] UILabel label_Rank;
    /// <summary>A price row's enchant and the number on sale at its price.</summary>
    [SerializeField] UILabel label_Enchant;
    [SerializeField] UILabel label_Count;
    [SerializeField] GameObject go_New;

    public dgOnUIEventArg1 onClickValueItem;
    public dgAuctionRecruitPlayer onClickPriceItem;
    public dgOnUIEventArg4 onClickRecruitDetail;
    public dgOnUIEventArg1 onClickDetail;
    public dgAuctionRegistPlayer onClickRegistItem;

    public int playerID { get; private set; }
    public int index { get; private set; }
    public Auction.DefaultInfo priceInfo { get; private set; }
    public PlayerBase registPlayer { get; private set; }

    public bool ApplyRecruitValueListItem(int playerID, int index, bool isNew = false)
    {
        PlayerBase data = PlayerFactory.BuildNewCard(playerID);
        if (data == null) return false;
        this.playerID = playerID;
        this.index = index;
        UIUtil.SetLabel(label_Name, data.name);
        UIUtil.SetLabel(label_Rank, (index + 1).ToString());
        UIUtil.SetActive(go_New, isNew);
        return true;
    }

    /// <summary>A value row for an owned card (the lineup list): the card's own player.</summary>
    public bool ApplyRecruitValueListItem(PlayerBase player, int index, bool isNew = false)
    {
        if (player == null) return false;
        this.playerID = player.playerID;
        this.index = index;
        UIUtil.SetLabel(label_Name, player.name);
        UIUtil.SetLabel(label_Rank, (index + 1).ToString());
        UIUtil.SetActive(go_New, isNew);
        return true;
    }

    public bool ApplyRecruitPriceListItem(Auction.DefaultInfo info, int index = 0)
    {
        if (info == null || info.playerID <= 0) return false;
        priceInfo = info;
        playerID = info.playerID;
        this.index = index;
        UIUtil.SetLabel(label_Price, Manage.Utility.GetMoneyText(info.price, false));
        UIUtil.SetLabel(label_Enchant, Manage.Utility.GetStringFormat(933168, info.enchant));
        UIUtil.SetLabel(label_Count, info.count.ToString());
        return true;
    }

    public void ApplyRegistListItem(PlayerBase player)
    {
        registPlayer = player;
        playerID = player != null ? player.playerID : 0;
        UIUtil.SetLabel(label_Name, player != null ? player.name : string.Empty);
    }

    public void OnClickValueListItem()
    {
        if (onClickValueItem != null && 0 < playerID) onClickValueItem(playerID);
    }

    public void OnClickPriceListItem()
    {
        if (onClickPriceItem != null && priceInfo != null) onClickPriceItem(priceInfo);
    }

    public void OnClickRecruitDetailItem()
    {
        if (onClickRecruitDetail != null && priceInfo != null) onClickRecruitDetail(priceInfo.playerID, priceInfo.enchant, (byte)priceInfo.breakValue);
    }

    /// <summary>Picks the owned card to put on sale.</summary>
    public void OnClickRegistListItem()
    {
        if (registPlayer == null || onClickRegistItem == null) return;
        Auction.TradeRecordInfo info = new Auction.TradeRecordInfo();
        info.recordType = Auction.TradeRecordInfo.RECORDTYPE_REGIST;
        info.defInfo.playerID = registPlayer.playerID;
        info.defInfo.enchant = registPlayer.playerEnchant;
        info.defInfo.breakValue = registPlayer.breakValue;
        info.uID = registPlayer.uniqueID;
        onClickRegistItem(info);
    }

    public void OnClickDetailItem()
    {
        if (onClickDetail != null && registPlayer != null) onClickDetail(registPlayer.uniqueID);
    }
}
