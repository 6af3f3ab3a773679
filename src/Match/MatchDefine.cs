/*
 * Shared match definitions: play module kinds with a delegate that resolves a ModuleUI for a kind,
 * resource load categories with a bool-returning load delegate, staff skill states, player status
 * slots, swing timing, match status steps, play types, pitch release grades, turn results, play
 * styles and state types. Where an enum ends in Max, its value equals the number of distinct
 * members before it, for example RescType.Max is 4 and TurnResult.Max is 13.
 */
namespace Match
{
	public delegate ModuleUI dgOnGetModuleUI( PlayModuleType moduleType );
	public enum PlayModuleType
	{
		Single = 0,
		/// <summary>
		/// None shares the value 0 with Single, so SingleAI after it is 1 and the two names compare
		/// equal; a switch cannot list both as case labels, and ToString on 0 may give either name.
		/// </summary>
		None = Single,	// the name GameManager's isSingleGame and isManualGame read for Single
		SingleAI,
		SingleView,
		Network,
		NetworkAI,
		NetworkView,
		TurnVersus,
		Tutorial,
		HomerunDerby,
		HomerunMode,
		ClubOccupy,
		ClubOccupyAI,
		ClubOccupyView,
		WatchAction,
		WatchSimul,

		Max
	}

	public enum RescType
	{
		Cache = 0,
		Stadium,
		Player,
		Match,
		Max,
	};

	public delegate bool dgRescLoad();
}

namespace Match
{
	public enum StaffSkillState
	{
		None,
		Ready,
		Books,
		Sends,
		Action,
		Active,
	}
	public enum StaffSkillCasterType
	{
		Manual,
		Auto,
	}
}

namespace Match
{
	//공방, 선구안 등
	public enum PlayerStatusType
	{
		//입력
		P_Stamina = 0,
		P_Spirit,
		P_Recovery,

		B_ContactR,
		B_ContactL,
		B_Power,
		B_BattingEye,

		C_Speed,
		C_Defense,
		C_Throw,

		D_Position,
		D_ReactionTime,
		D_ReactionTimeOutField,
		D_MoveSpeedTime,
		D_Height,
		D_ThrowPower,
		D_DirectThrowLimit,

		R_SpeedTime,
		R_NextBaserunningDistance,

		Max
	};
}

namespace Match
{
	public enum SwingTiming
	{
		VeryFast = 0,
		Fast,
		Normal,
		Slow,
		VerySlow,
	};

}

namespace Match
{
	public enum MatchStatus
	{
		/// <summary>
		/// None is -1 so Init starts at 0, and Max (29) counts Init through Exit without None.
		/// </summary>
		None = -1,
		Init,
		Buff,				// 시작전 버프 입력 대기.
		Ready,
		Start,
		Load,
		LoadComplete,
		Intro,
		IntroComplete,
		BatterAdmission,
		BatterAdmissionComplete,
		PlayerStatusView,
		Prepare2Throw,
		Prepare2ThrowComplete,
		Throw,
		ThrowEnd,
		TurnEnd,
		TurnEndComplete,
		Swing,
		InPlay,
		InPlayEnd,
		Score,
		ScoreComplete,
		Pause,
		ChangePlayerComplete,
		ChangeInning,
		ChangeInningComplete,
		Wait,
		End,
		Exit,
		Max
	}

	public enum PlayType
	{
		Play=0,
		Simul,
		View,
		Watch,
		WatchSimul,
		Challenge,
		Interact,
	}
	public enum PitchRelease
	{
		Fail=0,
		Normal,
		Power,
		Best,
		Max
	}
	public enum TurnResult
	{
		Strike = 0,
		StrikeOut, // 배트는 휘둘렀으나 맞지않고 Strike out
		Out, // 심판이 out을 선언함
		Safe,
		Foul,
		Ball,
		BaseOnBalls,
		HitByPitch,
		GroundRuleDouble,
		Homerun,
		Grandslam,
		InFieldFly,
		IntentionalWalk,
		Max,
	}

	public enum PlayStyle
	{
		All = 0,
		Attack,
		Defense,
		AllAuto, PlayClient,
	}

	public enum StateType
	{
		None = 0,
		StartWait,
		Wait,
		MatchInfo,
		AttackLineupInfo,
		DefenseLineupInfo,
		PitcherAdmission,
		BatterAdmission,
		PlayerStatusView,
		PitchAndSteal,
		ThrowWait,
		ThrowStart, 
		Throw,
		Hit,
		ThrowEnd,
		ThrowReturn,
		Hold,
		Control,
		ControlEnd,
		TurnEnd,
		HomeRun,
		Score,
		ChangeInning,
		ChangeInningEnd,
		ChangePlayer,
		Pause,
		GameEnd,
		GameExit,	// 게임끝나고 종료
		WalkOff,
		/// <summary>
		/// These five follow WalkOff as 29 to 33, making Max 34; inserting a member above them
		/// shifts their numbers.
		/// </summary>
		Playing, MatchStart, GameContinue, PitchReady, TutorialPitcher,
		Max
	}
}
