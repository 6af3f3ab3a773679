/*
 * Draws one row of the staff training slot list. Apply loads the slot by index from the
 * StaffTrainingManager singleton. Refresh turns the slot data into one of five states, redraws the
 * card, time, lock button, protection info and costs for that state, and shows only the group that
 * matches it. UpdateTimer, polled by the list, rewrites the countdown while training is running
 * and refreshes the row when it expires. Button handlers confirm through MessageBoxUI and report
 * start, end, cancel, quick finish or slot add through the public actions; the row itself sends no
 * requests.
 */
using UnityEngine;

public class StaffTrainingListItemUI : UIBase
{
    /// <summary>
    /// Lock means there is no slot data; Empty, Ing and Complete come from the slot's flags; Ready
    /// is what remains, a staff member placed but not yet started.
    /// </summary>
    public enum State
    {
        Empty,
        Ready,
        Ing,
        Complete,
        Lock,
    }

    /// <summary>
    /// Shows the gold and cash cost of starting training for the slot.
    /// </summary>
    [System.Serializable]
    public class ReadyGroup
    {
        public GameObject root;
        public UILabel label_Gold;
        public UILabel label_Cash;

        public void Apply( StaffTrainingSlot slot )
        {
            if ( null == slot )
                return;

            Apply_Cost( slot );
        }

        void Apply_Cost( StaffTrainingSlot slot )
        {
            int goldCost, cashCost;
            // Both costs come from the slot's staff and protect data, and both labels are written
            // even when a cost is 0.
            Staff.Utility.CalcTrainingCost( slot.staffBase, slot.protectData, out goldCost, out cashCost );

            if ( null != label_Gold )
                UIUtil.SetLabel( label_Gold, Manage.Utility.GetMoneyText( goldCost ) );

            if ( null != label_Cash )
                UIUtil.SetLabel( label_Cash, Manage.Utility.GetMoneyText( cashCost ) );
        }

        public void SetActive( bool active )
        {
            if ( null != root )
                UIUtil.SetActive( root, active );
        }
    }

    /// <summary>
    /// Panel that describes what training will keep protected for the slot's staff.
    /// </summary>
    [System.Serializable]
    public class stProtectedInfoUI
    {
        [SerializeField] GameObject root;
        [SerializeField] UILabel label_ProtectedType;
        [SerializeField] UILabel label_ProtectedInfo;


        public void Apply( State type, StaffTrainingSlot slotData )
        {
            // The root shows only for Ready, Ing and Complete; for Empty and Lock it is hidden,
            // and its labels keep their old text.
            UIUtil.SetActive( root, IsActive( type ) );
            if ( IsActive( type ) == false )
                return;

            SetProtected( slotData );
        }

        private bool IsActive( State type )
        {
            switch ( type )
            {
                case State.Ready: case State.Ing: case State.Complete: return true;
            } //switch ( type ).
            return false;
        } //IsActive()

        private void SetProtected( StaffTrainingSlot slotData )
        {
            SetProtectedType( slotData );
            SetProtectedInfo( slotData );
        } //SetProtected()

        private void SetProtectedType( StaffTrainingSlot slotData )
        {
            // Head staff get one type text and all other positions another; the label is blanked
            // when there is no staff.
            bool bActive = ( slotData != null && slotData.staffBase != null && slotData.staffBase.enum_position == StaffPosition.Head );

            string text = ( bActive ) ? Manage.Utility.GetString( 929563 ) : Manage.Utility.GetString( 929564 );
            UIUtil.SetLabel( label_ProtectedType, ( slotData != null && slotData.staffBase != null ) ? text : string.Empty );
        }

