/*
 * Fills the compact staff card from a StaffBase. Apply and Adjust both refresh the shared card
 * parts through SetCardUI and rebuild the roster markers. Apply also clears the selection and
 * hides the roster panel, while Adjust leaves both as they were. The roster panel turns on one
 * marker for each split roster the staff belongs to. Clicks play a sound and pass on to up to
 * three callbacks, and a long press with a press callback runs the release handling at once.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Unit.StaffBaseUI))]
public class StaffSmallCardUI : StaffCardUI
{
    #region FIELD

    /// <summary>
    /// Serialized panel of roster markers: entry 0 of rosterIcons stands for split roster 1 and
    /// entry 1 for split roster 2, and the grid is laid out again after every change.
    /// </summary>
    [System.Serializable]
    public class RosterActiveUI
    {
        #region
            
        [SerializeField] private GameObject		    root = null;
        [SerializeField] private UILabel		    label_RosterEquipDesc = null;
        [SerializeField] private UIGrid             grid = null;

        [SerializeField] private GameObject[]       rosterIcons = null;


        #endregion

        #region PROPERTY

        public StaffBase                            stBase { get; private set; }

        #endregion

        #region APPLY

        /// <summary>
        /// Stores the staff, hides all markers, turns on the ones that apply and sets the
        /// description label; showing or hiding the panel itself is left to SetActive.
        /// </summary>
        public void Apply( StaffBase stBase )
        {
            this.stBase = stBase;

            Reset();
            SetRosterIcons( stBase );

            #region UI

            UIUtil.SetLabel( label_RosterEquipDesc, 925021 );

            #endregion
        }

        private void Reset()
        {
            #region 
            
            // Hides every marker first so that a marker left from a previously applied staff does
            // not stay on.
            if( null != rosterIcons && 0 < rosterIcons.Length )
            {
                foreach( GameObject go in rosterIcons )
                    UIUtil.SetActive( go, false );
            }
  
            #endregion

            if( null != grid )
                grid.Reposition();
        }

        private void SetRosterIcons( StaffBase stBase )
        {
            #region 마크 활성화

            if( null != rosterIcons && 0 < rosterIcons.Length )
            {
                // The first two entries are set from IsIncludeToRoster(1) and
                // IsIncludeToRoster(2); any further entries stay hidden from Reset.
                int index = 0;

                //split 1 roster mark
                UIUtil.SetActive( rosterIcons[index++], stBase.IsIncludeToRoster( 1 ) );
                //split 2 roster mark
                UIUtil.SetActive( rosterIcons[index++], stBase.IsIncludeToRoster( 2 ) );
            }

            #endregion
            // Lays the grid out again after the markers' visibility has changed.
            if( null != grid )
                grid.Reposition();
        }

        public void SetActive( bool active )
        {
            UIUtil.SetActive( root, active );

            if( null != grid )
                grid.Reposition();
        }

        #endregion
    }

    /// <summary>
    /// Shown only for skill staff, by SetActiveType.
    /// </summary>
    [SerializeField] private GameObject		rootStaffSkill = null;

    private Unit.StaffBaseUI	unit_stBase         = null;

    [SerializeField] private UISprite          sprite_Training = null;
    [SerializeField] private UISprite          sprite_Lock = null;
    
    [SerializeField] private UISprite          sprite_SelectBG = null;
    [SerializeField] private UISprite          sprite_SelectIcon = null;

    [SerializeField] private RosterActiveUI    uiRosterActive = null;
    
    public StaffCardExpUI                      uiStaffExp = null;
    #endregion

    #region PROPERTY

    public Unit.StaffBaseUI                    unit_StaffBase
    {
        get
        {
            if(null == unit_stBase)
                unit_stBase = GameObjectUtil.FindChildInComponent<Unit.StaffBaseUI>(this.transform);

            return unit_stBase;
        }
    }
    public bool                                 isPress { get; private set; }
    /// <summary>
    /// True when staff is applied and IsIncludeToRoster() with no argument returns true; false when
    /// no staff is applied.
    /// </summary>
    public bool                                 isRosterResisted
                                                { 
                                                    get
                                                    {
                                                        return false != ( staffBase == null ? false : staffBase.IsIncludeToRoster() );
                                                    }
                                                }
    #endregion

    #region INIT

    public override void Init()
    {
        base.Init();

        if( null != uiStaffExp )
            uiStaffExp.Init();

        SetStaticUI();
    }

    private void SetStaticUI()
    { }

    #endregion

    #region APPLY

    /// <summary>
    /// Unlike Adjust, Apply also resets the card to unselected with the Dest style and hides the
    /// roster panel after filling it.
    /// </summary>
    public override void Apply( StaffBase stBase )
    {
        base.Apply( stBase );

        if( null == staffBase )
            return;

        SetCardUI( stBase );
        SetSelected( false, StaffCard.SelectType.Dest );

        SetRosterIcon( stBase );
        SetActiveRosterIcon( false );
    }

    /// <summary>
    /// Refreshes the card and the roster markers only when the base Adjust succeeds; selection and
    /// roster panel visibility are kept.
    /// </summary>
    public override bool Adjust( StaffBase stBase )
    {
        if( true == base.Adjust( stBase ) )
        {
            SetCardUI( stBase );
            SetRosterIcon( stBase );

            return true;
        }
        else
            return false;
    }

    private void SetCardUI( StaffBase stBase )
    {
        SetStaffBaseUI( stBase );

        SetStaffExp( stBase );
        SetLockIcon( stBase );
        SetTrainingIcon( stBase );
        SetActiveType( stBase );
    }

    #region RosterIcon

    private void SetRosterIcon( StaffBase stBase )
    {
        if( null != uiRosterActive )
            uiRosterActive.Apply( stBase );
    }

    /// <summary>
    /// 로스터 장비 설명 활성화 
    /// </summary>
    public void SetActiveRosterIcon( bool bActive )
    {
        if(null != uiRosterActive)
            uiRosterActive.SetActive(bActive);
    }

    #endregion

    #region Related staff data

    private void SetStaffBaseUI( StaffBase stBase )
    {
        if( null != unit_StaffBase )
            unit_StaffBase.Apply( stBase );
    }

    private void SetActiveType( StaffBase stBase )
    {
        // isValidBase comes from the base class and is checked before isSkill is read.
        UIUtil.SetActive( rootStaffSkill, ( isValidBase && stBase.isSkill ) );
    }

    private void SetStaffExp( StaffBase stBase )
    {
        if( null != uiStaffExp )
            uiStaffExp.Apply( stBase );
    }

    #endregion
    
    #endregion

    #region SELECT

    /// <summary>
    /// Both types set the same check sprite and differ only in background colour; only
    /// sprite_SelectBG follows isActive, and sprite_SelectIcon is not hidden here.
    /// </summary>
    public override void SetSelected( bool isActive, StaffCard.SelectType type = StaffCard.SelectType.Dest )
    {
        base.SetSelected( isActive, type );

        switch( type )
        {
            case StaffCard.SelectType.Src:
                UIUtil.SetColor( sprite_SelectBG, ContentsColorTBL.GetColor( ContentsColorTBL.eColorSlot.HitPreview_Src ) );
                UIUtil.SetSprite( sprite_SelectIcon, "CHECK_003" );
                break;
            case StaffCard.SelectType.Dest:
                UIUtil.SetColor( sprite_SelectBG, ContentsColorTBL.GetColor( ContentsColorTBL.eColorSlot.WhiteLabel ) );
                UIUtil.SetSprite( sprite_SelectIcon, "CHECK_003" );
                break;
        }

        UIUtil.SetActive( sprite_SelectBG, isActive );
    }

    #endregion

    #region Icon

    public void SetLockIcon( StaffBase stBase )
    {
        bool isLocked = null != stBase ? stBase.isLock : false;
        
        SetLockActive( isLocked );
    }

    public void SetTrainingIcon( StaffBase stBase )
    {
        bool isTraining = null != stBase ?  stBase.isTraining : false;
        
        SetTrainingActive( isTraining );
    }

    /// <summary>
    /// Passes true to select the small-card icon variant, where the front card passes false.
    /// </summary>
    public override void SetLockActive( bool isActive )
    {
        if( null != sprite_Lock )
            UIUtil.SetSprite( sprite_Lock, StaffCard.Utility.GetLockIconName( isActive, true  )  );
    }

    public override void SetTrainingActive( bool isActive )
    {
        if( null != sprite_Training )
            UIUtil.SetSprite( sprite_Training, StaffCard.Utility.GetTrainingIconName( isActive, true ) );
    }

    #endregion

    #region InputData

    private string GetRosterDesc()
    {
        #region ROSTER DB 참조 

        bool isSplit1 = staffBase.IsIncludeToRoster( 1 );
        bool isSplit2 = staffBase.IsIncludeToRoster( 2 );

        #endregion

        // Both splits, split 1 only and split 2 only each map to their own string; a staff in
        // neither split gives an empty string.
        if( true == isSplit1 && true == isSplit2 )
            return Manage.Utility.GetString( 925022 );
        else if( true == isSplit1 && false == isSplit2 )
            return Manage.Utility.GetString( 925023 );
        else if( false == isSplit1 && true == isSplit2 )
            return Manage.Utility.GetString( 925024 );

        return string.Empty;
    }

    #endregion

    #region EVENT

    /// <summary>
    /// UI 객체로부터 호출되는 클릭 이벤트
    /// </summary>
    public void	OnCardClick()
    {
        #region LongPress 인 경우 클릭 이벤트 무시

        if( true == isPress )
        {
            isPress = false;
            return;
        }

        #endregion

        // The select sound plays only when a uniqueID or staffID callback is set; a set
        // onClickStaffBase alone stays silent.
        if( null != onClickUniqueID || null != onClickStaffID )
            AppSound.PlayUISound( UIEffectSound.MenuSelect );

        // Callbacks run in the order staff data, uniqueID, staffID.
        if( null != onClickStaffBase )
            onClickStaffBase( this.staffBase );

        if( null != onClickUniqueID )
            onClickUniqueID( this.uniqueID );

        if( null != onClickStaffID )
            onClickStaffID( this.staffID );

    }

    public void	OnLongPress()
    {
        // isPress is set first, but when onPressEvent is set the release path runs at once and
        // clears it again, so it stays true only when no press callback is attached.
        isPress = true;

        if( null != onPressEvent )
        {
            onPressEvent( this.uniqueID );

            OnLongPressRelease();
        }

        SetSelected( isSelected, selectType );


    }

    public void	OnLongPressRelease()
    {
        // Reports the release, clears isPress and then reapplies the stored selection so the
        // background matches it.
        if( null != onReleaseEvent )
            onReleaseEvent( this.uniqueID );

        //롱 프레스 이후 클릭 이벤트 무시
        isPress = false;

        SetSelected( isSelected, selectType );
    }

    #endregion
}
