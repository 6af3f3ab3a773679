/*
 * Shows one player's name, year, position and enchant in a mission list row, and opens that
 * player's detail box when clicked. Apply ignores a null player, so the row keeps whatever player
 * it showed last.
 */
using Manage;
using System;
using UnityEngine;


public class SeasonMissionAchievePlayerListItem : UIBase
{
    [SerializeField] private Unit.PlayerBaseUI  uiPlayer;

    private PlayerBase currPlayer;


    public void Apply(PlayerBase player)
    {
        if (player == null)
        {
            return;
        }

        currPlayer = player;
        SetPlayerInfo(player);
    }

    private void SetPlayerInfo(PlayerBase player)
    {
        if (player != null && null != uiPlayer)
        {
            uiPlayer.SetPlayerName(player.name);
            uiPlayer.SetPlayerYear(player, UnitEnum.Size.Large);
            uiPlayer.SetPlayerPosition(player.mainPosition);
            uiPlayer.SetPlayerEnchantEx(player, UnitEnum.CardKind.FrontCard);
        }
    }

    public void OnClickPlayerInfo()
    {
        // Uses the player stored by the last non-null Apply. The trailing arguments are passed
        // through unchanged.
        PlayerDetailBoxUI.Open(currPlayer.uniqueID, true, (byte)currPlayer.playerEnchant, PlayerDetailBoxUI.Type.Defalut, 63);
    }
}
