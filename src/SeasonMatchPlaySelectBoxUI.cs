/*
 * Dialog that lets the player pick how a season match is run: play all, attack only or defense
 * only, normal simulation, or quick simulation using tickets, with an inning slider for play modes
 * and a ticket-count slider for the auto modes. Open activates the UI and calls Apply, which
 * copies SeasonManager's current settings into the sel* fields and picks the starting tab. Tab
 * clicks, slider callbacks and the shop-close refresh only change those fields and labels. Nothing
 * is written back to SeasonManager until the first button passes its ticket check, and then the
 * stored callback receives Ok or Cancel once.
 */
using UnityEngine;

public class SeasonMatchPlaySelectBoxUI : UIBase
{

	//-------------------------------------------------------------
	// const & static
	public static SeasonMatchPlaySelectBoxUI Open( dgMsgInvoke onMsg )
	{
		// If ActiveUI yields null, no callback is stored and the caller gets null back.
		var ui = MainUI.ActiveUI<SeasonMatchPlaySelectBoxUI>( UI.SeasonMatchPlaySelectBoxUI, new UIResc("Season/SeasonMatchPlaySelectBoxUI"), true, false );
		if( null != ui )
		{
			ui.Apply( onMsg );
		}

		return ui;
	}

	public static void Close()
	{
		MainUI.InactiveUI<SeasonMatchPlaySelectBoxUI>( UI.SeasonMatchPlaySelectBoxUI );
	}

