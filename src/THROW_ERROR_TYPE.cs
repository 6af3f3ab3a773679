/// <summary>
/// Throw error kinds: None 0, LeftRight 1, High 2 and Juggle 3.
/// </summary>
public enum THROW_ERROR_TYPE
{
	None,
	LeftRight = 1,
	High,
	Juggle
}
