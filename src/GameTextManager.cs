/// <summary>
/// String IDs (StringTBL) grouped by screen; each name carries its ID.
/// </summary>
public static class GameTextManager
{
	/// <summary>
	/// Values are const, so the compiler copies them into the code that uses them; a changed value
	/// reaches callers only when they are rebuilt.
	/// </summary>
	public static class messageIdCommon
	{
		public const int mid_934044 = 934044;
		public const int mid_934078 = 934078;
	}
	/// <summary>
	/// The 24 draft IDs are listed in ascending order, and none repeats a value used here or in the
	/// common group.
	/// </summary>
	public static class messageIdPlayerDraft
	{
		public const int mid_934001 = 934001;
		public const int mid_934002 = 934002;
		public const int mid_934003 = 934003;
		public const int mid_934004 = 934004;
		public const int mid_934005 = 934005;
		public const int mid_934011 = 934011;
		public const int mid_934012 = 934012;
		public const int mid_934013 = 934013;
		public const int mid_934014 = 934014;
		public const int mid_934015 = 934015;
		public const int mid_934016 = 934016;
		public const int mid_934017 = 934017;
		public const int mid_934018 = 934018;
		public const int mid_934019 = 934019;
		public const int mid_934020 = 934020;
		public const int mid_934021 = 934021;
		public const int mid_934022 = 934022;
		public const int mid_934023 = 934023;
		public const int mid_934024 = 934024;
		public const int mid_934025 = 934025;
		public const int mid_934026 = 934026;
		public const int mid_934045 = 934045;
		public const int mid_934046 = 934046;
		/// <summary>
		/// Numbers between the runs, such as 934006 to 934010, have no constant here.
		/// </summary>
		public const int mid_934072 = 934072;
	}
}
