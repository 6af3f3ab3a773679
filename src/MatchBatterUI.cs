using UnityEngine;

/// <summary>
/// 경기 공격 UI
/// </summary>
public class MatchBatterUI : UIManager, Match.IGameStateUI
{
	//==============================================
	/// <summary>
	/// UI 종류
	/// </summary>
	private enum MatchUI : int
	{
		Joystick,			// 조이스틱
		StrikeZone,			// 스트라이크존
		ControlButton,		// 조작UI
		BattingPoint,		// 타격 포인트
		BallPicker,			// 공 고르기
		FormShift,			// 진형 변경
		SwingTiming,		// 스윙 타이밍

		Max
	}

	//==============================================
	[HideInInspector]
	public MatchJoystickUI			joystickUI		{ get; private set; }	// 조이스틱
	[HideInInspector]
	public MatchStrikeZoneUI		strikeZoneUI	{ get; private set; }	// 스트라이크존
	[HideInInspector]
	public MatchControlButtonUI		controlButtonUI	{ get; private set; }	// 조작 UI
	[HideInInspector]
	public MatchBatterPointUI		batterPointUI	{ get; private set; }	// 공격커서
	[HideInInspector]
	public MatchBallPickerUI		ballPickerUI	{ get; private set; }	// 공 고르기 UI
	[HideInInspector]
	public GameFormShiftUI			formShiftUI		{ get; private set; }	// 진형 변경 UI
	[HideInInspector]
	public GameSwingTimingUI		swingTimingUI	{ get; private set; }	// 스윙 타이밍 UI

	private Match.GameStateUI		stateUIs		{ get; set; }			// 상태 UI 관리


	/// <summary>
	/// The indexes 0 to 3 follow the order of the button array serialized on the control panel;
	/// reordering that array swaps which handlers attach to which button.
	/// </summary>
	public MatchControlButtonItem	button_Swing	{ get { return controlButtonUI != null ? controlButtonUI[ 0] : null; } }
	public MatchControlButtonItem	button_ZoneBatting	{ get { return controlButtonUI != null ? controlButtonUI[ 1] : null; } }
	public MatchControlButtonItem	button_LBunt	{ get { return controlButtonUI != null ? controlButtonUI[ 2] : null; } }
	public MatchControlButtonItem	button_RBunt	{ get { return controlButtonUI != null ? controlButtonUI[ 3] : null; } }

	//==============================================
	private Match.GameManager		gameMgr			{ get { return Match.Instance.gameMgr; } }
	private Match.GameInfo			gameInfo		{ get { return gameMgr.gameInfo; } }
	private Match.GameInterface		gameInterface	{ get { return gameMgr.gameInterface; } }
	/// <summary>
	/// Reads the game manager's flag but writes the setting, so a new value is only seen here once
	/// the setting has reached the game manager.
	/// </summary>
	private bool					isZoneBatting	{ get { return gameMgr.isAutoTracking; }
													  set { GameSetting.UpdateSetting( SettingType.PlayOptionAutoTracking, value); } }

	private bool					isJoystickMove	{ get { return joystickUI != null ? joystickUI.isDraging : false; } }

	private Vector2					controllRatio	{ get { return null != joystickUI ? joystickUI.controllRatio : Vector2.one; } }


	//==============================================
	#region IGameStateUI Methode

