/// <summary>
/// Row IDs of ContentsColorTBL by name, for ContentsColorTBL.GetColor / GetUIColor / GetHaxColor.
/// The screens name this set under several type names (see ContentsColorNames.cs).
/// </summary>
public static class ContentsColor
{
	public const int Ivory = 101;
	public const int Cobalt = 102;
	public const int WindowText = 103;
	public const int ControlText = 104;
	public const int DarkOrange = 105;
	public const int BLUE = 106;
	public const int WHITE = 107;
	public const int YELLOW = 108;
	public const int DARK_GRAY = 109;
	public const int GRAY = 110;
	public const int RED = 111;
	public const int SKY_BLUE = 112;
	public const int WhiteStyle01 = 113;
	public const int Default = 114;
	public const int BlueStyle01 = 115;
	public const int RedStyle01 = 116;
	public const int SemiWhite = 117;
	public const int Gray = 118;
	public const int StaffEffectColor = 119;
	public const int Black1 = 120;
	public const int Enchant4 = 121;
	public const int Normal = 122;
	public const int StaffBaseColor = 123;
	public const int GradeTextD = 124;
	public const int SecondaryText = 125;
	public const int GradeTextC = 126;
	public const int GradeTextB = 127;
	public const int PrimaryText = 128;
	public const int Red_B = 129;
	public const int Red_D = 130;
	public const int White_NB = 131;
	public const int Orange_A = 132;
	public const int Orange_D = 133;
	public const int Skyblue_A = 134;
	public const int Blue_C = 135;
	public const int LightBlue = 136;
	public const int DarkBlue = 137;
	public const int DarkGray = 138;
	public const int LightGray = 139;
	public const int BtnGreen1 = 140;
	public const int BtnRed1 = 141;
	public const int Gray_003 = 142;
	public const int Red = 143;
	public const int White = 144;
	public const int Blue = 145;
	public const int BattleMedalOrange = 146;
}
