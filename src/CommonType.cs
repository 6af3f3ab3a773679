/// <summary>
/// Values of the fielders' animator parameter nCommonType: the end-of-game motions.
/// </summary>
public enum CommonType
{
	None = 0,
	WinPlayerAndCatcherAndBatter,
	WinBatter,
	DrawPlayer_Pitcher,
}
