/// <summary>
/// Swing and contact codes that are not contiguous. OutLeft ends the first run at 18, the bunt
/// kinds and Homerun2 take 20 to 24, and corner contacts start at 30. Values 19 and 25 to 29 are
/// unnamed.
/// </summary>
public enum SwingType
{
	None,
	Normal,
	Power,
	Foul,
	Homerun,
	HitMode,
	HitMode_HR,
	Hut_HR_1,
	Hut_HR_2,
	UnUsed_1,
	Hut_Center_1,
	Hut_Center_2,
	Hut_Center_3,
	Hut_Top,
	Hut_Left,
	Hut_Right,
	Hut_Bottom,
	OutRight,
	OutLeft,
	BuntOut = 20,
	BuntHut,
	BuntSwing,
	BuntFoul,
	Homerun2,
	Hut_TL = 30,
	Hut_TR,
	Hut_BL,
	Hut_BR,
	Homerun_Granny, Kick, Power_2, Hut_HR_7_Bottom, Hut_HR_8_Bottom, Out_1_HitterEventKind, Out_2_HitterEventKind, Out_3_HitterEventKind,
}
