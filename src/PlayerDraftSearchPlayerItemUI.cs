/*
 * Shows one row of the draft search list. It holds a PlayerBase, hides itself when that player is
 * null, and shows the player summary and price otherwise. The selection highlight compares
 * playerID with the SetInfo's selected player. A row click hands the stored player to
 * onClickPlayer, and the detail button opens PlayerDetailBoxUI for it.
 */
using System;
using UnityEngine;


#region PlayerDraftSearchPlayerItemUI

/// <summary>
/// 선수 간략 정보 UI.
/// </summary>
public class PlayerDraftSearchPlayerItemUI : UIBase
{
    /// <summary>
    /// 선수 선택 callback
    /// </summary>
    public Action<PlayerBase> onClickPlayer = null;

    public PlayerBase player { get; private set; }
    /// <summary>
    /// A row counts as valid only while it holds a player. Refresh and SetSelected do nothing for
    /// an invalid row, apart from turning the highlight off.
    /// </summary>
    public bool isValid { get { return (null != player) ? true : false; } }


    [SerializeField] private GameObject goSelectGroup = null;
    [SerializeField] private Unit.PlayerBaseUI unit_PlayerBase = null;
    [SerializeField] private UILabel label_auctionPrice = null;


    public override void Init()
    {
        base.Init();
    }


    public void Apply(PlayerDraft.SetInfo setInfo, SearchPlayerInfo searchPlayer)
    {
    }

    /// <summary>
    /// A null searchPlayer leaves the row as it was. An entry whose player is null hides the row.
    /// </summary>
    public void Apply(SearchPlayerInfo searchPlayer)
    {
        if (null != searchPlayer)
        {
            Apply(searchPlayer.player);
        }
    }

    public void Apply(PlayerBase pBase)
    {
        // The player is stored first because the active state and Refresh both read isValid.
        this.player = pBase;

        UIUtil.SetActive(this, isValid);

        Refresh();
    }

    public void Refresh()
    {
        if (isValid)
        {
            SetPlayer(player);
        }
    }

    public void SetSelected(PlayerDraft.SetInfo setInfo)
    {
        if (null != setInfo && isValid)
        {
            // Players are matched by playerID, so separate instances of the same player still
            // highlight. A null setInfo or an empty row turns the highlight off.
            UIUtil.SetActive(goSelectGroup, IsEqurls(player, setInfo.selPlayerBase));
        }
        else
        {
            UIUtil.SetActive(goSelectGroup, false);
        }
    }


    private void SetPlayer(PlayerBase player)
    {
        if (null != unit_PlayerBase)
        {
            unit_PlayerBase.Apply(player);
        }

        if (null != label_auctionPrice)
        {
            // The price is formatted through GetMoneyText from player.price.
            UIUtil.SetLabel(label_auctionPrice, Manage.Utility.GetMoneyText(player.price));
        }
    }

    private bool IsEqurls(PlayerBase dest, PlayerBase src)
    {
        // This is true only when both players are non-null and their IDs are equal.
        if (null != dest && null != src && dest.playerID == src.playerID)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// 선수 click.
    /// </summary>
    public void OnClickSearchPlayer()
    {
        if (null != onClickPlayer)
        {
            // The row's stored player is passed on unchanged.
            onClickPlayer(player);
        }
    }

    /// <summary>
    /// 상세정보 click.
    /// </summary>
    public void OnClickDetailInfo()
    {
        // This opens the detail box for this row's player with Type.DefaltOnly.
        PlayerDetailBoxUI ui = PlayerDetailBoxUI.OpenDetail(player,
                                                            PlayerDetailBoxUI.Type.DefaltOnly,
                                                            63);

        if (null != ui)
        {
        }
    }
}
#endregion
