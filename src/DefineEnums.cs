using UnityEngine;

/// <summary>
/// 공용 메시지가 필요한 경우
/// </summary>
public enum SERVER_TYPE
{
	BSERVER = 0,
		GSERVER,
		ASERVER,
		CSERVER,
		SERVER_MAX,
};

/// <summary>
/// UI 새로고침 타입
/// </summary>
public enum RefreshType
{
	Shop_Close = 0,
		Shop_ReqeustList,
		Shop_Buy,

		PlayerEnchant_PlayerPrice,
		Training,
		Attendance,

		Roulette_Close,

		Player_Recharter,
		Player_Growth,
		Player_Exp,

		Auction_Favorite,
		Auction_Price,

		Season_LineupView_Close,

		Survival_Premium_Close,

		Club_Connect,
		Club_Join,
		Club_ClubPoint,
		Club_LiveTalk,
		Club_Notice,
		Club_NewsFeed,
		Club_ShopRefresh,
		SpacialBanner_Close,
}
/// <summary>
/// 상점 필터 타입 => ShopOptionBox.cs
/// </summary>
public enum ShopOptionFilterType
{
	Count 				= 0,
	League				= 1,
	Division			= 2,
	Position			= 3,
	Overall				= 4,

	Max					= 5,
}

/// <summary>
/// 스카우팅 옵션 타입 => DefineRsp.cs
/// </summary>
public enum SCOUTER_OPTION_TYPE {
    eSOT_NONE = -1,
    eSOT_PLAYER = 0,	/// 0 지명받은 선수
    eSOT_LEAGUE,		/// 1 리그 
    eSOT_DIVISION,	/// 2 디비젼
        
    MAX,
};
/// <summary>
/// 스카우터 분류 타입 => DefineRsp.cs
/// </summary>
public enum SCOUTER_TYPE{
	MAX = 4
};
/// <summary>
/// 스카우팅 요청 옵션 타입 최대 갯수
/// </summary>
public enum SCOUT_OPTION_COUNT{
	MAX = 4
};
/// <summary>
/// 스카우팅 상태 => DefineRsp.cs
/// </summary>
public enum SCOUT_STATE {
	eSTS_NONE = 0,	/// 스카우팅 가능 상태
	eSTS_SCOUT_SEND,	/// 스카우팅 중
	eSTS_SCOUT_REPORT,	/// 스카우팅 결과 리포트

	eSTS_MAX
};

public enum SCROLL_STATE{
	eSS_WAIT = 0,
	eSS_PLAY
}

public enum ScoutDefine
{
	CardEmblemCountMax			= 15,
}


/// <summary>
/// 5/28 합반 처리간 씬 이넘 수정 작지원
/// </summary>
public enum SceneType
{
	None = 0,
	//Asset Logo 
	LogoScene = 1,
		  
	LoginScene = 2,
		

	//Main
	MainMenuScene = 5,
	TeamCreateScene = 10,
	TeamManageScene = 11,
	PlayerRecruitScene = 20,

	MissionScene = 30,
	MailBoxScene = 40,
	FriendScene = 50,
	ClubScene = 60,
		
	IntegrationRecordScene = 70,
	StepMissionScene = 80,			
	RouletteScene = 90,
	OptionScene = 100,


	//Mode Select
	SeasonScene = 110,
	VersusScene =120,
	HomerunScene = 130,
	TurnVersusScene = 140,
	FriendShipMatchScene = 150,
	SurvivalScene = 160,


	GameModeScene = 199,
	GamePlayScene = 200,

	BreakScene = -1,
}
