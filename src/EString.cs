/// <summary>
/// String IDs (StringTBL) of the matching, survival and bounty screens.
/// </summary>
public static class EString
{
	/// <summary>
	/// The values run one apart from 903000 to 903025, in the order the names are listed, so no two
	/// names share a string.
	/// </summary>
	public const int UEditorDic_SaisonChampionship_100059 = 903000;
	public const int bounty_expect_infomation = 903001;
	public const int bounty_gold = 903002;
	public const int bounty_infomation = 903003;
	public const int bounty_stop = 903004;
	public const int match_survival_mode_title = 903005;
	public const int survival_matching_lose_count = 903006;
	public const int survival_matching_lose_count_text = 903007;
	public const int survival_matching_survival_rank = 903008;
	public const int survival_matching_win_count = 903009;
	public const int survival_matching_win_count_text = 903010;
	/// <summary>
	/// The ui_fun_ names are sorted as text rather than by number, so ui_fun_155 comes before
	/// ui_fun_33 and takes a lower ID.
	/// </summary>
	public const int ui_fun_12 = 903011;
	public const int ui_fun_13 = 903012;
	public const int ui_fun_155 = 903013;
	public const int ui_fun_158 = 903014;
	public const int ui_fun_159 = 903015;
	public const int ui_fun_160 = 903016;
	public const int ui_fun_178 = 903017;
	public const int ui_fun_179 = 903018;
	public const int ui_fun_180 = 903019;
	public const int ui_fun_183 = 903020;
	public const int ui_fun_191 = 903021;
	public const int ui_fun_195 = 903022;
	public const int ui_fun_33 = 903023;
	public const int ui_fun_34 = 903024;
	public const int ui_fun_35 = 903025;
}