	private SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }

	//-------------------------------------------------------------
	// member
	[SerializeField]	private Unit.StringUIs unit_strings;
	/// <summary>
	/// Indexed by (int)TogType, so it must hold at least five toggles in the enum's order;
	/// SetDefaultSetting writes into it directly.
	/// </summary>
	[SerializeField]	private UIToggleEx[] uiToggle;
	[SerializeField]	private TicketCountGroup group_ticket;

	[SerializeField]	private Unit.SliderSelectUI slider_ticket;
	[SerializeField]	private Unit.SliderSelectUI slider_inning;

	[SerializeField]	private UILabel label_TypeDesc;
	[SerializeField]	private UILabel label_PlayDesc;
	[SerializeField]	private UILabel label_PlayStartDesc;
	[SerializeField]	private UILabel label_PlayInningDesc;
	[SerializeField]	private UILabel label_QuickStartDesc;
	[SerializeField]	private UILabel label_QuickCountDesc;

	/// <summary>
	/// Result callback; OnMessage clears it before invoking it, so it fires at most once per Apply.
	/// </summary>
	private dgMsgInvoke onMessage { get; set; }
	/// <summary>
	/// Tab currently shown. OnChangeTab compares against it to ignore re-clicks, and
	/// RefreshQuickTicketUIs checks it to decide whether to redraw the quick tab.
	/// </summary>
	private TogType selTagType;
	private Match.PlayType selPlayType { get; set; }
	private bool selPlayQuick { get; set; }
	private Match.PlayStyle selPlayStyle { get; set; }
	private int selPassInning { get; set; }
	private int selQuickCount { get; set; }
	/// <summary>
	/// Table limit on quick tickets per request; the slider maximum is the smaller of this and the
	/// tickets owned.
	/// </summary>
	private int maxQuickCount { get { return GameCommonTBL.GetData( GameCommonData.Season_AutoQuickTicket_Max ); } }
	private int getQuickCount { get { return Manage.Utility.GetMyItemCount( ITEM_EFFECT_CATEGORY.QuickTicket ); } }
	private int selSimulCount { get; set; }
	private int maxSimulCount { get { return GameCommonTBL.GetData( GameCommonData.Season_AutoSimulTicket_Max ); } }


	//-------------------------------------------------------------
	// system
	public override void Init() {
		
		base.Init();
		
		onMessage = null;

		SetDefaultUI();

		// Registered under a name key so Clear can remove it. After the shop opened from
		// OnClickQuickTicketAdd closes, the ticket count and quick tab are redrawn.
		RefreshUI.Register( "SeasonQuickTicket", RefreshType.Shop_Close, RefreshQuickTicketUIs );
	}
	public override void Clear() {
		
		onMessage = null;

		RefreshUI.Remove( "SeasonQuickTicket" );
		
		base.Clear();
	}

	//-------------------------------------------------------------
	public override bool Shuts()
	{
		AppSound.PlayUISound( UIEffectSound.Cancel );
		
		OnClose();

		return true;
	}

	public void OnClose()
	{
		SetActive( false );
	}

	public void OnClick1stBtn()
	{
		AppSound.PlayUISound( UIEffectSound.Ok );

		// Quick simulation is refused while no ticket is owned, even if a count was chosen
		// earlier; the box stays open and nothing is applied.
		if( selPlayQuick == true && getQuickCount <= 0 )
		{
			// 퀵 플레이 티켓이 없다.
			MessageUI.Active( 911054 );
			return;
		}

		seasonMgr.ApplyPlayType( selPlayType, selPlayStyle, selPlayQuick );
		// Only play mode keeps the slider's inning; every other mode sends 1.
		seasonMgr.ApplyPassInning( selPlayType == Match.PlayType.Play ? selPassInning : 1 );
		// Ticket counts are sent only for simulation, and the quick flag decides which of the two
		// counts goes.
		if( selPlayType == Match.PlayType.Simul )
		{
			if( selPlayQuick == true )	{ seasonMgr.ApplyQuickCount( selQuickCount ); }
			else						{ seasonMgr.ApplySimulCount( selSimulCount ); }
		}

		OnMessage( MsgID.Ok );
	}

	public void OnClick2ndBtn()
	{
		AppSound.PlayUISound( UIEffectSound.Cancel );

		OnMessage( MsgID.Cancel );
	}

	//-------------------------------------------------------------
	private void OnMessage( MsgID msgID )
	{
		SetActive( false );

		if( null != onMessage )
		{
			// The callback is cleared before it runs. A handler that reopens the box through Apply
			// can then store a new callback without it being wiped afterward, and a second click
			// cannot fire the old one.
			var msg = onMessage;
			onMessage = null;
			msg.Invoke( msgID );
		}
	}



	//-------------------------------------------------------------
	private void SetDefaultUI()
	{
		// Fixed texts by slot index into unit_strings; slots 10 and 12 share one string, as do 13
		// and 14.
		Unit.StringUIs.SetLabel( unit_strings, 0, 911046 ); // 플레이 모드
		Unit.StringUIs.SetLabel( unit_strings, 1, 911047 ); // 팀 공수
		Unit.StringUIs.SetLabel( unit_strings, 2, 911048 ); // 전체 공수
		Unit.StringUIs.SetLabel( unit_strings, 3, 911049 ); // 자동 진행
		Unit.StringUIs.SetLabel( unit_strings, 4, 911050 ); // 일반 시뮬
		Unit.StringUIs.SetLabel( unit_strings, 5, 911051 ); // 빅데이터 시뮬
		Unit.StringUIs.SetLabel( unit_strings, 6, 911052 ); // 이닝 설정
		Unit.StringUIs.SetLabel( unit_strings, 7, 900081 ); // 공격
		Unit.StringUIs.SetLabel( unit_strings, 8, 900082 ); // 수비

		Unit.StringUIs.SetLabel( unit_strings, 9, 911057 ); // 빅데이터
		Unit.StringUIs.SetLabel( unit_strings, 10, 911059 ); // 이닝
		Unit.StringUIs.SetLabel( unit_strings, 11, 911058 ); // 퀵플레이
		Unit.StringUIs.SetLabel( unit_strings, 12, 911059 ); // 이닝
		Unit.StringUIs.SetLabel( unit_strings, 13, 911213 );
		Unit.StringUIs.SetLabel( unit_strings, 14, 911213 );


		// 슬라이더 세팅
		if( null != slider_inning )
		{
			// Both sliders report when dragging finishes, and the handlers only update sel* fields
			// and their labels.
			slider_inning.onFinish = new Unit.SliderSelectUI.dgOnSlicerFinish( OnSelPlayInning );	// 설정 이닝 세팅
		}

		if( null != slider_ticket )
		{
			slider_ticket.onFinish = new Unit.SliderSelectUI.dgOnSlicerFinish( OnSelTicketCount );	// 사용 티켓 수 세팅
		}

	}

	//-------------------------------------------------------------
	public void Apply( dgMsgInvoke onMessage )
	{
		this.onMessage = onMessage;

		selPlayType = seasonMgr.playType;
		selPlayQuick = seasonMgr.playQuick;
		selPlayStyle = seasonMgr.playStyle;
		// A stored inning below 1 is raised to 1, so the slider never starts at zero.
		selPassInning = Mathf.Max( 1, seasonMgr.passInning );

		// The quick count is capped twice: first to the smaller of the table maximum and the
		// tickets owned, then the stored count is clamped into that range. Example: maximum 10,
		// owned 3 and stored 5 give min(10,3)=3, then clamp(5,0,3)=3. Owning none gives 0.
		selQuickCount = Mathf.Min( maxQuickCount, getQuickCount );
		selQuickCount = Mathf.Clamp( seasonMgr.quickCount, 0, selQuickCount );
		selSimulCount = Mathf.Clamp( seasonMgr.simulCount, 0, maxSimulCount );


		// View is not one of the tabs, so it opens on the play tabs.
		if( selPlayType == Match.PlayType.View ) selPlayType = Match.PlayType.Play;

		SetQuickTicketUI();

		// 선택 초기설정 확인
		TogType tabType = TogType.Play_All;

		// Simulation picks the tab from the quick flag; otherwise the play style decides, and any
		// style other than the three listed stays on Play_All.
		if( selPlayType == Match.PlayType.Simul )
		{
			tabType = selPlayQuick ? TogType.Auto_Quick : TogType.Auto_Simul;
		}
		else
		{
			switch( selPlayStyle )
			{
			case Match.PlayStyle.All:		tabType = TogType.Play_All; break;
			case Match.PlayStyle.Attack:	tabType = TogType.Play_Attack; break;
			case Match.PlayStyle.Defense:	tabType = TogType.Play_Defense; break;
			}
		}

		SetDefaultSetting( tabType );
	}

	//-------------------------------------------------------------
	private void RefreshQuickTicketUIs()
	{
		SetQuickTicketUI();

		// Only the quick tab depends on the owned count, so only it is rebuilt after a purchase.
		if( selTagType == TogType.Auto_Quick )
		{
			_On_Auto_Quick();
		}
	}

	//-------------------------------------------------------------
	private void SetQuickTicketUI()
	{
		if( group_ticket != null )
		{
			group_ticket.SetTicket( getQuickCount );
		}
	}

	//-------------------------------------------------------------
	private void SetDefaultSetting( TogType tagType )
	{
		selTagType = tagType;

		// Turning on the matching toggle keeps the visible tab in step with selTagType.
		uiToggle[ (int)tagType ].value = true;

		switch( tagType )
		{
		case TogType.Play_All:			_On_Play_Mode(); break;
		case TogType.Play_Attack:		_On_Play_Mode(); break;
		case TogType.Play_Defense:		_On_Play_Mode(); break;
		case TogType.Auto_Simul:		_On_Auto_Simul(); break;
		case TogType.Auto_Quick:		_On_Auto_Quick(); break;
		}
	}

	void _On_Play_Mode()
	{
		UIUtil.SetActive( label_TypeDesc, false );
		UIUtil.SetActive( slider_ticket, false );
		UIUtil.SetActive( slider_inning, true );
		
		if( null != slider_inning )
		{
			// The inning slider is set up with 9 and 1 next to the current selection, and its
			// label repeats the chosen inning.
			slider_inning.Setting( 9, 1, selPassInning );
		}

		UIUtil.SetLabel( label_PlayInningDesc, Manage.Utility.GetStringFormat(911216, selPassInning) );
		UIUtil.SetLabel( label_PlayStartDesc, 911215 );
		UIUtil.SetLabel( label_PlayDesc, 911214 );
	}

	void _On_Auto_Simul()
	{
		// During an all-star match both auto tabs show the all-star notice instead of a slider.
		if( seasonMgr.isPlayAllStar ) { _On_Auto_AllStar(); return; }

		UIUtil.SetActive( slider_inning, false );
		UIUtil.SetActive( slider_ticket, false );
		UIUtil.SetActive( label_TypeDesc, false );
		UIUtil.SetActive( slider_ticket, true );

		// A count of 0, as Apply's clamp can produce, becomes 1 so the slider starts at a usable
		// value.
		if( selSimulCount <= 0 ) selSimulCount = 1;
		
		if( null != slider_ticket )
		{
			slider_ticket.Setting( maxSimulCount, 1, selSimulCount );
		}

		UIUtil.SetLabel( label_QuickCountDesc, GetQuickPlayDesc() );
		UIUtil.SetLabel( label_PlayDesc, 911214 );
		UIUtil.SetLabel( label_QuickStartDesc, Manage.Utility.GetStringFormat(911217, GetQuickPlayName()) );
	}

	void _On_Auto_Quick()
	{
		if( seasonMgr.isPlayAllStar ) { _On_Auto_AllStar(); return; }

		UIUtil.SetActive( slider_inning, false );
		UIUtil.SetActive( slider_ticket, false );
		UIUtil.SetActive( label_TypeDesc, false );

		// With no tickets the slider stays hidden and the notice label is shown instead;
		// OnClick1stBtn blocks this case too.
		if( 0 < getQuickCount )
		{
			// Example: a table maximum of 10 with 4 tickets owned gives a slider up to 4.
			int maxCount = Mathf.Min( maxQuickCount, getQuickCount );
			UIUtil.SetActive( slider_ticket, true );

			if( selQuickCount <= 0 ) selQuickCount = 1;

			if( null != slider_ticket )
			{
				slider_ticket.Setting( maxCount, 1, selQuickCount );
			}

			UIUtil.SetLabel( label_QuickCountDesc, GetQuickPlayDesc() );
			UIUtil.SetLabel( label_PlayDesc, 911214 );
			UIUtil.SetLabel( label_QuickStartDesc, Manage.Utility.GetStringFormat(911217, GetQuickPlayName()) );
		}
		else
		{
			UIUtil.SetActive( label_TypeDesc, true );
			// 퀵 플레이 티켓이 없습니다.
			UIUtil.SetLabel( label_TypeDesc, 911054 );
		}
	}

	void _On_Auto_AllStar()
	{
		UIUtil.SetActive( slider_inning, false );
		UIUtil.SetActive( slider_ticket, false );
		UIUtil.SetActive( label_TypeDesc, true );

		UIUtil.SetLabel( label_TypeDesc, 911806 ); // 올스타전에서 진행이 불가하다
		UIUtil.SetLabel( label_PlayDesc, 911807 ); // 모든 이닝을 플레이하는 모드로 설정되었다.
	}

	void OnSelPlayInning( int value )
	{
		// Guards against a 0 from the slider, and the label is redrawn with the value kept.
		selPassInning = Mathf.Max( 1, value );

		UIUtil.SetLabel( label_PlayInningDesc, Manage.Utility.GetStringFormat(911216, selPassInning) );
	}

	void OnSelTicketCount( int value )
	{
		// The shared ticket slider feeds whichever count matches the quick flag, which OnChangeTab
		// sets before the slider is shown.
		if( selPlayQuick == true ) { selQuickCount = value; }
		else					   { selSimulCount = value; }

		UIUtil.SetLabel( label_QuickCountDesc, GetQuickPlayDesc() );
	}

	private void OnChangeTab( TogType tab )
	{
		AppSound.PlayUISound( UIEffectSound.MenuSelect );
		
		// The sound plays even on the current tab, but the rest is skipped so the sliders keep
		// their values.
		if( selTagType == tab ) return;

		// Each tab maps to one combination of play type, style and quick flag; both auto tabs use
		// style All.
		switch( tab )
		{
		case TogType.Play_All:
			selPlayType = Match.PlayType.Play;	selPlayStyle = Match.PlayStyle.All;		selPlayQuick = false;
			break;
		case TogType.Play_Attack:
			selPlayType = Match.PlayType.Play;	selPlayStyle = Match.PlayStyle.Attack;	selPlayQuick = false;
			break;
		case TogType.Play_Defense:
			selPlayType = Match.PlayType.Play;	selPlayStyle = Match.PlayStyle.Defense;	selPlayQuick = false;
			break;
		case TogType.Auto_Simul:
			selPlayType = Match.PlayType.Simul;	selPlayStyle = Match.PlayStyle.All;		selPlayQuick = false;
			break;
		case TogType.Auto_Quick:
			selPlayType = Match.PlayType.Simul;	selPlayStyle = Match.PlayStyle.All;		selPlayQuick = true;
			break;
		}

		SetDefaultSetting( tab );
	}

	private int GetQuickPlayCount()
	{
		return selPlayQuick == true ? selQuickCount : selSimulCount;
	}

	private string GetQuickPlayName()
	{
		// These are the same strings SetDefaultUI puts on the two auto tabs.
		return selPlayQuick == true ? Manage.Utility.GetString( 911051 ) : Manage.Utility.GetString( 911050 );
	}

	private string GetQuickPlayDesc()
	{
		// Combines the active ticket count with the mode name, so the text follows whichever tab
		// is selected.
		return Manage.Utility.GetStringFormat( 911218, GetQuickPlayCount().ToString(), GetQuickPlayName() );
	}

	// OnCickEvent --------------------------------------------------
	public void OnClickPlayAllTab()		{ OnChangeTab( TogType.Play_All );		}
	public void OnClickPlayAttackTab()	{ OnChangeTab( TogType.Play_Attack );	}
	public void OnClickPlayDefenseTab()	{ OnChangeTab( TogType.Play_Defense );	}
	public void OnClickAutoSimulTab()	{ OnChangeTab( TogType.Auto_Simul );	}
	public void OnClickTeamAutoQuickTab(){ OnChangeTab( TogType.Auto_Quick );	}

	public void OnClickQuickTicketAdd()
	{
		AppSound.PlayUISound( UIEffectSound.Ok );

		// When the shop closes, the Shop_Close refresh registered in Init updates the ticket
		// display.
		ShopPopUp.Open( 3, 0 );
	}

	public void OnPlaySound()
	{
		AppSound.PlayUISound( UIEffectSound.MenuSelect );
	}

	//-------------------------------------------------------------
	[System.Serializable]
	public class TicketCountGroup
	{
		[SerializeField]	private UISprite sprite_Color;
		[SerializeField]	private UILabel label_Count;

		public void SetTicket( int count )
		{
			UIUtil.SetLabel( label_Count, count.ToString() );
			// A positive count uses Color_01; zero or less uses Color_15.
			UIUtil.SetColor( sprite_Color, 0 < count ? CustomColor.Color_01 : CustomColor.Color_15 );
		}
	}

	//-------------------------------------------------------------
	private enum TogType
	{
		/// <summary>
		/// Values double as uiToggle indices, so their order must match the toggles in the scene.
		/// </summary>
		Play_All,
		Play_Attack,
		Play_Defense,

		Auto_Simul,
		Auto_Quick,

		MAX,
	}
}
