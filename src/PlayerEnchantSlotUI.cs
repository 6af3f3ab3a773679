using UnityEngine;
using Manage;
using TeamManage.PlayerUpgrade.Enchant;


/// <summary>
/// TeamManage - 인첸트 카드 슬롯
/// </summary>
public class PlayerEnchantSlotUI : UIBase
{
    #region Classes
    // 완벽인챈트 슬롯
    [System.Serializable]
    public class PerfectItemSlotUI
    {
        [SerializeField]
        GameObject  root;               // 루트
        [SerializeField]
        GameObject  emptyRoot;          // 미선택 루트
        [SerializeField]
        GameObject  selectRoot;          // 선택 가능 루트

        [SerializeField]
        GameObject  itemRoot;           // 아이템 사용 시 루트
        [SerializeField]
        UITexture   texture_ItemIcon;   // 아이템 이미지
        [SerializeField]
        UILabel     label_ItemName;     // 아이템 이름
        [SerializeField]
        UILabel     label_ItemCountDesc;// 아이템 수량 문구
        [SerializeField]
        UILabel     label_ItemCount;    // 아이템 수량

        public PlayerBase   player{ private set; get; }         // 타겟 선수
        /// <summary>
        /// A card-use item can be picked only once a target card is present; this drives which slot
        /// root is shown.
        /// </summary>
        public bool         isTarget{ get { return ( null != player ? true : false ); } }      // 타겟 선수 유무
        public PlayerBase   matPlayer{ private set; get; }      // 재료 선수

        // 경험치 아이템 정보
        public ItemData     itemData{ private set; get; }
        public ItemTBLData  itemTBLData{ private set; get; }

        // 경험치 아이템 사용여부
        public bool         isUsePerfectItem{ get { return ( null != itemData ? true : false ); } }     

        // 초기화
        public void Init()
        {
            UIUtil.SetLabel( label_ItemCountDesc, 926201 );     // 사용 가능
            UIUtil.SetLabel( root.transform, "LabelGx_PerfectItemEmpty", 926212 );     // 없음
            UIUtil.SetLabel( root.transform, "LabelGx_PerfectItemSelect", 926213 );     // 선택
        }

        // 타겟 선수데이터 적용
        public void Apply( PlayerBase targetPB, PlayerBase materialPB, ItemData itemData ) 
        {
            player          = targetPB;
            // An expired item is treated as unused. itemTBLData is still looked up from the
            // argument, so it can be non-null while itemData is null.
            this.itemData      = ( null != itemData && itemData.isExpire == false ) ? itemData : null;
            itemTBLData     = ( null != itemData ) ? ItemTBL.GetData( itemData.nItemID ) : null;
            matPlayer       = materialPB;

            // 근본 셋팅 ( 카드가 장전 되어있고 슬롯이 아닌 경우만 )
            var isRoot      = ( isTarget && null != matPlayer ) ? true : false;
            UIUtil.SetActive( root, isRoot );

            // Decides between the empty root and the selectable root. With neither card present
            // this is false, and no manager query is made.
            var isSelectCount = ( ( null != player ) && ( null != matPlayer ) ) ? ItemManager.Inst.IsHavePerfectItem( player.playerEnchant, matPlayer.playerEnchant ) : false;
            // At most one of emptyRoot, selectRoot and itemRoot is active at a time, and all three
            // are off when there is no target.
            UIUtil.SetActive( emptyRoot, (isTarget && isUsePerfectItem == false) && (isSelectCount == false) );                       // 빈 슬롯
            UIUtil.SetActive( selectRoot, (isTarget && isUsePerfectItem == false) && (isSelectCount != false) );                        // 수량대기, 선택 슬롯
            UIUtil.SetActive( itemRoot, isTarget && isUsePerfectItem == true );                     // 수량왕창, 사용 슬롯

            // 이미지
            SetItemIcon();

            // 카드 이름
            SetItemName();

            // 수량 갱신
            SetItemCount();
        }

