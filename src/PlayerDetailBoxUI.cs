/*
 * Opens and fills a player card detail box that either shows one player's details or compares two
 * players. The static Open, OpenDetail, OpenCompare and OpenOtherDetail entry points fetch the box
 * through MainUI.ActiveUI, store the players, box type and button type in the shared setInfo, then
 * choose a title, toggle group and page. setInfo is only created by Initialize, which Init calls,
 * so every apply path relies on Init having run first. The detail page receives setInfo plus
 * callbacks that send training, training reset and experience item requests or go through the
 * shop, while the static Refresh forwards updates to the detail page by eRefreshType. Closing
 * hides the box and triggers growth and auction-favorite refresh actions.
 */
#region Header
using UnityEngine;
using System;
using System.Collections.Generic;

using Net;
using Auction;
#endregion Header

///////////////////////////////////////////////////////////////////////////////
#region Declare
public class PlayerDetailBoxUI : UIBase
{
    [SerializeField] private PlayerCompareUI playerCompareUI;
    [SerializeField] private PlayerDetailUI playerDetailUI;    
    [SerializeField] private BoxBaseFrameUI baseFrameUI;
    [SerializeField] private GameObject TogglePlayerGroup;
    /// <summary>
    /// Indexed by casting ToggleType, so the array needs at least three entries because the Compare
    /// index 2 is read whenever the toggle group is set.
    /// </summary>
    [SerializeField] private UIToggle[] TogglePlayer;

    /// <summary>
    /// Invoked by OnPlayerChange from the compare page; the box closes there only when this is set.
    /// </summary>
    public Action onChangePlayer;
    /// <summary>
    /// Invoked by OnPositionChange; as with onChangePlayer, a null handler leaves the box open.
    /// </summary>
    public Action onChangePosition;

    /// <summary>
    /// Values double as indices into TogglePlayer; in SetPage only Compare shows the compare page,
    /// and Player1 and Player2 both show the detail page.
    /// </summary>
    public enum ToggleType
    {
        Player1 = 0,
        Player2 = 1,
        Compare = 2,
    }

    /// <summary>
    /// Only Compare changes the title and shows the toggle group; every other value gets the same
    /// detail title and a hidden group, and is passed on to the detail page through
    /// setInfo.boxType.
    /// </summary>
    public enum Type
    {
        Compare = 0,    //타격능력치
        Defalut = 1,    //기본능력치
        Ability = 2,	//트레이닝능력치(증가일때)
        DefaltOnly = 3,	//기본능력치만 보여주는
        Exp = 4,		//경험치(증가일때)
    };

    /// <summary>
    /// Chooses which cast Refresh applies to its object argument; Ability and Exp both end in
    /// RefreshTraining with a PlayerBase.
    /// </summary>
    public enum eRefreshType
    {
        record = 0,
        Ability = 1,
        Exp = 2,
        Auction = 3,
        Price = 4,
    }

    /// <summary>
    /// State shared with playerCompareUI and playerDetailUI, which receive this same instance; its
    /// properties change only through the methods below.
    /// </summary>
    public class SetInfo
    {
        public PlayerBase mainPlayer { get; private set; }
        public PlayerBase subPlayer { get; private set; }
        public Type boxType { get; private set; }
        public eRefreshType refreshType { get; private set; }
        public ToggleType toggleType { get; private set; }
        public DetailBox.DetailButton detailButton { get; private set; }
        /// <summary>
        /// Reads 0 until SetButtonType has created the detail button.
        /// </summary>
        public int buttonTypeNo
        {
            get { return detailButton != null ? detailButton.typeNo : 0; }
        }
        /// <summary>
        /// True when CardManager finds a card with the main player's unique ID; SetPlayerMain
        /// recomputes it on every call.
        /// </summary>
        public bool isMyMain { get; private set; }
        public bool isMySub { get; private set; }
        public PlayerDefaultInfoUI.Record recType { get; private set; }

