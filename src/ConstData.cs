/// <summary>
/// Constants shared by the screens: the string IDs (StringTBL) of the equipment and enchant buttons.
/// </summary>
public static class ConstData
{
	public static class STRING_TEMPLATE_ID
	{
		public const int EnchancementEnchancement = 908000;
		public const int EnchancementEvovle = 908001;
		public const int EquipEmptyButton = 908002;
		public const int EquipNoEquip = 908003;
		public const int EquipTuning = 908004;
		public const int EquipUnEquip = 908005;
	}
}
