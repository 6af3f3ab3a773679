/// <summary>
/// Stat that an equipment, set, tuning or staff bonus raises. P_ pitcher, B_ batter, C_ common
/// (fielding and running); the AllStat members raise every stat of their group.
/// </summary>
public enum AddStatType
{
	None = 0,
	P_Power,
	P_Control,
	P_Movement,
	P_Speed,
	P_Stamina,
	P_Spirits,
	P_Recovery,
	B_Contact,
	B_Power,
	B_BattingEye,
	C_Speed,
	C_Defense,
	C_Throw,
	P_AllStat,
	B_AllStat,
	C_AllStat,
	Max
}
