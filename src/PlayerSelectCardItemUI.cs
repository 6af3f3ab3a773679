/*
 * Wraps one card slot on the player-select screen: Apply builds a small PlayerCardUI under
 * goCardRoot, fills it with the player and labels the slot with that player's lineup position. The
 * card's click and long-press callbacks are routed through this slot to onClickPreviewCard and
 * onPressCard, so the owning screen only ever wires this class. Until Apply gets a non-null
 * player, the slot has no card: uniqueID reads 0 and the selection and adjust calls do nothing.
 */
using UnityEngine;

public class PlayerSelectCardItemUI : UIBase {
    [SerializeField] private UILabel label_PosName;
    [SerializeField] private GameObject goCardRoot;
    [SerializeField] private GameObject prefab_SmallCard;

    public dgOnUIEventArg1 onClickPreviewCard;
    public dgOnUIEventArg1 onPressCard;

    /// <summary>
    /// Stays null when Apply is never given a player, which is what the null guards below rely on.
    /// </summary>
    PlayerCardUI prefab_Card = null;

    public int uniqueID
    {
        get { return prefab_Card != null? prefab_Card.uniqueID: 0; }
    }

    public void Apply(PlayerBase player)
    {
        if ( null != player )
        {
            // The card is created here, on the first Apply with a player, and the handlers are
            // attached to that instance.
            prefab_Card = UIUtil.GetPrefab<PlayerCardUI>(goCardRoot, prefab_SmallCard);
            if ( null != prefab_Card )
            {
                prefab_Card.Apply(player);
                prefab_Card.onClickUID = OnClickPreviewCard;
                prefab_Card.onPressEvent = OnPressCard;
            }

            // Pitchers are labelled by their pitcher slot index and all other players by their
            // English batting position name.
            SetLineupInfo(player);
        }
    }

    public void Adjust()
    {
        if (null != prefab_Card)
        {
            prefab_Card.Adjust(prefab_Card.playerBase);
        }
    }

    public PlayerCardUI GetCardUI()
    {
        return prefab_Card;
    }

    public void SetSelected(bool bActive, Card.SelectType colorType = Card.SelectType.Dest)
    {
        if (null != prefab_Card)
        {
            prefab_Card.SetSelected(bActive, colorType);
        }
    }

    private void SetLineupInfo(PlayerBase player)
    {
        if( player.IsPitcher() )
        {
            // Called only from Apply after its null check, so player is never null here.
            UIUtil.SetLabel(label_PosName, Manage.Utility.GetLineupPositionPitcherName(player.pitcherIndex));
        }
        else
        {
            UIUtil.SetLabel(label_PosName, Manage.Utility.GetPositionNameENG(player.batterPosition));
        }
    }

    private void OnClickPreviewCard(int nUniqueID)
    {
        if (null != onClickPreviewCard)
        {
            onClickPreviewCard(nUniqueID);
        }
    }

    // 카드를 꾹 눌렀을때
    private void OnPressCard(int uID)
    {
        if (null != onPressCard)
        {
            onPressCard(uID);
        }
    }

}
