/*
 * Holds a shared palette of UI colors as public static fields that any code can read or replace.
 * The Basic, ETC and Select groups are set only by their initializers here. Refresh replaces
 * Color_01 through Color_22 with the table entries of the same number. Code that reads the
 * numbered colors before Refresh runs gets the initializer values.
 */
using UnityEngine;


public class CustomColor 
{
	/// <summary>
	/// Every field is mutable, so an assignment anywhere changes the color for every later reader.
	/// </summary>
	public static UIColor Basic_Title = new UIColor(255,255,255);
	public static UIColor Basic_SubTitle = new UIColor(220,211,211);
	public static UIColor Basic_Content = new UIColor(181,181,182);
	public static UIColor Basic_Disable = new UIColor(137,137,137);
	
	public static UIColor ETC_Red = new UIColor(255,0,0);
	public static UIColor ETC_Green = new UIColor(0,255,54);
	public static UIColor ETC_Blue = new UIColor(28,101,181);
	public static UIColor ETC_Purple = new UIColor(100,64,255);
	public static UIColor ETC_Navy = new UIColor(0,67,181);
	public static UIColor ETC_Gray = new UIColor(52,62,79);
	public static UIColor ETC_White = new UIColor(255,255,255);
	
	public static UIColor Select_Green = new UIColor(215,255,0);
	public static UIColor Select_Sky = new UIColor(0,222,255);
	public static UIColor Select_Blue = new UIColor(28,101,181);
	public static UIColor Select_LightBlue = new UIColor(149,210,255);
	
	public static UIColor Color_01 = new UIColor(0, 0, 0);
	public static UIColor Color_02 = new UIColor(66, 66, 66);
	public static UIColor Color_03 = new UIColor(89, 87, 87);
	public static UIColor Color_04 = new UIColor(181, 181, 182);
	public static UIColor Color_05 = new UIColor(220, 221, 221);
	public static UIColor Color_06 = new UIColor(239, 239, 239);
	public static UIColor Color_07 = new UIColor(255, 255, 255);
	public static UIColor Color_08 = new UIColor(34, 37, 42);
	public static UIColor Color_09 = new UIColor(71, 76, 84);
	public static UIColor Color_10 = new UIColor(114, 121, 134);
	public static UIColor Color_11 = new UIColor(142, 151, 167);
	public static UIColor Color_12 = new UIColor(255, 160, 0);
	public static UIColor Color_13 = new UIColor(255, 228, 0);
	public static UIColor Color_14 = new UIColor(150, 0, 0);
	public static UIColor Color_15 = new UIColor(206, 0, 48);
	public static UIColor Color_16 = new UIColor(0, 126, 41);
	public static UIColor Color_17 = new UIColor(21, 180, 0);
	public static UIColor Color_18 = new UIColor(30, 255, 0);
	public static UIColor Color_19 = new UIColor(0, 113, 187);
	public static UIColor Color_20 = new UIColor(0, 162, 237);
	public static UIColor Color_21 = new UIColor(0, 186, 255);
	public static UIColor Color_22 = new UIColor(0, 226, 255);
	public static UIColor Color_23 = new UIColor(0, 21, 180);
	
	/// <summary>
	/// Reads ids 1 to 22 in order, so id 1 lands in Color_01 and id 22 in Color_22. Color_23 is not
	/// read from the table; it is reset to the same value its initializer uses, which undoes any
	/// earlier assignment.
	/// </summary>
	public static void Refresh()
	{
		Color_01 = ContentsColorTBL.GetUIColor(1);
		Color_02 = ContentsColorTBL.GetUIColor(2);
		Color_03 = ContentsColorTBL.GetUIColor(3);
		Color_04 = ContentsColorTBL.GetUIColor(4);
		Color_05 = ContentsColorTBL.GetUIColor(5);
		Color_06 = ContentsColorTBL.GetUIColor(6);
		Color_07 = ContentsColorTBL.GetUIColor(7);
		Color_08 = ContentsColorTBL.GetUIColor(8);
		Color_09 = ContentsColorTBL.GetUIColor(9);
		Color_10 = ContentsColorTBL.GetUIColor(10);
		Color_11 = ContentsColorTBL.GetUIColor(11);
		Color_12 = ContentsColorTBL.GetUIColor(12);
		Color_13 = ContentsColorTBL.GetUIColor(13);
		Color_14 = ContentsColorTBL.GetUIColor(14);
		Color_15 = ContentsColorTBL.GetUIColor(15);
		Color_16 = ContentsColorTBL.GetUIColor(16);
		Color_17 = ContentsColorTBL.GetUIColor(17);
		Color_18 = ContentsColorTBL.GetUIColor(18);
		Color_19 = ContentsColorTBL.GetUIColor(19);
		Color_20 = ContentsColorTBL.GetUIColor(20);
		Color_21 = ContentsColorTBL.GetUIColor(21);
		Color_22 = ContentsColorTBL.GetUIColor(22);
		Color_23 = new UIColor(0, 21, 180);
	}
}
