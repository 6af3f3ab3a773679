/// <summary>
/// Mission types (the type column of the mission tables).
/// </summary>
public enum MISSIONCONST
{
	MT_ACCOMULATE_LOGIN = 3,
}
