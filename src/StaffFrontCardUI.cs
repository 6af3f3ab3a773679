/*
 * Fills the large front face of a staff card from a StaffBase. Apply and Adjust both end in
 * SetCardUI, which pushes the data into the child StaffBaseUI, the stat group, the skill group,
 * the experience widget and the lock and training icons. The stat group and the skill group show
 * themselves for opposite values of isSkill, so for a non-null staff only one of them is visible.
 * Selection recolours a background sprite according to the select type. A long press sets isPress,
 * and the next click then only clears it instead of reaching the click callbacks.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Unit.StaffBaseUI))]
public class StaffFrontCardUI : StaffCardUI
{
    #region FIELD

    /// <summary>
    /// Serialized block for non-skill staff: its root is shown only when the staff is not a skill,
    /// and its labels carry the deck info line and the overall stat.
    /// </summary>
    [System.Serializable]
    public class StatGroupUI
    {
        [SerializeField] private GameObject		root = null;
        [SerializeField] private UILabel		label_DeckInfo = null;
        [SerializeField] private UILabel		label_Overall = null;

        public void Init()
        {
            UIUtil.SetColor( label_DeckInfo, ContentsColorTBL.GetColor( ContentsColorTBL.eColorSlot.StaffStat ) );
            UIUtil.SetColor( label_Overall, ContentsColorTBL.GetColor( ContentsColorTBL.eColorSlot.StaffBase2 ) );
        }

        /// <summary>
        /// Visibility is decided first, but the labels are filled even when the group is hidden or
        /// stBase is null; in that case the helpers fall back to empty strings and a dash.
        /// </summary>
        public void Apply( StaffBase stBase )
        {
            SetActive( null != stBase && false == stBase.isSkill );
            SetDeckInfo( stBase );
            SetOverall( stBase );
        }

        #region UI

        private void SetDeckInfo( StaffBase stBase )
        {
            UIUtil.SetLabel 
            (
                label_DeckInfo,
                Manage.Utility.GetStringFormat( 929407, 
                                            GetYear( stBase ), 
                                            GetTeamName( stBase ) ), null 
            );
        }

        private void SetOverall( StaffBase stBase )
        {
            // Stays a dash when there is no staff, when totalStat is zero or below, or when the
            // position is none of the three handled cases.
            string totalStat = "-";

            if (stBase != null && stBase.totalStat > 0)
            {
                // Each of the three positions formats the same totalStat value with its own format
                // entry.
                switch (stBase.enum_position)
                {
                    case StaffPosition.Manager:
                        totalStat = Manage.Utility.GetStringFormat( 929439, stBase.totalStat );
                        break;
                    case StaffPosition.Pitcher:
                        totalStat = Manage.Utility.GetStringFormat( 929440, stBase.totalStat );
                        break;
                    case StaffPosition.Batter:
                        totalStat = Manage.Utility.GetStringFormat( 929441, stBase.totalStat );
                        break;
                }
            }

            UIUtil.SetLabel(label_Overall, totalStat, null);
        }

        #endregion

        #region GET VALUE

        private string GetYear( StaffBase stBase )
        {
            if( null != stBase && 0 < stBase.year )
            {
                int year = stBase.year;
                // Keeps the last two digits and pads them with a zero, so a year of 2007 gives 7
                // and then "07", and 2019 gives "19"; a year of 0 or less skips this and returns
                // an empty string.
                year = year % 100;

                return string.Format( "{0:D2}", year );
            }

            return string.Empty;
        }

        private string GetTeamName( StaffBase stBase )
        {
            if( null != stBase )
                return Manage.Utility.GetTeamName( (byte)stBase.teamNO, UnitEnum.Language.Korean, UnitEnum.Length.Short );

            return string.Empty;
        }

        #endregion

        public void	SetActive( bool bActive )
        {
            UIUtil.SetActive( root, bActive );
        }
    }

    /// <summary>
    /// Serialized block for skill staff, the counterpart of StatGroupUI: it is shown only when
    /// isSkill is true, and it lists the enchant deck's effect range and the stat it adds.
    /// </summary>
    [System.Serializable]
    public class SkillGroupUI
    {
        [SerializeField] private GameObject		root = null;
        [SerializeField] private UILabel		label_DeckInfo = null;
        [SerializeField] private UILabel		label_StatInfo = null;

        public void Init()
        {
            // At init, sets fixed text on the child label named Label_DeckDesc under root. The
            // other two labels only get their colours here and receive their text on Apply.
            UIUtil.SetLabel( root, "Label_DeckDesc", 929406 );

            UIUtil.SetColor( label_DeckInfo, ContentsColorTBL.GetColor( ContentsColorTBL.eColorSlot.StaffStat ) );
            UIUtil.SetColor( label_StatInfo, ContentsColorTBL.GetColor( ContentsColorTBL.eColorSlot.StaffBase2 ) );
        }

        public void Apply( StaffBase stBase )
        {
            bool isSkill = null != stBase && true == stBase.isSkill;

            SetActive( isSkill );
            SetDeckInfo( stBase );
            SetStatInfo( stBase );
        }

        #region UI

        /// <summary>
        /// Passes enchantDeck's minimum and maximum effect range directly as the two format
        /// arguments.
        /// </summary>
        private void SetDeckInfo( StaffBase stBase )
        {
            UIUtil.SetLabel
            (
                label_DeckInfo,
                Manage.Utility.GetStringFormat( 929405,
                                            stBase.enchantDeck.minEffectRange,
                                            stBase.enchantDeck.maxEffectRange ),
                null
            );
        }

        private void SetStatInfo( StaffBase stBase )
        {
            UIUtil.SetLabel
            (
                label_StatInfo,
                Manage.Utility.GetStringFormat( 929403,
                                            GetStatName( stBase ),
                                            GetStatValue( stBase ) ),
                null
            );
        }

        #endregion

        #region Get Value

        private string GetStatName( StaffBase stBase )
        {
            if( null != stBase && null != stBase.enchantDeck )
                return Manage.Utility.GetAddStatName( stBase.enchantDeck.type );

            return string.Empty;
        }

        private string GetStatValue( StaffBase stBase )
        {
            // A value of zero or less yields an empty string for the value argument instead of a
            // formatted number.
            if( null != stBase && null != stBase.enchantDeck && 0 < stBase.enchantDeck.value )
                return Manage.Utility.GetStringFormat( 929404, stBase.enchantDeck.value );

            return string.Empty;
        }

        #endregion

        public void	SetActive( bool bActive )
        {
            UIUtil.SetActive( root, bActive );
        }
    }

    /// <summary>
    /// Cached lookup result, filled lazily by unit_StaffBase.
    /// </summary>
    private Unit.StaffBaseUI	unit_stBase     = null;

    [SerializeField] private UISprite          sprite_Training = null;
    [SerializeField] private UISprite          sprite_Lock = null;

    [SerializeField] private UISprite          sprite_SelectBG = null;

    public StatGroupUI                         uiStatGroup = null;
    public SkillGroupUI                        uiSkillGroup = null;
    public StaffCardExpUI                      uiStaffExp = null;

    #endregion

    #region PROPERTY

    /// <summary>
    /// Searches the children for a StaffBaseUI on first read and caches it; because the cache is
    /// tested against null, a failed search is repeated on every later read.
    /// </summary>
    public Unit.StaffBaseUI                    unit_StaffBase
    {
        get
        {
            if(null == unit_stBase)
                unit_stBase = GameObjectUtil.FindChildInComponent<Unit.StaffBaseUI>(this.transform);

            return unit_stBase;
        }
    }
    /// <summary>
    /// Set by OnLongPress and cleared by the next OnCardClick, which it causes to be ignored.
    /// </summary>
    public bool                                 isPress { get; private set; }

    #endregion

    #region INIT

    public override void Init()
    {
        base.Init();

        if( null != uiStaffExp )
            uiStaffExp.Init();

        if( null != uiStatGroup )
            uiStatGroup.Init();

        if( null != uiSkillGroup )
            uiSkillGroup.Init();

        SetStaticUI();
    }

    private void SetStaticUI()
    { }

    #endregion

    #region APPLY

    /// <summary>
    /// staffBase is read after base.Apply has run, so nothing on the card is updated when it is
    /// still null.
    /// </summary>
    public override void Apply( StaffBase stBase )
    {
        base.Apply( stBase );

        if( null == staffBase )
            return;

        SetCardUI( stBase );
    }

    /// <summary>
    /// Refreshes the card only when the base Adjust reports true, and passes that result on.
    /// </summary>
    public override bool Adjust( StaffBase stBase )
    {
        if( true == base.Adjust( stBase ) )
        {
            SetCardUI( stBase );

            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Updates the child StaffBaseUI first, then the stat and skill groups, experience and the two
    /// icons; each step skips a widget that is missing.
    /// </summary>
    private void SetCardUI( StaffBase stBase )
    {
        SetStaffBaseUI( stBase );
        SetStatGroupUI( stBase );
        SetSkillGroupUI( stBase );
        SetStaffExp( stBase );
        SetLockIcon( stBase );
        SetTrainingIcon( stBase );
    }

    private void SetStaffBaseUI( StaffBase stBase )
    {
        if( null != unit_StaffBase )
            unit_StaffBase.Apply( stBase );
    }

    private void SetStatGroupUI( StaffBase stBase )
    {
        if( null != uiStatGroup )
            uiStatGroup.Apply( stBase );
    }

    private void SetSkillGroupUI( StaffBase stBase )
    {
        if( null != uiSkillGroup )
            uiSkillGroup.Apply( stBase );
    }

    private void SetStaffExp( StaffBase stBase )
    {
        if( null != uiStaffExp )
            uiStaffExp.Apply( stBase );
    }

    #endregion
    
    #region SELECT

    /// <summary>
    /// Src and Dest pick different background colours, and any other type keeps the current colour;
    /// the background is then shown or hidden by isActive whatever the type.
    /// </summary>
    public override void SetSelected( bool isActive, StaffCard.SelectType type = StaffCard.SelectType.Dest )
    {
        base.SetSelected( isActive, type );

        switch( type )
        {
            case StaffCard.SelectType.Src:
                UIUtil.SetColor( sprite_SelectBG, ContentsColorTBL.GetColor( ContentsColorTBL.eColorSlot.HitPreview_Src ) );
                break;
            case StaffCard.SelectType.Dest:
                UIUtil.SetColor( sprite_SelectBG, ContentsColorTBL.GetColor( ContentsColorTBL.eColorSlot.WhiteLabel ) );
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
    /// The second argument, false, selects the front-card icon variant, while the small card passes
    /// true; the sprite is swapped rather than hidden.
    /// </summary>
    public override void SetLockActive( bool isActive )
    {
        if( null != sprite_Lock )
            UIUtil.SetSprite( sprite_Lock, StaffCard.Utility.GetLockIconName( isActive, false  )  );
    }

    public override void SetTrainingActive( bool isActive )
    {
        if( null != sprite_Training )
            UIUtil.SetSprite( sprite_Training, StaffCard.Utility.GetTrainingIconName( isActive, false ) );
    }

    #endregion

    /// <summary>
    /// Left empty, so tint requests on this card have no effect; StaffDualCardUI forwards its tint
    /// here.
    /// </summary>
    public override void SetTextureColor( Color inputColor )
    {}

    #region EVENT

    /// <summary>
    /// UI 객체로부터 호출되는 클릭 이벤트
    /// </summary>
    public void	OnCardClick()
    {
        #region LongPress 인 경우 클릭 이벤트 무시

        // A click that arrives after a long press only clears the flag, so the press does not also
        // count as a click.
        if( true == isPress )
        {
            isPress = false;
            return;
        }

        #endregion

        // When both callbacks are set, both fire, uniqueID first.
        if( null != onClickUniqueID )
            onClickUniqueID( this.uniqueID );

        if( null != onClickStaffID )
            onClickStaffID( this.staffID );
    }

    /// <summary>
    /// Marks the press so the following click is dropped, reports the uniqueID, then reapplies the
    /// stored selection so the background matches it.
    /// </summary>
    public void	OnLongPress()
    {
        isPress = true;

        if( null != onPressEvent )
            onPressEvent( this.uniqueID );

        SetSelected( isSelected, selectType );
    }

    /// <summary>
    /// Release leaves isPress set, so the next OnCardClick is still swallowed.
    /// </summary>
    public void	OnLongPressRelease()
    {
        if( null != onReleaseEvent )
            onReleaseEvent( this.uniqueID );

        SetSelected( isSelected, selectType );
    }

    #endregion
}
