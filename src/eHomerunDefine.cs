/// <summary>
/// Keys for homerun mode define values, numbered 0 to 27 in order. They cover refill tickets, play
/// and bonus time, burning settings, distance, point and combo scoring, hit caps, pitcher hands,
/// stadium and ball speed. eMax is 28, equal to the key count, so an array indexed by these keys
/// needs 28 slots.
/// </summary>
public enum eHomerunDefine
{
	eHomerunDefine_MaxRefillTicketCount,
	eHomerunDefine_PlayTime,
	eHomerunDefine_BonusTimeDistance,
	eHomerunDefine_BonusTime,
	eHomerunDefine_BurningMax,
	eHomerunDefine_BurningTime,
	eHomerunDefine_BurningEffect,
	eHomerunDefine_MaxDistance,
	eHomerunDefine_MaxPoint,
	eHomerunDefine_HitPoint,
	eHomerunDefine_HomerunPoint,
	eHomerunDefine_ComboPoint,
	eHomerunDefine_CyclingHomerun,
	eHomerunDefine_AimHomerun,
	eHomerunDefine_PlusContact,
	eHomerunDefine_PlusPower,
	eHomerunDefine_SpecialballDefaultGroup,
	eHomerunDefine_PitcherRight,
	eHomerunDefine_PitcherLeft,
	eHomerunDefine_HitMaxPoint,
	eHomerunDefine_HitMaxHomerun,
	eHomerunDefine_HitMaxDist,
	eHomerunDefine_HitMaxCombo,
	eHomerunDefine_Stadium,
	eHomerunDefine_BallSpeed,
	eHomerunDefine_BurningContact,
	eHomerunDefine_BurningPower,
	eHomerunDefine_Goal_PlusBurningPower,
	eMax
}
