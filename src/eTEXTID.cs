/// <summary>
/// String IDs (StringTBL) of the daily check and its message boxes.
/// </summary>
public static class eTEXTID
{
	/// <summary>
	/// The IDs go up by one in declaration order, from 904000 to 904020. The STR_DAILY suffixes
	/// skip numbers, so a suffix does not give its ID; for example, STR_DAILY_37 is 904012.
	/// </summary>
	public const int MBOX_028_1 = 904000;
	public const int MBOX_028_2 = 904001;
	public const int MBOX_028_3 = 904002;
	public const int STR_CONFIRM = 904003;
	public const int STR_DAILY_00 = 904004;
	public const int STR_DAILY_19 = 904005;
	public const int STR_DAILY_20 = 904006;
	public const int STR_DAILY_21 = 904007;
	public const int STR_DAILY_22 = 904008;
	public const int STR_DAILY_23 = 904009;
	public const int STR_DAILY_24 = 904010;
	public const int STR_DAILY_25 = 904011;
	public const int STR_DAILY_37 = 904012;
	public const int STR_DAILY_55 = 904013;
	public const int STR_DAILY_56 = 904014;
	public const int STR_DAILY_57 = 904015;
	public const int STR_DAILY_58 = 904016;
	public const int STR_DAILY_59 = 904017;
	public const int STR_DAY = 904018;
	public const int STR_TIME = 904019;
	public const int TOAST_007 = 904020;
}
