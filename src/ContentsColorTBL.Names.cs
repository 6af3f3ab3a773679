/// <summary>
/// Row IDs of ContentsColorTBL under the group names the screens use (ContentsColorTBL.Type.X and so on);
/// each name takes the row of the colour it is named for, as in ContentsColor.
/// </summary>
public partial class ContentsColorTBL
{
	/// <summary>
	/// Names here share rows, as in ContentsColor: Green, Green_Dark and AddSuccessText all give
	/// row 5, and SEASON and White_Soft both give row 1.
	/// </summary>
	public static class Type
	{
		public const int AddSuccessText = 5;
		public const int DarkBrown = 16;
		public const int DeclineText = 6;
		public const int Gray_DarkDark = 3;
		public const int Green = 5;
		public const int Green_Dark = 5;
		public const int LightBrown = 19;
		public const int Lv = 4;
		public const int Red_Dark = 6;
		public const int SEASON = 1;
		public const int SEASON_MY = 4;
		public const int White_Soft = 1;
		public const int Yellow = 4;
	}

	/// <summary>
	/// Only the Color_ names match their numbers. Description6, Panel7 and every Title name fall on
	/// row 1, the same row as Color_01.
	/// </summary>
	public static class Key
	{
		public const int Color_01 = 1;
		public const int Color_03 = 3;
		public const int Color_09 = 9;
		public const int Color_15 = 15;
		public const int Color_16 = 16;
		public const int Color_17 = 17;
		public const int Description6 = 1;
		public const int Description7 = 1;
		public const int Panel6 = 1;
		public const int Panel7 = 1;
		public const int Title10 = 1;
		public const int Title3 = 1;
		public const int Title3P = 1;
		public const int Title6 = 1;
		public const int Title7 = 1;
		public const int Title9 = 1;
	}

	public static class eType
	{
		public const int Def = 1;
		public const int Not = 2;
		public const int TextYellow = 4;
		public const int ToonBlue = 9;
	}

	public static class eColorSlot
	{
		public const int HitPreview_Src = 5;
		public const int StaffBase2 = 1;
		public const int StaffStat = 1;
		public const int WhiteLabel = 1;
	}

	/// <summary>
	/// NominationLimit takes row 6, the row ContentsColor calls RED, while NominationLow and
	/// NominationMiddle both take row 1.
	/// </summary>
	public static class ID
	{
		public const int NominationLimit = 6;
		public const int NominationLow = 1;
		public const int NominationMiddle = 1;
		public const int NormalTextColor = 1;
	}

	/// <summary>
	/// Navy takes row 17, the row ContentsColor calls DarkBlue.
	/// </summary>
	public static class ColorType
	{
		public const int BlueDull = 9;
		public const int Gray = 2;
		public const int Navy = 17;
	}

	/// <summary>
	/// The enchant pair takes rows 5 and 6, the same rows as Type.Green and Type.DeclineText.
	/// </summary>
	public static class ColorData
	{
		public const int EnchancementGreen = 5;
		public const int EnchancementRed = 6;
	}

	/// <summary>
	/// This class differs from Type only in letter case, which C# allows. DISABLE_TEXT3 takes the
	/// grey row 2 and TEXT3 the white row 1.
	/// </summary>
	public static class TYPE
	{
		public const int DISABLE_TEXT3 = 2;
		public const int TEXT3 = 1;
	}

	public static class ColorKey
	{
		public const int COLORKEY_RED_001 = 6;
		public const int COLORKEY_WHITE_001 = 1;
	}
}