        /// <summary>
        /// A null player clears isMyMain, so ownership never outlives the player it was computed
        /// for.
        /// </summary>
        public void SetPlayerMain( PlayerBase player )
        {
            mainPlayer = player;
            if ( mainPlayer != null )
            {
                isMyMain = Singleton<CardManager>.Inst.FindCard( mainPlayer.uniqueID ) != null ? true : false;
            }
            else
            {
                isMyMain = false;
            }            
        }
        /// <summary>
        /// Same rule as SetPlayerMain, applied to the sub player and isMySub.
        /// </summary>
        public void SetPlayerSub( PlayerBase player )
        {
            subPlayer = player;
            if ( subPlayer != null )
            {
                isMySub = Singleton<CardManager>.Inst.FindCard( subPlayer.uniqueID ) != null ? true : false;
            }
            else
            {
                isMySub = false;
            }
        }
        /// <summary>
        /// Omitting subPB sets the sub player to null, so a single-player apply drops any earlier
        /// comparison player.
        /// </summary>
        public void SetPlayers( PlayerBase mainPB, PlayerBase subPB = null )
        {
            SetPlayerMain( mainPB );
            SetPlayerSub( subPB );            
        }
        /// <summary>
        /// Checks the main player first, so if both share the ID the main one is returned; returns
        /// null when neither matches or both are null.
        /// </summary>
        public PlayerBase FindPlayer( int uID )
        {
            if ( mainPlayer != null && mainPlayer.uniqueID == uID )
                return mainPlayer;
            if ( subPlayer != null && subPlayer.uniqueID == uID )
                return subPlayer;
            return null;
        }
        public void SetBoxType( Type _boxType )
        {
            boxType = _boxType;
        }
        /// <summary>
        /// The detail button is created on first use and afterwards only its type number changes,
        /// so the same object stays in setInfo across applies.
        /// </summary>
        public void SetButtonType( int typeNo )
        {
            if ( detailButton == null )
                detailButton = new DetailBox.DetailButton();
            detailButton.SetTypeNo( typeNo );
        }
        public void SetSelectedRecord( PlayerDefaultInfoUI.Record rec )
        {
            recType = rec;
        }        
    }

    public SetInfo setInfo { get; private set; }
#endregion Declare

    /*==========================================================================
     * Open
     ==========================================================================*/
    /// <summary>
    /// 상세보기 유닛카드임
    /// </summary>    
    public static PlayerDetailBoxUI OpenDetail( PlayerBase mainPB, Type boxType = Type.Defalut, int btnType = 63 )
    {
        // A null box from ActiveUI is returned as is and nothing is applied.
        PlayerDetailBoxUI ui = MainUI.ActiveUI<PlayerDetailBoxUI>( UI.PlayerDetailBoxUI, new UIResc( "BoxUI/PlayerDetailBoxUI" ) );
        if ( ui != null )
        {
            ui.ApplyDetail( mainPB, boxType, btnType );
        }
        return ui;
    }    

    /// <summary>
    /// 상세보기 비교군중 비교(타격능력치)
    /// </summary>    
    public static PlayerDetailBoxUI OpenCompare( int rosterNo, PlayerBase mainPB, PlayerBase subPB, PlayerDetailStateUI.btnType btnType = PlayerDetailStateUI.btnType.Max )
    {
        // Same activation as OpenDetail, but fills both players and shows the compare page.
        PlayerDetailBoxUI ui = MainUI.ActiveUI<PlayerDetailBoxUI>( UI.PlayerDetailBoxUI, new UIResc( "BoxUI/PlayerDetailBoxUI" ) );
        if ( ui != null )
        {
            ui.ApplyCompare( rosterNo, mainPB, subPB, btnType );
        }
        return ui;
    }

