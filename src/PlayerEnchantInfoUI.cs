/*
 * Drives the info panel of the enchant screen for a target card and a material card. It shows the
 * success chance, accumulated enchant points, the protection cost in stars, the gold cost, and the
 * current and next level and price. Apply first calls Clear, fills the private state fields from
 * the two cards, the enchant tables and the active events, and ends with Refresh, which redraws
 * every label from those fields. The protect toggle changes isProtecPlayer and starCost. The
 * enchant button hands isProtecPlayer to onClickEnchant. The next price comes in separately
 * through Apply_NextPlayerPrice, and Clear does not reset it.
 */
using System;
using UnityEngine;

//-------------------------------------------------------------/
// 선수 강화창 강화 정보페이지 UI
//-------------------------------------------------------------/
public class PlayerEnchantInfoUI :
	UIBase
{
	#region Callback

	public delegate void OnClickEnchant( bool protectPlayer );

	public OnClickEnchant onClickEnchant;

	#endregion


	#region Public : Properties

	private bool isTargetPlayer { get { return ( targetPlayer != null ) ? true : false; } }

	/// <summary>
	/// Holds an unexpired item only. When set, the chance label shows a fixed string instead of the
	/// table value.
	/// </summary>
	private ItemData itemData { get; set; }

	#endregion


	#region MonoBehaviour		

	public override void Init()
	{
		UIUtil.SetActive( enchantEventGroup, false );

		Init_StaticText();
		Refresh();
	}

	/// <summary>
	/// enchantChance -1 means no chance to show. Refresh then falls back to the empty-chance label,
	/// and the slider is redrawn from the cleared target, which is 0.
	/// </summary>
	public override void Clear()
	{
		isProtecPlayer	= false;
		enchantChance = -1;
		starCost		= 0;
		goldCost		= 0;
		curEnchantLevel	= 0;
		curLimitBreak	= 0;
		curPlayerPrice	= 0;
		targetPlayer	= null;

		Refresh();
	}

	public void Init_StaticText()
	{
		// 메시지
		UIUtil.SetLabel( label_TargetCardGuide1			, 925502 );
		UIUtil.SetLabel( label_TargetCardGuide2			, 925504 );
		UIUtil.SetLabel( label_MaterialCardGuide		, 925503 );

		UIUtil.SetLabel( label_TargetSlotTitle			, 925511 );
		UIUtil.SetLabel( label_MaterialSlotTitle		, 925512 );
		UIUtil.SetLabel( label_EnchantLevel				, 925513 );
		UIUtil.SetLabel( label_PlayerPrice				, 925514 );

		UIUtil.SetLabel( label_EmptyGuide1				, 925505 );
		UIUtil.SetLabel( label_EmptyGuide2				, 925506 );

		UIUtil.SetLabel( label_UpgradeChanceTitle		, 925507 );	// 강화 성공 확률
		UIUtil.SetLabel( label_AccumulateChanceTitle	, 925508 , ContentsColorTBL.GetUIColor(10) );

		UIUtil.SetLabel( label_Protect					, 925509 );	// 카드 강화 보호
		UIUtil.SetLabel( label_EnchantCost				, 925510 );	// 강화 비용
		UIUtil.SetLabel( label_EnchantBtn				, 925501 );	// 강화 승급 버튼
	}

	#endregion

	#region Public : Functions

	/// <summary>
	/// Clear already refreshes, so the empty-slot return below still leaves the panel redrawn with
	/// reset values.
	/// </summary>
	public void Apply( PlayerBase target, PlayerBase material, ItemData itData )
	{
		Clear();

		itemData = (itData == null || itData.isExpire) ? null : itData;

		// 카드 강화 보호 버튼
		Apply_ProtectBtn( (target != null && material != null) ? true : false );

		// Protection and the enchant button are enabled only when both a target and a material are
		// set.
		Apply_SetEnableEnchantBtn( (target != null && material != null)  ? true : false );

		if ( CheckEmpty( target, material ) == true )
		{
			// empty 창 표시 : 슬롯&카드 모두 없는 상황
			return;
		}

		if ( target != null )
		{
			Apply_SlotInfo( target );
			Apply_EnchantInfo( target, material );
		}
		else
		{
			// Material without target keeps the no-chance sentinel, and the level and price values
			// stay at the zeros from Clear.
			enchantChance = -1;
		}

		Refresh();
	}

	/// <summary>
	/// Returns true only when both slots are empty. Otherwise the level and price groups are shown,
	/// with the current half tied to the target and the next half tied to the material.
	/// </summary>
	private bool CheckEmpty( PlayerBase target, PlayerBase material )
	{
		if ( target == null && material == null )
		{
			UIUtil.SetActive( EmptyGroup, true );
			UIUtil.SetActive( levelGroup, false );
			UIUtil.SetActive( priceGroup, false );

			return true;
		}

		UIUtil.SetActive( EmptyGroup, false );
		UIUtil.SetActive( levelGroup, true );
		UIUtil.SetActive( priceGroup, true );

		SetActive_NextGroup( (material != null) ? true : false );
		SetActive_CurGroup( (target != null) ? true : false );

		return false;
	}

	private void Apply_ProtectBtn( bool enable )
	{
		enableProtect = enable;
	}

	private void Apply_SetEnableEnchantBtn( bool enable )
	{
		UIUtil.SetButton( btn_EnchantStart, enable, 925501 );
	}

	private void Apply_SlotInfo( PlayerBase target )
	{
		curEnchantLevel	= target.playerEnchant;
		curLimitBreak	= target.breakValue;
		curPlayerPrice	= target.price;
	}

	public void Apply_NextPlayerPrice( Int64 price )
	{
		nextPlayerPrice = price;

		Refresh_NextPlayerPrice();
	}

	/// <summary>
	/// A missing table row returns before targetPlayer is set. Costs then stay 0, the chance stays
	/// -1 and the protect toggle computes no star cost.
	/// </summary>
	private void Apply_EnchantInfo( PlayerBase target, PlayerBase material )
	{
		// 강화 테이블 정보
		EnchantPerData enchantPer = ManageEnchantPerTBL.GetData( target.cardKind, target.playerEnchant );
		if ( enchantPer == null )
			return;

		goldCost = enchantPer.enchantMoney;
		starCost = Club.Utility.Calcurate_EnchantCost( target );
		enchantChance = GetEnchantChance( enchantPer, material );
		targetPlayer = target;
	}

	#region External : 강화 단계 이벤트
	/// <summary>
	/// Base rate comes from enchantPerValue indexed by the material's level minus one, so a level 3
	/// material reads index 2. An index past the end gives 0. A matching step event replaces the
	/// rate outright and wins over the period event. A period event above 100 scales the rate and
	/// is capped by valueLimit when that is positive: base 40 with value 150 gives 60, and with
	/// valueLimit 50 it gives 50.
	/// </summary>
	private double GetEnchantChance( EnchantPerData data, PlayerBase material )
	{
		// A target without material ends here with 0, which is not the -1 sentinel, so a chance
		// label is still looked up.
		if ( material == null )
			return 0;

		if ( material.playerEnchant-1 < data.enchantPerValue.Length )
		{
			double percent = data.enchantPerValue[ material.playerEnchant-1 ];

			DynamicEvent.LOG( "[VALUE] PlayerEnchant : {0}%", percent );

			// NOTE 튜토리얼 중에는 강화 이벤트 없음. (2016.02.23)
			if ( Singleton<TutorialManager>.Inst.IsTutorial() == true )
			{
				// During the tutorial the table rate is returned before any event is checked.
				return percent;
			}

			// 강화 스텝 이벤트
			EnchantStepEvent stepEvent = Singleton<DynamicEventManager>.Inst.GetEventData<EnchantStepEvent>( DynamicEvent.Type.EnchantStep );
			if ( stepEvent != null && stepEvent.IsActiveLimitCheck() == true )
			{
				var lstInfo = stepEvent.Satisfy( data.playerKind, data.enchantBase, material.playerEnchant );
				if ( lstInfo != null )
				{
					DynamicEvent.LOG( "[VALUE] PlayerEnchant (special) : {0}% > {1}%", percent, lstInfo.percent );
					return lstInfo.percent;
				}
			}


			// 강화 특별 이벤트 사용 확인
			PeriodEvent per = Singleton<DynamicEventManager>.Inst.GetEventData<PeriodEvent>( DynamicEvent.Type.Enchant );
			// Values of 100 or below leave the base rate unchanged.
			if ( per != null && per.IsActive() && 100 < per.value )
			{
				double percentEvent = (double)( percent * ( per.value * 0.01 ) );

				if ( 0 < per.valueLimit && per.valueLimit < percentEvent )
				{
					percentEvent = per.valueLimit;
				}

				DynamicEvent.LOG( "[VALUE] PlayerEnchant (normal) : {0}% > {1}%", percent, percentEvent );

				return percentEvent;
			}

			return percent;
		}

		return 0;
	}
	#endregion

	/// <summary>
	/// The step event takes priority. Its first entry picks the format, with or without use and
	/// limit counts. A period event is shown only when no step event is active. The group stays
	/// hidden when neither is active.
	/// </summary>
	public void Apply_EnchantEvent()
	{
		if ( null == enchantEventGroup )
			return;

		// Hidden first, so the group stays hidden when neither event applies.
		UIUtil.SetActive( enchantEventGroup.gameObject, false );

		EnchantStepEvent stepEvent = Singleton<DynamicEventManager>.Inst.GetEventData<EnchantStepEvent>( DynamicEvent.Type.EnchantStep );
		if ( stepEvent != null && stepEvent.IsActive() )
		{
			UIUtil.SetActive( enchantEventGroup.gameObject, true );

			var info = stepEvent.GetInfo(0);
			if ( info != null )
			{
				if ( stepEvent.isLimitEvent )
				{
					string txt = Manage.Utility.GetStringFormat( 926215, info.destEnchant, info.srcEnchant, stepEvent.useCount, stepEvent.limitCount );
					enchantEventGroup.Setup( txt );
				}
				else
				{
					string txt = Manage.Utility.GetStringFormat( 926216, info.destEnchant, info.srcEnchant );
					enchantEventGroup.Setup( txt );
				}
			}
			else
			{
				// 강화 이벤트 진행 중입니다!
				enchantEventGroup.Setup( Manage.Utility.GetString( 925556 ) );
			}
		}
		else
		{
			PeriodEvent perEvent = Singleton<DynamicEventManager>.Inst.GetEventData<PeriodEvent>( DynamicEvent.Type.Enchant );
			if ( perEvent != null && perEvent.IsActive() )
			{
				UIUtil.SetActive( enchantEventGroup.gameObject, true );
				enchantEventGroup.Setup( perEvent.value );
			}
		}
	}

	#endregion

	#region GROUP ACTIVE

	/// <summary>
	/// Called from CheckEmpty with whether a target is set.
	/// </summary>
	public void SetActive_CurGroup( bool active )
	{
		UIUtil.SetActive( label_CurEnchantLevel, active );
		UIUtil.SetActive( sprite_CurEnchantLevel, active );
		UIUtil.SetActive( label_CurPlayerPrice, active );
	}

	/// <summary>
	/// Called from CheckEmpty with whether a material is set.
	/// </summary>
	public void SetActive_NextGroup( bool active )
	{
		UIUtil.SetActive( label_NextEnchantLevel, active );
		UIUtil.SetActive( sprite_NextEnchantLevel, active );
		UIUtil.SetActive( label_NextPlayerPrice, active );
	}

	#endregion

	#region REFRESH

	/// <summary>
	/// Redraws every part from the state fields. Accumulate runs after EnchantChance, so its slider
	/// value replaces the 0 that EnchantChance writes on the empty path.
	/// </summary>
	public void Refresh()
	{
		Refresh_ProtectPlayer();
		Refresh_EnchantChance();
		Refresh_AccumulateChance();
		Refresh_StarCost();
		Refresh_GoldCost();

		Refresh_PrevEnchantLevel();
		Refresh_NextEnchantLevel();
		Refresh_PrevPlayerPrice();
		Refresh_NextPlayerPrice();
	}

	void Refresh_EnchantChance()
	{
		// A negative chance skips the table lookup. Otherwise the label uses the stringID the
		// table gives for that chance value.
		ManageEnchantPerStringData data = (enchantChance < 0) ? null : ManageEnchantPerStringTBL.GetData(enchantChance);
		if ( data == null )
		{
			UIUtil.SetLabel( label_UpgradeChance, 925549 );
			uiAccumulateChance.Apply( 0 );
			return;
		}

		UIUtil.SetActive( label_UpgradeChance, true );

		if ( itemData != null )
		{
			UIUtil.SetLabel( label_UpgradeChance, 830730 );    // 100%
		}
		else
		{
			UIUtil.SetLabel( label_UpgradeChance, data.stringID );
		}
	}

	void Refresh_AccumulateChance()
	{
		UIUtil.SetActive( label_AccumulateChance, true );
		// Shows the target's stored enchant points, or 0 without a target.
		uiAccumulateChance.Apply( isTargetPlayer ? targetPlayer.playerEnchantPoint : 0 );

		// With the enchant point buff in use, the title is rewritten with the buff's effect text.
		if ( Club.Utility.IsUseBuff( ClubBuffType.Enchant_Point ) )
		{
			ClubBuffData buff = Club.Utility.GetBuffSlotByType( ClubBuffType.Enchant_Point );

			if ( buff != null )
			{
				string	eff = Club.Utility.GetStringBuffEff( buff );

				UIUtil.SetLabel( label_AccumulateChanceTitle, Manage.Utility.GetStringFormat( 925661, eff ), null );
			}
		}
	}

	void Refresh_ProtectPlayer()
	{
		if ( null != sprite_Checked )
		{
			UIUtil.SetActive( sprite_Checked, isProtecPlayer );
		}
	}

	/// <summary>
	/// With the cost buff in use, a protected enchant shows the cost with the buff effect and an
	/// unprotected one shows "0". If the buff slot lookup returns null, the label is left as it
	/// was. Without the buff, the cost shows only while protection is on.
	/// </summary>
	void Refresh_StarCost()
	{
		if ( null != label_StarCost )
		{
			if ( Club.Utility.IsUseBuff( ClubBuffType.Enchant_Satfy ) )
			{
				ClubBuffData buff = Club.Utility.GetBuffSlotByType( ClubBuffType.Enchant_Satfy );

				if ( buff != null )
				{
					string eff = Club.Utility.GetStringBuffEff( buff );

					UIUtil.SetLabel( label_StarCost, 
										isProtecPlayer ? Manage.Utility.GetStringFormat( 925555, starCost, eff ) : "0", 
										isProtecPlayer ? null : ContentsColorTBL.GetUIColor(8) );
				}
			}
			else
			{
				UIUtil.SetLabel( label_StarCost, (isProtecPlayer ? starCost : 0).ToString(), ContentsColorTBL.GetUIColor(8) );
			}
		}	
	}

	void Refresh_GoldCost()
	{
		if ( null != label_GoldCost )
		{
			UIUtil.SetLabel( label_GoldCost, goldCost.ToString() );
		}	
	}

	void Refresh_PrevEnchantLevel()
	{
		unit_CurrEnchant.Apply( curEnchantLevel, curLimitBreak );
	}

	void Refresh_NextEnchantLevel()
	{
		// Previews one level above the current one with the same limit break. Cleared state shows
		// 0 and 1.
		unit_NextEnchant.Apply( curEnchantLevel+1, curLimitBreak );
	}

	void Refresh_PrevPlayerPrice()
	{
		if ( null != label_CurPlayerPrice )
		{
			UIUtil.SetLabel( label_CurPlayerPrice, Manage.Utility.GetMoneyText( curPlayerPrice, false ) );
		}	
	}

	void Refresh_NextPlayerPrice()
	{
		if ( null != label_NextPlayerPrice )
		{
			UIUtil.SetLabel( label_NextPlayerPrice, Manage.Utility.GetMoneyText( nextPlayerPrice, false ) );
		}	
	}

	#endregion

	#region CLICK EVENT

	/// <summary>
	/// Guards run in order: protection must be enabled (both cards set), the current level must be
	/// at least 2, and the target must not be marked isEnchantSafeness. For example, a level 1
	/// target shows the basic enchant message and the flag is not toggled.
	/// </summary>
	public void OnClick_ProtectPlayer()
	{
		AppSound.PlayUISound( UIEffectSound.MenuSelect );

		if ( !enableProtect )		// 강화보호 불가능
		{
			MessageUI.Active( 925535 );
			return;
		}

		if ( curEnchantLevel < 2 )	// 기본강화
		{
			MessageUI.Active( 925538 );
			return;
		}

		// safety 로 강화하려는 선수라면 NoAction...
		if ( targetPlayer != null && targetPlayer.isEnchantSafeness == true )
		{
			MessageUI.Active( 925551 );

			return;
		}

		isProtecPlayer = !isProtecPlayer;

		// The cost is recomputed on every toggle. targetPlayer is null when the enchant table
		// row was not found, and the cost then stays at 0.
		starCost = isTargetPlayer ? Club.Utility.Calcurate_EnchantCost( targetPlayer ) : 0;

		Refresh_ProtectPlayer();
		Refresh_StarCost();
	}

	private int GetProtectCost( PlayerBase pb )
	{
		return ManageEnchantProtectTBL.GetCashCost(pb.cardKind, pb.price);
	}

	public void OnClick_Enchant()
	{
		AppSound.PlayUISound( UIEffectSound.Ok );

		if ( onClickEnchant != null )
		{
			onClickEnchant( isProtecPlayer );
		}
	}

	#endregion


	#region private : variable

	[SerializeField] private UILabel label_UpgradeChance	= null;		// 강화 성공 확률 (글씨)
	[SerializeField] private UILabel label_AccumulateChance = null;		// 강화 확률	 //	강화 포인트 추가
	[SerializeField] private UILabel label_StarCost			= null;		// 스타 비용	 // 강화 보호 비용
	[SerializeField] private UILabel label_GoldCost			= null;		// 골드 비용	// 강화 비용

	[SerializeField] private UISprite sprite_Checked		= null;		// 강화 보호 체크 관련

	[SerializeField] private GameObject levelGroup			= null;		// 선수 강화 및 단가 표시
	[SerializeField] private GameObject priceGroup			= null;		// 선수 강화 및 단가 표시
	[SerializeField] private GameObject EmptyGroup			= null;		// 선수 강화 및 단가 표시

	[SerializeField] private PlayerEnchantEventUI enchantEventGroup;

	[SerializeField] private Unit.PlayerEnchantUI unit_CurrEnchant	= null;	// 강화 당시 선수의 정보
	[SerializeField] private Unit.PlayerEnchantUI unit_NextEnchant	= null;	// 강화 후 선수 정보

	[SerializeField] private UILabel label_CurEnchantLevel			= null;	// 강화 단계		// 현재 단계
	[SerializeField] private UISprite sprite_CurEnchantLevel		= null;	// 강화 이미지		// 현재 단계

	[SerializeField] private UILabel label_CurPlayerPrice			= null;	// 선수 기본 가격	// 이전 가격
	[SerializeField] private UILabel label_NextEnchantLevel			= null;	// 강화 단계		// 다음 단계
	[SerializeField] private UISprite sprite_NextEnchantLevel		= null;	// 강화 이미지		// 다음 단계
	[SerializeField] private UILabel label_NextPlayerPrice			= null;	// 선수 기본 가격	// 다음 가격
	[SerializeField] private UIButton btn_EnchantStart				= null;	// 강화 최종 버튼

	/// <summary>
	/// Slider and labels for accumulated enchant points, redrawn by Refresh_AccumulateChance and by
	/// the empty-chance path.
	/// </summary>
	public AccumulateChanteUI uiAccumulateChance;

	[Serializable]
	public class AccumulateChanteUI
	{
		public Unit.SliderSelectUI unit_Slider	= null;
		public UILabel	label_StartPoint	= null;
		public UILabel	label_EndPoint		= null;
		public UILabel	label_currPoint		= null;

		/// <summary>
		/// The slider runs from 0 to PlayerBase.Enchant.enchantMaxPoint. The end labels are fixed
		/// at 0 and 100. GetPercent at 100 or more switches the current label to a fixed string in
		/// another colour.
		/// </summary>
		public void Apply( int accValue )
		{
			if ( null != unit_Slider )
			{
				unit_Slider.Setting( PlayerBase.Enchant.enchantMaxPoint, 0, accValue );
			}

			UIUtil.SetLabel( label_StartPoint, 0.ToString(), CustomColor.Color_09 );
			UIUtil.SetLabel( label_EndPoint, 100.ToString(), CustomColor.Color_09 );

			float percent = PlayerBase.Enchant.GetPercent( accValue );
			if ( 100.0f <= percent )
			{
				UIUtil.SetLabel( label_currPoint, 925552, CustomColor.Color_16 );
			}
			else
			{
				UIUtil.SetLabel( label_currPoint, Manage.Utility.GetStringFormat( 925553, percent ), CustomColor.Color_09 );
			}
		}
	}

	// 스타팅 가이드 메세지
	[SerializeField] private UILabel label_TargetCardGuide1			= null;
	[SerializeField] private UILabel label_TargetCardGuide2			= null;
	[SerializeField] private UILabel label_MaterialCardGuide		= null;

	[SerializeField] private UILabel label_TargetSlotTitle			= null;
	[SerializeField] private UILabel label_MaterialSlotTitle		= null;
	[SerializeField] private UILabel label_EnchantLevel				= null;
	[SerializeField] private UILabel label_PlayerPrice				= null;

	[SerializeField] private UILabel label_EmptyGuide1				= null;
	[SerializeField] private UILabel label_EmptyGuide2				= null;

	[SerializeField] private UILabel label_UpgradeChanceTitle		= null;
	[SerializeField] private UILabel label_AccumulateChanceTitle	= null;
	[SerializeField] private UILabel label_Protect					= null;
	[SerializeField] private UILabel label_EnchantCost				= null;
	[SerializeField] private UILabel label_EnchantBtn				= null;

	/// <summary>
	/// Toggled only by OnClick_ProtectPlayer and reset by Clear. It is the flag passed to
	/// onClickEnchant.
	/// </summary>
	private bool isProtecPlayer						= false;	// 강화보호

	private int  starCost			= 0;
	private int  starCostBuffVal	= 0;
	private int  goldCost			= 0;
	
	private int curEnchantLevel						= 0;

	private int curLimitBreak						= 0;

	/// <summary>
	/// -1 is the no-chance sentinel read by Refresh_EnchantChance.
	/// </summary>
	private double	enchantChance					= -1;
	private Int64	curPlayerPrice					= 0;
	private Int64	nextPlayerPrice					= 0;


	/// <summary>
	/// Written by Apply and not reset by Clear.
	/// </summary>
	private bool	enableProtect					= false;

	/// <summary>
	/// Set only when the enchant table row for the target exists.
	/// </summary>
	private PlayerBase targetPlayer = null;

	#endregion
}
