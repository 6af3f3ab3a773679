/*
 * Shows the training result popup, with one staff member's state before and after training side by
 * side. Open activates the UI through MainUI and calls Apply. Apply always sets the fixed labels
 * first. Only when both staff objects are non-null does it fill the card with the current staff,
 * switch between the head and other groups by isSkill, and pass the previous and current staff to
 * two StaffGroup items and to StatGroup. StatGroup colours each current stat by comparing it with
 * the matching previous stat. The card view is built on the first successful Apply and reused
 * after that, and a training sound plays last.
 */
using UnityEngine;

public class StaffTrainingCompleteUI : UIBase
{
    #region Definition
    /// <summary>
    /// Writes the enchant deck's effect range, stat name and value into three labels; an unassigned
    /// label is skipped, and a null deck leaves all three unchanged.
    /// </summary>
    [System.Serializable]
    public class DeckGroup
    {
        public UILabel label_enchant;
        public UILabel label_Stat;
        public UILabel label_Value;

        public void Apply( StaffEnchantDeck deck )
        {
            if ( null == deck )
                return;

            if ( null != label_enchant )
                UIUtil.SetLabel( label_enchant, Manage.Utility.GetStringFormat( 929536, new object[] { deck.minEffectRange, deck.maxEffectRange } ) );

            if ( null != label_Stat )
                UIUtil.SetLabel( label_Stat, Manage.Utility.GetAddStatName( deck.type ) );

            if ( null != label_Value )
                UIUtil.SetLabel( label_Value, Manage.Utility.GetStringFormat( 929537, new object[] { deck.value } ) );
        }
    }

    /// <summary>
    /// Fills one side of the comparison with a staff member's enchant deck and skill slots.
    /// </summary>
    [System.Serializable]
    public class StaffGroup
    {
        public DeckGroup deckGroup;
        public Unit.StaffSkillUI[] staffSkills;

        public void Apply( StaffBase sBase )
        {
            if ( null == sBase )
                return;

            // Staff without isSkill returns here, so the deck and skill views are not written and
            // keep whatever they showed before.
            if ( false == sBase.isSkill )
                return;

            if ( null != deckGroup )
                deckGroup.Apply( sBase.enchantDeck );

            if ( null != staffSkills )
            {
                // The loop follows the UI slot array, not the staff's skills: view i shows the
                // skill in slot i, and a slot with no skill leaves its view as it was.
                for ( int i = 0; i < staffSkills.Length; i++ )
                {
                    var skillU = sBase.skill.FindToSlot( i );
                    if ( null != skillU )
                        staffSkills[i].Apply( skillU.tblData );
                }
            }
        }
    }

    /// <summary>
    /// Shows the previous and current stat panels and colours each current stat by whether it went
    /// up, went down or stayed the same.
    /// </summary>
    [System.Serializable]
    public class StatGroup
    {
        public Unit.StaffStatUI prev_StaffStat;
        public Unit.StaffStatUI curr_StaffStat;

        public void Apply( StaffBase currBase, StaffBase prevBase )
        {
            if ( null == prevBase || null == currBase )
                return;

            if ( null != prev_StaffStat )
                prev_StaffStat.Apply( prevBase );

            if ( null != curr_StaffStat )
                curr_StaffStat.Apply( currBase );

            // Each stat in the current panel is matched by stat type to the previous panel; a type
            // the previous panel lacks is skipped and keeps its colour.
            for ( int i = 0; i < curr_StaffStat.stats.Length; i++ )
            {
                var statType = curr_StaffStat.stats[i].statType;
                var prevStat = prev_StaffStat.GetStaffStat( statType );
                if ( null == prevStat )
                    continue;

                var prevValue = prevStat.GetStatValue( prevBase );
                var currValue = curr_StaffStat.stats[i].GetStatValue( currBase );

                var c = CompareStat( currValue, prevValue );

                int colorIndex = 7;
                var color = ContentsColorTBL.GetColor( colorIndex );
                // Previous stats always use colour index 7, drawn at half alpha when the old value
                // is 0 or below.
                color.a = ( 0 >= prevValue ) ? 0.5f : 1f;
                UIUtil.SetColor( prevStat.label_StatName, color );
                UIUtil.SetColor( prevStat.label_StatValue, color );


                // A drop picks dark red and a rise dark green; an equal value keeps index 7. For
                // example, prev 40 and curr 45 give CompareStat 1, so dark green at full alpha
                // because prev is above 0. Prev 0 and curr 0 give index 7 at alpha 0.5.
                if ( -1 == c ) colorIndex = ContentsColorTBL.Type.Red_Dark;
                if ( 1 == c ) colorIndex = ContentsColorTBL.Type.Green_Dark;

                color = ContentsColorTBL.GetColor( colorIndex );
                if ( 0 < prevValue )
                {
                    color.a = 1f;
                }
                else
                {
                    color.a = ( 0 >= currValue ) ? 0.5f : 1f;
                }
                UIUtil.SetColor( curr_StaffStat.stats[i].label_StatName, color );
                UIUtil.SetColor( curr_StaffStat.stats[i].label_StatValue, color );
            }
        }

