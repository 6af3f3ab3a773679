/// <summary>
/// Defines stamina-drop causes, condition grades, defense value keys, body types and buff item
/// effects. Most run from 0 to a closing Max, while BodyType encodes height band and build in its
/// numbers.
/// </summary>
public enum DecreaseStaminaType : int
{
	Throw = 0,
	Hit,
	Homerun,
	Hold,
	Max
}

public enum ConditionState : int
{
	Worst = 0,
	Bad,
	Normal,
	Good,
	Best,
	Max
}

public enum DefenseValueType : int
{
	Run = 0,
	Catch = 1,
	Throw = 2,
	Stop = 3,
	Tag = 4,
	Ready = 5,
	SlowDown = 6,
	ErrorCatch = 7,
	OnBaseStepMotion = 8,
	OnCatchMotion = 9,
	RunThrowCatch = 10,
	FensePlayDirect = 11,
}

public enum BodyType
{
	/// <summary>
	/// Each height band adds 100000 to 1000000 and the last digit picks build 0 to 4, e.g. BigFat
	/// is 1300000 + 3.
	/// </summary>
	SuperSmallSuperSkin  = 1000000,
	SuperSmallSkin       = 1000001,
	SuperSmallNomarl     = 1000002,
	SuperSmallFat        = 1000003,
	SuperSmallSuperFat   = 1000004,

	SmallSuperSkin       = 1100000,
	SmallSkin            = 1100001,
	SmallNormal          = 1100002,
	SmallFat             = 1100003,
	SmallSuperFat        = 1100004,

	NormalSuperSkin      = 1200000,
	NormalSkin           = 1200001,
	NormalNormal         = 1200002,
	NormalFat            = 1200003,
	NormalSuperFat       = 1200004,

	BigSuperSkin         = 1300000,
	BigSkin              = 1300001,
	BigNormal            = 1300002,
	BigFat               = 1300003,
	BigSuperFat          = 1300004,

	SuperBigSuperSkin    = 1400000,
	SuperBigSkin         = 1400001,
	SuperBigNormal       = 1400002,
	SuperBigFat          = 1400003,
	SuperBigSuperFat     = 1400004,

	Judge_1              = 2000000,
	Judge_2              = 2000001,
	Judge_3              = 2000002,
	Judge_4              = 2000003,

	/// <summary>
	/// totalHeight and totalBody are both 5, so they compare equal as enum values; total 29 matches
	/// the 25 body codes plus 4 judges.
	/// </summary>
	totalHeight          = 5,         //체형(키변경)의 개수.
	totalBody            = 5,         //체형(비만변경)의 개수.
	total                = 29,
};

public enum BuffItemEffectType : int
{
	Buff_Power = 0,			// 능력치 강화(능력치 값은 skilltable에 적혀있는 binary 값으로 진행함)
	Buff_Combo_Add,			// 콤보 추가시간 증가(소형, 0.3초).
	Buff_Combo_Shield,		// 콤보가 끊겨도 다시 취득
	Buff_Time,				// 콤보 제한시간 연장

	/// <summary>
	/// e_MAX is 4, the number of buff effects listed above it.
	/// </summary>
	e_MAX,
};
