/*
 * Bases from first to home numbered 0 to 3, with None at -1 and Max at 4.
 */
namespace Match
{
	public enum BaseType
	{
		None = -1,
		Base_1,
		Base_2,
		Base_3,
		Base_H,
		Max
	}
}
