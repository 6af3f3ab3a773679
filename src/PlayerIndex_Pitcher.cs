/// <summary>Pitcher slots of a lineup, in slot order.</summary>
public enum PlayerIndex_Pitcher
{
	Starter_E1 = 0,
	Starter_E2,
	Starter_E3,
	Starter_E4,
	Starter_E5,
	SetUp,
	Closer,
	Middler_E1,
	Middler_E2,
	Middler_E3,
	Soalser,
}
