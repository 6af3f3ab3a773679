namespace TeamManage.Limit
{
	/// <summary>
	/// Enchant levels (PlayerBase.playerEnchant) that open the limit break: +10 is the first, and
	/// each level above it opens one more break.
	/// </summary>
	public static class PlayerEnchant
	{
		public const int Throw_I	= 10;
		public const int Throw_II	= 11;
	}
}
