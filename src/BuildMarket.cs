/// <summary>
/// Store markets numbered from 1; None is 9, so Max is 10.
/// </summary>
public enum BuildMarket : int
{
	AppStore = 1,
	GooglePlay,
	OneStore,
	None = 9,
	Max
}
