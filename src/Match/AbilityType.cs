/*
 * Ability kinds: only Power, at 0, is named, and Max at 1 counts it.
 */
namespace Match
{
	public enum AbilityType
	{
		Power,
		Max
	}
}