        // Update
        public bool OnUpdate()
        {
            // 남은 시간 계속 갱신
            SetItemName();

            // 아이템 수량이 0이 되거나, 재료 카드의 아이템 조건과 충족하지 못한 경우/
            // 상태를 비우는 것을 의미한다.
            if ( isUsePerfectItem == true)
            {
                if (itemData.isExpire)
                    return false;
            }
            else
            {
                // The item count is checked again only while the selectable root is visible, which
                // keeps the query off frames where the result is not used.
                if ( selectRoot.activeInHierarchy )
                {
                    var isSelectCount = ( ( null != player ) && ( null != matPlayer ) ) ? ItemManager.Inst.IsHavePerfectItem( player.playerEnchant, matPlayer.playerEnchant ) : false;
                    if ( isSelectCount == false )
                        return false;
                }
            }

            return true;
        }

        // 이미지 로드
        public void SetItemIcon()
        {
            // With no item in use the icon, name and count keep their last values, but their root
            // is hidden.
            if ( isUsePerfectItem )
                UIUtil.SetTexture( texture_ItemIcon, Manage.Utility.GetItemIcon( itemData.nItemID ), false );
        }

        // 아이템 이름
        void SetItemName()
        {
            // itemTBLData can be null when the table has no matching row; this line reads it
            // without a null check.
            if ( isUsePerfectItem )
                UIUtil.SetLabel( label_ItemName, string.Format( "{0}{1}", Manage.Utility.GetString( itemTBLData.itemName ), itemData.GetExpireTime() ) );
        }
        
        // 아이템 수량
        void SetItemCount()
        {
            if ( isUsePerfectItem )
                UIUtil.SetLabel( label_ItemCount, Manage.Utility.GetStringFormat( 926210, itemData.nStackCount) );     // EA
        }
    }
    #endregion

    #region Variables

    // 타겟 카드 관련
    [SerializeField]
    GameObject              goTargetCardRoot;       // 타겟 카드가 들어갈 루트
	[SerializeField]
	GameObject              goMaterialCardRoot;		// 재료 카드가 들어갈 루트
	[SerializeField]
	GameObject              emptyTargetCard;		// 타겟 카드가 비어있을 때 유니폼형상비워주기
	[SerializeField]
	TweenAlpha              twTargetCard;			// 타겟 카드가 비어있을 때 유니폼형상비워주기 트위닝	
	[SerializeField]
	GameObject              emptyMaterialCard;		// 재료 카드가 비어있을 때 유니폼형상비워주기
	[SerializeField]
	TweenAlpha              twMaterialCard;			// 재료 카드가 비어있을 때 유니폼형상비워주기 트위닝

	[SerializeField]
    UILabel                 label_TargetCardRootGuide_1;    // 타겟카드 루트에 보여지는 안내 텍스트1
	[SerializeField]
	UILabel                 label_TargetCardRootGuide_2;    // 타겟카드 루트에 보여지는 안내 텍스트2
	[SerializeField]
	UILabel                 label_MaterialCardRootGuide;    // 재료카드 루트에 보여지는 안내 텍스트

    [SerializeField]
    GameObject              targetCardPrefab;               // 타겟 카드 프리팹
    [SerializeField]
	GameObject              materialCardPrefab;		        // 재료 카드 프리팹

    [SerializeField]
    UIButton                btn_Swap;
    [SerializeField]
    UIButton                btn_Reset;

    // 이전엔 프리팹과 바인드된 카드 프리팹 객체가 있었지만,
    // 카드와 인디케이터가 늘어나면 관리 불능 지경에 가므로
    // 프리팹만 있고 인디케이터는 붙어있지 않은 형태로 변경함.
    // 이후 실제 카드가 할당될 때 카드에 달라붙는 형태로 변경

    // 기본적으로 카드는 한 슬롯에 하나만 유지
    // 고로, 슬롯의 카드가 교체될 경우 이전 객체는 파괴함
    GameObject              targetCard;             // 타겟 카드 객체
    GameObject              materialCard;           // 인챈트 재료 카드 객체

    // 선수 데이터
    PlayerBase              targetPB;               // 타겟 선수
    PlayerBase              materialPB;             // 재료 선수

    // 아이템 데이터
    ItemData                itemData;           