	/// <summary>
	/// 초기화
	/// </summary>
	public override void Init()
	{
		// 상태 UI 관리 개체 생성
		stateUIs = new Match.GameStateUI();

		// UI 기본 매칭 공간 설정
		{
			// Slots must exist before base.Init and before any LoadUI call, since each UI is
			// stored at its enum index and Max sizes the table.
			NewBases( (int)MatchUI.Max);
		}

		// Runs after the state list is created so LoadUI can register each loaded panel's
		// IGameStateUI.
		base.Init();

		// UI 로드
		{
			joystickUI		= LoadUI<MatchJoystickUI>( MatchUI.Joystick,		"JoystickUI"		);
			strikeZoneUI	= LoadUI<MatchStrikeZoneUI>( MatchUI.StrikeZone,	"StrikeZoneUI"		);
			controlButtonUI	= LoadUI<MatchControlButtonUI>( MatchUI.ControlButton,"ControlButtonUI"	);
			batterPointUI	= LoadUI<MatchBatterPointUI>( MatchUI.BattingPoint,	"BatterPointUI"		);
			ballPickerUI	= LoadUI<MatchBallPickerUI>( MatchUI.BallPicker,	"BallPickerUI"		);
			formShiftUI		= LoadUI<GameFormShiftUI>( MatchUI.FormShift,		"FormShiftUI"		);
			swingTimingUI	= LoadUI<GameSwingTimingUI>( MatchUI.SwingTiming,	"SwingTimingUI"		);
		}

		// 조이스틱 이벤트 설정
		if( joystickUI != null)
		{
			// The handle snaps back on release, and OnStickReleased also moves it to zero for the
			// same reason.
			joystickUI.isReleaseReset	= true;
			joystickUI.onBeginEvent		= OnStickPressed;
			joystickUI.onMoveEvent		= OnStickDragging;
			joystickUI.onEndEvent		= OnStickReleased;
		}

		// 기본 버튼 설정
		if( button_Swing != null)
		{
			button_Swing.onPress		= OnSwing;						// 스윙 버튼 이벤트 등록
			button_Swing.onActive		= SetActive_ButtonSwing;		// 스윙 버튼 활성화 등록
			button_Swing.SetLabel( 910023);								// 스윙 버튼 라벨 입력
		}
		if( button_ZoneBatting != null)
		{
			button_ZoneBatting.onActive = SetActive_ButtonZoneBatting;	// 존히팅 버튼 활성화 등록
			// Assignment first, then the second handler is added: the flag is flipped before the
			// sprite, joystick and cursor read it.
			button_ZoneBatting.onClick	= OnZoneBattingSet;				// 존히팅 버튼 이벤트 등록
			button_ZoneBatting.onClick += OnZoneBattingChange;
			button_ZoneBatting.SetLabel( 910024);						// 존히팅 버튼 라벨 입력
			// Applies the stored setting once at start so the sprite and joystick match it before
			// any click.
			OnZoneBattingChange();
		}
		if( button_LBunt != null)
		{
			button_LBunt.onPress		= OnLBuntPress;					// 좌측번트 버튼 이벤트 등록( 누르는 순간)
			button_LBunt.onRelease		= OnLBuntRelease;				// 좌측번트 버튼 이벤트 등록( 때는 순간)
			button_LBunt.onActive		= SetActive_BuntButton;			// 번트 버튼 활성화 등록
			button_LBunt.SetLabel( 910025);								// 좌측번트 버튼 라벨 입력
		}
		if( button_RBunt != null)
		{
			button_RBunt.onPress		= OnRBuntPress;					// 우측번트 버튼 이벤트 등록( 누르는 순간)
			button_RBunt.onRelease		= OnRBuntRelease;				// 우측번트 버튼 이벤트 등록( 때는 순간)
			button_RBunt.onActive		= SetActive_BuntButton;			// 번트 버튼 활성화 등록
			button_RBunt.SetLabel( 910026);								// 우측번트 버튼 라벨 입력
		}
	}

	/// <summary>
	/// 해제
	/// </summary>
	public override void Clear()
	{
		joystickUI			= null;
		strikeZoneUI		= null;
		controlButtonUI		= null;
		batterPointUI		= null;
		ballPickerUI		= null;
		formShiftUI			= null;

		// Runs before base.Clear; calling Clear twice throws, because stateUIs is null after the
		// first call.
		stateUIs.Clear();
		stateUIs			= null;

		base.Clear();
	}

	/// <summary>
	/// UI 활성화 상태 반전
	/// </summary>
	public override void SetActive( bool value)
	{
		// Skips the base call when nothing changes, so repeated state entries do not re-run
		// activation.
		if( isActive == value)	{ return; }

		// 개체 활성화
		base.SetActive( value);
	}

	#endregion

	/// <summary>
	/// 업데이트
	/// </summary>
	public void Update()
	{
		// Refreshed every frame, not only on state changes, so the handle keeps tracking input.
		if( joystickUI != null)	{ joystickUI.Refresh(); }
	}

	/// <summary>
	/// UI 로드
	/// </summary>
	T LoadUI<T>( MatchUI type, string path) where T : UIBase
	{
		// Each panel lives in the slot given by its enum; only panels with an IGameStateUI
		// component receive state events.
		T		ui		= this.Active<T>( (int)type, new UIResc( path), null, true, false);

		if( stateUIs != null)
		{
			Match.IGameStateUI		state	= ui != null ? ui.GetComponent<Match.IGameStateUI>() : null;
			if( state != null)
			{
				stateUIs.Add( state);
			}
		}

		return ui;
	}

	//==============================================
	// 내부 함수
	#region 불필요

	/// <summary>
	/// 스틱 입력
	/// </summary>
	void OnStickPressed( Joystick_N.Result result)
	{
		// 존히팅 버튼 잠시 끄기
		if( button_ZoneBatting != null)	{ UIUtil.SetActive( button_ZoneBatting, false); }

		// 스틱 입력으로 조이스틱 이동
		if( joystickUI != null)	{ joystickUI.MoveStick( (Vector3)result.deltaPosition); }

		// 타격예상점 이동
		batterPointUI.Refresh( result.deltaPosition);
	}

