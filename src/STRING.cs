/// <summary>
/// String IDs (StringTBL) of the option screens. OPTION_LANGUAGE_KR + (int)GameSetting.LANGUAGE
/// gives the name of that language, so the language names follow the LANGUAGE order.
/// </summary>
public static class STRING
{
	/// <summary>
	/// These values are StringTBL row keys, not indexes. From 902000 to 902040, each constant is
	/// one above the one before it, in ordinal name order. Renumbering a constant makes everything
	/// that uses it read a different row.
	/// </summary>
	public const int ACTIVE_OFF = 902000;
	public const int ACTIVE_ON = 902001;
	public const int COMMONBUTTON_NOTICE = 902002;
	public const int GAMECENTER_ALDEADY_CONNECTED = 902003;
	public const int GAMECENTER_CONNECT = 902004;
	public const int L_LANG_TITLE = 902005;
	public const int L_MSG_RESTART = 902006;
	public const int MSG_OK = 902007;
	public const int OPTION_ADVERTISING1_LABEL = 902008;
	public const int OPTION_ADVERTISING2_LABEL = 902009;
	public const int OPTION_ADVERTISING3_LABEL = 902010;
	public const int OPTION_ADVERTISING4_LABEL = 902011;
	public const int OPTION_BUTTON02_LABEL = 902012;
	public const int OPTION_BUTTON1_LABEL = 902013;
	public const int OPTION_BUTTON3_LABEL = 902014;
	public const int OPTION_BUTTON4_LABEL = 902015;
	public const int OPTION_BUTTON5_LABEL = 902016;
	public const int OPTION_BUTTON6_LABEL = 902017;
	public const int OPTION_BUTTON7_LABEL = 902018;
	public const int OPTION_BUTTON8_LABEL = 902019;
	/// <summary>
	/// Each connect pair lists _N before _Y, so every _Y value is its _N value plus one. For
	/// example, 902020 is followed by 902021.
	/// </summary>
	public const int OPTION_CONNECT_F_N = 902020;
	public const int OPTION_CONNECT_F_Y = 902021;
	public const int OPTION_CONNECT_GP_N = 902022;
	public const int OPTION_CONNECT_GP_Y = 902023;
	public const int OPTION_CONNECT_G_N = 902024;
	public const int OPTION_CONNECT_G_Y = 902025;
	public const int OPTION_FACEBOOK_CONNECT = 902026;
	public const int OPTION_FACEBOOK_DISCONNECT = 902027;
	public const int OPTION_GOOGLE_CONNECT = 902028;
	public const int OPTION_HIVE_LABEL = 902029;
	public const int OPTION_OPERATION1_LABEL = 902030;
	public const int OPTION_OPERATION2_LABEL = 902031;
	public const int OPTION_OPERATION3_LABEL = 902032;
	public const int OPTION_OPERATION4_LABEL = 902033;
	public const int OPTION_OPERATION5_LABEL = 902034;
	public const int OPTION_PID_LABEL = 902035;
	public const int OPTION_VERSION_LABEL = 902036;
	public const int PUSH_SETTINGS_CANNOT_RECEIVE = 902037;
	public const int PUSH_SETTINGS_CAN_RECEIVE = 902038;
	public const int PUSH_SETTINGS_FENRETO = 902039;
	public const int PUSH_SETTINGS_SUCCESS_MESSAGE = 902040;
	/// <summary>
	/// The language block has its own base of 902100 rather than following on from 902040. Its
	/// offsets are KR 0, EN 1, JP 3, CN 4 and TW 5. For example, a LANGUAGE value of 3 gives 902100
	/// + 3 = 902103, the JP row, while 902102 is named by none of these constants.
	/// </summary>
	public const int OPTION_LANGUAGE_KR = 902100;
	public const int OPTION_LANGUAGE_EN = 902101;
	public const int OPTION_LANGUAGE_JP = 902103;
	public const int OPTION_LANGUAGE_CN = 902104;
	public const int OPTION_LANGUAGE_TW = 902105;
}
