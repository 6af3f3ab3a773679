// Which bases are occupied (AISituationTBL rows match on it; -1 there means any).
public enum BaseRunnerState
{
	None = 0,
	Base1B,
	Base2B,
	Base3B,
	Base1B2B,
	Base1B3B,
	Base2B3B,
	BaseFull,
	Max
}
