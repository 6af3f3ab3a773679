namespace UnitEnum
{
	/// <summary>Rows of ContentsColorTBL that the screens name (the row id is the value).</summary>
	public enum ContentsColorCode
	{
		White_Text = 1,
		LabelInfo = 7,
		CustomOrange_Occupy = 8,
		CH_Total_Power_Text = 10,
		LabelHighlight = 4,
	}
}
