using UnityEngine;

/// <summary>One equipment icon on a player list item, coloured by the equipment grade.</summary>
public class EnchantEquipItem : UIBase
{
	public UISprite sprite_Icon = null;
	public UISprite sprite_Grade = null;

	public void SettingEquipIcon(string iconName, int grade)
	{
		UIUtil.SetSprite(sprite_Icon, iconName);
		EquipGradeData gradeData = EquipGradeTBL.GetData(grade);
		UIUtil.SetSprite(sprite_Grade, null != gradeData ? gradeData.gradeIcon : string.Empty);
	}
}