    /// <summary>
    /// 상세보기 기본능력치만 나오는 보여줌(좌우버튼 없음)
    /// </summary>    
    public static PlayerDetailBoxUI OpenOtherDetail( int playerID, byte enchant = 1, int exp = 0 )
    {
        // Builds a fresh card from a table ID instead of looking up an owned one; when the build
        // fails, nothing opens and null is returned.
        PlayerBase playerBase = PlayerFactory.BuildNewCard( playerID, enchant, 0, exp );
        if ( playerBase != null )
        {
            // The exp value is used only to build the card; the button type keeps its default.
            return OpenDetail( playerBase, Type.DefaltOnly );
        }
        return null;
    }

    private void ApplyDetail( PlayerBase mainPB, Type type,int btnType)
    {
        // Players go in first because OnPlayer1 at the end reads setInfo.mainPlayer; the sub
        // player is cleared here.
        SetPlayers( mainPB );
        setInfo.SetBoxType( type );        
        setInfo.SetButtonType( btnType );
        SetTitleName( type );
        SetTogglePlayerGroup( type );
        OnPlayer1();
    }

    /// <summary>
    /// Unlike ApplyDetail this does not call SetBoxType, so setInfo.boxType keeps whatever value an
    /// earlier apply left, or Compare on a new SetInfo.
    /// </summary>
    private void ApplyCompare( int rosterNo, PlayerBase mainPB, PlayerBase subPB, PlayerDetailStateUI.btnType btnType )
    {
        SetPlayers( mainPB, subPB );
        setInfo.SetButtonType( (int)btnType );
        SetTitleName( Type.Compare );
        SetTogglePlayerGroup( Type.Compare );
        // SetPage calls playerCompareUI.RefreshCard before the Apply below hands the compare page
        // the new setInfo.
        SetPage( ToggleType.Compare );
        // The two callbacks close the box through OnPositionChange or OnPlayerChange when the
        // matching action is set.
        playerCompareUI.Apply( rosterNo, setInfo, OnPositionChange, OnPlayerChange );        
    }

    private void SetPlayers( PlayerBase mainPB, PlayerBase subPB = null )
    {
        setInfo.SetPlayers( mainPB, subPB );
    }

    private void SetTitleName( Type type )
    {
        // Compare uses one title string; all other types share another.
        switch ( type )
        {     
            case Type.Compare:
                UIUtil.SetLabel( baseFrameUI.Title, 921014 );
                break;
            case Type.Defalut:
            case Type.Ability:
            case Type.DefaltOnly:
            case Type.Exp:              
            default:
                UIUtil.SetLabel( baseFrameUI.Title, 921013 );
                break;
        }        
    }

    private void SetTogglePlayerGroup( Type type )
    {
        UIUtil.SetActive( TogglePlayerGroup, IsActiveByTogglePlayerGroup( type ) );
        // The Compare toggle is switched on only for Type.Compare and off otherwise, matching the
        // group's visibility.
        TogglePlayer[(int)ToggleType.Compare].value = IsActiveByTogglePlayerGroup( type );
    }

    private bool IsActiveByTogglePlayerGroup( Type type )
    {
        switch ( type )
        {
            case Type.Compare:
                return true;
            case Type.Defalut:
            case Type.Ability:
            case Type.DefaltOnly:
            case Type.Exp:            
            default:
                return false;
        }
    }

    /// <summary>
    /// With bUniqueId true, nUID is looked up as an owned card's unique ID; with false it is
    /// treated as a table ID and a new card is built at btEnchant. Either way a failed lookup logs
    /// an error and returns null without opening the box.
    /// </summary>
    public static PlayerDetailBoxUI Open( int nUID, bool bUniqueId = true, byte btEnchant = 1, Type type = Type.Defalut, int btnType = 63 )
    {
        PlayerBase Info = null;

        // 유니크 ID
        if ( bUniqueId == true )
        {
            Info = Manage.Utility.FindPlayerCard( nUID );
        }
        else
        {
            Info = PlayerFactory.BuildNewCard( nUID, btEnchant );
        }

        if ( Info == null )
        {
            Debug.LogError( "[DetailInfo] not find UID is not exists! (null)!" );
            return null;
        }

        return Open( Info, null, type, btnType );
    }    