        private void SetProtectedInfo( StaffTrainingSlot slotData )
        {
            // This default text stays when nothing below replaces it, for example when no protect
            // flag is set, no skill is found or the stat list is empty.
            string text = Manage.Utility.GetString( 929565 );

            if ( slotData != null && slotData.staffBase != null )
            {
                if ( slotData.staffBase.enum_position == StaffPosition.Head )
                {
                    if ( slotData.protectData != null )
                    {
                        //스킬.
                        if ( true == slotData.protectData.isSkill )
                        {
                            System.Text.StringBuilder sb = new System.Text.StringBuilder();
                            sb.Length = 0;

                            int cnt = 0;
                            for ( int i = 0; i < slotData.staffBase.skill.maxSlot; ++i )
                            {
                                if ( 0 < cnt )
                                    sb.Append( Manage.Utility.GetString( 929566 ) );

                                var item = slotData.staffBase.skill.FindToSlot( i );
                                if ( null != item && null != item.tblData )
                                {
                                    sb.Append( Manage.Utility.GetString( item.tblData.nameID ) );
                                    ++cnt;
                                }
                            }

                            // Without a single skill found, the default text is kept rather than
                            // an empty string.
                            if ( 0 < cnt )
                                text = sb.ToString();
                        }

                        //덱.
                        if ( true == slotData.protectData.isDeck ) 
                        {
                            if ( null != slotData.staffBase.enchantDeck && true == slotData.staffBase.enchantDeck.isValid )
                            {
                                text = Manage.Utility.GetStringFormat( 929567, new object[] {
                                    slotData.staffBase.enchantDeck.minEffectRange
                                    , slotData.staffBase.enchantDeck.maxEffectRange
                                    , Manage.Utility.GetAddStatName( slotData.staffBase.enchantDeck.type )
                                    , slotData.staffBase.enchantDeck.value } );
                            }
                        }
                    }
                }
                else
                {
                    // For staff other than head, each protected stat is listed by name with the
                    // staff's current value for that stat.
                    if ( 0 < slotData.protectData.lstStat.Count )
                    {
                        System.Text.StringBuilder sb = new System.Text.StringBuilder();
                        sb.Length = 0;

                        int cnt = 0;
                        foreach ( var item in slotData.protectData.lstStat )
                        {
                            if ( 0 < cnt )
                                sb.Append( Manage.Utility.GetString( 929566 ) );

                            sb.Append( Manage.Utility.GetStringFormat( 929568, new object[] {
                                GetAddStatName( item )
                                , slotData.staffBase.stat[item] } ) );
                            ++cnt;
                        }

                        if ( 0 < cnt )
                            text = sb.ToString();
                    }
                }

                UIUtil.SetLabel( label_ProtectedInfo, text );
            } //if ( slotData != null && slotData.staffBase != null ).
            else UIUtil.SetLabel( label_ProtectedType, string.Empty );
        } //SetProtectedInfo()


        /// <summary>
        /// Looks up a display name for a stat type from a fixed table; both contact types share one
        /// text, and any type not listed returns null.
        /// </summary>
        public string GetAddStatName( PlayerAddStat statType )
        {
            switch ( statType )
            {
                case PlayerAddStat.P_Power: return Manage.Utility.GetString( 900000 );
                case PlayerAddStat.P_Control: return Manage.Utility.GetString( 900001 );
                case PlayerAddStat.P_Movement: return Manage.Utility.GetString( 900002 );
                case PlayerAddStat.P_Speed: return Manage.Utility.GetString( 900003 );
                case PlayerAddStat.P_Stamina: return Manage.Utility.GetString( 900004 );
                case PlayerAddStat.P_Spirits: return Manage.Utility.GetString( 900005 );
                case PlayerAddStat.P_Recovery: return Manage.Utility.GetString( 900006 );
                case PlayerAddStat.B_RContact: return Manage.Utility.GetString( 900014 );
                case PlayerAddStat.B_LContact: return Manage.Utility.GetString( 900014 );
                case PlayerAddStat.B_Power: return Manage.Utility.GetString( 900009 );
                case PlayerAddStat.B_Eye: return Manage.Utility.GetString( 900010 );
                case PlayerAddStat.B_Speed: return Manage.Utility.GetString( 900011 );
                case PlayerAddStat.B_Defense: return Manage.Utility.GetString( 900012 );
                case PlayerAddStat.B_Throw: return Manage.Utility.GetString( 900013 );
            } //switch ( statType ).
            return null;
        } //GetAddStatName()
    }


    #region Value
    [SerializeField]
    Unit.StringUIs unit_Strings;

    [SerializeField]
    GameObject go_CardRoot;
    [SerializeField]
    GameObject go_CardPrefab;

    [SerializeField]
    GameObject go_EmptyGroup;
    [SerializeField]
    ReadyGroup go_ReadyGroup;
    [SerializeField]
    GameObject go_IngGroup;
    [SerializeField]
    GameObject go_CompleteGroup;
    [SerializeField]
    GameObject go_LockGroup;