	/// <summary>
	/// 스틱 움직임
	/// </summary>
	void OnStickDragging( Joystick_N.Result result)
	{
		// 스틱 입력으로 조이스틱 이동
		if( joystickUI != null)	{ joystickUI.MoveStick( result.deltaPosition); }

		// 타격예상점 이동
		batterPointUI.Refresh( new Vector2( result.deltaPosition.x * controllRatio.x, result.deltaPosition.y * controllRatio.y));
	}

	/// <summary>
	/// 조이스틱 스틱 때기 이벤트
	/// </summary>
	public	void OnStickReleased( Joystick_N.Result result)
	{
		// 존히팅 버튼 켜기
		if( button_ZoneBatting != null)
		{
			// Re-evaluates with the current state instead of simply switching on, because the zone
			// button may stay hidden in some states.
			Match.StateType			state	= gameMgr.GetGameState();
			SetActive_ButtonZoneBatting( button_ZoneBatting, state);
		}

		// 조이스틱 핸들 위치 초기화
		bool				isMove			= true;
		if( joystickUI != null)
		{
			// Reads the enabled flag before moving the handle; if the joystick is disabled, the
			// cursor keeps its last aim.
			isMove = joystickUI.isEnable;
			joystickUI.MoveStick( Vector3.zero);
		}
		// 타격예상점 초기화
		if( batterPointUI != null && isMove) { batterPointUI.Refresh( Vector2.zero); }
	}

	#endregion

	////==============================================
	#region 버튼 이벤트

	/// <summary>
	/// 투수 준비
	/// </summary>
	void OnReady()
	{
		gameInterface.OnBatterReady();
	}


	/// <summary>
	/// 스윙
	/// </summary>
	public void OnSwing()
	{
		// 스윙 
		gameInfo.hitIndicatorPos = batterPointUI == null ? Vector3.zero : Match.GameUtil.NGUIWorldToWorld( batterPointUI.transform.position);
		// The swing result decides whether the joystick stays usable, so the enable call must come
		// after OnSwing.
		gameInterface.OnSwing( false);

		// 조이스틱은 스윙 안했을 때만
		joystickUI.SetEnable( !gameInfo.isSwing && !isZoneBatting);
	}


	#region : '조이스틱 대체 타격 모드 - 존히팅' 버튼 이벤트

	/// <summary>
	/// '존히팅' 버튼 설정
	/// </summary>
	public void SetZoneBatting( bool btrue)
	{
		// Writes the setting and then refreshes the visuals in one step; clicks reach the same
		// pair through the two onClick handlers.
		isZoneBatting = btrue;
		OnZoneBattingChange();
	}

	/// <summary>
	/// '존히팅' 버튼 클릭
	/// </summary>
	void OnZoneBattingSet()
	{
		// Only toggles the setting; the visual refresh comes from OnZoneBattingChange, which is
		// chained after this on the same click.
		isZoneBatting = !isZoneBatting;
	}


	/// <summary>
	/// '존히팅' 활성화 및 버튼 변경
	/// </summary>
	void OnZoneBattingChange()
	{
		if( button_ZoneBatting != null) { button_ZoneBatting.SetSprite( isZoneBatting ? "IN_BTN_1_2" : "IN_BTN_1_1"); }
		if( joystickUI != null)
		{
			joystickUI.SetEnable( !isZoneBatting);
			// Zone batting replaces the joystick, so it is both disabled and hidden, and the aim
			// cursor is re-centered.
			joystickUI.SetActive( !isZoneBatting);
		}
		if( batterPointUI != null)
		{
			batterPointUI.Refresh( Vector2.zero);
			batterPointUI.SetZoneBatting( isZoneBatting);
		}
	}

	#endregion


	#region 번트 버튼 이벤트

	/// <summary>
	/// 좌 번트 눌림
	/// </summary>
	void OnLBuntPress()
	{
		OnBuntPress( Match.BuntType.Left);
	}

	/// <summary>
	/// 좌 번트 눌림 끝
	/// </summary>
	void OnLBuntRelease()
	{
		OnBuntRelease( Match.BuntType.Left);
	}


	/// <summary>
	/// 우 번트 눌림
	/// </summary>
	void OnRBuntPress()
	{
		OnBuntPress( Match.BuntType.Right);
	}

	/// <summary>
	/// 우 번트 눌림 끝
	/// </summary>
	void OnRBuntRelease()
	{
		OnBuntRelease( Match.BuntType.Right);
	}


	/// <summary>
	/// 번트 눌림
	/// </summary>
	void OnBuntPress( Match.BuntType type)
	{
		// 번트
		gameInterface.OnPressBunt( type);

		// 타격예상점 끄기
		if( batterPointUI != null)	{ batterPointUI.SetActive( false); }
	}

