/*
 * Base class for player card faces. It keeps the PlayerBase being displayed, derives uniqueID and
 * playerID from it (0 when none is stored), and holds public callback fields for click, press and
 * release. The Apply overloads replace playerBase; the int overloads first build a card through
 * PlayerFactory. Adjust accepts a new player object only when both ids match the current one, and
 * subclasses refresh their widgets only when it returns true. The virtual setters are empty here
 * and are overridden by the faces that have those widgets.
 */
using UnityEngine;

public class PlayerCardUI : UIBase
{
    /// <summary>
    /// Every callback of this type receives a single integer id, which the faces fill with either
    /// playerID or uniqueID.
    /// </summary>
    public delegate void dgOnClickCard(int uID);
    public dgOnClickCard            onClick = null;
    public dgOnClickCard            onClickUID = null;
    public System.Action<PlayerBase> onClickBase = null;
    public dgOnClickCard            onPressEvent = null;
    public dgOnClickCard            onReleaseEvent = null;



    public PlayerBase playerBase { get; protected set; }
    /// <summary>
    /// Returns 0 when no player is stored, so an empty card compares as having id 0.
    /// </summary>
    public int uniqueID { get { return playerBase != null ? playerBase.uniqueID : 0; } }
    public int playerID { get { return playerBase != null ? playerBase.playerID : 0; } }
    public BoxCollider boxCollider { get { return gameObject.GetComponent<BoxCollider>(); } }

    /// <summary>
    /// The arguments are reordered for the factory, which takes enchant before breakValue.
    /// </summary>
    protected PlayerBase GetPlayerBase(int _playerUID, byte breakValue, int _enchant = 1, int exp = 0)
    {
        return PlayerFactory.BuildNewCard(_playerUID, _enchant, breakValue, exp);
    }

    public virtual void Apply(int _playerUID, byte breakValue, int _enchant = 1, int exp = 0)
    {
        PlayerBase player = GetPlayerBase(_playerUID, breakValue, _enchant, exp);
        Apply(player);
    }

    public virtual void Apply(PlayerBase player = null)
    {
        playerBase = player;
    }

    public virtual void Apply(Match.Player player = null)
    {
        playerBase = null != player ? player.playerBase : null;
    }

    /// <summary>
    /// Builds a new card from the ids and then runs the same identity check as Adjust(PlayerBase).
    /// </summary>
    public virtual bool Adjust(int _playerUID, byte breakValue, int enchant=1, int exp = 0)
    {
        PlayerBase player = GetPlayerBase(_playerUID, breakValue, enchant, exp);
        return Adjust(player);
    }

    public virtual bool Adjust(PlayerBase player)
    {
        // A null player is rejected without any warning.
        if (null == player) { return false; }

        // Example: with uniqueID 5 and playerID 100 stored, an incoming player with uniqueID 6
        // logs a warning and returns false with playerBase unchanged; on a card with no player
        // both ids are 0, so a player with non-zero ids is rejected.
        if (false == uniqueID.Equals(player.uniqueID) ||
        false == playerID.Equals(player.playerID))
        {
            Debug.LogWarningFormat("[CardUI] Refresh Error : uID - {0} != {1}, playerUID - {2} != {3} )",
            this.uniqueID, player.uniqueID, this.playerID, player.playerID);
            return false;
        }

        this.playerBase = player;
        return true;
    }
    public virtual bool Adjust(Match.Player player)
    {
        if (null == player) { return false; }

        // The unique id is read from the wrapped playerBase, while the player id is read from the
        // Match.Player itself.
        if (false == uniqueID.Equals(player.playerBase.uniqueID) ||
        false == playerID.Equals(player.playerID))
        {
            Debug.LogWarningFormat("[CardUI] Refresh Error : uID - {0} != {1}, playerUID - {2} != {3} )",
            this.uniqueID, player.playerBase.uniqueID, this.playerID, player.playerID);
            return false;
        }

        this.playerBase = player.playerBase;
        return true;
    }


    public virtual void SetSelected(bool isActive, Card.SelectType type = Card.SelectType.Dest) { }
    public virtual void SetEnableCollider(bool bActive) { if (null != boxCollider) { boxCollider.enabled = bActive; } }
    /// <summary>
    /// Any non-zero byte counts as locked.
    /// </summary>
    public void SetLockActive(byte btLock) { SetLockActive(0 < btLock ? true : false); }
    public virtual void SetLockActive(bool isActive) { }
    public virtual void SetCheckActive(bool isActive) { }
    public virtual void SetConditionActive(bool isActive) { }
    public virtual void SetOverall(int overall) { }
    public virtual void SetDetailActive(bool isActive) { }
    public virtual void SetSlotNo(int index) { }
    public virtual void ResetCardActive() { }
    public virtual void SetTextureColor(Color inputColor) { }
    public virtual void SetTrainingActive(bool isActive) { }
    public virtual void SetLimitBreak() { }

    /// <summary>
    /// By default only the GameObject's active state changes; subclasses add refresh work when the
    /// card is shown.
    /// </summary>
    public virtual void OnActive(bool bActive) { SetActive(bActive); }
    public virtual void SetEnchantActiveForEffect( bool isActive) {}
}
