// Which header fields a staff ability needs to match the manager card.
public enum AbilityCondition
{
	Ignore = 0,
	Team,
	Year,
	TeamNYear
}
