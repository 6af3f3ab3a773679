/*
 * Shows one step of an equipment set bonus: the stat it adds and its value, on a background whose
 * color depends on whether the player's active set step reaches it. Apply picks the step by index
 * and caches it in setUnit. SetOption and SetOptionBG then read that cached step, so they must run
 * after it is assigned.
 */
using System.Text;
using Manage;


public class EquipSetStatIconItemUI : UIBase
{
	public UILabel		label_Stat;
	public UISprite		sprite_StatBG;

	public EquipSetUnit setUnit { get; private set; }

	public void Apply(PlayerBase player, EquipSetData _eqSet, int type)
	{
		// With 3 steps, types 0 to 2 are shown, and type 3 or higher hides the icon and leaves
		// setUnit unchanged.
		var exist = type < _eqSet.setDatas.Count;
		SetActive(exist);

		if (exist)
		{
			setUnit = exist ? _eqSet.setDatas[type] : null;

			SetEquip sEquip = player.equipment.GetSetEquip(_eqSet.uID);

			SetOption(label_Stat);
			SetOptionBG(sprite_StatBG, sEquip);
		}
	}

	void SetOption(UILabel ui)
	{
		var exist = null != setUnit;

		SetActive(exist);
		if (exist)
		{
			UIUtil.SetLabel(ui, Utility.GetStringFormat(932132, GetAddStatName(setUnit.addStats.statType), setUnit.addStats.statValue));
		}
	}

	void SetOptionBG(UISprite ui, SetEquip setEquip)
	{
		if (null != setEquip && null != setUnit)
		{
			// A step counts as reached when its required count is at most that of the player's
			// active step. With the active step at 4, a step needing 4 uses color 20 and a step
			// needing 6 uses color 9.
			if (setUnit.setCount <= setEquip.setUnitData.setCount)
				UIUtil.SetColor(ui, ContentsColorTBL.GetColor(20));
			else
				UIUtil.SetColor(ui, ContentsColorTBL.GetColor(9));
		}
		else
		{
			// If the player has no entry for this set, no step is reached and the same color as an
			// unreached step is used.
			UIUtil.SetColor(ui, ContentsColorTBL.GetColor(9));
		}
	}

	string GetAddStatName(AddStatType statType)
	{
		// Maps each stat type to its localized name; any type not listed yields an empty name.
		switch (statType)
		{
		case AddStatType.P_Power:		return Utility.GetString(932110);
		case AddStatType.P_Control:		return Utility.GetString(932111);
		case AddStatType.P_Movement:	return Utility.GetString(932112);
		case AddStatType.P_Speed:		return Utility.GetString(932113);
		case AddStatType.P_Stamina:		return Utility.GetString(932114);
		case AddStatType.P_Spirits:		return Utility.GetString(932115);
		case AddStatType.P_Recovery:	return Utility.GetString(932116);
		case AddStatType.B_Contact:		return Utility.GetString(932117);
		case AddStatType.B_Power:       return Utility.GetString(932118);
		case AddStatType.B_BattingEye:  return Utility.GetString(932119);
		case AddStatType.C_Speed:		return Utility.GetString(932120);
		case AddStatType.C_Defense:		return Utility.GetString(932121);
		case AddStatType.C_Throw:		return Utility.GetString(932122);
		case AddStatType.B_AllStat:		return Utility.GetString(932123);
		case AddStatType.P_AllStat:		return Utility.GetString(932124);
		}

		return string.Empty;
	}
}
