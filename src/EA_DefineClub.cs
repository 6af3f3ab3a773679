/// <summary>
/// Defines club scene states, member ranks, buff kinds, permission flags, member menu actions,
/// notice kinds and keys for club and occupation settings. Member ranks and buff types use spaced
/// values grouped by tens, while the setting and permission enums count densely from 0 up to a
/// closing Max.
/// </summary>
public enum ClubSceneState : int
{
	Main,
	Search,
	Ranking,
	OccupyMain,
	OccupyField,
	OccupyMatchStart,
	OccupyMatchPlay,
	OccupyMatchFinish,
	OccupyMatchResult,
	Max
}

public enum ClubMemberLevel : int
{
	None = 0,
	/// <summary>
	/// Values are spaced: Manager 1, then steps of 10 up to Athlete 30; None is 0.
	/// </summary>
	Manager = 1,
	HeadCoach = 10,
	Coach = 20,
	Athlete = 30,
}

public enum ClubBuffType : int
{
	None = 0,

	/// <summary>
	/// Buff codes group by tens: 10s season, 20s versus, 30 TVersus, 40s homerun, then 50 onward.
	/// </summary>
	Season_WinGold = 10,
	Season_RewardGold = 11,
	Season_MVPGold = 12,
	Season_EXP = 13,

	Versus_WinGold = 20,
	Versus_RewardGold = 21,
	Versus_TicketCount = 22,
	Versus_TicketMax = 23,
	Versus_EXP = 24,

	TVersus_RewardGold = 30,

	Homerun_RewardGold = 40,
	Homerun_TicketCount = 41,
	Homerun_TicketMax = 42,
	Homerun_BuffSaleGold = 43,
	Homerun_BuffSaleCash = 44,

	// Authority 시작
	Skill_Change = 50,

	Enchant_Success = 60,
	Enchant_Satfy = 61,
	Enchant_Point = 62,

	Training_Gold = 70,
	Training_Time = 71,
	/// <summary>
	/// Training_AddOp jumps to 80 after Training_Time at 71, so both the 70s and 80s hold training
	/// codes.
	/// </summary>
	Training_AddOp = 80,
	Training_LeagueOp = 81,
	Training_DivisionOp = 82,
	Auction_Fees = 90,

	Scout_Discount = 100,
	Scout_PlayerOp = 101,
	Scout_LeagueOp = 102,
	Scout_DivisionOp = 103,
}

public enum ClubAuthority : int
{
	IsJoinCondition = 0,
	isJoinConfirm,
	isWithdraw,
	isNotice,
	isUseBoard,
	isDescription,
	isModifyAuth,
	isModifyName,
	isModifyEmblem,
	isModifyBuff,
	isSubmitOccupy,
	isBuyOccupyMatch,
	/// <summary>
	/// Max is 12, the count of permission flags from IsJoinCondition at 0.
	/// </summary>
	Max,
};

public enum ClubMemberControllMenuType : int
{
	Detail = 0,
	LineupView,
	Withdraw,
	ModifyAuth,
	FriendRequest,
	FriendVersus,
	Occupy_Change,
	Occupy_ChangeCancel,
	Occupy_Confirm,
	Occupy_Cancel
};

public enum ClubNoticeType : int
{
	/// <summary>
	/// None is -1, so ClubWeeklyMission takes 0 and Max is 1.
	/// </summary>
	None = -1,
	ClubWeeklyMission = 0,
	Max,
}

public enum ClubDefine : int
{
	Found_Cash = 0,
	Found_Gold = 1,
	Min_Members = 2,
	Max_Members = 3,
	Reentrance_Time = 4,
	Buff_ChangeTIme = 5,
	Buff_ChangeCash = 6,
	Buff_ChangeGold = 7,
	Buff_ChangeClubGold = 8,
	Donate_CashMax = 9,
	Donate_GoldMax = 10,
	MaxSignUp = 11,
	MaxSignUpTime = 12,
	DonateWaitTime = 13,
	LeaveWaitTime = 14,
	ApplyJoinMax = 15,
	DailyKickMax = 16,
	DailyKick_CP = 17,
	/// <summary>
	/// Every key is numbered explicitly from 0 to 17, so Max at 18 equals their count.
	/// </summary>
	Max = 18,
};

public enum ClubOccupyDefine : int
{
	Occupy_On = 0,
	Apply_CP,
	Apply_Level,
	TeamMemberMin,
	TeamMemberMax,
	TeamShiftTime,
	PlayStartPoint,
	PlayCount,
	NewMatchTime,
	NewMatchPlayCount,
	MatchPlayerInfoOpenMoneyType,
	MatchPlayerInfoOpenMoney,
	MatchCountMax,
	MatchCountMin,
	/// <summary>
	/// Max is 14, one past MatchCountMin at 13.
	/// </summary>
	Max
}

public enum ClubOccupyField : int
{
	/// <summary>
	/// None is 0, so Field_First is 1 through Field_Fifth at 5, and Max is 6.
	/// </summary>
	None = 0,
	Field_First,
	Field_Second,
	Field_Third,
	Field_Fourth,
	Field_Fifth,
	Max,
}

public enum ClubOccupyBuffType : int
{
	Batter_All_Stat = 0,
	Pitcher_All_Stat,
	All_Condition,
	Result_Point,
	Max
}
