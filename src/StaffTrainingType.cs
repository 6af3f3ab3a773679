/// <summary>
/// Staff training kinds starting at 1: Stat 1, Deck 2 and Skill 3, so the default value 0 has no
/// name.
/// </summary>
public enum StaffTrainingType
{
	Stat = 1,
	Deck,
	Skill
}
