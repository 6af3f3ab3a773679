/// <summary>
/// Eight stick directions running clockwise from Up 0 to Left_Up 7, with None at -1; for example,
/// Right is 2, and 2 times 45 gives 90 degrees.
/// </summary>
public enum StickDirections
{
	None = -1,
	Up = 0,
	Right_Up = 1,
	Right = 2,
	Right_Down = 3,
	Down = 4,
	Left_Down = 5,
	Left = 6,
	Left_Up = 7
}
