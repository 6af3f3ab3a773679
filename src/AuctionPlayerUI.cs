/*
 * Shows one card with its price, weekly price graph and favorite mark, plus two buttons whose
 * roles the caller passes to Apply. Apply stores the card, price, stock flag and both roles, then
 * fills the labels, graph and mark. A button click goes through OnAction, which uses the stored
 * role to call the favorite, recruit or regist callback.
 */
using System;
using UnityEngine;

/// <summary>
/// The player panel of the auction: the card shown, its price and a week of prices, and two
/// action buttons whose meaning (favorite, recruit, search, regist) the caller sets.
/// </summary>
public class AuctionPlayerUI : UIBase
{
    /// <summary>
    /// The role of an action button; Search and Recruit act the same in OnAction.
    /// </summary>
    public enum Type
    {
        Favorite = 0,
        Search,
        Recruit,
        Regist,
    }

    [SerializeField] GameObject go_Player;
    [SerializeField] GameObject go_Buttons;
    [SerializeField] UILabel label_Name;
    [SerializeField] UILabel label_Price;
    [SerializeField] UILabel label_Button1;
    [SerializeField] UILabel label_Button2;
    [SerializeField] GameObject go_Favorite;
    [SerializeField] AuctionGraphUI uiGraph;

    public Action<int, bool> onClickFavorite { get; set; }
    public Action<Auction.DefaultInfo> onClickRecruit { get; set; }
    public Action<int> onClickRegist { get; set; }

    public PlayerBase player { get; private set; }
    public long price { get; private set; }
    public bool hasStock { get; private set; }
    /// <summary>
    /// Set only by Apply; before the first Apply both are Favorite (0), but OnAction does nothing
    /// while player is null.
    /// </summary>
    Type button1, button2;

    public void Reset()
    {
        player = null;
        price = 0;
        hasStock = false;
        UIUtil.SetLabel(label_Name, string.Empty);
        UIUtil.SetLabel(label_Price, string.Empty);
    }

    public void SetActivePlayerAndButton(bool active)
    {
        UIUtil.SetActive(go_Player, active);
        UIUtil.SetActive(go_Buttons, active);
    }

    public void SetActionButton1Name(int stringID) { UIUtil.SetLabel(label_Button1, Manage.Utility.GetString(stringID)); }
    public void SetActionButton2Name(int stringID) { UIUtil.SetLabel(label_Button2, Manage.Utility.GetString(stringID)); }

    /// <summary>Shows a card on sale: its lowest price, whether any is on sale, and its week of prices.</summary>
    public void Apply(PlayerBase player, Auction.WeeklyPrice weeklyPrice, Type button1, Type button2, long price, bool hasStock)
    {
        this.player = player;
        this.button1 = button1;
        this.button2 = button2;
        this.price = price;
        this.hasStock = hasStock;
        // The fields are stored before this check, so a null player disables the buttons while the
        // labels keep their earlier text.
        if (player == null) return;
        UIUtil.SetLabel(label_Name, player.name);
        // With no stock the price reads "-" instead of the stored price.
        UIUtil.SetLabel(label_Price, hasStock ? Manage.Utility.GetMoneyText(price, false) : "-");
        if (uiGraph != null && weeklyPrice != null) uiGraph.Apply(weeklyPrice);
        Adjust_Favorite(player.playerID);
    }

    /// <summary>Shows an owned card to put on sale.</summary>
    public void Apply_Regist(PlayerBase player, Auction.WeeklyPrice weeklyPrice, Type button1, Type button2)
    {
        // Price 0 and no stock, so a Search or Recruit button does nothing for a regist card.
        Apply(player, weeklyPrice, button1, button2, 0, false);
    }

    /// <summary>Shows the favorite mark when the shown player is a favorite.</summary>
    public void Adjust_Favorite(int playerID)
    {
        // Skips changes for any player other than the one shown, so a favorite change elsewhere
        // leaves this mark alone.
        if (player == null || player.playerID != playerID) return;
        UIUtil.SetActive(go_Favorite, Singleton<AuctionManager>.Inst.IsFavorite(playerID));
    }

    public void OnClickButton1() { OnAction(button1); }
    public void OnClickButton2() { OnAction(button2); }

    void OnAction(Type type)
    {
        if (player == null) return;
        switch (type)
        {
            case Type.Favorite:
                // Sends the wanted new state, the opposite of the current one: a favorite player
                // gives false.
                if (onClickFavorite != null) onClickFavorite(player.playerID, !Singleton<AuctionManager>.Inst.IsFavorite(player.playerID));
                break;
            case Type.Search:
            case Type.Recruit:
                if (!hasStock) return;
                if (onClickRecruit != null)
                    onClickRecruit(new Auction.DefaultInfo() { playerID = player.playerID, enchant = player.playerEnchant, breakValue = player.breakValue, price = price, count = 1 });
                break;
            case Type.Regist:
                if (onClickRegist != null) onClickRegist(player.uniqueID);
                break;
        }
    }
}