    [SerializeField]
    UIButton button_Lock;

    [SerializeField]
    UILabel label_Time;
    [SerializeField]
    UISprite sprite_TimeBG;

    [SerializeField] stProtectedInfoUI uiProtecteInfo;

    /// <summary>
    /// Slot indices start at 1, as set by the list, and slotData is null when the manager has no
    /// slot at that index.
    /// </summary>
    byte slotIndex = 0;
    StaffTrainingSlot slotData = null;
    State currState = State.Empty;

    StaffCardUI cardUI = null;

    /// <summary>
    /// The owning list assigns these; each fires only after the user confirms, except end and
    /// complete.
    /// </summary>
    public System.Action<StaffTrainingSlot> onTrainingStart;
    public System.Action<byte> onTrainingEnd;
    public System.Action<byte> onTrainingCancel;
    public System.Action<byte> onTrainingQuickEnd;
    public System.Action<byte> onTrainingAddSlot;

    #endregion


    #region Property
    StaffTrainingManager trainingMgr
    {
        get { return Singleton<StaffTrainingManager>.Inst; }
    }
    #endregion


    #region Operation
    /// <summary>
    /// The fixed texts are set once here rather than on every Refresh.
    /// </summary>
    public override void Init()
    {
        base.Init();

        ApplyStrings();
    }

    public void Apply( byte slotIndex )
    {
        this.slotIndex = slotIndex;
        // A null result makes the row show Lock.
        this.slotData = trainingMgr.Get( slotIndex );

        Refresh();
    }

    public void Refresh()
    {
        // The state is computed first because every step below reads currState.
        currState = CheckState();

        ApplyCard();
        ApplyTime();
        ApplyLockButton();
        SetProtected();

        // Costs are computed for every state that has slot data, although the group shows only in
        // Ready.
        if ( null != go_ReadyGroup )
            go_ReadyGroup.Apply( slotData );

        UIUtil.SetActive( go_EmptyGroup, currState == State.Empty );
        UIUtil.SetActive( go_ReadyGroup.root, currState == State.Ready );
        UIUtil.SetActive( go_IngGroup, currState == State.Ing );
        UIUtil.SetActive( go_CompleteGroup, currState == State.Complete );
        UIUtil.SetActive( go_LockGroup, currState == State.Lock );
    }

    /// <summary>
    /// Runs from the list's Update; it does nothing outside Ing.
    /// </summary>
    public void UpdateTimer()
    {
        if ( currState != State.Ing )
            return;

        UIUtil.SetLabel( label_Time, Manage.Utility.ToExpireTimerString( (int)slotData.expireTimer.totalSeconds ) );

        //실시간으로 체크하여 갱신해주기.
        if ( slotData.expireTimer.isExpire == true )
        {
            // On expiry, Refresh reads the slot flags again so the row can leave Ing without a
            // server push.
            Refresh();
        }
    }

    State CheckState()
    {
        // The order of checks sets priority: missing data first, then empty, running and complete,
        // so a slot flagged both running and complete shows as Ing.
        if ( null == slotData )
            return State.Lock;

        if ( true == slotData.isEmpty )
            return State.Empty;

        if ( true == slotData.isIng )
            return State.Ing;

        if ( true == slotData.isComplete )
            return State.Complete;

        return State.Ready;
    }

    void ApplyStrings()
    {
        Unit.StringUIs.SetLabel( unit_Strings, 0, 929505 );
        Unit.StringUIs.SetLabel( unit_Strings, 1, 929506 );
        Unit.StringUIs.SetLabel( unit_Strings, 2, 929507 );
        Unit.StringUIs.SetLabel( unit_Strings, 3, 929508 );
        // Indices 3 and 4 share one text id.
        Unit.StringUIs.SetLabel( unit_Strings, 4, 929508 );
        Unit.StringUIs.SetLabel( unit_Strings, 5, 929509 );
        Unit.StringUIs.SetLabel( unit_Strings, 6, 929510 );
        Unit.StringUIs.SetLabel( unit_Strings, 7, 929511 );
        Unit.StringUIs.SetLabel( unit_Strings, 8, 929512 );
        Unit.StringUIs.SetLabel( unit_Strings, 9, 929513 );
        Unit.StringUIs.SetLabel( unit_Strings, 10, 929514 );
        Unit.StringUIs.SetLabel( unit_Strings, 11, 929515 );

        Unit.StringUIs.SetLabel( unit_Strings, 12, 929545 );
        Unit.StringUIs.SetLabel( unit_Strings, 13, 929546 );
        Unit.StringUIs.SetLabel( unit_Strings, 14, 929547 );
    }