        /// <summary>
        /// Returns the sign of currStat minus prevStat as -1, 0 or 1, using comparisons only, so no
        /// subtraction can overflow.
        /// </summary>
        int CompareStat( int currStat, int prevStat )
        {
            if ( currStat < prevStat )
                return -1;
            if ( prevStat < currStat )
                return 1;
            return 0;
        }
    }


    #endregion



    #region Value
    [SerializeField]
    Unit.StringUIs unit_Strings;

    [SerializeField]
    GameObject go_CardRoot;
    [SerializeField]
    GameObject go_CardPrefab;

    [SerializeField]
    GameObject go_HeadGroup;
    [SerializeField]
    GameObject go_OtherGroup;

    [SerializeField]
    StaffGroup item_PrevStaff;
    [SerializeField]
    StaffGroup item_CurrStaff;

    [SerializeField]
    StatGroup item_StatGroup;


    /// <summary>
    /// Created by the first Apply that gets past the null check, and reused by every later call.
    /// </summary>
    StaffCardUI cardUI = null;

    #endregion


    #region Operation
    public void Apply( StaffBase currBase, StaffBase prevBase )
    {
        // Runs before the null check, so the fixed texts appear even when a staff argument is
        // missing.
        SetStaticUI();

        if ( null == currBase || null == prevBase )
            return;

        if ( null == cardUI )
        {
            // Builds the card from go_CardPrefab under go_CardRoot.
            cardUI = UIUtil.GetPrefab<StaffCardUI>( go_CardRoot, go_CardPrefab, false );
        }

        if ( null != cardUI )
            cardUI.Apply( currBase );

        // The head group and the other group are exact opposites: one shows for isSkill staff, the
        // other for staff without it.
        if ( null != go_HeadGroup )
            UIUtil.SetActive( go_HeadGroup, currBase.isSkill );

        if ( null != go_OtherGroup )
            UIUtil.SetActive( go_OtherGroup, false == currBase.isSkill );

        if ( null != item_PrevStaff )
            item_PrevStaff.Apply( prevBase );

        if ( null != item_CurrStaff )
            item_CurrStaff.Apply( currBase );

        if ( null != item_StatGroup )
            item_StatGroup.Apply( currBase, prevBase );

        AppSound.PlayUISound( UIEffectSound.Staff_Training );
    }

    void SetStaticUI()
    {
        UIUtil.SetLabel( transform, "Label_Touch", 929838 );
        UIUtil.SetLabel( transform, "Label_TrainingResult", 929570 );

        if ( null != unit_Strings && 0 < unit_Strings.Length )
        {
            // The four string slots all get the same text id.
            Unit.StringUIs.SetLabel( unit_Strings, 0, 929571 );
            Unit.StringUIs.SetLabel( unit_Strings, 1, 929571 );
            Unit.StringUIs.SetLabel( unit_Strings, 2, 929571 );
            Unit.StringUIs.SetLabel( unit_Strings, 3, 929571 );
        }
    }
    /// <summary>
    /// Only hides the popup; the card and labels stay as they are for the next Apply.
    /// </summary>
    public void OnClose()
    {
        SetActive( false );
    }
    #endregion


    #region Global
    /// <summary>
    /// Activates or reuses the popup through MainUI with the given resource path, then applies both
    /// staff; it returns null if activation failed, and in that case nothing is applied.
    /// </summary>
    public static StaffTrainingCompleteUI Open( StaffBase currBase, StaffBase prevBase )
    {
        var go = MainUI.ActiveUI<StaffTrainingCompleteUI>( UI.StaffTrainingComplete
            , new UIResc( "EffectUI/EffectStaffTrainingComplete" ) );

        if ( null != go )
            go.Apply( currBase, prevBase );

        return go;
    }
    #endregion
}
