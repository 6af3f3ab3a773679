/// <summary>
/// Winning outcomes Win 1 and Stop 2, so the default value 0 has no name.
/// </summary>
public enum WinningType
{
	Win = 1,
	Stop
}
