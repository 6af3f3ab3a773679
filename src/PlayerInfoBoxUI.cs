/*
 * Fills a player info box from one PlayerBase. Apply pushes the player into the base card, then
 * into a batter position-rank panel and a pitch-rank panel, and finally refreshes the card icon
 * atlas under this object. The two rank panels are built from prefabs the first time they are
 * needed and cached in fields. Only the panel that matches isPitcher stays visible.
 */
using UnityEngine;
using Unit;
public class PlayerInfoBoxUI : UIBase
{
    [SerializeField] Unit.PlayerBaseUI uiPlayerBase;

    [SerializeField] GameObject goRootBatterPosRank; // 타자 포지션 랭크
    [SerializeField] GameObject goRootPitchRank; // 투수 구종 랭크

    /// <summary>
    /// Both fields start null and are filled lazily by SetPositionRankUI and SetPitchRankUI, so
    /// later calls reuse the same instances.
    /// </summary>
    Unit.PlayerPositionRankUI uiPositionRank;
    Unit.PlayerPitchRankUI uiPitchRank;

    public void Apply( PlayerBase player )
    {        
        // A null player skips every setter, but the atlas refresh below still runs.
        if(player != null)
        {   
            SetPlayerBaseUI( player );
            SetPositionRankUI( player );
            SetPitchRankUI( player );
        }

        Card.Utility.AllSetPlayerCardIconAtlas( gameObject );
    }

    void SetPlayerBaseUI( PlayerBase player )
    {
        if (null != uiPlayerBase)
        {
            uiPlayerBase.Apply( player );
            // a player outside the lineup (None) or on the bench (Max) has no field position: his card shows his main position
            if (PlayerPosition.None == player.position || PlayerPosition.Max == player.position) uiPlayerBase.SetPlayerPosition( player.mainPosition, true );
        }
    }

    void SetPositionRankUI( PlayerBase player )
    {
        if (null == uiPositionRank)
        {
            // Created under goRootBatterPosRank only while the cached field is null. If creation
            // yields null, the panel is skipped and creation is tried again on the next Apply.
            uiPositionRank = UIUtil.GetPrefab<PlayerPositionRankUI>( goRootBatterPosRank, new UIResc( "Frame/BatterPosRankFrameUI" ), true );
        }
        
        if (null != uiPositionRank)
        {
            // The batter and pitcher panels use opposite flags, so a pitcher hides this panel and
            // shows the pitch-rank one.
            uiPositionRank.SetActive( !player.isPitcher );
            uiPositionRank.Apply( player );
        }
    }

    void SetPitchRankUI( PlayerBase player )
    {
        if (null == uiPitchRank)
        {
            uiPitchRank = UIUtil.GetPrefab<PlayerPitchRankUI>( goRootPitchRank, new UIResc( "Frame/PitchRankFrameUI" ), true );
        }
        
        if(null != uiPitchRank)
        {
            uiPitchRank.SetActive( player.isPitcher );
            uiPitchRank.Apply( player );
        }
    }
}
