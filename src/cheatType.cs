/// <summary>
/// Cheat categories from pitcher 0 to camera 5, with none at -1 and total at 6 as their count.
/// </summary>
public enum cheatType
{
	none = -1,
	pitcher,
	batter,
	runner,
	defenser,
	utility,
	camera,
	total
}
