/// <summary>
/// Small enums for event targets, money kinds and friend list sorting, types and matches.
/// </summary>
public enum EventElementType
{
	eEvent_Game		= 1,	// 게임
	eEvent_Cafe		= 2,	// 카페.
	eEvent_WebView	= 3,	// 브라우저
}

public enum E_GAME_MONEY
{
    eGM_POINT = 0,
	eGM_CASH,
	eGM_MILEAGE,

	/// <summary>
	/// Equals three, the count of money kinds.
	/// </summary>
	eGM_MAX
} 

public enum FriendSortType
{
	Added = 0,
	Login,
}

public enum FriendType
{
	Accept = 0,
	Request,
	Respond,
	Recommend,

	Max,
}

public enum FriendVersusType
{
	Simul = 0,
	Action,
}
