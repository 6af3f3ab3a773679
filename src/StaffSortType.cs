/// <summary>
/// Staff list sort keys, numbered from None 0 through SkillPoint 12.
/// </summary>
public enum StaffSortType
{
	None,
	Type,
	Team,
	Year,
	Name,
	Grade,
	EXP,
	IsEquip,
	Stat,
	Skill,
	Lock,
	Kind,
	SkillPoint,
}