	/// <summary>
	/// 번트 끝
	/// </summary>
	void OnBuntRelease( Match.BuntType type)
	{
		// 번트 끝
		gameInterface.OnReleaseBunt( type);

		// 타격예상점 상태 갱신
		if( batterPointUI != null)	{ batterPointUI.SetActive( gameMgr.GetGameState()); }
	}

	#endregion

	#endregion

	////==============================================
	#region 이벤트 함수

	/// <summary>
	/// 카메라 변경
	/// </summary>
	public void OnCamChange( object[] args)
	{
		if( strikeZoneUI != null)		{ strikeZoneUI.Refresh(); }
		if( batterPointUI != null)		{ batterPointUI.Reposition(); }
	}

	#endregion


	//==============================================
	#region IGameStateUI Methode

	/// <summary>
	/// 진입
	/// </summary>
	public void OnEnter( Match.StateType state)
	{
		// 개체 활성화
		SetActive( state);
		// Child panels receive OnEnter only while the batter UI is shown; OnUpdate and OnExit are
		// still forwarded either way.
		if( !isActive)	{ return; }

		// 추가 갱신
		if( stateUIs != null)	{ stateUIs.OnEnter( state); }
	}

	/// <summary>
	/// 업데이트
	/// </summary>
	public void OnUpdate( Match.StateType state)
	{
		if( stateUIs != null)	{ stateUIs.OnUpdate( state); }
	}

	/// <summary>
	/// 퇴장
	/// </summary>
	public void OnExit( Match.StateType state)
	{
		// 추가 갱신
		if( stateUIs != null)	{ stateUIs.OnExit( state); }
	}
	
	/// <summary>
	/// UI 상태에 따라 활성화 여부 반환
	/// </summary>
	public void SetActive( Match.StateType state)
	{
		bool	isActive		= false;
		switch( state)
		{
			case Match.StateType.PitchAndSteal:
			case Match.StateType.ThrowWait:
			case Match.StateType.ThrowStart:
			case Match.StateType.Throw:
			case Match.StateType.ThrowEnd:
				// Shown only from the pitch to its end, and only while the local player's team is
				// batting.
				if( gameMgr.attackTeam.isMyTeam)	{ isActive = true; }
				break;
		}

		SetActive( isActive);
	}

	/// <summary>
	/// 스윙버튼 UI 활성화 설정
	/// </summary>
	void SetActive_ButtonSwing( MatchControlButtonItem item, Match.StateType state)
	{
		bool	isActive	= false;
		switch( state)
		{
			case Match.StateType.ThrowStart:
			case Match.StateType.Throw:
				// 볼이 아닐 때만
				if( gameInfo.hitResult != Match.HitResult.Balls)	{ isActive = true; }
				break;
		}

		if( item != null)	{ item.SetActive( isActive); }
	}

	/// <summary>
	/// 존 히팅 버튼 UI 활성화 설정
	/// </summary>
	void SetActive_ButtonZoneBatting( MatchControlButtonItem item, Match.StateType state)
	{
		bool	isActive	= false;
		switch( state)
		{
			case Match.StateType.PitchAndSteal:
				isActive = true;
				break;

			// 조이스틱을 만지지 않았을 때만 활성화. 만지는 중에는 비활성화한다.
			case Match.StateType.ThrowWait:
				// Hidden while the stick is being dragged, so zone batting cannot be switched in
				// the middle of aiming.
				isActive = !isJoystickMove ? true : false;
				break;

			case Match.StateType.ThrowStart:
				isActive = !isJoystickMove && gameInfo.hitResult != Match.HitResult.Balls ? true : false;
				break;
			case Match.StateType.Throw:
				isActive = gameMgr.isHomerun && !isJoystickMove ? true : false;
				break;
			case Match.StateType.ThrowEnd:
				// After the pitch the button reappears only for Ball or Strike, and only while
				// isHomerun holds.
				if( gameInfo.hitResult == Match.HitResult.Ball || gameInfo.hitResult == Match.HitResult.Strike)
				{
					isActive = gameMgr.isHomerun;
				}
				break;
		}

		if( item != null)	{ item.SetActive( isActive); }
	}

	/// <summary>
	/// 번트 버튼 UI 활성화 설정
	/// </summary>
	void SetActive_BuntButton( MatchControlButtonItem item, Match.StateType state)
	{
		bool	isActive	= false;

		switch( state)
		{
			case Match.StateType.ThrowStart:
			case Match.StateType.Throw:
				// 홈런이 아니고 볼이 아닐 때
				if( !gameMgr.isHomerun && gameInfo.hitResult != Match.HitResult.Balls)	{ isActive = true; }
				break;
		}

		if( item != null)	{ item.SetActive( isActive); }
	}

	#endregion
}