    // 완벽인챈트 아이템 슬롯
    [SerializeField]
	PerfectItemSlotUI       uiPerfectItemSlot;

    #endregion
    
    #region Callback

    // 아이템 선택됨
    public System.Action<ItemData, bool>        onSelectedItem;

    // Callback
	public PlayerCardUI.dgOnClickCard      onClickTargetCard;          // 타겟 카드가 눌려졌을 때 콜백, 파라미터는 List<PlayerBase>의 인덱스
	public PlayerCardUI.dgOnClickCard      onClickMaterialCard; 	    // 재료 카드가 눌려졌을 때 콜백, 파라미터는 List<PlayerBase>의 인덱스
    public dgOnUIEvent      onSwap;                 // UI갱신
    public dgOnUIEventArg1  onDetail;               // 상세보기

    #endregion
    
    // 초기화
    public override void Init()
    {
        base.Init();

        // 카드 객체를 생성, 부모를 부여, 초기엔 Off
        if ( null == targetCard && null != targetCardPrefab )
        {
            targetCard = Instantiate( targetCardPrefab );
            // Parenting changes the local transform, so Refresh_TargetCard puts the local position
            // and scale back to zero and one.
            targetCard.transform.parent = goTargetCardRoot.transform;
            UIUtil.SetActive( targetCard, false );
        }

        if (null == materialCard && null != materialCardPrefab)
        {
            materialCard = Instantiate( materialCardPrefab );
            materialCard.transform.parent = goMaterialCardRoot.transform;
            UIUtil.SetActive( materialCard, false );
        }

        if(uiPerfectItemSlot != null)
        {
            uiPerfectItemSlot.Init();
        }
        

        // Setup hides both buttons before Refresh draws the initial empty state.
        Setup();
        Refresh();
    }

    // 청소
    public override void Clear()
    {
        base.Clear();
        targetPB = null;
        materialPB = null;

        // itemData is not cleared here, so the item slot is rebuilt with the old item but no
        // cards, which hides its root.
        Refresh();
    }

    public override bool Shuts()
    {
        base.Shuts();
        // This always returns false whatever the base class returns.
        return false;
    }
    
    // 초기 셋업
    public void Setup()
	{
        ActiveResetBtn( false, false );
        ActiveSwapBtn( false, false );
    }
    
    // 선수 적용
	public void Apply( SetInfo setInfo )
	{
        Apply( setInfo.targetBase, setInfo.materialBase, setInfo.selItemData );
	}

    // 선수 적용
    public void Apply( PlayerBase targetPB, PlayerBase materialPB, ItemData itData = null )
    {
        // The fields are set first because Refresh reads them instead of taking parameters.
        this.targetPB       = targetPB;
        this.materialPB     = materialPB;
        this.itemData        = itData;

        Refresh();
    }
    
    /// 슬롯 갱신
    // 필요 시, 카드 박스를 통해 교체 및 재생성 조정
    public bool OnUpdate()
    {
        // 아이템 정보 갱신
        if(null != uiPerfectItemSlot)
        {
            // When the item state has gone stale, the whole slot is redrawn and false tells the
            // caller to update its own state.
            if(false == uiPerfectItemSlot.OnUpdate())
            {
                Refresh();
                return false;
            }
        }

        return true;
    }

    /// 슬롯 갱신
    // 필요 시, 카드 박스를 통해 교체 및 재생성 조정
    public void Refresh()
	{
        // 타겟 카드 갱신
        Refresh_TargetCard();

        // 재료카드 갱신
        Refresh_MaterialCard();

        // 아이템 슬롯 적용
        SetPerfectItem( targetPB, materialPB, itemData );
    }

    /// <summary>
    /// uiPerfectItemSlot is used here without a null check, unlike in Init and OnUpdate.
    /// </summary>
    void SetPerfectItem( PlayerBase target, PlayerBase material, ItemData itData )
    {
        uiPerfectItemSlot.Apply( target, material, itData ); 
    }

