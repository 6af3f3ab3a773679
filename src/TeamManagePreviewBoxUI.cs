/*
 * Shows a read-only preview of one roster's lineup, as pitcher cards, batter cards with DH, or
 * batter cards without DH, plus the selected player's stats. Open activates the box and calls
 * Apply, which stores the roster and view settings in setInfo, fills every card, and then runs
 * Refresh. Refresh shows the group that matches setInfo, syncs the toggles, selects the first card
 * of that group and updates coach icon visibility. Selecting a card looks the player up, then
 * draws base stats and bonus stats, where staff bonuses are added only while the team-deck toggle
 * is on. Init must run before Apply, because it creates setInfo and wires the card callbacks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnitEnum;
using System.Linq;
using Manage;

public class TeamManagePreviewBoxUI : UIBase {
    /// <summary>
    /// SetActiveByLineupObject shows exactly one of these three groups: pitchers, batters with DH,
    /// or batters without DH.
    /// </summary>
    [SerializeField]
    GameObject goPitcherGroup;
    [SerializeField]
    GameObject goBatterGroup;
    [SerializeField]
    GameObject goBatterDHx;

    #region ===============================================================================
    /// <summary>
    /// Values line up with the card order used in SetLineupPlayerData: LF through C at indices 0 to
    /// 8, then Sub0 at 9 up to Sub5 at 14.
    /// </summary>
    public enum BatterSlotType {
        LF,
        CF,
        RF,
        TB,
        SS,
        SB,
        FB,
        DH,
        C,
        Sub0,
        Sub1,
        Sub2,
        Sub3,
        Sub4,
        Sub5,
        Max
    }

    public enum eTabType {
        Pitcher,
        Batter
    }

    #endregion

    //투수
    [SerializeField]
    TeamManagePreviewCardItem[] pitcherCardList;

    //타자
    [SerializeField]
    TeamManagePreviewCardItem[] batterCardList;

    /// <summary>
    /// Filled only when Config.isWithoutDH is set. It takes indices 0 to 14, so it needs at least
    /// fifteen cards, one more than batterCardList uses.
    /// </summary>
    [SerializeField]
    TeamManagePreviewCardItem[] batterCardListDHx;


    //코치 리스트 Item
    [SerializeField]
    TeamManageCoachIconItem[] pitcherCoachIconList;
    /// <summary>
    /// One icon item per card, matched by index. Each item holds one slot per staff position index
    /// c, as set in SetLineupPlayerData.
    /// </summary>
    [SerializeField]
    TeamManageCoachIconItem[] batterCoachIconList;

    //코치 버프 조회 On/Off
    bool isTeamDeck { get { return ( null != toggle_TeamDeck ) ? toggle_TeamDeck.value : false; } }
    [SerializeField]
    UIToggle toggle_TeamDeck;

    //기본스텟 & 버프스텟
    [SerializeField]
    Unit.PlayerBaseUI uiPlayerBase;
    [SerializeField]
    Unit.PlayerStatUI uiPlayerStat;
    [SerializeField]
    PlayerBuffStatUI uiPlayerBuffStat;

    [SerializeField]
    Unit.StringUIs stringUIs;

    /// <summary>
    /// Created in Init. Apply, Refresh and the change handlers all dereference it, so they must not
    /// run before Init.
    /// </summary>
    public LineupBoxSetInfo setInfo { get; private set; }
    public Roster roster { get; private set; }
    public PlayerBase selPlayer { get; private set; }

    /// <summary>
    /// Gives 0 when nothing is selected. Adjust passes this value back to OnClickPlayerCard.
    /// </summary>
    public int selUID { get { return null != selPlayer ? selPlayer.uniqueID : 0; } }
    public bool isInitialize { get; private set; } = false;

    public LineupToggleGroupUI uiToggleGroup;

    /// <summary>
    /// Outside listener for long presses. OnPressCard forwards the card's unique ID to it only when
    /// it is set.
    /// </summary>
    public dgOnUIEventArg1 onPressCard;

    /// <summary>
    /// Rebuilt from the selected player's data on each selection. SetBuffStat then resets it and
    /// fills it again each time it runs.
    /// </summary>
    StatUnit addStat_TeamDeck;
    public override void Init () {
        base.Init ();

        // A preview-only setup. SetRosterNo, SetLineupType and SetDHType in Apply fill in the
        // rest.
        setInfo = new LineupBoxSetInfo ( LineupView.ContentsType.Preview, false, LineupBoxSetInfo.SelectType.Only );

        foreach ( var u in pitcherCardList ) {
            u.onClickPreviewCard = OnClickPlayerCard;
            u.onPressCard = OnPressCard;
        }
        foreach ( var u in batterCardList ) {
            u.onClickPreviewCard = OnClickPlayerCard;
            u.onPressCard = OnPressCard;
        }
        // All three lists report back to this box, so a click in any group goes through the same
        // selection path.
        foreach ( var u in batterCardListDHx ) {
            u.onClickPreviewCard = OnClickPlayerCard;
            u.onPressCard = OnPressCard;
        }

        if ( null != uiToggleGroup ) {
            uiToggleGroup.Init ();
        }

        // Each key is removed before it is registered. On a growth or experience refresh, Adjust
        // redraws the cards and reselects the current player.
        RefreshUI.Remove ( "Preview_PlayerGrowth" );
        RefreshUI.Register ( "Preview_PlayerGrowth", RefreshType.Player_Growth, Adjust );
        RefreshUI.Remove ( "Preview_PlayerExp" );
        RefreshUI.Register ( "Preview_PlayerExp", RefreshType.Player_Exp, Adjust );

        SetStaticUI ();
    }
    /// <summary>
    /// Removes the same two keys that Init registered before base teardown.
    /// </summary>
    public override void Clear () {
        RefreshUI.Remove ( "Preview_PlayerGrowth" );
        RefreshUI.Remove ( "Preview_PlayerExp" );
        base.Clear ();
    }
    /// <summary>
    /// Plays the cancel sound, hides the box and reports that the close was handled.
    /// </summary>
    public override bool Shuts () {
        AppSound.PlayUISound ( UIEffectSound.Cancel );
        SetActive ( false );
        return true;
    }

    /// <summary>
    /// Lets every card redraw itself first. Then it runs the selection again for the same unique
    /// ID, so the stat panels pick up the changed player data.
    /// </summary>
    public void Adjust () {
        SetAdjustList ( pitcherCardList );
        SetAdjustList ( batterCardList );
        SetAdjustList ( batterCardListDHx );

        OnClickPlayerCard ( selUID );
    }

    /// <summary>
    /// Null or empty arrays and null entries are skipped.
    /// </summary>
    void SetAdjustList ( TeamManagePreviewCardItem[] arrCards ) {
        if ( null != arrCards && 0 < arrCards.Length ) {
            foreach ( var t in arrCards ) {
                if ( null != t ) {
                    t.Adjust ();
                }
            }
        }
    }

    /// <summary>
    /// A null roster is ignored, and the previous roster and settings stay in place.
    /// </summary>
    public void Apply ( Roster _roster, bool bPitcher, bool bDHo ) {
        if ( _roster != null ) {
            roster = _roster;

            setInfo.SetRosterNo ( _roster.rosterNo );
            setInfo.SetLineupType ( bPitcher );
            setInfo.SetDHType ( bDHo );

            // Cards must be filled before Refresh, because ApplyPlayers reads the unique ID of the
            // first card in the visible group.
            SetLineupPlayerData ();

            Refresh ();
        }
    }
    public void Refresh () {
        SetActiveByLineupObject ( setInfo );
        SetToggleGroup ( setInfo );

        ApplyPlayers ();

        SetCoachIcon ();
    }

    /// <summary>
    /// Selects the first card of the group currently shown. If the roster lookup returns null, no
    /// selection is made and the stat panels keep their previous content.
    /// </summary>
    public void ApplyPlayers () {
        if ( setInfo.isPitcherType ) {
            PlayerBase player = roster.GetLineupPitcher ( pitcherCardList [ 0 ].uniqueID );
            if ( null != player )
                OnClickPlayerCard ( player.uniqueID );
        }
        else {
            if ( setInfo.isDH ) {
                PlayerBase player = roster.GetLineupBatter ( batterCardList [ 0 ].uniqueID );
                if ( null != player )
                    OnClickPlayerCard ( player.uniqueID );
            }
            else {
                // The extra 0 argument picks the no-DH lineup, matching the GetLineupBatters(0)
                // call that filled these cards.
                PlayerBase player = roster.GetLineupBatter ( batterCardListDHx [ 0 ].uniqueID, 0 );
                if ( null != player )
                    OnClickPlayerCard ( player.uniqueID );
            }
        }
    }

    /// <summary>
    /// A click on the tab that is already active does nothing. Both lineup types reset the select
    /// type to None before Refresh.
    /// </summary>
    private void OnChange_Lineup ( LineupBoxSetInfo.LineupType type ) {
        if ( setInfo.lineupType == type )
            return;

        setInfo.SetLineupType ( type );
        switch ( setInfo.lineupType ) {
            case LineupBoxSetInfo.LineupType.Pitcher:
            setInfo.SetSelectType ( LineupBoxSetInfo.SelectType.None );
            break;
            default: {
                    setInfo.SetSelectType ( LineupBoxSetInfo.SelectType.None );
                    break;
                }
        }

        Refresh ();
    }

    /// <summary>
    /// Same early return as the lineup change. Only a real DH switch triggers Refresh, which then
    /// shows the other batter group.
    /// </summary>
    private void OnChange_DH ( bool bDHo ) {
        if ( setInfo.isDH == bDHo ) {
            return;
        }

        setInfo.SetDHType ( bDHo );

        Refresh ();
    }
    public void OnClickPitcher () {
        AppSound.PlayUISound ( UIEffectSound.MenuSelect );

        OnChange_Lineup ( LineupBoxSetInfo.LineupType.Pitcher );
    }
    public void OnClickBatter () {
        AppSound.PlayUISound ( UIEffectSound.MenuSelect );

        OnChange_Lineup ( LineupBoxSetInfo.LineupType.Batter );
    }
    public void OnClick_DHo () {
        AppSound.PlayUISound ( UIEffectSound.MenuSelect );

        OnChange_DH ( true );
    }
    public void OnClick_DHx () {
        AppSound.PlayUISound ( UIEffectSound.MenuSelect );

        OnChange_DH ( false );
    }

    public void OnClose () {
        SetActive ( false );
    }
    /// <summary>
    /// Highlights the card whose unique ID matches in all three lists, so hidden groups also track
    /// the selection. If FindPlayerCard returns null, selPlayer becomes null and the stat panels
    /// keep showing the previous player.
    /// </summary>
    public void OnClickPlayerCard ( int nUniqueID ) {
        if ( isInitialize ) {
            isInitialize = false;
        }

        foreach ( var card in pitcherCardList ) {
            card.SetSelected ( card.uniqueID == nUniqueID, Card.SelectType.Dest );
        }
        foreach ( var card in batterCardList ) {
            card.SetSelected ( card.uniqueID == nUniqueID, Card.SelectType.Dest );
        }
        foreach ( var card in batterCardListDHx ) {
            card.SetSelected ( card.uniqueID == nUniqueID, Card.SelectType.Dest );
        }

        selPlayer = Utility.FindPlayerCard ( nUniqueID );
        if ( null != selPlayer ) {
            uiPlayerBase.Apply ( selPlayer );
            // A new stat unit is made for each selected player before SetBuffStat fills it.
            addStat_TeamDeck = StatUnit.Build ( selPlayer.playerData );

            SetBaseStat ();
            SetBuffStat ();
        }
    }

    /// <summary>
    /// Passes the press through to onPressCard only when a listener is set.
    /// </summary>
    public void OnPressCard ( int uID ) {
        if ( null != onPressCard ) {
            onPressCard ( uID );
        }
    }

    /// <summary>
    /// Only bonus stats and icons depend on the toggle, so base stats are not redrawn. With no
    /// player selected yet, SetBuffStat leaves the bonus stats as they are.
    /// </summary>
    public void OnClickTeamDeck () {
        AppSound.PlayUISound ( UIEffectSound.MenuSelect );
        Debug.Log ( "팀덱 스탯이 갱신 되었습니다." );

        SetBuffStat ();
        SetCoachIcon ();
    }

    /// <summary>
    /// Assigns the seven stat types to slots 0 to 6, chosen by the current tab rather than by the
    /// player, and then applies the selected player.
    /// </summary>
    void SetBaseStat () {
        int n = 0;
        if ( setInfo.isPitcherType ) {
            uiPlayerStat.SetType ( n++, PlayerStat.P_Control );
            uiPlayerStat.SetType ( n++, PlayerStat.P_Movement );
            uiPlayerStat.SetType ( n++, PlayerStat.P_Power );
            uiPlayerStat.SetType ( n++, PlayerStat.P_Speed );
            uiPlayerStat.SetType ( n++, PlayerStat.P_Stamina );
            uiPlayerStat.SetType ( n++, PlayerStat.P_Spirits );
            uiPlayerStat.SetType ( n++, PlayerStat.P_Recovery );
        }
        else {
            uiPlayerStat.SetType ( n++, PlayerStat.B_LContact );
            uiPlayerStat.SetType ( n++, PlayerStat.B_RContact );
            uiPlayerStat.SetType ( n++, PlayerStat.B_Power );
            uiPlayerStat.SetType ( n++, PlayerStat.B_Eye );
            uiPlayerStat.SetType ( n++, PlayerStat.B_Speed );
            uiPlayerStat.SetType ( n++, PlayerStat.B_Defense );
            uiPlayerStat.SetType ( n++, PlayerStat.B_Throw );
        }

        uiPlayerStat.Apply ( selPlayer );
    }

    /// <summary>
    /// Does nothing until a player has been selected. The unit is reset on every call, and staff
    /// stats for this roster are added only while the toggle is on, so switching the toggle off
    /// shows the unit without them.
    /// </summary>
    void SetBuffStat () {
        if ( null == addStat_TeamDeck || null == selPlayer )
            return;
        addStat_TeamDeck.Reset ();
        if ( isTeamDeck ) {
            Staff.Utility.AppendStaffStat ( StaffManager.Inst.FindRoster ( roster.rosterNo ), selPlayer, addStat_TeamDeck );
        }

        uiPlayerBuffStat.SetAddStat ( selPlayer, addStat_TeamDeck );
    }

    /// <summary>
    /// Only changes visibility. The per-slot values of each icon are set in SetLineupPlayerData.
    /// </summary>
    void SetCoachIcon () {
        for ( int i = 0; i < pitcherCoachIconList.Length; i++ ) {
            UIUtil.SetActive ( pitcherCoachIconList [ i ], isTeamDeck );
        }
        for ( int i = 0; i < batterCoachIconList.Length; i++ ) {
            UIUtil.SetActive ( batterCoachIconList [ i ], isTeamDeck );
        }
    }

    /// <summary>
    /// Static captions, set once from Init using numeric text IDs.
    /// </summary>
    void SetStaticUI () {
        UIUtil.SetLabel ( transform, "Label_TogPitcher", 925201 );
        UIUtil.SetLabel ( transform, "Label_TogBatter", 925202 );

        UIUtil.SetLabel ( transform, "Label_TogTeamDeck", 929504 );
        UIUtil.SetLabel ( transform, "Label_Bench", 925241 );

        Unit.StringUIs.SetLabel ( stringUIs, 0, 929500 );
        Unit.StringUIs.SetLabel ( stringUIs, 1, 929501 );
        Unit.StringUIs.SetLabel ( stringUIs, 2, 929502 );
        Unit.StringUIs.SetLabel ( stringUIs, 3, 929503 );
    }

    void SetToggleGroup ( LineupBoxSetInfo _setInfo ) {
        if ( null != uiToggleGroup ) {
            uiToggleGroup.Apply ( _setInfo );
        }
    }

    /// <summary>
    /// With the pitcher tab shown, both batter groups are hidden whatever the DH setting is.
    /// </summary>
    void SetActiveByLineupObject ( LineupBoxSetInfo _setInfo ) {
        UIUtil.SetActive ( goPitcherGroup, _setInfo.isPitcherType );
        UIUtil.SetActive ( goBatterGroup, !_setInfo.isPitcherType && _setInfo.isDH );
        UIUtil.SetActive ( goBatterDHx, !_setInfo.isPitcherType && !_setInfo.isDH );
    }

    /// <summary>
    /// Fills every card from the roster's current lineups and works out coach icon slots. Each list
    /// is skipped when the roster returns null for it.
    /// </summary>
    void SetLineupPlayerData () {
        if ( roster == null ) {
            return;
        }

        var pitchers = roster.GetLineupPitchers ();
        if ( null != pitchers ) {
            // Pitcher cards are filled by list position, so card i shows pitchers[i].
            for ( int i = 0; i < pitcherCardList.Length; i++ ) {
                pitcherCardList [ i ].Apply ( pitchers [ i ] );
            }

            //코치 스킬아이콘
            var count = StaffDefinePositionTBL.GetCount ();
            for ( int i = 0; i < pitcherCoachIconList.Length; i++ ) {
                for ( int c = 0; c < count; c++ ) {
                    StaffBase staff = StaffManager.Inst.GetStaffBaseInRoster ( roster.rosterNo, c + 1 );
                    bool bUsingSlot = false;
                    if ( null != staff ) {
                        // A Head staff member is checked with the enchant rule and every other
                        // position with the type rule. An empty staff slot leaves bUsingSlot
                        // false.
                        if ( staff.enum_position == StaffPosition.Head )
                            bUsingSlot = Staff.Utility.IsSatisfyStaffEnchant ( staff, pitchers [ i ] );
                        else
                            bUsingSlot = Staff.Utility.IsSatisfyStaffType ( staff, pitchers [ i ] );
                    }

                    pitcherCoachIconList [ i ].SetValue ( c, bUsingSlot );
                }
            }
        }

        var batters = roster.GetLineupBatters ();
        if ( null != batters ) {
            // Batters are matched by position rather than by list order, and a position with no
            // player gives a null card.
            batterCardList [ 0 ].Apply ( GetBatterInfoByPosition ( batters, PlayerPosition.LF ) );
            batterCardList [ 1 ].Apply ( GetBatterInfoByPosition ( batters, PlayerPosition.CF ) );
            batterCardList [ 2 ].Apply ( GetBatterInfoByPosition ( batters, PlayerPosition.RF ) );
            batterCardList [ 3 ].Apply ( GetBatterInfoByPosition ( batters, PlayerPosition.TB ) );
            batterCardList [ 4 ].Apply ( GetBatterInfoByPosition ( batters, PlayerPosition.SS ) );
            batterCardList [ 5 ].Apply ( GetBatterInfoByPosition ( batters, PlayerPosition.SB ) );
            batterCardList [ 6 ].Apply ( GetBatterInfoByPosition ( batters, PlayerPosition.FB ) );
            batterCardList [ 7 ].Apply ( GetBatterInfoByPosition ( batters, PlayerPosition.DH ) );
            batterCardList [ 8 ].Apply ( GetBatterInfoByPosition ( batters, PlayerPosition.C ) );
            // Bench players use PlayerPosition.Max and are told apart by batterIndex. For example,
            // card 9 shows the player at Max with batterIndex 9.
            batterCardList [ 9 ].Apply ( GetBatterInfoByPosition ( batters, PlayerPosition.Max, 9 ) );
            batterCardList [ 10 ].Apply ( GetBatterInfoByPosition ( batters, PlayerPosition.Max, 10 ) );
            batterCardList [ 11 ].Apply ( GetBatterInfoByPosition ( batters, PlayerPosition.Max, 11 ) );
            batterCardList [ 12 ].Apply ( GetBatterInfoByPosition ( batters, PlayerPosition.Max, 12 ) );
            batterCardList [ 13 ].Apply ( GetBatterInfoByPosition ( batters, PlayerPosition.Max, 13 ) );

            //코치 스킬아이콘
            var count = StaffDefinePositionTBL.GetCount ();
            // Runs the same Head and non-Head check as the pitcher loop, once for each of the
            // fourteen batter cards, using the same position lookups as the card fill above.
            for ( int c = 0; c < count; c++ ) {
                StaffBase staff = StaffManager.Inst.GetStaffBaseInRoster ( roster.rosterNo, c + 1 );

                if ( null != staff ) {
                    batterCoachIconList [ 0 ].SetValue ( c, ( staff.enum_position == StaffPosition.Head ) ? Staff.Utility.IsSatisfyStaffEnchant ( staff, GetBatterInfoByPosition ( batters, PlayerPosition.LF ) ) : Staff.Utility.IsSatisfyStaffType ( staff, GetBatterInfoByPosition ( batters, PlayerPosition.LF ) ) );
                    batterCoachIconList [ 1 ].SetValue ( c, ( staff.enum_position == StaffPosition.Head ) ? Staff.Utility.IsSatisfyStaffEnchant ( staff, GetBatterInfoByPosition ( batters, PlayerPosition.CF ) ) : Staff.Utility.IsSatisfyStaffType ( staff, GetBatterInfoByPosition ( batters, PlayerPosition.CF ) ) );
                    batterCoachIconList [ 2 ].SetValue ( c, ( staff.enum_position == StaffPosition.Head ) ? Staff.Utility.IsSatisfyStaffEnchant ( staff, GetBatterInfoByPosition ( batters, PlayerPosition.RF ) ) : Staff.Utility.IsSatisfyStaffType ( staff, GetBatterInfoByPosition ( batters, PlayerPosition.RF ) ) );
                    batterCoachIconList [ 3 ].SetValue ( c, ( staff.enum_position == StaffPosition.Head ) ? Staff.Utility.IsSatisfyStaffEnchant ( staff, GetBatterInfoByPosition ( batters, PlayerPosition.TB ) ) : Staff.Utility.IsSatisfyStaffType ( staff, GetBatterInfoByPosition ( batters, PlayerPosition.TB ) ) );
                    batterCoachIconList [ 4 ].SetValue ( c, ( staff.enum_position == StaffPosition.Head ) ? Staff.Utility.IsSatisfyStaffEnchant ( staff, GetBatterInfoByPosition ( batters, PlayerPosition.SS ) ) : Staff.Utility.IsSatisfyStaffType ( staff, GetBatterInfoByPosition ( batters, PlayerPosition.SS ) ) );
                    batterCoachIconList [ 5 ].SetValue ( c, ( staff.enum_position == StaffPosition.Head ) ? Staff.Utility.IsSatisfyStaffEnchant ( staff, GetBatterInfoByPosition ( batters, PlayerPosition.SB ) ) : Staff.Utility.IsSatisfyStaffType ( staff, GetBatterInfoByPosition ( batters, PlayerPosition.SB ) ) );
                    batterCoachIconList [ 6 ].SetValue ( c, ( staff.enum_position == StaffPosition.Head ) ? Staff.Utility.IsSatisfyStaffEnchant ( staff, GetBatterInfoByPosition ( batters, PlayerPosition.FB ) ) : Staff.Utility.IsSatisfyStaffType ( staff, GetBatterInfoByPosition ( batters, PlayerPosition.FB ) ) );
                    batterCoachIconList [ 7 ].SetValue ( c, ( staff.enum_position == StaffPosition.Head ) ? Staff.Utility.IsSatisfyStaffEnchant ( staff, GetBatterInfoByPosition ( batters, PlayerPosition.DH ) ) : Staff.Utility.IsSatisfyStaffType ( staff, GetBatterInfoByPosition ( batters, PlayerPosition.DH ) ) );
                    batterCoachIconList [ 8 ].SetValue ( c, ( staff.enum_position == StaffPosition.Head ) ? Staff.Utility.IsSatisfyStaffEnchant ( staff, GetBatterInfoByPosition ( batters, PlayerPosition.C ) ) : Staff.Utility.IsSatisfyStaffType ( staff, GetBatterInfoByPosition ( batters, PlayerPosition.C ) ) );

                    batterCoachIconList [ 9 ].SetValue ( c, ( staff.enum_position == StaffPosition.Head ) ? Staff.Utility.IsSatisfyStaffEnchant ( staff, GetBatterInfoByPosition ( batters, PlayerPosition.Max, 9 ) ) : Staff.Utility.IsSatisfyStaffType ( staff, GetBatterInfoByPosition ( batters, PlayerPosition.Max, 9 ) ) );
                    batterCoachIconList [ 10 ].SetValue ( c, ( staff.enum_position == StaffPosition.Head ) ? Staff.Utility.IsSatisfyStaffEnchant ( staff, GetBatterInfoByPosition ( batters, PlayerPosition.Max, 10 ) ) : Staff.Utility.IsSatisfyStaffType ( staff, GetBatterInfoByPosition ( batters, PlayerPosition.Max, 10 ) ) );
                    batterCoachIconList [ 11 ].SetValue ( c, ( staff.enum_position == StaffPosition.Head ) ? Staff.Utility.IsSatisfyStaffEnchant ( staff, GetBatterInfoByPosition ( batters, PlayerPosition.Max, 11 ) ) : Staff.Utility.IsSatisfyStaffType ( staff, GetBatterInfoByPosition ( batters, PlayerPosition.Max, 11 ) ) );
                    batterCoachIconList [ 12 ].SetValue ( c, ( staff.enum_position == StaffPosition.Head ) ? Staff.Utility.IsSatisfyStaffEnchant ( staff, GetBatterInfoByPosition ( batters, PlayerPosition.Max, 12 ) ) : Staff.Utility.IsSatisfyStaffType ( staff, GetBatterInfoByPosition ( batters, PlayerPosition.Max, 12 ) ) );
                    batterCoachIconList [ 13 ].SetValue ( c, ( staff.enum_position == StaffPosition.Head ) ? Staff.Utility.IsSatisfyStaffEnchant ( staff, GetBatterInfoByPosition ( batters, PlayerPosition.Max, 13 ) ) : Staff.Utility.IsSatisfyStaffType ( staff, GetBatterInfoByPosition ( batters, PlayerPosition.Max, 13 ) ) );
                }
                else {
                    batterCoachIconList [ 0 ].SetValue ( c, false );
                    batterCoachIconList [ 1 ].SetValue ( c, false );
                    batterCoachIconList [ 2 ].SetValue ( c, false );
                    batterCoachIconList [ 3 ].SetValue ( c, false );
                    batterCoachIconList [ 4 ].SetValue ( c, false );
                    batterCoachIconList [ 5 ].SetValue ( c, false );
                    batterCoachIconList [ 6 ].SetValue ( c, false );
                    batterCoachIconList [ 7 ].SetValue ( c, false );
                    batterCoachIconList [ 8 ].SetValue ( c, false );
                    batterCoachIconList [ 9 ].SetValue ( c, false );
                    batterCoachIconList [ 10 ].SetValue ( c, false );
                    batterCoachIconList [ 11 ].SetValue ( c, false );
                    batterCoachIconList [ 12 ].SetValue ( c, false );
                    batterCoachIconList [ 13 ].SetValue ( c, false );
                }
            }
        }

        // DH-less cards are filled only under this config setting, and they get no coach icon
        // values here.
        if ( Config.isWithoutDH ) {
            var batters_DHx = roster.GetLineupBatters ( 0 );
            if ( null != batters_DHx ) {
                batterCardListDHx [ 0 ].Apply ( GetBatterInfoByPosition ( batters_DHx, PlayerPosition.LF ) );
                batterCardListDHx [ 1 ].Apply ( GetBatterInfoByPosition ( batters_DHx, PlayerPosition.CF ) );
                batterCardListDHx [ 2 ].Apply ( GetBatterInfoByPosition ( batters_DHx, PlayerPosition.RF ) );
                batterCardListDHx [ 3 ].Apply ( GetBatterInfoByPosition ( batters_DHx, PlayerPosition.TB ) );
                batterCardListDHx [ 4 ].Apply ( GetBatterInfoByPosition ( batters_DHx, PlayerPosition.SS ) );
                batterCardListDHx [ 5 ].Apply ( GetBatterInfoByPosition ( batters_DHx, PlayerPosition.SB ) );
                batterCardListDHx [ 6 ].Apply ( GetBatterInfoByPosition ( batters_DHx, PlayerPosition.FB ) );
                batterCardListDHx [ 7 ].Apply ( GetBatterInfoByPosition ( batters_DHx, PlayerPosition.DH ) );
                batterCardListDHx [ 8 ].Apply ( GetBatterInfoByPosition ( batters_DHx, PlayerPosition.C ) );
                batterCardListDHx [ 9 ].Apply ( GetBatterInfoByPosition ( batters_DHx, PlayerPosition.Max, 9 ) );
                batterCardListDHx [ 10 ].Apply ( GetBatterInfoByPosition ( batters_DHx, PlayerPosition.Max, 10 ) );
                batterCardListDHx [ 11 ].Apply ( GetBatterInfoByPosition ( batters_DHx, PlayerPosition.Max, 11 ) );
                batterCardListDHx [ 12 ].Apply ( GetBatterInfoByPosition ( batters_DHx, PlayerPosition.Max, 12 ) );
                batterCardListDHx [ 13 ].Apply ( GetBatterInfoByPosition ( batters_DHx, PlayerPosition.Max, 13 ) );
                batterCardListDHx [ 14 ].Apply ( GetBatterInfoByPosition ( batters_DHx, PlayerPosition.Max, 14 ) );
            }
        }
       
    }

    /// <summary>
    /// With nSubIndex left at -1, this returns the first non-null player at posType. With nSubIndex
    /// 9 and posType Max, it needs both the position and batterIndex 9 to match. It returns null
    /// when nothing matches, and list must not be null.
    /// </summary>
    PlayerBase GetBatterInfoByPosition ( List<PlayerBase> list, PlayerPosition posType, int nSubIndex = -1 ) {
        for ( int i = 0; i < list.Count; i++ ) {
            var player = list [ i ];
            if ( null != player && player.batterPosition == posType ) {
                if ( nSubIndex < 0 ) {
                    return player;
                }
                else if ( player.batterIndex == nSubIndex ) {
                    return player;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Activates the box from its resource path and applies the roster. It returns null if MainUI
    /// gives no instance.
    /// </summary>
    public static TeamManagePreviewBoxUI Open ( Roster _roster, bool bPitcher, bool bDHo ) {
        TeamManagePreviewBoxUI ui = MainUI.ActiveUI<TeamManagePreviewBoxUI> ( UI.TeamManagePreviewBox, new UIResc ( "BoxUI/TeamManageRosterPreviewBoxUI" ) );
        if ( ui != null ) {
            ui.SetActive ( true );
            ui.Apply ( _roster, bPitcher, bDHo );
        }
        return ui;
    }
    public static void RefreshBox () {
        TeamManagePreviewBoxUI ui = MainUI.ActiveUI<TeamManagePreviewBoxUI> ( UI.TeamManagePreviewBox );
        if ( null != ui ) {
        }
    }
}
