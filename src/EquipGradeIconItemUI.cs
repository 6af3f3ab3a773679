/*
 * Draws an equipment slot icon with grade coloring. The three-argument Apply sets the icon and
 * grade color directly and fades the icon when it is not equipped. The other Apply takes an
 * EquipUnit and the list of active sets. It colors the grade and decoration sprites by grade 1 to
 * 5, picks the icon by equipment type, tints the icon by whether its set is among the active ones,
 * and writes the grade letter.
 */
using UnityEngine;
using System.Collections.Generic;
using TeamManage.Equip;

public class EquipGradeIconItemUI : UIBase
{
	[SerializeField]
	private UISprite sprite_EquipIcon = null;
	[SerializeField]
	private UISprite sprite_Deco = null;
	[SerializeField]
	private UISprite sprite_Grade = null;
	[SerializeField]
	private UILabel label_Grade = null;

	public void	Apply(string iconName, int colorID, bool bEquip)
	{
		UIUtil.SetColor( sprite_Grade, ContentsColorTBL.GetColor(colorID));
		UIUtil.SetSprite( sprite_EquipIcon, iconName );

		// Only the fourth color component differs: 255 when equipped and 100 otherwise.
		if (bEquip)
			UIUtil.SetColor( sprite_EquipIcon, new UIColor(255,255,255,255));
		else
			UIUtil.SetColor( sprite_EquipIcon, new UIColor(255, 255, 255, 100));
	}

	public void Apply(List<SetEquip> sets, EquipUnit equipUnit)
	{
		SetGrade(equipUnit);
		SetDeco(equipUnit);
		SetEquipIcon(sets, equipUnit);
		SetGradeName(equipUnit);
	}

	/// <summary>
	/// A missing unit or missing data falls back to table color 8, which GetDecoColor also returns
	/// for grades outside 1 to 5.
	/// </summary>
	void SetDeco(EquipUnit equipUnit)
	{
		if (null != equipUnit && null != equipUnit.equipData)
			UIUtil.SetColor(sprite_Deco, GetDecoColor(equipUnit.equipData.grade));
		else
            UIUtil.SetColor(sprite_Deco, ContentsColorTBL.GetColor(8));
	}

	/// <summary>
	/// Each channel is a 0 to 255 value divided by 255f into Unity's 0 to 1 range, and alpha
	/// defaults to 1.
	/// </summary>
	Color GetDecoColor(int grade)
	{
		switch (grade)
		{
			case 1: return new Color( 103 / 255f, 53 / 255f, 42 / 255f );
			case 2: return new Color( 125 / 255f, 125 / 255f, 125 / 255f );
			case 3: return new Color( 176 / 255f, 129 / 255f, 0f );
			case 4: return new Color( 11 / 255f, 108 / 255f, 194 / 255f );
			case 5: return new Color( 154 / 255f, 0f, 0f );

			default: return ContentsColorTBL.GetColor(8);
		}
	}

	void SetGrade(EquipUnit equipUnit )
	{
		if(null != equipUnit && null != equipUnit.equipData)
			UIUtil.SetColor(sprite_Grade, GetGradeColor(equipUnit.equipData.grade));
        else
            UIUtil.SetColor(sprite_Grade, ContentsColorTBL.GetColor(8));
    }

	/// <summary>
	/// Covers the same 1 to 5 grade range as GetDecoColor but with its own values per grade.
	/// </summary>
	Color GetGradeColor(int grade)
	{
		switch (grade)
		{
			case 1: return new Color( 134 / 255f, 81 / 255f, 69 / 255f );
			case 2: return new Color( 194 / 255f, 194 / 255f, 194 / 255f );
			case 3: return new Color( 217 / 255f, 194 / 255f, 63 / 255f );
			case 4: return new Color( 16 / 255f, 161 / 255f, 224 / 255f );
			case 5: return new Color( 1f, 140 / 255f, 131 / 255f );

			default: return ContentsColorTBL.GetColor(8);
		}
	}

 	/// <summary>
 	/// Expects equipData to be set whenever equipUnit is non-null. With no unit, the sprite name
 	/// "-" is set and the color is left as it was.
 	/// </summary>
 	void SetEquipIcon(List<SetEquip> sets, EquipUnit equipUnit )
	{
		if ( null != equipUnit )
		{
			UIUtil.SetSprite(sprite_EquipIcon, GetIconSprite(equipUnit.equipData.enum_EquipType));
			UIUtil.SetColor(sprite_EquipIcon, IsSetActive(sets, equipUnit) ? ContentsColorTBL.GetColor(13) : ContentsColorTBL.GetColor(7));
		}
		else
		{

			UIUtil.SetSprite(sprite_EquipIcon, "-");
		}
	}

	/// <summary>
	/// True when any active set has the same setID as the unit; an empty list gives false.
	/// </summary>
	private bool IsSetActive(List<SetEquip> sets, EquipUnit equipUnit)
	{
		foreach (var eq in sets)
		{
			if (eq.setID == equipUnit.setID)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Several types share one sprite, for example both goggles types map to TM_ICON_001. An
	/// unlisted type logs an error and returns an empty name.
	/// </summary>
	string GetIconSprite(EquipType type)
	{
		switch (type)
		{
			case EquipType.BatterGoggles:
			case EquipType.PitcherGoggles:
				return "TM_ICON_001";

			case EquipType.BatterGlove:
				return "TM_ICON_002";

			case EquipType.BatterDefGlove:
			case EquipType.PitcherGlove:
				return "TM_ICON_003";

			case EquipType.Bat:
				return "TM_ICON_004";

			case EquipType.PitcherRosinbag:
				return "TM_ICON_005";

			case EquipType.ElbowGuard:
			case EquipType.AnkleGuard:
			case EquipType.BatterGuard:
				return "TM_ICON_006";

			case EquipType.BatterSpikes:
			case EquipType.PitcherSpikes:
				return "TM_ICON_007";

			case EquipType.PitcherBubblegum:
				return "TM_ICON_009";

			case EquipType.BatterNecklace:
			case EquipType.PitcherNecklace:
				return "TM_ICON_010";
		}

		Debug.LogErrorFormat("ERROR  getIconSprite{0}", type);
		return string.Empty;
	}

	void SetGradeName(EquipUnit equipUnit )
	{
		if( null != equipUnit && null != equipUnit.equipData )
			UIUtil.SetLabel(label_Grade, GetGradeName(equipUnit.equipData.grade));
		else
			UIUtil.SetLabel(label_Grade, string.Empty);
	}

	/// <summary>
	/// Grades 1 to 5 map to C, B, A, S and SS; any other grade gives an empty label.
	/// </summary>
	string GetGradeName(int grade)
	{
		switch (grade)
		{
			case 1: return "C";
			case 2: return "B";
			case 3: return "A";
			case 4: return "S";
			case 5: return "SS";
		}

		return string.Empty;
	}
}
