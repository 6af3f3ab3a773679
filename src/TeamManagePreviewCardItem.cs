/*
 * Shows one small preview card for a lineup player. Apply builds the card from prefab_SmallCard,
 * routes its click and press to this item's public delegates, labels the position with a short
 * name and clears the check mark. Adjust refreshes the card from the player it already holds.
 * SetSelected only toggles the check group.
 */
using UnityEngine;
public class TeamManagePreviewCardItem : UIBase
{
    public dgOnUIEventArg1 onClickPreviewCard;
    public dgOnUIEventArg1 onPressCard;

    [SerializeField] private UILabel label_PosName; // 라인업 포지션 이름
    [SerializeField] private GameObject goCardRoot;
    [SerializeField] private GameObject prefab_SmallCard;
    [SerializeField] private GameObject goCheckGroup;

	private PlayerCardUI prefab_Card;
    /// <summary>
    /// Returns 0 until Apply has built a card, so callers can treat 0 as an empty slot.
    /// </summary>
    public int uniqueID { get { return (null != prefab_Card) ? prefab_Card.uniqueID : 0; } }

	private bool isSelected;

    public void Apply(PlayerBase player)
	{
        // A null player leaves the item as it was, with no card, label or selection change.
        if(player != null)
		{
            prefab_Card = UIUtil.GetPrefab<PlayerCardUI>( goCardRoot, prefab_SmallCard );

			// If the prefab cannot be made, the callbacks are skipped, but the label and check
			// state below are still set.
			if (null != prefab_Card)
			{
				prefab_Card.Apply( player );
				prefab_Card.onClickUID = OnClickPreviewCard;
                prefab_Card.onPressEvent = OnPressCard;
            }

            SetLineupInfo( player );
            SetSelected( false );
		}
	}

    public void Adjust()
    {
        if(null != prefab_Card)
        {
            // Reapplies the card's own current player, so this works only after a successful
            // Apply.
            prefab_Card.Adjust( prefab_Card.playerBase );
        }
    }

    public PlayerCardUI GetCardUI()
	{
        return prefab_Card;
    }

    // 선택 상태 표시
    public void SetSelected(bool bActive, Card.SelectType colorType = Card.SelectType.Dest)
    {
        // The flag is stored before the null check, so it reflects the request even when no check
        // group is assigned.
        isSelected = bActive;

		if (null != goCheckGroup)
		{
            UIUtil.SetActive( goCheckGroup, bActive );
        }
    }

    // 포지션 알파벳 변경
    void SetLineupInfo(PlayerBase player)
	{
        // Pitchers are labelled from their rotation index, and batters from the English name of
        // their batter position.
        if (player.IsPitcher() == true)
		{
            UIUtil.SetLabel( label_PosName, Manage.Utility.GetLineupPositionPitcherName(player.pitcherIndex) );
        }
        else
		{
            UIUtil.SetLabel( label_PosName, Manage.Utility.GetPositionNameENG( player.batterPosition ));
        }
    }

	void OnClickPreviewCard( int nUniqueID )
	{
		// Passes the card's uniqueID on to onClickPreviewCard when a listener is attached.
		// Otherwise the click is dropped.
		if( onClickPreviewCard != null )
		{
            onClickPreviewCard( nUniqueID );
        }
    }

    void OnPressCard( int uID )
    {
        if(onPressCard != null)
        {
            onPressCard( uID );
        }
    }
}
