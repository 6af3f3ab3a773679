/// <summary>
/// String IDs (StringTBL) of messages shown by name.
/// </summary>
public static class StringMsgTBL
{
	public static class Type
	{
		public const int GAME_TRADITIONSTAT_CONDITION	= 998001;	// uniform buff: condition
		public const int GAME_TRADITIONSTAT_ADDITIONAL	= 998002;	// uniform buff: added stat
		public const int SHOP_NOSELECTED				= 998003;	// no uniform selected
	}
}
