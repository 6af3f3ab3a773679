/*
 * Bunt kinds Left 0, Right 1 and Normal 2, so Left is the default.
 */
namespace Match
{
	public enum BuntType
	{
		Left,
		Right,
		Normal,
	}
}
