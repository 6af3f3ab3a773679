/// <summary>Names of the option card pack rules: the filter of each option row (values as ShopOptionFilterType).</summary>
public static class ShopPackageDefine
{
	/// <summary>TEAM_RECORD is the last filter, whose options are a value range (optionValue1~optionValue2).</summary>
	public enum FILTER_TYPE
	{
		COUNT		= 0,
		LEAGUE		= 1,
		DIVISION	= 2,
		POSITION	= 3,
		TEAM_RECORD	= 4,
		MAX			= 5,
	}
}
