/*
 * Drives the enchant list's sort and filter dropdowns. Setup fills the sort option buttons and the
 * position filter buttons with their labels and callbacks, then hides both groups. Each header
 * button toggles its own group and closes the other, so at most one dropdown is open after either
 * click. Item buttons report the chosen value through onClickSort or onClickFilter, and each
 * button then hides the group it was given.
 */
using UnityEngine;
using TeamManage.PlayerUpgrade;

public class PlayerEnchantSortUI : UIBase
{
	#region ClassVariable
    [System.Serializable]
    public class FillterOption
    {
        [SerializeField]
        GameObject  group;      // 필터 옵션 그룹
        [SerializeField]
        PlayerEnchantSortItemUI[]   btn;        // 버튼

        public bool IsActive { get { return group.activeSelf; } }

        public void SetActive( bool active ) 
        {
            UIUtil.SetActive( group, active );
        }

        // 초기화
        public void Init( dgOnUIEventArg1 dgFilter )
        {
            if ( null == btn )
                return;

            // Null slots are skipped, so a gap in the array leaves that sort rule without a
            // button. An index with no matching case is initialized but gets no label or callback.
            for ( int ii = 0; ii < btn.Length; ++ii )
            {
                if ( null == btn[ ii ] )
                    continue;

                btn[ ii ].Init();

                // 필터옵션 세팅
                var fillterSort = ( PlayerSortType )ii;
                Apply_SortBtn( fillterSort, dgFilter );
            }
        }

        void Apply_SortBtn( PlayerSortType type, dgOnUIEventArg1 dgFilter )
        {
            int string_id = 0;
            // Example: at ii = 2 the cast gives the enum member with value 2, and its case writes
            // to btn[2], the same button the loop is on. So the array order must follow the enum
            // order.
            switch( type )
            {
                case PlayerSortType.HighOverall :
                    {
                        string_id = 925518;     // 높음
                        btn[ ( int )PlayerSortType.HighOverall ].Apply( type, string_id, group, dgFilter );
                    }
                    break;
                case PlayerSortType.LowOverall :
                    {
                        string_id = 925519;     // 낮음
                        btn[ ( int )PlayerSortType.LowOverall ].Apply( type, string_id, group, dgFilter );
                    }
                    break;
                case PlayerSortType.OldPlayer :
                    {
                        string_id = 925521;     // 오래된
                        btn[ ( int )PlayerSortType.OldPlayer ].Apply( type, string_id, group, dgFilter );
                    }
                    break;
                case PlayerSortType.NewPlayer :
                    {
                        string_id = 925520;     // 최신
                        btn[ ( int )PlayerSortType.NewPlayer ].Apply( type, string_id, group, dgFilter );
                    }
                    break;
            }            
        }
    }

    [System.Serializable]
    public class FillterMenu
    {
        [SerializeField]
        GameObject  group;      // 필터 옵션 그룹
        [SerializeField]
        PlayerEnchantSortItemUI[]   btn;        // 버튼

        public bool IsActive { get { return group.activeSelf; } }

        public void SetActive( bool active ) 
        {
            UIUtil.SetActive( group, active );
        }

        // 초기화
        public void Init( dgOnUIEventArg1 dgSort )
        {
            if ( null == btn )
                return;

            for ( int ii = 0; ii < btn.Length; ++ii )
            {
                if ( null == btn[ ii ] )
                    continue;

                btn[ ii ].Init();

                // 필터옵션 세팅
                var posFilter = ( PositionFilterType )ii;
                Apply_SortBtn( btn[ ii ], posFilter, dgSort );
            }
        }

        void Apply_SortBtn( PlayerEnchantSortItemUI btn, PositionFilterType type, dgOnUIEventArg1 dgSort )
        {
            switch( type )
            {
                case PositionFilterType.PosAll :    btn.Apply( type, 925522, group, dgSort );      break;
                case PositionFilterType.PosPitcher: btn.Apply( type, 925523, group, dgSort );      break;
                case PositionFilterType.PosBatter:  btn.Apply( type, 925524, group, dgSort );      break;
            }
        }
    }

