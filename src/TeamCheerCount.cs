/// <summary>
/// Holds a single constant, Max, equal to 10.
/// </summary>
public enum TeamCheerCount
{
	Max = 10
}
