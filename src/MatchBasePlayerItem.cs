/*
 * List item for one match player showing name, year, picture and stats, with a toggle that marks a
 * steal selection. A click reports the player's role, captured by the last Apply, to onClickItem.
 */
using UnityEngine;

public class MatchBasePlayerItem : UIBase
{
    [SerializeField] Unit.PlayerBaseUI unit_PlayerBase;
    [SerializeField] Unit.PlayerStatUI unit_PlayerStat;

    public UIToggle toggle_Object;

    public System.Action<E_PLAYER_POSITION> onClickItem;

    public bool isToggle { get { return toggle_Object != null ? toggle_Object.value : false; } }

    /// <summary>
    /// Set only by Apply from the player's role; it keeps its default until Apply receives a
    /// non-null player.
    /// </summary>
    public E_PLAYER_POSITION position { get; private set; }
    //---------------------------------------------------------------------------
    public override void Clear()
    {
        base.Clear();

        unit_PlayerBase = null;
        unit_PlayerStat = null;
        toggle_Object = null;
        onClickItem = null;
    }
    //---------------------------------------------------------------------------
    public void Apply(Match.Player player)
    {
        // A null player hides the item and leaves the position and the toggle as they were.
        if(player == null)
        {
            SetActive(false);
            return;
        }

        SetActive(true);

        if(unit_PlayerBase != null)
        {
            unit_PlayerBase.SetPlayerName(player.playerBase.name);
            unit_PlayerBase.SetPlayerYear(player.playerBase, UnitEnum.Size.Large, false);
            unit_PlayerBase.SetPlayerPicture(UnitEnum.Size.Small, player.playerID);
        }

        if(unit_PlayerStat != null)
        {
            // Tutorial games show stats from the base player record; other games pass the whole
            // match player.
            if(Match.Instance.gameMgr.isTutorial)
            {
                unit_PlayerStat.Apply(player.playerBase);
            }
            else
            {
                unit_PlayerStat.Apply(player);
            }
        }

        if(toggle_Object != null)
        {
            // Each Apply resets the toggle to off; SetActiveSteal can turn it back on.
            toggle_Object.Set(false, true);
        }

        position = player.playerRole;
    }

    public void OnClickItem()
    {
        if (onClickItem != null)
            onClickItem(position);
    }

    public void SetActiveSteal(bool active)
    {
        if(toggle_Object != null)
        {
            toggle_Object.Set(active, true);
        }
    }
}