    void ApplyTime()
    {
        switch ( currState )
        {
            case State.Empty: case State.Lock:
                {
                    UIUtil.SetLabel( label_Time, "-", ContentsColorTBL.GetColor( ContentsColorTBL.Type.White_Soft ) );
                    UIUtil.SetColor( sprite_TimeBG, ContentsColorTBL.GetColor( ContentsColorTBL.Type.Gray_DarkDark ) );
                } break;

            // Ready shows the training duration from the StaffTrainingTBL row for the staff's
            // position and kind; if no row exists it shows a fixed text and returns before setting
            // the background colour.
            case State.Ready:
                {
                    var cost = StaffTrainingTBL.GetData( slotData.staffBase.position, slotData.staffBase.kind );
                    if ( null == cost )
                    {
                        UIUtil.SetLabel( label_Time, 929533
                            , ContentsColorTBL.GetColor( ContentsColorTBL.Type.White_Soft ) );
                        return;
                    }

                    UIUtil.SetLabel( label_Time, Manage.Utility.ToTimeString( cost.seconds )
                        , ContentsColorTBL.GetColor( ContentsColorTBL.Type.White_Soft ) );
                    UIUtil.SetColor( sprite_TimeBG, ContentsColorTBL.GetColor( ContentsColorTBL.Type.Gray_DarkDark ) );
                }
                break;

            case State.Ing:
                {
                    // The remaining seconds are truncated to int for the countdown text.
                    UIUtil.SetLabel( label_Time, Manage.Utility.ToExpireTimerString( (int)slotData.expireTimer.totalSeconds )
                        , ContentsColorTBL.GetColor( ContentsColorTBL.Type.Yellow ) );
                    UIUtil.SetColor( sprite_TimeBG, ContentsColorTBL.GetColor( 7 ) );
                }
                break;

            case State.Complete:
                {
                    UIUtil.SetLabel( label_Time, 929569
                        , ContentsColorTBL.GetColor( ContentsColorTBL.Type.Yellow ) );
                    UIUtil.SetColor( sprite_TimeBG, ContentsColorTBL.GetColor( ContentsColorTBL.Type.Gray_DarkDark ) );
                }
                break;
        } //switch ( currState ).
    }

    /// <summary>
    /// The card shows only in the states that have staff; it is built on first need and reused for
    /// later slots.
    /// </summary>
    void ApplyCard()
    {
        switch ( currState )
        {
            case State.Empty: case State.Lock:
                {
                    if ( null != go_CardRoot )
                        UIUtil.SetActive( go_CardRoot, false );
                } break;

            case State.Ready: case State.Ing: case State.Complete:
                {
                    if ( null != go_CardRoot )
                        UIUtil.SetActive( go_CardRoot, true );

                    if ( null == cardUI )
                        cardUI = UIUtil.GetPrefab<StaffCardUI>( go_CardRoot, go_CardPrefab, false );

                    if ( null != cardUI )
                        cardUI.Apply( slotData.staffBase );
                } break;
        }
    }

    void SetProtected()
    {
        if ( null != uiProtecteInfo )
            uiProtecteInfo.Apply( currState, slotData );
    }

    /// <summary>
    /// In Lock, only the row right after the opened slots gets an enabled button. For example, with
    /// 2 opened slots, row 3 is enabled and row 4 is not. In other states the button is left
    /// untouched.
    /// </summary>
    void ApplyLockButton()
    {
        if ( currState != State.Lock )
            return;

        UIUtil.SetButtonEnable( button_Lock, slotIndex == trainingMgr.lstSlots.Count + 1 );
    }
    #endregion


