using UnityEngine;


/// <summary>
/// 경기 수비 UI
/// </summary>
public class MatchDefenderUI : UIManager, Match.IGameStateUI
{
	//==============================================
	/// <summary>
	/// UI 종류
	/// </summary>
	private enum MatchUI : int
	{
		HoldControl,		// 홀드 조작
		ThrowControl,		// 송구 조작
		Minimap,			// 홈런 미니맵
		StealThrow,			// 도루 조작
		HoldMessage,		// 홀드 메시지 UI

		Max
	}

	//==============================================
	[HideInInspector]
	public MatchBaseControlUI			stealCtrlUI		{ get; private set; }	// 도루 조작 UI
	[HideInInspector]
	public MatchThrowControlUI			throwCtrlUI		{ get; private set; }	// 송구 조작 UI
	[HideInInspector]
	public MatchMinimapUI				minimapUI		{ get; private set; }	// 미니맵 UI
	[HideInInspector]
	public GameStealThrowUI				stealThrowUI	{ get; private set; }	// 도루 UI
	[HideInInspector]
	public GameHoldMessageUI			holdMsgUI		{ get; private set; }	// 홀드 메시지 UI

	private Match.GameStateUI			stateUIs		{ get; set; }			// 상태 UI 관리


	//==============================================
	private Match.GameManager		gameMgr			{ get { return Match.Instance.gameMgr; } }
	private Match.GameInfo			gameInfo		{ get { return gameMgr.gameInfo; } }
	private Match.GameInterface		gameInterface	{ get { return gameMgr.gameInterface; } }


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
			// Slots must be allocated before base.Init and before LoadUI places each panel at its
			// enum index.
			NewBases( (int)MatchUI.Max);
		}

		base.Init();

		// UI 로드
		{
			stealCtrlUI		= LoadUI<MatchBaseControlUI>( MatchUI.HoldControl,	"HoldControlUI"		);
			throwCtrlUI		= LoadUI<MatchThrowControlUI>( MatchUI.ThrowControl,"ThrowControlUI"	);
			minimapUI		= LoadUI<MatchMinimapUI>( MatchUI.Minimap,			"MinimapUI"			);
			stealThrowUI	= LoadUI<GameStealThrowUI>( MatchUI.StealThrow,		"StealThrowUI"		);
			holdMsgUI		= LoadUI<GameHoldMessageUI>( MatchUI.HoldMessage,	"HoldMessageUI"		);
		}
	}

	/// <summary>
	/// 해제
	/// </summary>
	public override void Clear()
	{
		// Runs before the fields are nulled; a second Clear throws because stateUIs is then null.
		stateUIs.Clear();
		stateUIs			= null;

		stealCtrlUI			= null;
		throwCtrlUI			= null;
		minimapUI			= null;
		stealThrowUI		= null;
		holdMsgUI			= null;

		base.Clear();
	}

	#endregion

	/// <summary>
	/// UI 로드
	/// </summary>
	T LoadUI<T>( MatchUI type, string path) where T : UIBase
	{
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
	#region IGameStateUI Methode

	/// <summary>
	/// 진입
	/// </summary>
	public void OnEnter( Match.StateType state)
	{
		// 개체 활성화
		SetActive( state);
		// Children receive OnEnter only while the defense UI is shown; OnUpdate and OnExit are
		// still forwarded.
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
			case Match.StateType.Hit:
			case Match.StateType.ThrowEnd:
			case Match.StateType.Hold:
			case Match.StateType.Control:
			case Match.StateType.ControlEnd:
			case Match.StateType.TurnEnd:
				// Covers the whole play from the pitch to the end of the turn, and only while the
				// local player's team is fielding.
				if( gameMgr.defenseTeam.isMyTeam)	{ isActive = true; }
				break;
		}

		SetActive( isActive);
	}

	#endregion
}
