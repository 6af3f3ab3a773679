/// <summary>
/// Kind of a reward item in the season match end reply.
/// </summary>
public enum ItemType
{
	None = 0,
	Pick = 1,
	Combo = 2,
}