    // 타겟 카드 갱신
    void Refresh_TargetCard()
    {
        if (targetPB == null)
        {
            // 없는 경우 유니폼형상카드 보여주기
            UIUtil.SetActive( targetCard, false );
            UIUtil.SetActive( emptyTargetCard, true );
            
            // The fade on the empty target placeholder runs whenever there is no target.
            if (twTargetCard != null)
                twTargetCard.enabled = true;
        }
        else
        {
            // 있는 경우 실제 카드 보여주기
            UIUtil.SetActive( targetCard, true );
            UIUtil.SetActive( emptyTargetCard, false );
            
            PlayerCardUI targetPlayerCardUI = targetCard.GetComponent<PlayerCardUI>();
            if ( null != targetPlayerCardUI )
            {
                // 카드 적용
                targetPlayerCardUI.Apply( targetPB );
                
                // 위치 초기화
                targetPlayerCardUI.transform.localPosition = Vector3.zero;
                targetPlayerCardUI.transform.localScale = Vector3.one;

                // 이벤트 등록
                targetPlayerCardUI.onClickUID    = onClickTargetCard;
                targetPlayerCardUI.onPressEvent  = OnDetail;
            }
        }
    }
    
    // 재료카드 갱신
    void Refresh_MaterialCard()
    {
        if (materialPB == null)
        {
            // 선수가 없는 경우 유니폼형상뷰 보여주기
            UIUtil.SetActive( materialCard, false );
            UIUtil.SetActive( emptyMaterialCard, true );
            // The empty material placeholder fades only once a target is chosen, pointing to the
            // material as the next step.
            twMaterialCard.enabled = ( targetPB != null ? true : false );
        }
        else
        {
            // 선수가 있는 경우 보여주기
            UIUtil.SetActive( materialCard, true );
            UIUtil.SetActive( emptyMaterialCard, false );
            
            PlayerCardUI materialPlayerCardUI = materialCard.GetComponent<PlayerCardUI>();
            if ( null != materialPlayerCardUI )
            {
                // 카드 적용
                materialPlayerCardUI.Apply( materialPB );
                
                // 위치 초기화
                materialPlayerCardUI.transform.localPosition = Vector3.zero;
                materialPlayerCardUI.transform.localScale = Vector3.one;

                // 이벤트 등록
                materialPlayerCardUI.onClickUID    = onClickMaterialCard;
                materialPlayerCardUI.onPressEvent  = OnDetail;
            }
        }
    }

    // 카드 상세보기
    void OnDetail( int uID )
    {
        if(null != onDetail)
            onDetail( uID );
    }

    // 스왑 버튼 활성
    public void ActiveSwapBtn( bool active, bool enable )
    {
        UIUtil.SetActive( btn_Swap, active );
        // The button stays visible when disabled. Its colour shows the enabled state.
        UIUtil.SetButton( btn_Swap, enable, 925515, enable ? CustomColor.Color_07 : CustomColor.Color_02 );
    }

    // 리셋 버튼 활성
    public void ActiveResetBtn( bool active, bool enable )
    {
        // The enable argument is not used for the reset button.
        UIUtil.SetActive( btn_Reset, active );
    }

    public void OnClickSwap()
    {
        // 사운드
        AppSound.PlayUISound( UIEffectSound.Ok );

        if ( null != onSwap )
            onSwap();
    }

    // 완벽인챈트 아이템 박스 오픈
    public void OnOpenPerfectEnchantItemBox()
    {
        if( null != targetPB )
        {
            // The box opens only with a target, because the item list depends on the target's
            // enchant level.
            var box = PlayerPerfectEnchantItemBoxUI.Open( targetPB.playerEnchant );
            if ( null != box )
            {
                // Items chosen from the box arrive with force false, so SetInfo toggles the
                // selection.
                box.onSelectOK = OnSelectedItem;
            }
        }
    }

    // 아이템 리셋
    public void OnClickResetItem()
    {
        // Passing the current item back with force false deselects it through SetInfo's toggle.
        OnSelectedItem( itemData );
    }

    void OnSelectedItem( ItemData itData, bool force = false )
    {
        if(null != onSelectedItem)
            onSelectedItem( itData, force );
    }
}
