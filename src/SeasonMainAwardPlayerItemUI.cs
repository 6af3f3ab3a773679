/*
 * Shows one page of season award leaders for a single record type. Apply puts the first valid
 * entry of the ranking list on a large player card with its record, and places each later entry in
 * a ranked row. When the list is null or empty, an empty panel is shown instead. For rival-team
 * leaders the card's stats are first filled from season tables, so the card reflects the season's
 * growth for that level.
 */
using System.Collections.Generic;
using UnityEngine;
using Season.App;

using Season;
using Unit;

public class SeasonMainAwardPlayerItemUI : UIBase
{
    [SerializeField]
    private UILabel label_Title;
    [SerializeField]
    private UILabel label_Title2;
    [SerializeField]
    private UILabel label_Empty;
    [SerializeField]
    private UILabel label_Page;
    [SerializeField]
    private GameObject go_CardDummy;
    [SerializeField]
    private GameObject prefab_SmallCard;
    [SerializeField]
    private UISprite spirte_TopMyTeam;
    [SerializeField]
    private UILabel label_TopRecord;
    [SerializeField]
    private PlayerRecordUI uiTopPlayerRec;
    [SerializeField]
    private GameObject go_AwardPlayer;
    [SerializeField]
    private GameObject go_AwardEmpty;

    /// <summary>
    /// One ranked row below the top card: it shows the player, the rank number and icon, a my-team
    /// marker and name colour, and the record value.
    /// </summary>
    [System.Serializable]
    public class SeasonMainAwardRankPlayerItemUI
    {
        [SerializeField]
        private GameObject gameObject;
        [SerializeField]
        private PlayerBaseUI uiPlayerBase;
        [SerializeField]
        private PlayerRecordUI uiPlayerRec;
        [SerializeField]
        private UISprite sprite_My;
        [SerializeField]
        private UISprite sprite_Rank;
        [SerializeField]
        private UILabel label_Rank;
        [SerializeField]
        private UILabel label_Name;

        public void Apply( UnitEnum.PlayerRecord type, PlayerBase pb, int rank, IRecord record, bool userTeam )
        {
            uiPlayerBase.Apply( pb );

            UIUtil.SetLabel( label_Rank, rank );
            UIUtil.SetActive( sprite_My, userTeam );
            UIUtil.SetColor( label_Name, ContentsColorTBL.GetColor( ( userTeam == true ) ? ContentsColorTBL.Type.SEASON_MY : ContentsColorTBL.Type.SEASON ) );
            uiPlayerRec.SetType( 0, type );
            uiPlayerRec.Apply( record );

            // Ranks 1 to 3 get their own icons, and any other rank gets the sprite name "-".
            switch( rank )
            {
            case 1:
                UIUtil.SetSprite( sprite_Rank, "P_1ST_ICON_S" );
                break;
            case 2:
                UIUtil.SetSprite( sprite_Rank, "P_2ND_ICON" );
                break;
            case 3:
                UIUtil.SetSprite( sprite_Rank, "P_3RD_ICON" );
                break;
            default:
                UIUtil.SetSprite( sprite_Rank, "-" );
                break;
            }
        }

        public void SetActive( bool bActive )
        {
            UIUtil.SetActive( gameObject, bActive );
        }
    }

    /// <summary>
    /// Holds the rows for list entries after the first; entry i fills row i-1.
    /// </summary>
    [SerializeField]
    private SeasonMainAwardRankPlayerItemUI[] uiRankPlayer = new SeasonMainAwardRankPlayerItemUI[ 4 ];

    private UnitEnum.PlayerRecord currRecordType;