    #endregion

    #region Variables

    [SerializeField]
    FillterOption       fillterOption; 
    [SerializeField]
    FillterMenu         fillterMenu; 
	[SerializeField]
	UISprite            sprite_Arrow;       // 버튼 화살표 이미지
	[SerializeField]
	UILabel             label_Title;
	[SerializeField]
	UIButtonGx          buttonGx_Filter;
	[SerializeField]
	UIButtonGx          buttonGx_Sort;

    // 필터 항목 선택 시 콜백
    public dgOnUIEventArg1       onClickFilter;
    // 정렬 항목 선택 시 콜백
    public dgOnUIEventArg1       onClickSort;

    #endregion

    #region Property
    /// <summary>
    /// The getter only reports whether the filter button is assigned, not whether it is active. The
    /// setter shows or hides the button.
    /// </summary>
    bool filterValue
    {
        // 버튼이 있으면 참
        get { return ( null != buttonGx_Filter ? true : false ); } 

        // 오브젝트 액티브값을 설정함
        set
        {
            if ( null != buttonGx_Filter )
                buttonGx_Filter.SetActive( value );
        }
    }
   
    /// <summary>
    /// Same pattern as filterValue, applied to the sort button.
    /// </summary>
    bool sortValue
    {
        // 버튼이 있으면 참
        get { return ( null != buttonGx_Sort ? true : false ); } 
        
        // 오브젝트 액티브값을 설정함
        set
        {
            if ( null != buttonGx_Sort )
                buttonGx_Sort.SetActive( value );
        }
    }

    #endregion

    #region Main

    // 초기 셋업
    public void Setup()
	{
        // 문구 초기화
        Init_StaticText();

        // 필터옵션 초기화
        fillterOption.Init( onClickSort );

        // 필터버튼 초기화
        fillterMenu.Init( onClickFilter );

        // Both Init calls above copy the current onClickSort and onClickFilter delegates into the
        // buttons. Those fields must therefore be set before Setup, because changing them
        // afterwards does not reach the buttons. Both groups then start hidden.
        fillterOption.SetActive( false );
        fillterMenu.SetActive( false );
    }

    // 클리어
	public void Clear()
    {
        fillterOption.SetActive( false );
        fillterMenu.SetActive( false );
    }

	// 문구 초기화
	void Init_StaticText()
	{
		UIUtil.SetLabel( label_Title, 925704 );
	}
	
	// 인터렉션 On / Off
	public void SetEnable( bool enable )
	{
        UIUtil.SetButton( buttonGx_Filter, enable );
		UIUtil.SetButton( buttonGx_Sort, enable );
	}
    
    // 소팅 버튼 누름
    public void ClickSortRuleBtn()
    {
        AppSound.PlayUISound( UIEffectSound.MenuSelect );

        // Opens or closes the sort options and always closes the position filters, so these
        // buttons never leave both dropdowns shown.
        fillterOption.SetActive( !fillterOption.IsActive );
        fillterMenu.SetActive( false );
    }

    // 필터 버튼 누름
    public void ClickSortMenuBtn()
    {
        AppSound.PlayUISound( UIEffectSound.MenuSelect );

        // Mirror of the sort button: toggles the filter menu and closes the sort options.
        fillterMenu.SetActive( !fillterMenu.IsActive );
        fillterOption.SetActive( false );
    }

    // 픨터 가이드 버튼 누름
    public void ClickSortGuideBtn()
    {
    }
    
    // 옵션창 끄기
    public void OnCloseFilterGroup()
    {
        // Hides the position filter menu, the group opened by ClickSortMenuBtn.
        if ( null != fillterMenu )
            fillterMenu.SetActive( false );
    }

    // 필터창 끄기
    public void OnCloseSortGroup()
    {
        // Hides the sort options, the group opened by ClickSortRuleBtn.
        if ( null != fillterOption )
            fillterOption.SetActive( false );
    }

    #endregion

}