    #region Event
    /// <summary>
    /// Ready cancels locally by resetting the slot, with no request; Ing asks for confirmation
    /// first; Complete behaves like the complete button. Refresh at the end runs at once, before
    /// any confirmation callback.
    /// </summary>
    public void OnClickCancel()
    {
        switch ( currState )
        {
            case State.Ready:
                {
                    slotData.Reset();
                }
                break;

            case State.Ing:
                {
                    MessageBoxUI.Open( MsgType.OkCancel, 929534, ( MsgID id ) =>
                    {
                        if ( id == MsgID.Ok )
                        {
                            if ( null != onTrainingCancel )
                                onTrainingCancel( slotData.slotIndex );
                        }
                    }, NotiType.Alert );
                }
                break;

            case State.Complete:
                {
                    OnClickComplete();
                }
                break;
        }

        Refresh();	
    }

    public void OnClickSelect()
    {
        // Refresh is passed as the callback so the row redraws after the setting box finishes.
        StaffTrainingSettingBoxUI.Open( slotData.slotIndex, Refresh );
    }

    public void OnClickStart()
    {
        int goldCost = 0;
        int cashCost = 0;
        // Costs are computed at click time and passed to the confirmation box as cash, then gold.
        Staff.Utility.CalcTrainingCost( slotData.staffBase, slotData.protectData, out goldCost, out cashCost );

        MessageBoxUI.Open( MsgType.OkCancel, 929539, ( MsgID id ) =>
        {
            if ( id == MsgID.Ok )
            {
                if ( null != onTrainingStart )
                    onTrainingStart( slotData );
            }
        }, NotiType.Question
        , 929542, 929540, 929541
        , cashCost, goldCost );
    }

    public void OnClickQuick()
    {
        int goldCost = 0;
        int cashCost = 0;
        int cost = 0;
        E_GAME_MONEY moneyType = E_GAME_MONEY.eGM_POINT;

        // Only one currency gets the quick-finish cost; the other stays 0, and point is the
        // default when the call leaves moneyType unchanged.
        Staff.Utility.CalcTrainingQuickCost( slotData.staffBase, ref moneyType, ref cost );

        switch ( moneyType )
        {
            case E_GAME_MONEY.eGM_POINT:
                goldCost = cost;
                break;
            case E_GAME_MONEY.eGM_CASH:
                cashCost = cost;
                break;
        }

        MessageBoxUI.Open( MsgType.OkCancel, 929544, ( MsgID id ) =>
        {
            if ( id == MsgID.Ok )
            {
                // After Ok, the table row is read again. The quick finish is reported only when
                // OpenMoveShopMessageBox returns true; a missing row ends without any report.
                var costData = StaffTrainingTBL.GetData( slotData.staffBase.position, slotData.staffBase.kind );
                if ( null == costData )
                    return;

                if ( true == Manage.App.Utility.OpenMoveShopMessageBox( (E_GAME_MONEY)costData.quickMoneyType, costData.quickMoneyValue ) )
                    if ( null != onTrainingQuickEnd )
                        onTrainingQuickEnd( slotData.slotIndex );
            }
        }, NotiType.Question
        , 929543, 929540, 929541
        , cashCost, goldCost );
    }

    public void OnClickComplete()
    {
        if ( null != onTrainingEnd )
            onTrainingEnd( slotData.slotIndex );
    }

    public void OnClickUnLock()
    {
        // The slot to open is the one right after the opened slots, matching the rule in
        // ApplyLockButton.
        int newSlotIndex = trainingMgr.lstSlots.Count + 1;

        // A currency the table row doesn't use, or a missing row, keeps its cost at -1.
        int cashCost = -1;
        int goldCost = -1;

        var data = StaffTrainingOpenCostTBL.GetData( newSlotIndex );
        if ( null != data )
        {
            if ( data.moneyType == E_GAME_MONEY.eGM_CASH )
                cashCost = data.moneyValue;
            else if ( data.moneyType == E_GAME_MONEY.eGM_POINT )
                goldCost = data.moneyValue;
        }



        MessageBoxUI.Open( MsgType.OkCancel, 929535, ( MsgID id ) =>
        {
            if ( id == MsgID.Ok )
            {
                if ( null != onTrainingAddSlot )
                    onTrainingAddSlot( this.slotIndex );
            }
        }, NotiType.Question, 900088, 900081, 900082, cashCost, goldCost );
    }

    public void OnClickSelectSound()
    {
        AppSound.PlayUISound( UIEffectSound.MenuSelect );
    }

    public void OnClickOKSound()
    {
        AppSound.PlayUISound( UIEffectSound.Ok );
    }
    #endregion
}