    private SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }

    public void Apply( UnitEnum.PlayerRecord recordType, List<TopRankerInfo> playerList, int index )
    {
        currRecordType = recordType;

        SetDefaultUI();
        UIUtil.SetActive( go_AwardPlayer, ( playerList != null && playerList.Count > 0 ) );
        UIUtil.SetActive( go_AwardEmpty, !( playerList != null && playerList.Count > 0 ) );

        // All rows are hidden first, so rows without a matching entry stay hidden.
        if( playerList != null && playerList.Count > 0 )
        {
            for( int i = 0; i < uiRankPlayer.Length; i++ )
            {
                uiRankPlayer[ i ].SetActive( false );
            }

            for( int i = 0; i < playerList.Count; i++ )
            {
                TopRankerInfo topRank = playerList[ i ];
                // A null entry or an entry whose record yields no player is skipped. If it is
                // entry 0, no top card is filled.
                if( topRank == null )
                {
                    continue;
                }

                PlayerBase player = Season.Utility.GetPlayerBase( topRank.record );
                if( player == null )
                {
                    continue;
                }

                if( i == 0 )
                {
                    SetTopRankPlayerCard( currRecordType, player, topRank.record, topRank.isUserTeam );
                }
                else
                {
                    // For example, a five-entry list uses the top card for entry 0 and rows 0 to 3
                    // for entries 1 to 4.
                    uiRankPlayer[ i - 1 ].SetActive( true );
                    uiRankPlayer[ i - 1 ].Apply( currRecordType, player, topRank.ranking, topRank.record, topRank.isUserTeam );
                }
            }
        }
    }

    public void ApplyPageCount( int index, int count )
    {
        // The zero-based index is shown one-based; for example, index 0 of 3 passes 1 and 3.
        UIUtil.SetLabel( label_Page, Manage.Utility.GetStringFormat( 911224, ( index + 1 ), count ) );       // $d / $d
    }

    private void SetDefaultUI()
    {
        /* 타자 */
        // - 홈런 NN 선수
        // - 타점 NN 선수; RBI
        // - 득점 NN 선수
        // - 도루 NN 선수
        // - 안타 NN 선수

        /* 투수 */
        // - 다승 NN 선수
        // - 세이브 NN 선수; SV
        // - 탈삼진 NN 선수
        // - 홀드 NN 선수
        string name = Manage.Utility.GetRecordName( currRecordType );
        UIUtil.SetLabel( label_Title, Manage.Utility.GetStringFormat( 911108, name ) );     // $S 선수
        UIUtil.SetLabel( label_Title2, Manage.Utility.GetStringFormat( 911108, name ) );    // $S 선수
        UIUtil.SetLabel( label_Empty, 911223 );    // 해당기록 데이터가<br>없습니다.        
    }

    private void SetTopRankPlayerCard( UnitEnum.PlayerRecord type, PlayerBase player, IRecord record, bool userTeam )
    {
        if( player == null )
        {
            Debug.LogWarning( "!---PLAYERBASE NULL---!" );
            Debug.Break();
            return;
        }

        // Gets the card instance under the dummy from the small-card prefab; if none comes back,
        // nothing on the card or record is set.
        PlayerCardUI card = UIUtil.GetPrefab<PlayerCardUI>( go_CardDummy, prefab_SmallCard, false );
        if( card != null )
        {
            UIUtil.SetActive( card, true );
            UIUtil.SetActive( spirte_TopMyTeam, userTeam );

            // Stats are only built for players outside the user's team.
            if( userTeam == false )
            {
                int plvl = 1;
                byte[] pstat = null;

                // A stat entry for this exact player at the season level is used first. If there
                // is none, the default entry for the player's main position is used, and the level
                // stays 1 unless a table supplies one.
                SeasonPlayerUpStatData data = SeasonPlayerUpStatTBL.GetData( seasonMgr.seasonSetInfo.seasonLevel, player.playerID );
                if( data != null )
                {
                    plvl = data.level;
                    pstat = data.stats;
                }

                if( pstat == null )
                {
                    SeasonDefaultUpStatData defData = SeasonDefaultUpStatTBL.GetData( seasonMgr.seasonSetInfo.seasonLevel, player.mainPosition );
                    if( defData != null )
                    {
                        plvl = defData.level;
                        pstat = defData.stats;
                    }
                }

                if( pstat != null )
                {
                    // Each byte becomes the training stat whose PlayerAddStat value equals its
                    // index.
                    for( int i = 0; i < pstat.Length; i++ )
                    {
                        player.trainingStatus.Set( ( PlayerAddStat ) i, pstat[ i ] );
                    }

                    // Training exp is set to the total exp for the chosen level, which makes the
                    // card show that level.
                    player.trainingEXP = ManageLevelupExpTBL.GetTotalExpByLevel( player.cardKind, plvl );
                }
            }

            card.Apply( player );

            // =======================================================
            // record
            // =======================================================
            uiTopPlayerRec.SetType( 0, type );
            uiTopPlayerRec.Apply( record );
            switch( type )
            {
            case UnitEnum.PlayerRecord.B_Homerun:
            case UnitEnum.PlayerRecord.B_RBI:
            case UnitEnum.PlayerRecord.B_Runs:
            case UnitEnum.PlayerRecord.B_StealSuccess:
            case UnitEnum.PlayerRecord.B_HIT:
            case UnitEnum.PlayerRecord.P_Win:
            case UnitEnum.PlayerRecord.P_Save:
            case UnitEnum.PlayerRecord.P_PStrikeOut:
            case UnitEnum.PlayerRecord.P_Hold:
                {
                    // For the listed record types, a space and the record name are appended to
                    // whatever text the label holds at this point.
                    UIUtil.SetLabel( label_TopRecord, label_TopRecord.text + " " + Manage.Utility.GetRecordName( type ) );
                }
                break;
            }
        }
    }
}
