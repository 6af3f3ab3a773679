/*
 * Fills one player card with a position and slot label, a small card created on first use, and
 * either batter or pitcher records. The two-player Apply overload takes position and slot from the
 * second player, while the card and records show the first player. Both overloads end in
 * ApplyRecord, which uses bPitcher to choose between the batter widgets and the pitcher widget.
 */
using UnityEngine;


public class GameSimulCardItem : UIBase
{
    [SerializeField]
    Unit.PlayerBaseUI unit_PlayerBase = null;

    [SerializeField]
    Unit.PlayerRecordUI unit_BatterRec = null;

    [SerializeField]
    Unit.PlayerRecordUI unit_BatterRec_Hit = null;

    [SerializeField]
    Unit.PlayerRecordUI unit_PitcherRec = null;

    [SerializeField]
    GameObject object_CardRoot = null;

    /// <summary>
    /// Created from AppResc.smallCardPrefab under object_CardRoot on the first Apply and reused
    /// afterwards. If GetPrefab yields null, the card step is skipped and creation is retried on
    /// the next Apply.
    /// </summary>
    public SmallCardItem cardItem { get; private set; }


    /// <summary>
    /// UI갱신.
    /// </summary>
    public void Apply(Match.Player player , bool bPitcher) {
        if(null != unit_PlayerBase ) {
            PlayerPosition pos = bPitcher ? player.pitcherPos : player.batterPos;
            // 교체 대상이 투수면 포지션에 P를 표시한다.
            if ( false == bPitcher && player.playerBase.isPitcher ) pos = PlayerPosition.P;
            
            // For PlayerPosition.Max the label is the text for key 910076 followed by slotIndex
            // minus 8, so a slotIndex of 10 shows that text and 2.
            if (pos == PlayerPosition.Max)
            {
                unit_PlayerBase.SetPlayerPosition(string.Format("{0} {1}", Manage.Utility.GetString(910076), player.slotIndex - 8));
            }
            else
            {
                unit_PlayerBase.SetPlayerPosition(pos, !bPitcher);
            }
            unit_PlayerBase.SetPlayerSlotIndex( player.slotIndex , bPitcher );
        }

        if ( null == cardItem ) {
            cardItem = UIUtil.GetPrefab<SmallCardItem>( object_CardRoot , AppResc.smallCardPrefab , false );
        }
        if(null != cardItem ) {
            cardItem.Apply( player );
            cardItem.SetConditionActive( true );
        }

        ApplyRecord( player , bPitcher );
    }


    /// <summary>
    /// Position and slot come from changePlayer, but the pitcher check, the card and the records
    /// use player, so each side of a swap can show the other player's slot.
    /// </summary>
    public void Apply(Match.Player player , Match.Player changePlayer ,  bool bPitcher) {
        if(null != unit_PlayerBase ) {
            PlayerPosition pos = bPitcher ? changePlayer.pitcherPos : changePlayer.batterPos;
            // 교체 대상이 투수면 포지션에 P를 표시한다.
            if ( false == bPitcher && player.playerBase.isPitcher ) pos = PlayerPosition.P;

            if (pos == PlayerPosition.Max)
            {
                unit_PlayerBase.SetPlayerPosition(string.Format("{0} {1}", Manage.Utility.GetString(910076), changePlayer.slotIndex - 8));
            }
            else
            {
                unit_PlayerBase.SetPlayerPosition(pos, !bPitcher);
            }
            unit_PlayerBase.SetPlayerSlotIndex( changePlayer.slotIndex , bPitcher );
        }

        if ( null == cardItem ) {
            cardItem = UIUtil.GetPrefab<SmallCardItem>( object_CardRoot , AppResc.smallCardPrefab , false );
        }
        if(null != cardItem ) {
            cardItem.Apply( player );
            cardItem.SetConditionActive( true );
        }

        ApplyRecord( player , bPitcher );
    }


    /// <summary>
    /// Batter widgets are shown when bPitcher is false and the pitcher widget when it is true; each
    /// present widget is still filled even while hidden.
    /// </summary>
    void ApplyRecord(Match.Player player , bool bPitcher) {
        if(null != unit_BatterRec ) {
            unit_BatterRec.SetActive( !bPitcher );
            unit_BatterRec.Apply( Manage.Utility.GetRecord( player ) );
        }
        if(null != unit_BatterRec_Hit ) {
            unit_BatterRec_Hit.SetActive( !bPitcher );
            unit_BatterRec_Hit.Apply( player.batterRec );
        }
        if(null != unit_PitcherRec ) {
            unit_PitcherRec.SetActive( bPitcher );
            unit_PitcherRec.Apply( Manage.Utility.GetRecord( player ) );
        }
    }
}
