/// <summary>
/// Row IDs of ContentsColorTBL by name, for ContentsColorTBL.GetColor / GetUIColor / GetHaxColor:
/// each name takes the row of the colour it is named for (1 white, 2 grey, 3 dark, 4 yellow, ...).
/// The screens name this set under several type names (see ContentsColorNames.cs).
/// </summary>
public static class ContentsColor
{
	public const int Ivory = 19;
	public const int Cobalt = 9;
	public const int WindowText = 1;
	public const int ControlText = 2;
	public const int DarkOrange = 8;
	public const int BLUE = 9;
	public const int WHITE = 1;
	public const int YELLOW = 4;
	public const int DARK_GRAY = 3;
	public const int GRAY = 2;
	public const int RED = 6;
	public const int SKY_BLUE = 7;
	public const int WhiteStyle01 = 1;
	public const int Default = 1;
	public const int BlueStyle01 = 9;
	public const int RedStyle01 = 6;
	public const int SemiWhite = 1;
	public const int Gray = 2;
	public const int StaffEffectColor = 1;
	public const int Black1 = 21;
	public const int Enchant4 = 13;
	public const int Normal = 1;
	public const int StaffBaseColor = 1;
	public const int GradeTextD = 1;
	public const int SecondaryText = 2;
	public const int GradeTextC = 1;
	public const int GradeTextB = 1;
	public const int PrimaryText = 1;
	public const int Red_B = 6;
	public const int Red_D = 6;
	public const int White_NB = 1;
	public const int Orange_A = 8;
	public const int Orange_D = 8;
	public const int Skyblue_A = 7;
	public const int Blue_C = 9;
	public const int LightBlue = 7;
	public const int DarkBlue = 17;
	public const int DarkGray = 3;
	public const int LightGray = 22;
	public const int BtnGreen1 = 5;
	public const int BtnRed1 = 6;
	public const int Gray_003 = 2;
	public const int Red = 6;
	public const int White = 1;
	public const int Blue = 9;
	public const int BattleMedalOrange = 8;
}