    /// <summary>
    /// info2 and rosterID matter only when the compare page is shown; rosterID is handed to
    /// playerCompareUI.Apply.
    /// </summary>
    public static PlayerDetailBoxUI Open( PlayerBase info, PlayerBase info2 = null, Type type = Type.Defalut, int btnType = 63, int rosterID = 0 )
    {
        PlayerDetailBoxUI ui = MainUI.ActiveUI<PlayerDetailBoxUI>( UI.PlayerDetailBoxUI, new UIResc( "BoxUI/PlayerDetailBoxUI" ) );
        if ( ui != null )
        {
            ui.Apply( info, info2, type, btnType, rosterID );
        }
        return ui;
    }    

    /// <summary>
    /// Works only on a box that MainUI.ActiveUI returns; ob is cast to the type the refresh kind
    /// expects, so a mismatched non-null object throws InvalidCastException, while null passes
    /// through to the handler.
    /// </summary>
    public static void Refresh( eRefreshType type, object ob )
    {
        PlayerDetailBoxUI ui = MainUI.ActiveUI<PlayerDetailBoxUI>( UI.PlayerDetailBoxUI );
        if ( null != ui )
        {
            switch ( type )
            {
                case eRefreshType.record:
                    ui.RefreshRecord( (PlayerRecordInfo)ob );
                    break;
                case eRefreshType.Ability:
                    ui.RefreshTraining( (PlayerBase)ob );
                    break;
                case eRefreshType.Exp:
                    ui.RefreshTraining( (PlayerBase)ob );
                    break;
                case eRefreshType.Auction:
                    ui.RefreshAuction( (WeeklyPrice)ob );
                    break;
                case eRefreshType.Price:
                    ui.RefreshPrice();
                    break;
            }
        }
    }

    /// <summary>
    /// Passed as the completion callback in OnRecharter, so it looks up the box again instead of
    /// holding a reference.
    /// </summary>
    public static void Adjust()
    {
        PlayerDetailBoxUI ui = MainUI.ActiveUI<PlayerDetailBoxUI>( UI.PlayerDetailBoxUI );
        if ( null != ui )
        {
            ui.playerDetailUI.Adjust();
        }
    }

