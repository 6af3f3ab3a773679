using UnityEngine;

/// <summary>
/// A card of the lineup list in the auction's lineup view; it shows as selected when its card is
/// among the players the set info has picked.
/// </summary>
public class AuctionLineupCardItemUI : UIBase
{
    [SerializeField] UILabel label_Name;
    [SerializeField] GameObject go_Select;

    public dgOnUIEventArg1 onClickCard;
    public dgOnUIEventArg1 onPressCard;

    public PlayerBase player { get; private set; }
    public int uniqueID { get { return player != null ? player.uniqueID : 0; } }

    public void Apply(LineupBoxSetInfo setInfo, PlayerBase player)
    {
        this.player = player;
        UIUtil.SetLabel(label_Name, player != null ? player.name : string.Empty);
    }

    public void SetSelected(LineupBoxSetInfo setInfo)
    {
        bool selected = setInfo != null && setInfo.selPlayers != null && player != null && setInfo.selPlayers.Contains(player.uniqueID);
        UIUtil.SetActive(go_Select, selected);
    }

    public void OnClickCard()
    {
        if (onClickCard != null && player != null) onClickCard(uniqueID);
    }

    public void OnPressCard()
    {
        if (onPressCard != null && player != null) onPressCard(uniqueID);
    }
}
