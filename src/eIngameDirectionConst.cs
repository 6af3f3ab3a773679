/// <summary>
/// Two in-game direction constant keys, at 0 and 1, followed by Max at 2.
/// </summary>
public enum eIngameDirectionConst
{
	CAMEREA_VIEWRATE_STRIKEOUT_BATTER_MYTEAM,
	CAMEREA_VIEWRATE_STRIKEOUT_PITCHER_MYTEAM,
	Max
}