    #region UIBase
    public override void Init()
    {
        base.Init();

        Initialize();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Plays the cancel sound and closes; returning true reports the shut as handled.
    /// </summary>
    public override bool Shuts()
    {
        AppSound.PlayUISound( UIEffectSound.Cancel );        
        
        OnClose();
        return true;
    }
    #endregion UIBase

    #region Initialize
    
    //미사용	
    private void Setup()
    {
        RefreshUI.Register( "PlayerDetailBox", RefreshType.Shop_Close, playerDetailUI.Refresh_ItemList, false );
    }

    public void OnClose()
    {
        // Removes the "PlayerDetailBox" registration before hiding; the "PlayerDetailBox_ExpSHOP"
        // registration made by OnShopAction is not removed here.
        RefreshUI.Remove( "PlayerDetailBox" );

        SetActive( false );
        // 육성탭에 강화탭이 갱신될 수 있으므로 갱신시켜줌.
        RefreshUI.Action( RefreshType.Player_Growth );
        // Auction favorites are refreshed on every close as well.
        RefreshUI.Action( RefreshType.Auction_Favorite );
    }

    #endregion Initialize    

    #region Apply
    /// <summary>
    /// setInfo keeps the requested type even when the switch below forces Compare; for example
    /// Open(a, b, Type.Exp) stores Exp in boxType yet shows the compare page.
    /// </summary>
    private void Apply( PlayerBase _player1, PlayerBase _player2, Type type, int btnType, int rosterID )
    {        
        setInfo.SetPlayers( _player1, _player2 );
        setInfo.SetBoxType( type );
        setInfo.SetButtonType( btnType );
                
        // Two non-null players always mean compare; Type.Compare with only one player also reaches
        // the compare branch, with a null sub player.
        if ( _player1 != null && _player2 != null )
        {
            type = Type.Compare;
        }

        switch ( type )
        {
            case Type.Compare:
                UIUtil.SetLabel( baseFrameUI.Title, 921014 );
                TogglePlayerGroup.SetActive( true );
                TogglePlayer[(int)ToggleType.Compare].value = true;
                SetPage( ToggleType.Compare );
                // Same compare setup as ApplyCompare, with rosterID passed as the roster number.
                playerCompareUI.Apply( rosterID, setInfo, OnPositionChange, OnPlayerChange );
                break;

            case Type.Defalut:
            case Type.Ability:
            case Type.DefaltOnly:
            case Type.Exp:
            default:
                UIUtil.SetLabel( baseFrameUI.Title, 921013 );
                TogglePlayerGroup.SetActive( false );
                // OnPlayer1 shows the detail page only when a main player exists.
                OnPlayer1();
                break;
        }
    }    

    /// <summary>
    /// Player1 and Player2 share playerDetailUI; which player it shows depends on whether
    /// ApplyMainPlayer or ApplySubPlayer was called last.
    /// </summary>
    private void SetPage( ToggleType type )
    {
        if ( type == ToggleType.Compare )
        {
            playerCompareUI.gameObject.SetActive( true );
            playerDetailUI.gameObject.SetActive( false );
            // The compare card is refreshed each time the compare page is shown, including from
            // the OnPlayerCompare toggle.
            playerCompareUI.RefreshCard();
        }
        else
        {
            playerCompareUI.gameObject.SetActive( false );
            playerDetailUI.gameObject.SetActive( true );
        }
    }
    #endregion Apply

    #region OnButton
    /// <summary>
    /// OnButton Player1 (선수1)
    /// </summary>    
    public void OnPlayer1()
    {
        // Without a main player nothing changes, including the visible page.
        if ( setInfo.mainPlayer != null )
        {
            SetPage( ToggleType.Player1 );
            playerDetailUI.ApplyMainPlayer( setInfo, 
                                            setInfo.boxType, 
                                            setInfo.detailButton, 
                                            OnTrainingAction,
                                            OnTrainingClearAction,
                                            OnExpAction,
                                            OnShopAction
                                            );
        }        
    }

    /// <summary>
    /// OnButton Player2 (선수2)
    /// </summary>    
    public void OnPlayer2()
    {
        // Without a sub player the toggle does nothing, so single-player boxes stay on the main
        // player.
        if ( setInfo.subPlayer != null )
        {
            SetPage( ToggleType.Player2 );
            playerDetailUI.ApplySubPlayer( setInfo,
                                           setInfo.boxType, 
                                           setInfo.detailButton, 
                                           OnTrainingAction,
                                           OnTrainingClearAction,
                                           OnExpAction,
                                           OnShopAction
                                           );
        }        
    }

    /// <summary>
    /// 선수비교 (비교)
    /// </summary>    
    public void OnPlayerCompare()
    {
        AppSound.PlayUISound( UIEffectSound.Ok );

        // Only switches pages; the compare data is whatever the last compare apply set.
        SetPage( ToggleType.Compare );
    }    

    #endregion OnButton

    #region OnEvent
    
    /// <summary>
    /// Carries the player's unique ID from OnShopAction to OnShopClose across the shop visit.
    /// </summary>
    int tempUID = 0;
    /// <summary>
    /// 경험치아이템 구매하러 상점UI로(OnEvent)
    /// </summary>    
    private void OnShopAction( int uID )
    {
        // 상점팝업에 구매변경되면 아래함수가 호출됨(콜백함수:오브젝트에 아무런 이벤트도 들어오지 않는 부담을 덜어줌)
        tempUID = uID;
        // Any earlier registration under this key is removed before the new one is made.
        RefreshUI.Remove( "PlayerDetailBox_ExpSHOP" );
        // OnShopClose runs when a Shop_Close refresh fires for this key.
        RefreshUI.Register( "PlayerDetailBox_ExpSHOP", RefreshType.Shop_Close, OnShopClose, true );
        ShopPopUp.Open( 3, 0 );
    }

    /// <summary>
    /// 경험치아이템 상점UI갔다가 돌아올시(OnEvent)
    /// </summary>    
    private void OnShopClose()
    {
        // Only players still held in setInfo can be reopened; an ID matching neither does nothing.
        PlayerBase player = setInfo.FindPlayer( tempUID );
        if ( player != null )
        {
            // Reopens in Exp mode with the same button type number and no second player, so any
            // comparison is dropped.
            Open( player, null, Type.Exp, setInfo.buttonTypeNo);
        }
    }

    /// <summary>
    /// 선검비교에서 출전토클 누를시(OnEvent)
    /// </summary>    
    /// <param name="roster">어느 포지션?(롤백용3버전문)</param>
    /// <param name="uniqueID1">출전시킬 카드</param>
    /// <param name="uniqueID2">대기중인 카드</param>
    private void OnPositionChange( int roster, int uniqueID1, int uniqueID2 )
    {
        // The roster and IDs are not used here; the handler is called first, then the box closes.
        if ( onChangePosition != null )
        {
            onChangePosition();

            OnClose();
        }
    }

    /// <summary>
    /// 선검비교에서 선검변경하기 누를시
    /// </summary>    
    private void OnPlayerChange( int roster, int uniqueID1, int uniqueID2 )
    {
        if ( onChangePlayer != null )
        {
            onChangePlayer();

            OnClose();
        }
    }

    // 교육하기
    private void OnTrainingAction( int nUniqueID, List<TrainingPoint> addStatList )
    {
        // Only sends the request; the box itself is not updated in this method.
        Net.GProtocol.OnSend_R_TEAMCARD_UPDATE_STAT( nUniqueID, addStatList );
    }
    // 교육리셋
    private void OnTrainingClearAction( int nUniqueID )
    {
        // Sends the reset request for the card; no local state changes here.
        Net.GProtocol.OnSend_R_TEAMCARD_RESET_STAT( nUniqueID );
    }
    // 경험치 먹이
    private void OnExpAction( int nUniqueID, List<ExpPoint> useExpList )
    {
        // Sends the chosen experience items for the card; no local state changes here.
        Net.GProtocol.OnSend_R_TEAMCARD_USE_EXPITEM( nUniqueID, useExpList );
    }
    #endregion OnEvent

    #region RefreshUI
    //record
    void RefreshRecord( PlayerRecordInfo info )
    {
        playerDetailUI.RefreshRecord( info );
    }

    //경매
    void RefreshAuction( WeeklyPrice auctionOldData )
    {
        playerDetailUI.RefreshAuction( auctionOldData );
    }

    /// <summary>
    /// 훈련(능력치)
    /// </summary>    
    private void RefreshTraining( PlayerBase player )
    {
        // Both Ability and Exp refreshes arrive here from Refresh.
        playerDetailUI.RefreshTraining( player );
    }

    /// <summary>
    /// 가격
    /// </summary>    
    private void RefreshPrice()
    {
        playerDetailUI.RefreshPrice();
    }
    #endregion RefreshUI

    // Events delegates & callers
    #region Events
    private bool Initialize()
    {
        // Each Init replaces setInfo, discarding players and types from any earlier apply.
        setInfo = new SetInfo();
        if ( null != playerDetailUI && null != playerDetailUI.playerDefaultInfoUI && null != playerDetailUI.playerDefaultInfoUI.DetailStateUI )
        {
            // The recharter hook is wired only when the whole chain of components exists;
            // otherwise it is left unset.
            playerDetailUI.playerDefaultInfoUI.DetailStateUI.onRecharterEvent = OnRecharter;
        }
        return true;
    }

    private void OnRecharter( int uID )
    {
        // Adjust is passed as the callback, which finds the active box again and calls
        // playerDetailUI.Adjust.
        Manage.App.Recharter.OnRecharterPlayer( uID, Adjust );
    }
    #endregion Events
}
