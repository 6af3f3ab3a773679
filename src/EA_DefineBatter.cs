/// <summary>
/// Defines batter, catcher and defender situation codes, catcher catch zones, hit-cancel kinds and
/// strikeout throw targets as integer enums.
/// </summary>
public enum E_BATTER_SITUATION : int
{
	None = 0,
	Admission,
	BB,
	HBP,
	HR,
	SO,

	WALKOFF_HIT,
	WALKOFF_RUN,
	WALKOFF_HOMERUN,

	/// <summary>
	/// Jumps to 10 after WALKOFF_HOMERUN at 8, leaving 9 unused; TOTAL ends at 14.
	/// </summary>
	R_HR = 10,
	R_WALKOFF,
	R_CHANGE,
	R_STEAL,

	TOTAL,
};

public enum E_CATCHER_SITUATION : int
{
	None = 0,

	Win,
	Change,
	So,
	Rest,
	IBB,
	WALKOFF_WIN,

	HD_intentional_walk,

	TOTAL,
};

public enum E_CATCHER_CATCH_AREA : int
{
	None = 0,

	TopLeft,
	Top,
	TopRight,
	Left,
	Center,
	Right,
	BottomLeft,
	Bottom,
	BottomRight,

	/// <summary>
	/// The eight Ex zones follow the nine core zones, taking 10 to 17, so TOTAL is 18.
	/// </summary>
	ExTopLeft,
	ExTop,
	ExTopRight,
	ExLeft,
	ExRight,
	ExBottomLeft,
	ExBottom,
	ExBottomRight,

	TOTAL,
};

public enum E_BATTER_HITCANCEL : int
{
	None = 0,
	InPlace,
	OutPlace,

	TOTAL,
};

public enum E_CATCHER_SO_THROW_TYPE : int
{
	None = 0,

	TO_1B = 100,
	TO_P = 101,
	TO_3B = 102,
};

public enum E_DEFENDER_SITUATION : int
{
	None = 0,
	Change,
};
